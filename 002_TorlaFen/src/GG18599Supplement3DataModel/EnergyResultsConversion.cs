namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Final energy of one energy carrier and what it converts to (primary energy or CO2).
    /// </summary>
    public class EnergyResultsConversion
    {
        public float CO2Factor { get; set; }
        public float FinalEnergy { get; set; }
        public float HsHi { get; set; }
        public string Name { get; set; }
        public float PrimaryEnergyFactor { get; set; }
        public float PrimaryEnergyOrCO2 { get; set; }
        public string ReferenceID { get; set; }
    }
}
