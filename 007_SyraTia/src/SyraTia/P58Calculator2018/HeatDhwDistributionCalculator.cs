using BeldeRen;

namespace SyraTia.P58Calculator2018
{
    /// <summary>
    /// Heat distribution of heating and hot water after DIN V 18599-5/-8:2018, which P58Calc2018
    /// puts in place of the base calculator. It calculates as the base does.
    /// </summary>
    internal class HeatDhwDistributionCalculator : DIN18599P58Calculator.P58CalculatorDistribution
    {
        internal HeatDhwDistributionCalculator(AdditionalInterfaces pAdditionalInterfaces)
            : base(pAdditionalInterfaces)
        {
        }
    }
}
