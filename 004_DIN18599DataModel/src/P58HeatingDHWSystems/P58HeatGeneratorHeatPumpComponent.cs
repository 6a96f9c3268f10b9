/*
 * A heat pump placed in a unit, with flags choosing standard or external values, source and
 * operating temperatures, and monthly results for heating, hot water and backup heat. The
 * constructor tags it with the HeatPump generation code and replaces the base class's null bin
 * with five result objects. Monthly values are held either as P0MonthlyValue objects or as plain
 * twelve-element arrays, and none declared here are summed by the base AddUp.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorHeatPumpComponent : P58HeatGeneratorComponent
    {
        public P58HeatGeneratorHeatPumpComponent()
        {
            enumGenerationType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.HeatPump;
            // the results of its temperature classes (sn_bin of them, at most 5, are calculated)
            bin = DIN18599DataModel.DIN18599Utilities.Utilities.NewArray<P58ResultsHeatPumpPerBin>(5);
        }

        /// <summary>
        /// This is its own P0AmbientTemperature, separate from the base AmbientTemperature, which
        /// defaults to a P0AmbientZone.
        /// </summary>
        public P0AmbientTemperature AirSourceTemperature { get; set; } = new P0AmbientTemperature();
        public bool bAirSourceIsOutsideTemperature { get; set; }
        public bool bBivalentOperationDHW { get; set; }
        public bool bBivalentOperationHeating { get; set; }
        public bool bCalculate_theta_HG { get; set; }
        public bool bGroundAirHeatExchange { get; set; }
        public bool bHeatExchangerBeforeHeatPump { get; set; }
        public bool bIntegratedBackupSystemDHW { get; set; }
        public bool bIntegratedBackupSystemHeating { get; set; }
        public bool bIntegratedStorageHeating { get; set; }
        public bool bQDotNIsRelativeToLowestClass { get; set; }
        public bool bQ_h_g_WP_ExternalData { get; set; }
        public bool bQ_h_s_ExternalData { get; set; }
        public bool bQ_h_s_Standard { get; set; }
        public bool bThetaSource_Standard { get; set; }
        public bool beta_WUET_Standard { get; set; }
        public bool btheta_bp_standard { get; set; }
        public bool btheta_ltc_standard { get; set; }
        /// <summary>
        /// enumBackupHeatingMode and enumCombinedOperation are int codes, while most other codes in
        /// this model are short.
        /// </summary>
        public int enumBackupHeatingMode { get; set; }
        public int enumCombinedOperation { get; set; }
        public float fCOP_C_standard_g_i { get; set; }
        public P0MonthlyValue fHDH_t { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fHDH_theta_HG { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fHDH_theta_bp { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fHDH_theta_ltc { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fHH_t { get; set; } = new P0MonthlyValue();
        public float fPhi_hp_max_plus7 { get; set; }
        public P0MonthlyValue fQ_h_f_1 { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_h_f_bu { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_h_g { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// A plain array kept next to the P0MonthlyValue fQ_h_g; the two are separate storage and
        /// are not kept in step here.
        /// </summary>
        public float[] fQ_h_g_WP { get; set; } = new float[12];
        public P0MonthlyValue fQ_h_g_aux { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_h_in { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_h_outg_bu { get; set; } = new P0MonthlyValue();
        public float[] fQ_h_s { get; set; } = new float[12];
        public P0MonthlyValue fQ_outg_h_WP { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_outg_w_WP { get; set; } = new P0MonthlyValue();
        public float[] fQ_w_f_1 { get; set; } = new float[12];
        public float[] fQ_w_f_bu { get; set; } = new float[12];
        public float[] fQ_w_f_bu_t { get; set; } = new float[12];
        public P0MonthlyValue fQ_w_g { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_w_in { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_w_outg_bu { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fThetaSource { get; set; } = new P0MonthlyValue();
        public float fW_gen_aux_sec { get; set; }
        public float[] f_LG { get; set; } = new float[12];
        public float fbeta_h_hp_a { get; set; }
        public float[] fdeltatheta_B { get; set; } = new float[12];
        public P0MonthlyValue feta_WUET { get; set; } = new P0MonthlyValue();
        public float[] ff_deltatheta { get; set; } = new float[12];
        public float fk_rd_g { get; set; }
        public P0MonthlyValue fn_hours_theta_bp { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fn_hours_theta_ltc { get; set; } = new P0MonthlyValue();
        public float[] fp_bu_h { get; set; } = new float[12];
        public float[] fp_bu_w { get; set; } = new float[12];
        public float[] fp_h_combi { get; set; } = new float[12];
        public float[] ft_ON_h_aux { get; set; } = new float[12];
        public float[] ft_ON_w_aux { get; set; } = new float[12];
        public float[] ftheta_Fortluft { get; set; } = new float[12];
        public float ftheta_HG { get; set; }
        public float ftheta_VL_max_hp { get; set; }
        public float ftheta_bp { get; set; }
        public float ftheta_i { get; set; }
        public float ftheta_ltc { get; set; }
        public short sn_bin { get; set; }
        /// <summary>
        /// Monthly COP and heat output (kW) of a hot-water heat pump at the month's source and storage temperature.
        /// </summary>
        public P0MonthlyValue fCOP_w { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fPhi_w { get; set; } = new P0MonthlyValue();
    }
}
