using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2UtilisationFactor
    {
        public float fValue { get; set; }
        public float fa { get; set; }
        public float fgamma { get; set; }
        public float ftau { get; set; }
    }
}
