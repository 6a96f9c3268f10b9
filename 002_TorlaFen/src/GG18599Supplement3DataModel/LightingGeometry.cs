namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Area and daylight supply of a lighting area.
    /// </summary>
    public class LightingGeometry
    {
        public float Area { get; set; }
        public float DaylightSuppliedArea { get; set; }
        public float DaylightSuppliedAreaShare { get; set; }
        public float ShareOfZone { get; set; }
        public string WindowArrangement { get; set; }
    }
}
