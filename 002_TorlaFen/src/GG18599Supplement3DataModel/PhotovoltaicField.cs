/*
 * Describes one photovoltaic field; inclination and orientation are free text, while peak power
 * and plant yield are floats.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// A photovoltaic field.
    /// </summary>
    public class PhotovoltaicField
    {
        public string Description { get; set; }
        public string Inclination { get; set; }
        public string Orientation { get; set; }
        public float PeakPower { get; set; }
        public float YieldsOfPlant { get; set; }
    }
}
