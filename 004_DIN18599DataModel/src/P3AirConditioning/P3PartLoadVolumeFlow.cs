/*
 * Holds the volume flows of one part-load case: monthly ABL and ZUL flows for both day types, two
 * yearly floats, and two twelve-entry monthly arrays. P3ResultsACUnit lists these cases in
 * PartLoadCases, and ResetResults leaves them in place.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P3AirConditioning
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P3PartLoadVolumeFlow
    {
        public P0MonthlyValue Vdot_ABL_nutz { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Vdot_ABL_we { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Vdot_ZUL_nutz { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Vdot_ZUL_we { get; set; } = new P0MonthlyValue();
        public float fVdot_ABL_j { get; set; }
        public float fVdot_ZUL_j { get; set; }
        public float[] t_v_mech_j_m_nutz { get; set; } = new float[12];
        public float[] t_v_mech_j_m_we { get; set; } = new float[12];
    }
}
