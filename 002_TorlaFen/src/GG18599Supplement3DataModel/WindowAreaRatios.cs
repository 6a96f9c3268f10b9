namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Window area per net floor area and per envelope area.
    /// </summary>
    public class WindowAreaRatios
    {
        public float AreaPerNetFloorArea { get; set; }
        public float AreaPerTotalHullArea { get; set; }
        public float AreaPerTotalHullAreaToOutsideAir { get; set; }
    }
}
