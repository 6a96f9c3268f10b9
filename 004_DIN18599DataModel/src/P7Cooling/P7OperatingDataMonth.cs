/*
 * Holds seventeen floats of cooling operating data for one month. P7OperatingData keeps one
 * instance per month in Monthly, and its AddUpMonth reads only fQ_c_b and fQ_c_ac_b from here into
 * yearly sums.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7OperatingDataMonth
    {
        public float fQ_C_outg_therm { get; set; }
        public float fQ_c_ac_b { get; set; }
        /// <summary>
        /// AddUpMonth sums this field into P7OperatingData.fQ_c_b.
        /// </summary>
        public float fQ_c_b { get; set; }
        public float fQ_h_ac_b { get; set; }
        public float fQ_m_ac_b { get; set; }
        public float fQ_x_outg { get; set; }
        public float fVdot_mech { get; set; }
        public float ft_C_op { get; set; }
        public float ft_RLT_Betrieb { get; set; }
        public float ft_VB { get; set; }
        public float ft_WRG { get; set; }
        public float ft_c_ac_op { get; set; }
        public float ft_c_op { get; set; }
        public float ft_h_ac_op { get; set; }
        public float ft_rc_limit { get; set; }
        public float ftheta_h_ac_RL { get; set; }
        public float ftheta_h_ac_VL { get; set; }
    }
}
