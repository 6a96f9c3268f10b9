/*
 * Plain data holder for one linear thermal bridge: two floats, fL and fPhi, with no logic.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2LinearThermalBridge
    {
        public float fL { get; set; }
        public float fPhi { get; set; }
    }
}
