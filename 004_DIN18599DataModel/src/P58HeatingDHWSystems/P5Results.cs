/*
 * One month of heating and DHW results. P5ResultsEnergyHeat keeps an array of these in Monthly.
 * Its AddUp method overwrites fValue here and the fValue of each auxiliary breakdown, and its
 * AddUpMonth method folds the breakdowns into the annual totals. The many scalar fields are only
 * stored; neither summing method reads them.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5Results
    {
        /// <summary>
        /// The energy and auxiliary breakdown objects are all created at construction. AddUp and
        /// AddUpMonth dereference them without checks, so replacing one with null makes those calls
        /// throw NullReferenceException.
        /// </summary>
        public P58ResultsEnergy fQ_h { get; set; } = new P58ResultsEnergy();
        public P58ResultsEnergy fQ_rv { get; set; } = new P58ResultsEnergy();
        /// <summary>
        /// AddUp replaces this with b + ce + d + s summed over fQ_h, fQ_h_ac, fQ_h_r, fQ_rv and
        /// fQ_w. The parts g, outg and the fuel values never enter it.
        /// </summary>
        public float fValue { get; set; }
        public float ftheta_VL { get; set; }
        /// <summary>
        /// This scalar and those that follow up to fQ_I_w are not read by AddUp or AddUpMonth. The
        /// annual figures come only from the breakdown objects and fValue.
        /// </summary>
        public float fQ_h_ac_b { get; set; }
        public float fQ_h_b { get; set; }
        public float fQ_h_outg_bu { get; set; }
        public float fQ_h_r_b { get; set; }
        public float fQ_rv_b { get; set; }
        public float fQ_rv_outg { get; set; }
        public float fQ_w_b { get; set; }
        public float fQ_w_outg { get; set; }
        public float fQ_w_outg_WST { get; set; }
        public float fQ_w_outg_bu { get; set; }
        public float fQ_w_reg { get; set; }
        public float fQ_x_b { get; set; }
        public float fQ_x_outg { get; set; }
        public float fQ_x_outg_total { get; set; }
        public float fQdot_d_in { get; set; }
        public float fVdot_mech_ABL_mth { get; set; }
        public float fVdot_mech_mth { get; set; }
        public float fbeta_h { get; set; }
        public float fd_h_rB { get; set; }
        public float fd_nutz { get; set; }
        public float fdeltatheta_HK { get; set; }
        public float feta_WUET_mth { get; set; }
        public float ff_L_NA { get; set; }
        public float ff_L_WA { get; set; }
        public float fn_mech_mean { get; set; }
        public float ft_h_rL { get; set; }
        public float ft_h_rL_d { get; set; }
        public float ft_rv_mech_mth { get; set; }
        public float ft_w_100 { get; set; }
        public float ft_x { get; set; }
        public float ft_x_ACUnitSupply { get; set; }
        public float ft_x_ColdUnitSupply { get; set; }
        public float ftheta_HK { get; set; }
        public float ftheta_HK_UESV { get; set; }
        public float ftheta_HK_h { get; set; }
        public float ftheta_RL { get; set; }
        public float ftheta_RL_UESV { get; set; }
        public float ftheta_V_mech_mth { get; set; }
        public float ftheta_e { get; set; }
        public float ftheta_i { get; set; }
        public float fQ_I_h { get; set; }
        public float fQ_I_w { get; set; }
        /// <summary>
        /// The AC, room and water breakdowns follow, each created empty so that the loops in AddUp
        /// can include them.
        /// </summary>
        public P58ResultsEnergy fQ_h_ac { get; set; } = new P58ResultsEnergy();
        public P58ResultsAuxiliary fQ_h_ac_aux { get; set; } = new P58ResultsAuxiliary();
        public P58ResultsAuxiliary fQ_h_aux { get; set; } = new P58ResultsAuxiliary();
        public P58ResultsEnergy fQ_h_r { get; set; } = new P58ResultsEnergy();
        public P58ResultsAuxiliary fQ_h_r_aux { get; set; } = new P58ResultsAuxiliary();
        public P58ResultsAuxiliary fQ_rv_aux { get; set; } = new P58ResultsAuxiliary();
        public P58ResultsEnergy fQ_w { get; set; } = new P58ResultsEnergy();
        public P58ResultsAuxiliary fQ_w_aux { get; set; } = new P58ResultsAuxiliary();
    }
}
