namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Losses, auxiliary energy and figures of merit of a system part.
    /// </summary>
    public class HVACEnergyResults
    {
        public float AuxiliaryEnergy { get; set; }
        public float COP { get; set; }
        public float DifferenceInTemperature { get; set; }
        public float ExpenditureNumber { get; set; }
        public float HeatLoss { get; set; }
    }
}
