/*
 * Builds the 2018 variant of the P2 calculator: its constructor replaces the base class's
 * sub-calculators with 2018 implementations, some of which share objects created earlier in the
 * same constructor.
 */
using BeldeRen;
using DIN18599P2Calculator;


namespace SyraTia.P2Calculator2018
{
	public class P2Calc2018 : P2Calculator
	{
		public P2Calc2018(AdditionalInterfaces pAdditionalInterfaces, CalculatorsInterfaces pCalculatorsInterfaces) : base(pAdditionalInterfaces, pCalculatorsInterfaces)
		{
			theCalculator13370Ground = new BeldeRen.DIN13370Calculator.Calculator13370LowerCompletion2018();
			// The checker receives the ground calculator assigned just above, so that assignment
			// has to come first.
			CheckConsistency = new ConstructionElementConsistencyChecker(pAdditionalInterfaces,theCalculator13370Ground);
			CalculatorMaximumPower = new MaximumPowerCalculator();
			CalculatorRadiation = new FenestrationSolarGainCalculator(pAdditionalInterfaces);
			CalculatorVentilation = new VentilationCalculator(pAdditionalInterfaces, pCalculatorsInterfaces);
			// Receives the ventilation calculator created on the previous line, so this assignment
			// has to stay after it.
			CalculatorNetEnergy= new VentilatedNetEnergyCalculator(CalculatorVentilation);
			CalculatorTemperatures = new TemperaturesCalculator();
			CalculatorTransmission = new TransmissionHeatCalculator(pAdditionalInterfaces);
		}
	}	
}
