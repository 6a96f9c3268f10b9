/*
 * Carries a utilisation factor's parameters as floats on top of P0ResultsBaseClass.
 * P2ResultsSinksAndSources holds one as eta.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2UtilisationFactor : P0ResultsBaseClass
    {
        public float fa { get; set; }
        public float fgamma { get; set; }
        public float ftau { get; set; }
    }
}
