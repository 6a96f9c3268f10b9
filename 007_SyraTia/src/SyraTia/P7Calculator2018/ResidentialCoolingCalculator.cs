using BeldeRen;

namespace SyraTia.P7Calculator2018
{
    /// <summary>
    /// Operating data of the cooling units after DIN V 18599-7:2018, which P7Calc2018 puts in place
    /// of the base calculator. It calculates as the base does.
    /// </summary>
    internal class ResidentialCoolingCalculator : DIN18599P7Calculator.P7CalculatorOperatingData
    {
        internal ResidentialCoolingCalculator(AdditionalInterfaces pAdditionalInterfaces)
            : base(pAdditionalInterfaces)
        {
        }
    }
}
