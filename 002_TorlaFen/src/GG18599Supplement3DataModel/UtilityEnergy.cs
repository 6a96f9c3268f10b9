namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Factors of the energy a network supplies.
    /// </summary>
    public class UtilityEnergy
    {
        public float CO2Equivalent { get; set; }
        public float PrimaryEnergyFactor { get; set; }
    }
}
