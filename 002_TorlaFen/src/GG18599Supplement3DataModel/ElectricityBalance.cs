namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Balance of the building's electricity supply.
    /// </summary>
    public class ElectricityBalance
    {
        public EnergyYields EnergyYields { get; set; }
        public ElectricalEnergy Supply { get; set; }
    }
}
