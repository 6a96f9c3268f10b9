/*
 * Builds a P2 calculator that reuses P2Calc2018 and then replaces its net energy calculator and
 * consistency checker with local subclasses that add no behavior of their own.
 */
using DIN18599DataModel.DIN18599MethodParameters;

using BeldeRen.DIN13370Calculator;

using BeldeRen;
using DIN18599P2Calculator;
using SyraTia.P2Calculator2018;

namespace DIN18599P2CalculatorGEG20
{
	class NetEnergyCalculator : VentilatedNetEnergyCalculator
	{
		internal NetEnergyCalculator(P2CalculatorVentilation ventilationCalculator)
			: base(ventilationCalculator)
		{
		}
	}

	public class P2CalcGEG20 : P2Calc2018
	{
		public P2CalcGEG20(AdditionalInterfaces pAdditionalInterfaces, CalculatorsInterfaces pCalculatorsInterfaces)
			: base(pAdditionalInterfaces, pCalculatorsInterfaces)
		{
			// Runs after the base constructor, so it uses whatever CalculatorVentilation holds at
			// that point.
			CalculatorNetEnergy = new NetEnergyCalculator(CalculatorVentilation);
			// Passes the inherited ground calculator as the lower-completion calculator that the
			// checker's base constructor expects.
			CheckConsistency = new ConsistencyChecker(pAdditionalInterfaces, theCalculator13370Ground);
		}
	}

	class ConsistencyChecker : ConstructionElementConsistencyChecker
	{
		protected internal ConsistencyChecker(AdditionalInterfaces additionalInterfaces, Calculator13370LowerCompletion lowerCompletionCalculator)
			: base(additionalInterfaces, lowerCompletionCalculator)
		{
		}
	}
}
