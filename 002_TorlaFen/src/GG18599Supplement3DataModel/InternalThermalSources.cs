/*
 * Holds a zone's internal heat sources as five separate float values, one per origin; nothing here
 * sums or checks them.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Internal heat sources by origin.
    /// </summary>
    public class InternalThermalSources
    {
        public float DHW { get; set; }
        public float Heating { get; set; }
        public float Lighting { get; set; }
        public float Others { get; set; }
        public float PersonsAndDevices { get; set; }
    }
}
