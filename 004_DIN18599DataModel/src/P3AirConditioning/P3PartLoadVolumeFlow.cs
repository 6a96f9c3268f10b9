using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P3AirConditioning
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P3PartLoadVolumeFlow
    {
        public float[] Vdot_ABL_nutz { get; set; }
        public float[] Vdot_ABL_we { get; set; }
        public float[] Vdot_ZUL_nutz { get; set; }
        public float[] Vdot_ZUL_we { get; set; }
        public float fVdot_ABL_j { get; set; }
        public float fVdot_ZUL_j { get; set; }
        public float[] t_v_mech_j_m_nutz { get; set; }
        public float[] t_v_mech_j_m_we { get; set; }
    }
}
