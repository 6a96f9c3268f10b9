using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ResultsHeatFlowUnheatedZone
    {
        public P2HeatFlowInternalSource Phi_I_Source { get; set; } = new P2HeatFlowInternalSource();
        public P2HeatFlowInternalSink Phi_I_sink { get; set; } = new P2HeatFlowInternalSink();
        public float fPhi_m { get; set; }
        public float fSum_Phi_S_u { get; set; }
        public float fSum_Q_s_tr_t { get; set; }
        public float fValue { get; set; }
    }
}
