using BeldeRen;
using DIN18599P7Calculator;

namespace QuavoNix.P7Calculator2011
{
    /// <summary>
    /// Calculator for part 7 (cooling) of DIN 18599:2011: the 2011 circuit calculation and
    /// generator check take the place of the base ones.
    /// </summary>
    public class P7Calc2011 : P7Calculator
    {
        public P7Calc2011(AdditionalInterfaces pAdditionalInterfaces) : base(pAdditionalInterfaces)
        {
            m_CalculatorCircuits = new CoolingCircuitCalculator(pAdditionalInterfaces);
            m_CheckConsistency = new ColdGeneratorConsistencyChecker(pAdditionalInterfaces);
        }
    }
}
