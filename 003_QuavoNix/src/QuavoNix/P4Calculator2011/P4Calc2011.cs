using BeldeRen;
using DIN18599P4Calculator;

namespace QuavoNix.P4Calculator2011
{
    /// <summary>
    /// Calculator for part 4 (lighting) of DIN 18599:2011. The edition has no part-4
    /// sub-calculators of its own; a kernel replaces the lighting check (m_CheckConsistency).
    /// </summary>
    public class P4Calc2011 : P4Calculator
    {
        public P4Calc2011(AdditionalInterfaces pAdditionalInterfaces) : base(pAdditionalInterfaces)
        {
        }
    }
}
