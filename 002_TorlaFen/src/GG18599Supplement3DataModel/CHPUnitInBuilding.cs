namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The combined heat and power unit of the building.
    /// </summary>
    public class CHPUnitInBuilding
    {
        public float CHPShareInCombinedGeneration { get; set; }
        public float ElectricalPowerOfCHP { get; set; }
        public float ThermalPowerOfCHP { get; set; }
        public float TotalEfficiencyOfCHP { get; set; }
        public TypesOfCHP TypeOfCHP { get; set; }
    }
}
