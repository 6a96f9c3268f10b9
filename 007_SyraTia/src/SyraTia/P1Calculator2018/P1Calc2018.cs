using BeldeRen;

namespace SyraTia.P1Calculator2018
{
    /// <summary>
    /// Calculator for part 1 (balances, final and primary energy) of DIN V 18599:2018. It balances
    /// as the base calculator does.
    /// </summary>
    public class P1Calc2018 : DIN18599P1Calculator.P1Calculator
    {
        public P1Calc2018(AdditionalInterfaces pAdditionalInterfaces, CalculatorsInterfaces pCalculatorsInterfaces)
            : base(pAdditionalInterfaces, pCalculatorsInterfaces)
        {
        }
    }
}
