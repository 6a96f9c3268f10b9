namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Net, final and primary energy and CO2 of a building or zone.
    /// </summary>
    public class EnergyResults
    {
        public EnergyResultPrimaryEnergyCO2 CO2 { get; set; }
        public EnergyResultFinalEnergy FinalEnergy { get; set; }
        public EnergyResult NetEnergy { get; set; }
        public EnergyResultPrimaryEnergyCO2 PrimaryEnergy { get; set; }
    }
}
