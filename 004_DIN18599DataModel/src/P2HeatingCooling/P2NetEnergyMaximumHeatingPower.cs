/*
 * Holds a zone's maximum-heating-power results as plain float properties with no logic of its own.
 * P2ResultsZone keeps one instance of it in Qdot_h_max.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2NetEnergyMaximumHeatingPower
    {
        public float fQdot_T_max { get; set; }
        public float fQdot_V_max { get; set; }
        public float fQdot_V_mech_min { get; set; }
        public float fQdot_h_max { get; set; }
        public float fQdot_h_max_res { get; set; }
        public float ftheta_V_mech_MaxHeatingPower { get; set; }
    }
}
