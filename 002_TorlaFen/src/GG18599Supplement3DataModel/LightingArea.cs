/*
 * Describes one lighting area as plain data: its zone, geometry, lighting and daylight data, with
 * several choices kept as free-text strings.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// One lighting area of a zone.
    /// </summary>
    public class LightingArea
    {
        public string AutomaticLightControl { get; set; }
        public LightingCharacteristics Characteristics { get; set; }
        /// <summary>
        /// Typed as Designation rather than Zone, so it can hold a Designation or any subclass of
        /// it, such as Zone.
        /// </summary>
        public Designation ContainingZone { get; set; }
        public DaylightCharacteristic DaylightCharacteristic { get; set; }
        public string Description { get; set; }
        public int FullOperationTime { get; set; }
        public LightingGeometry Geometry { get; set; }
        public int Index { get; set; }
        public string LightsAndBallasts { get; set; }
        public enumCodePrefix Prefix { get; set; }
        public string SolarProtectionSolution { get; set; }
        public string TypeOfLighting { get; set; }
    }
}
