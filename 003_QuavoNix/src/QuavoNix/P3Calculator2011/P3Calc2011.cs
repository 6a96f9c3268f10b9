using BeldeRen;
using DIN18599P3Calculator;

namespace QuavoNix.P3Calculator2011
{
    /// <summary>
    /// Calculator for part 3 (air conditioning) of DIN 18599:2011. The edition has no part-3
    /// sub-calculators of its own, so the base ones are used.
    /// </summary>
    public class P3Calc2011 : P3Calculator
    {
        public P3Calc2011(AdditionalInterfaces pAdditionalInterfaces) : base(pAdditionalInterfaces)
        {
        }
    }
}
