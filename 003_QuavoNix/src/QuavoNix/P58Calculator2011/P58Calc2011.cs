using BeldeRen;

namespace QuavoNix.P58Calculator2011
{
    /// <summary>
    /// Calculator for parts 5 and 8 (heating and hot water) of DIN 18599:2011: the 2011
    /// emission, operating data, generation and consistency check take the place of the base
    /// ones; distribution and storage are the base ones.
    /// </summary>
    public class P58Calc2011 : DIN18599P58Calculator.P58Calculator
    {
        public P58Calc2011(AdditionalInterfaces pAdditionalInterfaces) : base(pAdditionalInterfaces)
        {
            this.m_CalculatorEmission = new P58Calc2011Emission(pAdditionalInterfaces);
            this.m_CalculatorOperatingData = new P58Calc2011OperatingData(pAdditionalInterfaces);
            this.m_CalculatorGeneration = new P58Calc2011Generation(pAdditionalInterfaces);
            this.m_CheckConsistency = new P58ConsistencyChecker(pAdditionalInterfaces);
            this.m_CalculatorP9 = new QuavoNix.P9Calculator2011.P9Calc2011(pAdditionalInterfaces);
        }
    }
}
