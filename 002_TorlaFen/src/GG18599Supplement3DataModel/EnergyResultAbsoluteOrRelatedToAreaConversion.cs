namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// A converted (primary energy or CO2) result by energy carrier.
    /// </summary>
    public class EnergyResultAbsoluteOrRelatedToAreaConversion
    {
        public EnergyResultConversionSharesAndListOfEnergyCarriers Absolute { get; set; }
    }
}
