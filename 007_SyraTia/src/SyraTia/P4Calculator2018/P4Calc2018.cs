/*
 * Sets up the 2018 lighting calculator by plugging its own consistency check, artificial lighting
 * and expenditure factor calculators into the base P4Calculator.
 */
using DIN18599P4Calculator;
using BeldeRen;

namespace SyraTia.P4Calculator2018
{
    public class P4Calc2018 : P4Calculator
    {
         public P4Calc2018(AdditionalInterfaces pAdditionalInterfaces)
            : base(pAdditionalInterfaces)
        {
      
            // These assignments run after the base constructor, so they replace whatever it may
            // have set for these three members.
            m_CheckConsistency = new LightingConsistencyCheck(pAdditionalInterfaces);
            m_ArtificialLightingCalculator = new P4Calc2018ArtificialLightingCalculator(pAdditionalInterfaces);
            m_CalcExpenditureFactor = new LightingExpenditureFactorCalculator(pAdditionalInterfaces);
        }
    }
}
