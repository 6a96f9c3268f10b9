/*
 * Holds the same eleven float results as ResultsAC_nutz, under identical names, as plain get/set
 * properties with no logic. Code that fills either class can therefore fill the other one property
 * by property.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P3AirConditioning
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsAC_we
    {
        public float fQ_V_E_m { get; set; }
        public float fQ_V_St_b { get; set; }
        public float fQ_V_c_b { get; set; }
        public float fQ_V_h_b { get; set; }
        public float fQ_v_E_ABL_m { get; set; }
        public float fQ_v_E_ZUL_m { get; set; }
        public float ft_C { get; set; }
        public float ft_H { get; set; }
        public float ft_St { get; set; }
        public float ft_VB { get; set; }
        public float ft_WRG { get; set; }
    }
}
