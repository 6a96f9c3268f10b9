using BeldeRen;

namespace DIN18599DataModel.DIN18599MethodParameters.P2HeatingCooling
{
    /// <summary>
    /// P2 methodparameters dor 2018 version
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class P2MethodParameters2018 : P2MethodParameters
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public P2MethodParameters2018(AdditionalInterfaces pAdditionalInterfaces)
            : base(pAdditionalInterfaces)
        {
        }
    }
}
