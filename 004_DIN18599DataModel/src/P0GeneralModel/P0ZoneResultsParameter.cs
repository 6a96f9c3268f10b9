/*
 * Per-zone store of the derived flags, areas, times, monthly values and expenditure factors
 * produced during a calculation. P0Zone.CheckConditioning and
 * CheckIfTemperatureMustBeCalculatedInUncooledZones write the conditioning flags; the other
 * members are plain properties without logic, so keeping them consistent rests with the code that
 * fills them. Every reference-typed member starts as a new object or a twelve-entry array, so a
 * fresh instance has no null children.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.EnEV;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0ZoneResultsParameter
    {
        /// <summary>
        /// IsCooled and IsHeated are the combined results that CheckConditioning derives from the
        /// ByStaticSystem and ByACSystem flags below.
        /// </summary>
        public bool IsCooled { get; set; }
        public bool IsHeated { get; set; }
        /// <summary>
        /// Its fValue is valid only after AddUp has been called on it.
        /// </summary>
        public P0HeatTransferringArea A { get; set; } = new P0HeatTransferringArea();
        public float[] A_GDF_areo { get; set; } = new float[12];
        /// <summary>
        /// A separate object from P0Zone.AutomationClassForZone; no code shown copies one into the
        /// other.
        /// </summary>
        public AutomationClassForZone AutomationClassForZone { get; set; } = new AutomationClassForZone();
        public bool HasDHWDemand { get; set; }
        /// <summary>
        /// True only when this zone is not cooled and another zone of the building is, as
        /// P0Zone.CheckIfTemperatureMustBeCalculatedInUncooledZones sets it.
        /// </summary>
        public bool IsConsideredForCalculationUncooledZones { get; set; }
        public bool IsCooledByACSystem { get; set; }
        public bool IsCooledByStaticSystem { get; set; }
        public bool IsHeatedByACSystem { get; set; }
        public bool IsHeatedByStaticSystem { get; set; }
        /// <summary>
        /// CheckConditioning sets this true exactly when IsHeated and IsCooled are both false;
        /// writing it alone breaks that link.
        /// </summary>
        public bool IsNeitherHeatedNorCooled { get; set; }
        /// <summary>
        /// Also read by P0Zone.ResetResultsObjects to decide whether P3Results is created.
        /// </summary>
        public bool IsVentilated { get; set; }
        public bool IsZoneHigherThan4mAndHasDecentralHallHeating { get; set; }
        public ResultsEnEV09MeanUandA MeanUValue { get; set; } = new ResultsEnEV09MeanUandA();
        /// <summary>
        /// The P0MonthlyValue members hold twelve months each; their fValue total is current only
        /// after AddUp, SetConstantValues or ImportFloatArray.
        /// </summary>
        public P0MonthlyValue Q_el { get; set; } = new P0MonthlyValue();
        public StatusOfCalculation StatusOfCalculation { get; set; } = new StatusOfCalculation();
        public float[] a_we { get; set; } = new float[12];
        public bool bIsNonResidentialZone { get; set; }
        public bool bMechanicalVentilationSwitchedOffWhileNonOperatingTimes { get; set; }
        public bool bPartialHeatingForSingleZoneBuildingsIsUsed { get; set; }
        public bool btheta_i_h_setpointIsBelow19 { get; set; }
        public P0MonthlyValue d_nutz { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue d_we { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// These two mirror the same-named P0Zone properties, as fA_NGF and fA_Wfl mirror
        /// P0Geometry; this class keeps no link to them.
        /// </summary>
        public short enumOperationModeHeatingNonOperatingTimes { get; set; }
        public short enumOperationModeHeatingOperatingTimes { get; set; }
        public ResultsEnEVWindowWallRatio f { get; set; } = new ResultsEnEVWindowWallRatio();
        public float fA_B { get; set; }
        public float fA_N { get; set; }
        public float fA_NGF { get; set; }
        public float fA_Wfl { get; set; }
        public float fA_for_WBCalculation { get; set; }
        public float fDeltaTheta_EMS { get; set; }
        public float fDelta_U_WB { get; set; }
        public float fH_T_rel_18599 { get; set; }
        public float fH_T_rel_IncludingFX { get; set; }
        public float fHeatRecoveryRate { get; set; }
        public P0MonthlyValue fQ_w_b { get; set; } = new P0MonthlyValue();
        public float fQ_w_b_d { get; set; }
        public float fTheta_u_Jan { get; set; }
        public float fV { get; set; }
        public float fVdot_a { get; set; }
        public float fVdot_z_ABL_tot { get; set; }
        public float fVdot_z_ZUL_tot { get; set; }
        public float fVirtualFx { get; set; }
        public float fa_tb { get; set; }
        public float fd_nutz_a { get; set; }
        public float fd_op_a { get; set; }
        public float fe_wind { get; set; }
        public float ff_ADT { get; set; }
        public float ff_adapt { get; set; }
        public float ff_wind { get; set; }
        public float fn_50 { get; set; }
        public float fn_nutz { get; set; }
        public float fq_50 { get; set; }
        public float fq_I_fac { get; set; }
        public float fq_I_p { get; set; }
        public float ft_day { get; set; }
        public float ft_h_op_d { get; set; }
        public float ft_night { get; set; }
        public float ft_nutz_d { get; set; }
        public float ft_v_op_d { get; set; }
        public float ftheta_i_h_min { get; set; }
        public float ftheta_i_h_setpoint { get; set; }
        public short sn_sp { get; set; }
        /// <summary>
        /// e_f and e_p hold their fe only after GetExpenditureFactor has been called with fInput
        /// and fOutput set.
        /// </summary>
        public P0ZoneResultsParameterE_f e_f { get; set; } = new P0ZoneResultsParameterE_f();
        public P0ZoneResultsParameterE_p e_p { get; set; } = new P0ZoneResultsParameterE_p();
        public float fE_m { get; set; }
    }
}
