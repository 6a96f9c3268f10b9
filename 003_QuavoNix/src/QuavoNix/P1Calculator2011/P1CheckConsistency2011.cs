using BeldeRen;

namespace QuavoNix.P1Calculator2011
{
    /// <summary>
    /// Preparation and consistency check of part 1 for DIN 18599:2011. The edition's rules are
    /// those of the base; a kernel overrides the steps its regulation changes.
    /// </summary>
    internal class P1CheckConsistency2011 : DIN18599P1Calculator.P1CheckConsistency
    {
        protected internal P1CheckConsistency2011(AdditionalInterfaces pAdditionalInterfaces, CalculatorsInterfaces pCalculatorsInterfaces)
            : base(pAdditionalInterfaces, pCalculatorsInterfaces)
        {
        }
    }
}
