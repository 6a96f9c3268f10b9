namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Balance of the energy a generator produces: output, losses, final and produced energy.
    /// </summary>
    public class BalancingOfGeneratedEnergy
    {
        public float EnergyOutput { get; set; }
        public float FinalEnergyIn { get; set; }
        public float GeneratorLoss { get; set; }
        public float ProducedEnergy { get; set; }
        public float TotalFinalEnergy { get; set; }
    }
}
