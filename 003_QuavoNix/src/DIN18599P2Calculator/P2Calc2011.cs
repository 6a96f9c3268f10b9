/*
 * Builds the 2011 part-2 calculator by giving the base calculator concrete parts for consistency
 * checks, maximum power, radiation, ventilation and temperatures; radiation uses the fenestration
 * calculator for transmittance and window solar gains.
 */
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P2HeatingCooling;

using BeldeRen;

namespace DIN18599P2Calculator
{
    /// <summary>
    /// Calculator for part 2 (heating and cooling) of DIN 18599:2011
    /// </summary>
    public class P2Calc2011 : P2Calculator
    {
        public P2Calc2011(AdditionalInterfaces pAdditionalInterfaces, CalculatorsInterfaces pCalculatorsInterfaces)
            : base(pAdditionalInterfaces, pCalculatorsInterfaces)
        {
            // Reads theCalculator13370Ground, which is only available once the base constructor
            // has run.
            CheckConsistency = new P2CheckConsistency(pAdditionalInterfaces, theCalculator13370Ground);
            CalculatorMaximumPower = new MaximumPowerCalculator();
            CalculatorRadiation = new FenestrationRadiationCalculator(pAdditionalInterfaces);
            CalculatorVentilation = new P2CalculatorVentilation(pAdditionalInterfaces, pCalculatorsInterfaces);
            CalculatorTemperatures = new TemperaturesCalculator();
        }
    }
}
