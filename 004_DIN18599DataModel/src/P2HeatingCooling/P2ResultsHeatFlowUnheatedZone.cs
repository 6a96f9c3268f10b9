/*
 * Groups an unheated zone's heat-flow results: an internal source breakdown and a sink breakdown,
 * both created on construction, plus float totals. P2TemperatureUnheatedZone holds one of these as
 * Phi_U.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ResultsHeatFlowUnheatedZone
    {
        public Phi_I_Source Phi_I_Source { get; set; } = new Phi_I_Source();
        public Phi_I_sink Phi_I_sink { get; set; } = new Phi_I_sink();
        public float fPhi_m { get; set; }
        public float fSum_Phi_S_u { get; set; }
        public float fSum_Q_s_tr_t { get; set; }
        public float fValue { get; set; }
    }
}
