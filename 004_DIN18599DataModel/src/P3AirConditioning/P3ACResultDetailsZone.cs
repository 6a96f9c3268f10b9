/*
 * Holds one month's air-conditioning results for a zone as floats named after P, Q, Vdot, q and t
 * symbols. P3ResultsZone keeps one instance per month for each day type, in ResultsAC_nutz and
 * ResultsAC_we. There is no logic here.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P3AirConditioning
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P3ACResultDetailsZone
    {
        public float fP_V_ABL_m { get; set; }
        public float fP_V_ZUL_m { get; set; }
        public float fQ_V_E_m { get; set; }
        public float fQ_V_St_b { get; set; }
        public float fQ_V_c_b { get; set; }
        public float fQ_V_h_b { get; set; }
        public float fQ_v_E_ABL_m { get; set; }
        public float fQ_v_E_ZUL_m { get; set; }
        /// <summary>
        /// The fSumVdot fields sit beside the single-flow fVdot_ABL; nothing in this class relates
        /// the two.
        /// </summary>
        public float fSumVdot_ABL { get; set; }
        public float fSumVdot_ZUL { get; set; }
        public float fVdot_ABL { get; set; }
        public float fVdot_mech_b_m { get; set; }
        public float fVdot_mech_m { get; set; }
        public float fVdot_mech_max_m { get; set; }
        public float fq_C_m { get; set; }
        public float fq_H_m { get; set; }
        public float fq_St_m { get; set; }
        public float ft_C { get; set; }
        public float ft_H { get; set; }
        public float ft_St { get; set; }
        public float ft_VB { get; set; }
        public float ft_WRG { get; set; }
    }
}
