/*
 * Stores the results of a heat pump for one bin as plain data with no methods. Most series come in
 * two forms: P0MonthlyValue objects, which elsewhere offer Reset and AddUp, and raw float[12]
 * arrays, which have neither, so a reset or yearly sum has to handle the two kinds separately. A
 * few values are single numbers for the whole instance. Every series is allocated with the object
 * and starts at zero, so a zero entry cannot be told apart from one never written. The class has
 * no Reset of its own, so reusing an instance means clearing each field by hand.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58ResultsHeatPumpPerBin
    {
        /// <summary>
        /// The three COP_hp_thetaSource series differ in kind: the unsuffixed and _min ones are
        /// P0MonthlyValue, but _max is a float array, so code that loops over all three must branch
        /// on the type.
        /// </summary>
        public P0MonthlyValue COP_hp_thetaSource { get; set; } = new P0MonthlyValue();
        public float[] COP_hp_thetaSource_max { get; set; } = new float[12];
        public P0MonthlyValue COP_hp_thetaSource_min { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue DH_bin { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue DH_theta_uG { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue HDH_theta_oG { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue HDH_theta_uG { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue H_bin { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Phi_hp_thetaSource_max { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Phi_hp_thetaSource_min { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Phi_hp_thetaSource_sng { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue W_h_gen { get; set; } = new P0MonthlyValue();
        public float[] beta_hp_thetaSource { get; set; } = new float[12];
        public float[] beta_star_hp_thetaSource { get; set; } = new float[12];
        public P0MonthlyValue delta_t_op_EVU { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// The six fCOP_ series in this block are plain arrays, and an entry left at 0 reads the
        /// same as a computed 0.
        /// </summary>
        public float[] fCOP_T_i { get; set; } = new float[12];
        public float[] fCOP_combi_i { get; set; } = new float[12];
        public float[] fCOP_i { get; set; } = new float[12];
        public float[] fCOP_i_max { get; set; } = new float[12];
        public float[] fCOP_pint { get; set; } = new float[12];
        public float[] fCOP_sin_i { get; set; } = new float[12];
        public P0MonthlyValue fKappa_bu_h { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// fPhi_g_i is a P0MonthlyValue, while its _combi and _max variants below are arrays.
        /// </summary>
        public P0MonthlyValue fPhi_g_i { get; set; } = new P0MonthlyValue();
        public float[] fPhi_g_i_combi { get; set; } = new float[12];
        public float[] fPhi_g_i_max { get; set; } = new float[12];
        public float[] fQ_h_f_1_i { get; set; } = new float[12];
        public float[] fQ_h_g_WP_i { get; set; } = new float[12];
        public float[] fQ_h_g_i { get; set; } = new float[12];
        public float[] fQ_h_g_s_i { get; set; } = new float[12];
        public float[] fQ_h_outg_bu_i { get; set; } = new float[12];
        public float[] fQ_h_outg_combi_i { get; set; } = new float[12];
        /// <summary>
        /// Of the fQ_h_outg_ series only this one is a P0MonthlyValue; the bu, combi, sin, sng, WP
        /// and star variants are arrays.
        /// </summary>
        public P0MonthlyValue fQ_h_outg_i { get; set; } = new P0MonthlyValue();
        public float[] fQ_h_outg_sin_max { get; set; } = new float[12];
        public float[] fQ_h_outg_sin_min { get; set; } = new float[12];
        public float[] fQ_h_outg_sng { get; set; } = new float[12];
        public float[] fQ_h_outg_sng_prel { get; set; } = new float[12];
        /// <summary>
        /// fm and fn are single floats for the whole instance, not twelve-entry series.
        /// </summary>
        public float fm { get; set; }
        public float fn { get; set; }
        public P0MonthlyValue fn_hours_i { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue ft_i { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// The three theta values here are scalars, whereas ftheta_source_i is a monthly series.
        /// </summary>
        public float ftheta_OperatingPoint_i { get; set; }
        public float ftheta_oG { get; set; }
        public P0MonthlyValue ftheta_source_i { get; set; } = new P0MonthlyValue();
        public float ftheta_uG { get; set; }
        public float[] fw_h_i { get; set; } = new float[12];
        public P0MonthlyValue t_gen_op_combi { get; set; } = new P0MonthlyValue();
        public float[] t_gen_op_combi_max_i { get; set; } = new float[12];
        public P0MonthlyValue t_h_gen_op { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue t_h_gen_op_sng { get; set; } = new P0MonthlyValue();
        public float[] t_h_gen_op_sng_cor { get; set; } = new float[12];
        public float[] t_w_gen_op_sng { get; set; } = new float[12];
        public float[] t_w_gen_op_sng_cor { get; set; } = new float[12];
        public P0MonthlyValue w_time_i { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// From here on every field is a float[12] array except sBin.
        /// </summary>
        public float[] P_cor_cal { get; set; } = new float[12];
        public float[] fCOP_x_Pint_i { get; set; } = new float[12];
        public float[] fFC_i { get; set; } = new float[12];
        public float[] fQ_h_outg_WP_i { get; set; } = new float[12];
        public float[] fQ_h_outg_i_star { get; set; } = new float[12];
        public float[] fQ_rv_w_outg_max_i { get; set; } = new float[12];
        public float[] fQ_rv_x_outg_max_i { get; set; } = new float[12];
        public float[] ff_pl_i { get; set; } = new float[12];
        public float[] ft_ON_h_g_i { get; set; } = new float[12];
        public float[] ft_on_h_max_i { get; set; } = new float[12];
        public float[] ft_on_w_max_i { get; set; } = new float[12];
        public float[] ft_on_x_i { get; set; } = new float[12];
        /// <summary>
        /// sBin is the only integer field, a short that starts at 0; nothing here checks its value.
        /// </summary>
        public short sBin { get; set; }
        public float[] t_op_EVU_combi { get; set; } = new float[12];
        public float[] t_op_EVU_max { get; set; } = new float[12];
        public float[] t_op_EVU_min { get; set; } = new float[12];
        public float[] t_op_max { get; set; } = new float[12];
        public float[] t_op_prel_combi { get; set; } = new float[12];
        public float[] t_op_prel_max { get; set; } = new float[12];
        public float[] t_op_prel_min { get; set; } = new float[12];
    }
}
