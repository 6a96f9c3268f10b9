namespace DIN18599P2Calculator
{
	/// <summary>
	/// Maximum heating and cooling power of the later editions (DIN V 18599:2011 and 2018), which
	/// P2Calc2011 and P2Calc2018 put in place of the base calculator. They calculate as the base does.
	/// </summary>
	internal class MaximumPowerCalculator : P2CalculatorMaximumPower
	{
		internal MaximumPowerCalculator()
		{
		}
	}
}
