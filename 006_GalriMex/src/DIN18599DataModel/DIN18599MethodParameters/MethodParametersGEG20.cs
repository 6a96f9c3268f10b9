/*
 * Defines a method parameter type that keeps all of MethodParameters2018 unchanged and only
 * forwards its interfaces to the base constructor.
 */
using BeldeRen;

namespace DIN18599DataModel.DIN18599MethodParameters
{
	public class MethodParametersGEG20 : MethodParameters2018
	{
		public MethodParametersGEG20(AdditionalInterfaces theAdditionalInterfaces)
			: base(theAdditionalInterfaces)
		{
		}
	}
}
