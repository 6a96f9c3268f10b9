namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Maintained illuminance and electrical power of lighting.
    /// </summary>
    public class LightingCharacteristics
    {
        public float LightingMaintenanceValue { get; set; }
        public float RatedElectricalEfficiency { get; set; }
        public float RatedElectricalEfficiencyCharacteristicValue { get; set; }
        public float RatedElectricalEfficiencyPerArea { get; set; }
    }
}
