using BeldeRen;
using DIN18599P9Calculator;

namespace QuavoNix.P9Calculator2011
{
    /// <summary>
    /// Calculator for renewable energies and combined heat and power of DIN 18599:2011. The
    /// edition has no part-9 rules of its own, so the base calculation is used.
    /// </summary>
    public class P9Calc2011 : P9Calculator
    {
        protected internal P9Calc2011(AdditionalInterfaces pAdditionalInterfaces)
            : base(pAdditionalInterfaces)
        { }
    }
}
