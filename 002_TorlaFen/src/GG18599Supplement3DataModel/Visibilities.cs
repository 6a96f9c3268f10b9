namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Which sections of the project apply to the building.
    /// </summary>
    public class Visibilities
    {
        public bool HasDHW { get; set; }
        public bool IsCooled { get; set; }
        public bool IsHeated { get; set; }
        public bool IsMechanicallyVentilated { get; set; }
    }
}
