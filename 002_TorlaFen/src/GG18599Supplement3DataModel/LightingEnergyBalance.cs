namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Energy balance of the lighting and the area it serves.
    /// </summary>
    public class LightingEnergyBalance
    {
        public BaseEnergyForConditionedAreas EnergyAbsolute { get; set; }
        public BaseEnergyForConditionedAreas ExpenditureNumber { get; set; }
        public float TotalConditionedArea { get; set; }
        public float TotalServicedArea { get; set; }
    }
}
