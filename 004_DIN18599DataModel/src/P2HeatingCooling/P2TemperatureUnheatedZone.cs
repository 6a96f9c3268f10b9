using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2TemperatureUnheatedZone
    {
        public P2HeatFlowUnheatedZone Phi_U { get; set; } = new P2HeatFlowUnheatedZone();
        public float fSum_theta_i_mult_H { get; set; }
        public float fValue { get; set; }
    }
}
