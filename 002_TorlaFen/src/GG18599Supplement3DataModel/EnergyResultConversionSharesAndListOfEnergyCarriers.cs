using System.Collections.Generic;

namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Final energy and what it converts to (primary energy or CO2), in total and by energy carrier.
    /// </summary>
    public class EnergyResultConversionSharesAndListOfEnergyCarriers : EnergyResultsConversion
    {
        public List<EnergyResultsConversion> ByEnergyCarrier { get; set; }
    }
}
