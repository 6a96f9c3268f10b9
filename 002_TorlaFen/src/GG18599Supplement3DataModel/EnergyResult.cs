namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// An energy result by use and energy carrier.
    /// </summary>
    public class EnergyResult
    {
        public EnergyResultsWithSharesAndListOfEnergyCarriers Absolute { get; set; }
    }
}
