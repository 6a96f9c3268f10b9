/*
 * Plain data: a sinks result and a sources result, both starting as new objects, and three floats
 * that start at zero; the class has no logic.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2NetEnergyMaximumCoolingPowerCase
    {
        public P2ResultsSinks Qdot_sink_max { get; set; } = new P2ResultsSinks();
        public P2ResultsSources Qdot_source_max { get; set; } = new P2ResultsSources();
        public float fQdot_c_max { get; set; }
        public float fQdot_c_max_res { get; set; }
        public float ftheta_V_mech_MaxCoolingPower { get; set; }
    }
}
