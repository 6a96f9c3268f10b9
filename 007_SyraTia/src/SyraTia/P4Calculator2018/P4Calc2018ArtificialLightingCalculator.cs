using BeldeRen;
using DIN18599P4Calculator;

namespace SyraTia.P4Calculator2018
{
    /// <summary>
    /// Specific electric power of the artificial lighting after DIN V 18599-4:2018, which P4Calc2018
    /// puts in place of the base calculator. It calculates as the base does.
    /// </summary>
    internal class P4Calc2018ArtificialLightingCalculator : P4ArtificialLightingCalculator
    {
        internal P4Calc2018ArtificialLightingCalculator(AdditionalInterfaces pAdditionalInterfaces)
            : base(pAdditionalInterfaces)
        {
        }
    }
}
