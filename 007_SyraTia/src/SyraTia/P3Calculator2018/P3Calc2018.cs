using BeldeRen;

namespace SyraTia.P3Calculator2018
{
    /// <summary>
    /// Calculator for part 3 (air conditioning) of DIN V 18599:2018. It calculates as the base
    /// calculator does.
    /// </summary>
    public class P3Calc2018 : DIN18599P3Calculator.P3Calculator
    {
        public P3Calc2018(AdditionalInterfaces pAdditionalInterfaces)
            : base(pAdditionalInterfaces)
        {
        }
    }
}
