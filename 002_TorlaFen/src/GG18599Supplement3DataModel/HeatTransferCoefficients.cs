namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Mean U-values of the zones with normal and with low temperatures.
    /// </summary>
    public class HeatTransferCoefficients
    {
        public MeanValueOfComponentTypes DefaultTempreatureZones { get; set; }
        public MeanValueOfComponentTypes LowTemperatureZones { get; set; }
    }
}
