namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Maximum heating or cooling load, absolute and per area.
    /// </summary>
    public class ThermalLoad
    {
        public float AbsoluteLoad { get; set; }
        public float LoadPerArea { get; set; }
    }
}
