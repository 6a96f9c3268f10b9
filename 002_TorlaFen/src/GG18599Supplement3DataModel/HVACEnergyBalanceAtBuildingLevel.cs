namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Energy balance of one system at building level and the area it serves.
    /// </summary>
    public class HVACEnergyBalanceAtBuildingLevel
    {
        public HVACEnergyForConditionedAreas EnergyAbsolute { get; set; }
        public int NumberOfServicedZones { get; set; }
        public float TotalConditionedArea { get; set; }
        public float TotalServicedArea { get; set; }
    }
}
