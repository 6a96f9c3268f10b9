using System.Collections.Generic;

namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Energy split by use, in total and by energy carrier, with the monthly values.
    /// </summary>
    public class EnergyResultsWithSharesAndListOfEnergyCarriers : EnergyResultsWithShares
    {
        public List<EnergyResultsWithShares> ByEnergyCarrier { get; set; }
        public List<EnergyResultsWithSharesAndListOfEnergyCarriers> MonthlyValues { get; set; } = new List<EnergyResultsWithSharesAndListOfEnergyCarriers>();
    }
}
