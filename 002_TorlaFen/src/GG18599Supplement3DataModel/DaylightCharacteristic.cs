namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Daylight supply of a lighting area.
    /// </summary>
    public class DaylightCharacteristic
    {
        public float AverageQuotient { get; set; }
        public string SupplyClassification { get; set; }
        public float SupplyFactor { get; set; }
    }
}
