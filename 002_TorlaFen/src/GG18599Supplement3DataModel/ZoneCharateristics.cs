/*
 * Holds flags for a single zone. Supplement3Project.DoVisibilitiesCheck ORs IsHeated, hasDHW,
 * IsCooled and hasVentilation across all zones, so one zone with a flag set turns that section on.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// What a zone is conditioned and supplied with.
    /// </summary>
    public class ZoneCharateristics
    {
        public bool hasDHW { get; set; }
        public bool hasLighting { get; set; }
        public bool hasVentilation { get; set; }
        public bool IsCooled { get; set; }
        public bool IsDefaultTemperature { get; set; }
        public bool IsHeated { get; set; }
        public bool IsLowTemperature { get; set; }
        public bool notConditioned { get; set; }
    }
}
