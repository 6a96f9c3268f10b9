/*
 * Holds primary-energy or CO2 results; EnergyResults keeps one instance for each. The electricity,
 * other-source and thermal variants use the conversion type, carrying per carrier the final
 * energy, factor and converted amount.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The primary energy or CO2 of a building or zone in its variants.
    /// </summary>
    public class EnergyResultPrimaryEnergyCO2
    {
        public EnergyResultAbsoluteOrRelatedToAreaConversion ElectricalEnergyIn { get; set; }
        public EnergyResultAbsoluteOrRelatedToAreaConversion ElectricalEnergyNeed { get; set; }
        public EnergyResultAbsoluteOrRelatedToAreaConversion ElectricalEnergyProduced { get; set; }
        public EnergyResultAbsoluteOrRelatedToAreaConversion ElectricalEnergyUsedProduced { get; set; }
        /// <summary>
        /// These three final-energy variants use the plain EnergyResult split by use, not the
        /// conversion type.
        /// </summary>
        public EnergyResult FinalEnergyWithoutEnvironmentalIncludingAux { get; set; }
        public EnergyResult FinalEnergyWithoutEnvironmentalOnlyAux { get; set; }
        public EnergyResult FinalEnergyWithoutEnvironmentalWithoutAux { get; set; }
        public EnergyResultAbsoluteOrRelatedToAreaConversion OtherEnergySources { get; set; }
        public EnergyResultAbsoluteOrRelatedToAreaConversion ProducedAndUsedThermalEnergies { get; set; }
    }
}
