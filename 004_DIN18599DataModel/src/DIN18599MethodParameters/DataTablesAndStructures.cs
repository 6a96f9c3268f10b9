/*
 * Holds each table of one database edition as a public field, grouped by part, for the
 * method-parameter classes to index. Each field is an array, a hashtable, a string or a single
 * float; an array's rank and element type fix how many indices a reader passes. Apart from
 * m_Part10_UserProfiles, which starts as an empty IBPHashtable, each reference field is null until
 * filled, and the single float starts at 0. MethodParameters.SetDataBaseobject passes one instance
 * to all part objects, so they share these arrays. The class is serializable and excludes no
 * field, so binary serialization writes every table with it.
 */
using System;
using System.Collections;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.DIN18599MethodParameters
{
    /// <summary>
    /// The tables of one edition of the method parameters, read from the kernel's database
    /// resource. The method-parameter classes of each part look their values up here.
    /// </summary>
    [Serializable]
    public class DataTablesAndStructures
    {
        /// <summary>
        /// Names the edition of the database.
        /// </summary>
        public string strDatabaseID;

        // P1 tables
        public IBPHashtable m_P1_EnergySources;

        // P4 tables
        public s2DPoint[,,,] m_Part4_arC_TL_Vers_RL;
        /// <summary>
        /// The SA and SNA variants differ in shape: this one is a one-index float list, while
        /// m_Part4_arC_TL_Vers_SNA takes four indices like the RL table above it.
        /// </summary>
        public float[] m_Part4_arC_TL_Vers_SA;
        public s2DPoint[,,,] m_Part4_arC_TL_Vers_SNA;
        public float[,,] m_Part4_arC_TL_kon;
        public s2DPoint[] m_Part4_arfD_a;
        public float[] m_Part4_arfa_1;
        public float[] m_Part4_arfa_2;
        public float[] m_Part4_arfa_3;
        public s2DPoint[,] m_Part4_arfeta_R;
        public s2DPoint[,,,] m_Part4_arfeta_R_LB;
        public s2DPoint[,,,] m_Part4_arfeta_R_SD;
        public float[] m_Part4_arfk_L;
        public s2DPoint[,] m_Part4_arfk_R;
        /// <summary>
        /// There are two fields under this name: this one-index float list and, below it, a
        /// two-index s2DPoint table with 2018 in its name; they are separate arrays, so filling one
        /// leaves the other untouched.
        /// </summary>
        public float[] m_Part4_arfp_lx;
        public s2DPoint[,] m_Part4_arfp_lx2018;
        public float[] m_Part4_arft_rel_TL_SA;
        public float[] m_Part4_arft_rel_TL_SNA;
        public float[,] m_Part4_arny_mth;
        public float[] m_Part4_fC_Prae_kon;
        public float[] m_Part4_fk_BG;

        // P5 tables
        public float[,] m_Part5_B_DS;
        public s21DPoint[,,,] m_Part5_BoilerStandardBoundary;
        public float[,,,,] m_Part5_COP_Phi;
        /// <summary>
        /// ArrayList holds untyped objects, so a reader casts each element it takes from a cell of
        /// these two-index tables; in a freshly created array, each cell is null until a list is
        /// placed there.
        /// </summary>
        public ArrayList[,] m_Part5_COP_Sinks;
        public ArrayList[,] m_Part5_COP_Sources;
        /// <summary>
        /// Each COP_i table below has a Phi_g_i table with the same suffix starting at
        /// m_Part5_Phi_g_i_AirToAirGas20, making sixteen pairs in all.
        /// </summary>
        public s21DPoint[] m_Part5_COP_i_AirToAirGas20;
        /// <summary>
        /// The air-, brine- and water-to-water COP_i tables hold s23DPoint elements, while their
        /// Phi_g_i partners hold s21DPoint elements, so the two sides of such a pair are read as
        /// different element types.
        /// </summary>
        public s23DPoint[] m_Part5_COP_i_AirToWater35;
        public s23DPoint[] m_Part5_COP_i_AirToWater50;
        public s21DPoint[] m_Part5_COP_i_AirToWaterGas40;
        public s21DPoint[] m_Part5_COP_i_AirToWaterGas50;
        public s21DPoint[] m_Part5_COP_i_AirToWaterGas55;
        public s23DPoint[] m_Part5_COP_i_BrineToWater35;
        public s23DPoint[] m_Part5_COP_i_BrineToWater50;
        public s21DPoint[] m_Part5_COP_i_H2OToLiBr30;
        public s21DPoint[] m_Part5_COP_i_H2OToLiBr34;
        public s21DPoint[] m_Part5_COP_i_H2OToLiBr37;
        public s21DPoint[] m_Part5_COP_i_NH3ToH2O40;
        public s21DPoint[] m_Part5_COP_i_NH3ToH2O45;
        public s21DPoint[] m_Part5_COP_i_NH3ToH2O55;
        public s23DPoint[] m_Part5_COP_i_WaterToWater35;
        public s23DPoint[] m_Part5_COP_i_WaterToWater50;
        /// <summary>
        /// C_P, f_M and f_NA each come as a P5 field and a P8 field of the same shape, as two-index
        /// float, float list and s22DPoint list respectively.
        /// </summary>
        public float[,] m_Part5_C_P_P5;
        public float[,] m_Part5_C_P_P8;
        public s21DPoint[] m_Part5_C_dt_Absorption;
        public float[] m_Part5_D_DS;
        public float[,] m_Part5_Factor_G;
        public float[,] m_Part5_Factor_H;
        public float[] m_Part5_L_decentral;
        public float[] m_Part5_LowerClassLimit;
        public float[] m_Part5_OperatingPointClass;
        public float[] m_Part5_P8GeneralData;
        public float[,,] m_Part5_P8SolarGeneralData;
        public float[] m_Part5_P_C;
        public float[] m_Part5_P_V;
        public float[] m_Part5_P_h_aux_HallAir;
        public float[] m_Part5_P_h_aux_HallRadiant;
        public float[] m_Part5_P_h_ce_aux_HallAir;
        public s21DPoint[] m_Part5_Paux_P0_SorptionHeatPump;
        public s21DPoint[] m_Part5_Paux_av_Air_SorptionHeatPump;
        public s21DPoint[] m_Part5_Paux_av_SorptionHeatPump;
        public s21DPoint[] m_Part5_Phi_g_i_AirToAirGas20;
        public s21DPoint[] m_Part5_Phi_g_i_AirToWater35;
        public s21DPoint[] m_Part5_Phi_g_i_AirToWater50;
        public s21DPoint[] m_Part5_Phi_g_i_AirToWaterGas40;
        public s21DPoint[] m_Part5_Phi_g_i_AirToWaterGas50;
        public s21DPoint[] m_Part5_Phi_g_i_AirToWaterGas55;
        public s21DPoint[] m_Part5_Phi_g_i_BrineToWater35;
        public s21DPoint[] m_Part5_Phi_g_i_BrineToWater50;
        public s21DPoint[] m_Part5_Phi_g_i_H2OToLiBr30;
        public s21DPoint[] m_Part5_Phi_g_i_H2OToLiBr34;
        public s21DPoint[] m_Part5_Phi_g_i_H2OToLiBr37;
        public s21DPoint[] m_Part5_Phi_g_i_NH3ToH2O40;
        public s21DPoint[] m_Part5_Phi_g_i_NH3ToH2O45;
        public s21DPoint[] m_Part5_Phi_g_i_NH3ToH2O55;
        public s21DPoint[] m_Part5_Phi_g_i_WaterToWater35;
        public s21DPoint[] m_Part5_Phi_g_i_WaterToWater50;
        public float[] m_Part5_R_F;
        public float[,] m_Part5_Theta_L_Hall_Radiation;
        public float[,,] m_Part5_Theta_L_Hall_WarmAir;
        public float[,,] m_Part5_U_Pipe_Insulated;
        public float[] m_Part5_U_Pipe_OuterWall;
        public float[] m_Part5_U_Pipe_OuterWall_Usable;
        public float[] m_Part5_U_Pipe_UnIsulated;
        public float[] m_Part5_UpperClassLimit;
        /// <summary>
        /// Part 5's c1 to c3 take three indices; part 8's c1 to c4 further down take four, and they
        /// are separate fields.
        /// </summary>
        public float[,,] m_Part5_c1;
        public float[,,] m_Part5_c2;
        public float[,,] m_Part5_c3;
        public float[,,] m_Part5_deltaTheta_ctr_Panel;
        public float[,] m_Part5_deltaTheta_ctr_Radiant;
        public float[,,] m_Part5_deltaTheta_hydr;
        public float[] m_Part5_eta_B1_Panel;
        public float[] m_Part5_eta_B2_Panel;
        public float[,] m_Part5_eta_B_Hall;
        public float[] m_Part5_eta_C_Hall;
        public float[,] m_Part5_eta_C_Panel;
        public float[] m_Part5_eta_C_Radiator;
        public s21DPoint[] m_Part5_eta_L1_Radiator;
        public s21DPoint[] m_Part5_eta_L1_Radiator_SinglePipeSystems;
        public float[] m_Part5_eta_L2_Radiator;
        public s21DPoint[,,,] m_Part5_eta_L_Hall;
        public float[] m_Part5_eta_L_Panel;
        public float[,] m_Part5_eta_b_Hall_Floor;
        public float[,] m_Part5_eta_b_Hall_Radiation;
        public float[,] m_Part5_eta_ctr_Hall;
        public s21DPoint[] m_Part5_eta_h_SorptionHeatPump;
        public float[,,] m_Part5_eta_h_ce_Air;
        public float[,,] m_Part5_eta_h_ce_Electric;
        public float[] m_Part5_eta_h_ce_TABS;
        public float[,] m_Part5_eta_h_gen;
        public float[,,] m_Part5_f_HN_solar;
        public float[] m_Part5_f_HallHeating;
        public float[] m_Part5_f_M_P5;
        public float[] m_Part5_f_M_P8;
        public s22DPoint[] m_Part5_f_NA_P5;
        public s22DPoint[] m_Part5_f_NA_P8;
        public float[] m_Part5_f_Radiant;
        public s22DPoint[] m_Part5_f_deltatheta;
        public s22DPoint[] m_Part5_f_h_T;
        public float[] m_Part5_f_h_ce_aux_Central;
        public float[] m_Part5_f_h_ce_aux_Decentral;
        public float[] m_Part5_f_hydr;
        /// <summary>
        /// The 2018 Air and Water tables share one shape, two-index s21DPoint, so they are read
        /// with the same pair of indices.
        /// </summary>
        public s21DPoint[,] m_Part5_f_pint_2018_Air;
        public s21DPoint[,] m_Part5_f_pint_2018_Water;
        public s21DPoint[,] m_Part5_f_pl_DirectEvaporation;
        public s22DPoint[] m_Part5_f_pl_FanCoilRadiator;
        public s22DPoint[,] m_Part5_f_pl_FloorHeating;
        public s22DPoint[] m_Part5_f_slr;
        public float[,] m_Part5_n_theta_1k;
        public float[,] m_Part5_n_theta_Classes;
        public float[,] m_Part5_q_sol_horiz;
        public float[,] m_Part5_q_sol_s45;
        public float[,] m_Part5_thetaDiff_solar;
        public float[] m_Part5_theta_Brine_Downhole_Monthly;
        public float[] m_Part5_theta_Brine_Monthly;
        public s21DPoint[] m_Part5_theta_Brine_OutsideAir;
        public float[] m_Part5_theta_GroundWater_Monthly;
        public s21DPoint[] m_Part5_theta_GroundWater_OutsideAir;
        public float[] m_Part5_theta_e_1k;
        public float[] m_Part5_theta_e_Monthly;
        public float[] m_Part5_theta_g_test_100;
        public float[] m_Part5_theta_g_test_pl;
        public float[] m_Part5_theta_prim_DS;

        // P8 tables
        public float[,,,] m_Part8_c1;
        public float[,,,] m_Part8_c2;
        public float[,,,] m_Part8_c3;
        public float[,,,] m_Part8_c4;

        // P9 tables of part 5
        public float[] m_Part9_K_pk;
        /// <summary>
        /// These sit under the part 5 heading but carry the Part9 prefix; m_Part9_K_pk_age in the
        /// P9 group is a separate two-index table.
        /// </summary>
        public float[,] m_Part9_MicroCHP;
        public float[,] m_Part9_f_perf;

        // P6 tables
        public float[] m_Part6_DeltaThetaRV;
        public float[,] m_Part6_EER;
        public float[,] m_Part6_F_Gt_Vorw;
        public float[,,] m_Part6_PLVAV;
        public float[,] m_Part6_U_pipe_rv;
        /// <summary>
        /// The only int table here, so its values are read as whole numbers with no float
        /// conversion.
        /// </summary>
        public int[,,] m_Part6_WP_H_DH;
        public float[,] m_Part6_epsilon_el_h_WP;
        public float[,,] m_Part6_eta_rc_ce;
        public float[] m_Part6_eta_rc_ce_theta_cw;
        public float[,] m_Part6_eta_rv_ce_aboveInternalTemperature;
        public float[] m_Part6_eta_rv_ce_belowInternalTemperature;
        public float[] m_Part6_f_T;
        public float[] m_Part6_f_V;
        public float[,] m_Part6_f_c_limit_ced;
        public float[,] m_Part6_f_c_limit_g;
        public float[,] m_Part6_f_ce;
        public float[] m_Part6_f_theta;
        public float[] m_Part6_f_v_WUET_Dicht;
        public float[] m_Part6_f_v_WUET_Frost;
        public float[] m_Part6_f_v_WUET_Waerme;
        public float[,] m_Part6_p_el_Vent;
        public float[,] m_Part6_p_el_h_WP;
        public float[,] m_Part6_t_on_h_max_i;
        public float[] m_Part6_theta_source_h_WP;
        public float[] m_Part6_theta_source_i;
        public float[,,,] m_Part6_zeta;
        /// <summary>
        /// Part 7 has zeta_ThetaCold and zeta_ThetaHeat fields under the same names; they are
        /// distinct arrays, so writing one part's values does not change the other's.
        /// </summary>
        public float[] m_Part6_zeta_ThetaCold;
        public float[] m_Part6_zeta_ThetaHeat;

        // P7 tables
        public float[] m_Part7_C_P1;
        public float[] m_Part7_C_P2;
        /// <summary>
        /// Takes five indices, the most of any part 7 table.
        /// </summary>
        public float[,,,,] m_Part7_EER_GS;
        public s20DPoint[,] m_Part7_EER_GW;
        /// <summary>
        /// The direct and indirect EER tables come in pairs: the air tables take three indices and
        /// the water tables take four.
        /// </summary>
        public s20DPoint[,,] m_Part7_EER_air_direct;
        public s20DPoint[,,] m_Part7_EER_air_indirect;
        public float[] m_Part7_EER_room;
        public s20DPoint[,,,] m_Part7_EER_water_direct;
        public s20DPoint[,,,] m_Part7_EER_water_indirect;
        public float[] m_Part7_GS_ES_i;
        public float[] m_Part7_GS_lt_ES;
        public float[,] m_Part7_GroundCombinedChiller;
        public float[,] m_Part7_PLV_AV_AC;
        public float[,,,] m_Part7_PLV_AV_Air;
        public float[,,] m_Part7_PLV_AV_Ground;
        public float[,,,] m_Part7_PLV_AV_Water;
        public float[,] m_Part7_PLV_AV_and_f_R_AV;
        public float[] m_Part7_P_el_av_rot;
        public float[,,] m_Part7_P_el_mh;
        public float[] m_Part7_StandardBoundary;
        public float[] m_Part7_eta_C_s;
        public s20DPoint[,] m_Part7_eta_c_ac_ce;
        public s20DPoint[,,] m_Part7_eta_c_ac_ce_sens;
        public s20DPoint[,,] m_Part7_eta_c_ac_d;
        public s20DPoint[,] m_Part7_eta_c_ce;
        public s20DPoint[,] m_Part7_eta_c_ce_sens;
        public s20DPoint[,] m_Part7_eta_c_d;
        /// <summary>
        /// The only bool table: each index yields a flag rather than a number.
        /// </summary>
        public bool[] m_Part7_eta_c_ventilation_2018;
        public float[] m_Part7_fTheta_for_f_FC;
        /// <summary>
        /// Per the summary of enumCalcModePump, its simplified modes Black (1) and Orange (2) are
        /// counted from 1 as columns of this table, whereas Normal (0) stands for the detailed
        /// method.
        /// </summary>
        public float[,] m_Part7_fZ_SimplDist;
        /// <summary>
        /// f_FC exists for air, water and parallel water, and f_R_FC only for water and parallel
        /// water; all five are four-index float tables.
        /// </summary>
        public float[,,,] m_Part7_f_FC_Air;
        public float[,,,] m_Part7_f_FC_Water;
        public float[,,,] m_Part7_f_FC_Water_Parallel;
        public float[,,,] m_Part7_f_R_FC_Water;
        public float[,,,] m_Part7_f_R_FC_Water_Parallel;
        public float[,] m_Part7_f_SP;
        public s20DPoint[,] m_Part7_f_c_ce_aux_ColdWater;
        public float[] m_Part7_f_c_ce_aux_DirectEvaporation;
        public float[] m_Part7_f_m_ac_f;
        public float[,,] m_Part7_f_mh;
        public float[,] m_Part7_ff_SeqPar;
        public float[,,,] m_Part7_q_ES;
        public float[,,] m_Part7_q_R_elektr;
        public float[,] m_Part7_t_j;
        public s20DPoint[,,,] m_Part7_zeta;
        /// <summary>
        /// This float table sits beside the s20DPoint zeta table above it; the chiller enums state
        /// that 2011 tables cover compressor types 0 to 7 and refrigerants 0 to 3, so
        /// TurboCompressorAirCooled (8), R1233zd (4) and R1234ze (5) fall outside any 2011 table
        /// indexed by them.
        /// </summary>
        public float[,,,] m_Part7_zeta_2011;
        public float[] m_Part7_zeta_ThetaCold;
        public float[] m_Part7_zeta_ThetaHeat;

        // P9 tables
        public float[,] m_Part9_Battery;
        public float[,] m_Part9_K_pk_age;
        public float[] m_Part9_t_d_ESP;
        public float[] m_Part9_t_d_HP;

        // EnEV 2009 tables
        public float[,] m_ENEV09_arRefValsForCeTypes;
        /// <summary>
        /// This sits beside the reference table for ce types, whose rows EnEV09Enums gives as
        /// element types 1 to 15.
        /// </summary>
        public float[,] m_ENEV09_arRefValsForFsTypes;

        // P2 tables
        public float[,,] m_Part2_Fx;
        /// <summary>
        /// n_50 and q_50 share one shape, two-index float.
        /// </summary>
        public float[,] m_Part2_n_50;
        public float[,] m_Part2_q_50;
        /// <summary>
        /// There are three pairs here: gamma_F_h, gamma_F_o and gamma_F_f are one-index lists, each
        /// beside a three-index F table with the same letter.
        /// </summary>
        public float[] m_Part2_gamma_F_h;
        public float[,,] m_Part2_F_h;
        public float[] m_Part2_gamma_F_o;
        public float[,,] m_Part2_F_o;
        public float[] m_Part2_gamma_F_f;
        public float[,,] m_Part2_F_f;
        public float[,,] m_Part2_fa;

        // P3 tables
        public float[] m_Part3_OperatingHours;
        public float[] m_Part3_HeatRecoveryRates;
        /// <summary>
        /// The Table 4 and Table 3 tables are separate fields of the same three-index shape.
        /// </summary>
        public float[,,] m_Part3_theta_V_mech_Table4;
        public float[] m_Part3_SupplySetpoints;
        public float[,,] m_Part3_theta_V_mech_Table3;
        public float[,] m_Part3_DesignValuesOutdoorAir;
        public float[,,] m_Part3_DesignValuesExtractAir;
        /// <summary>
        /// Takes six indices, the highest rank of any table in this class; the default parameters
        /// below take five.
        /// </summary>
        public float[,,,,,] m_Part3_ACDefaultCharacteristics;
        public float[,,,,] m_Part3_ACDefaultParameters;

        // P10 tables
        public string m_Part10_RefClimateID;
        /// <summary>
        /// The reference climate's ID and name are plain strings, null until set.
        /// </summary>
        public string m_Part10_RefClimateName;
        public float[] m_Part10_theta_e;
        public float[] m_Part10_WindSpeed;
        public float[,,] m_Part10_I_s;
        public float[,] m_Part10_I_s_max_July;
        public float[,] m_Part10_I_s_max_September;
        public float[] m_Part10_theta_e_Design;
        /// <summary>
        /// A single value rather than a table: it is 0 until set and is read without an index.
        /// </summary>
        public float m_Part10_SupplyAirChange;
        /// <summary>
        /// The only field with an initializer, so a new instance starts with an empty hashtable
        /// rather than null; binary deserialization restores the stored hashtable without running
        /// the initializer.
        /// </summary>
        public IBPHashtable m_Part10_UserProfiles = new IBPHashtable();
    }
}
