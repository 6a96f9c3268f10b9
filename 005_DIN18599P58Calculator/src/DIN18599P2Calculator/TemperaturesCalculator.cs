namespace DIN18599P2Calculator
{
    /// <summary>
    /// Zone temperatures of the later editions (DIN V 18599:2011 and 2018), which P2Calc2011 and
    /// P2Calc2018 put in place of the base calculator. They calculate as the base does.
    /// </summary>
    internal class TemperaturesCalculator : P2CalculatorTemperatures
    {
        internal TemperaturesCalculator()
        {
        }
    }
}
