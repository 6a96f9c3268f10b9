/*
 * A solar thermal system placed in a unit and tagged Solar by its constructor, with collector and
 * storage sizing inputs, flags for standard or external values, and monthly yields for heating and
 * hot water. LinkedStorageDHW sits beside the base LinkedStorageHeating, so a system can point to
 * a separate storage for each use.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorSolarComponent : P58HeatGeneratorComponent
    {
        public P58HeatGeneratorSolarComponent()
        {
            enumGenerationType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.Solar;
        }

        /// <summary>
        /// The four external-data series have no initializer and stay null until set, unlike the
        /// other P0MonthlyValue members here.
        /// </summary>
        public P0MonthlyValue ExternalDataFromSimulation_Aux_DHW { get; set; }
        public P0MonthlyValue ExternalDataFromSimulation_Aux_Heating { get; set; }
        public P0MonthlyValue ExternalDataFromSimulation_DHW { get; set; }
        public P0MonthlyValue ExternalDataFromSimulation_Heating { get; set; }
        public P58StorageComponent LinkedStorageDHW { get; set; }
        public float[] Theta_K_diff { get; set; } = new float[12];
        public bool bA_c_Standard { get; set; }
        public bool bOrientation_Standard { get; set; }
        public bool bQ_sys_ExternalData { get; set; }
        public bool bSlope_Standard { get; set; }
        public bool bUseClimateForMonthlyContribution { get; set; }
        /// <summary>
        /// Takes the codes of P58HeatGeneratorSolarComponentEnumSolarSize, Standard 0 or Exact 1,
        /// so the default of 0 selects the standard sizes.
        /// </summary>
        public short enumSolarSize { get; set; }
        public int enumStorageType { get; set; }
        public float fA_c { get; set; }
        public float fA_c_Erforderlich { get; set; }
        public float fDeltaTheta_KorrK { get; set; }
        public float fDeltaTheta_KorrS { get; set; }
        public float fOrientation { get; set; }
        public float fP_P_sol { get; set; }
        public P0MonthlyValue fQ_K_sol { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// Yearly scalars such as fQ_K_sol_a sit beside monthly series such as fQ_K_sol, and
        /// nothing here computes one from the other.
        /// </summary>
        public float fQ_K_sol_a { get; set; }
        public P0MonthlyValue fQ_h_sol { get; set; } = new P0MonthlyValue();
        public float fQ_sys { get; set; }
        public float fQ_sys_External { get; set; }
        public float fQ_w_outg_a { get; set; }
        public float fQ_w_s_a { get; set; }
        public P0MonthlyValue fQ_w_sol { get; set; } = new P0MonthlyValue();
        public float fQ_w_sol_a { get; set; }
        public float fR_s_loss { get; set; }
        public float fSlope { get; set; }
        public float fUA_s_total { get; set; }
        public float fV_Re_f { get; set; }
        public float fV_S_aux_optimal { get; set; }
        public float fV_S_sol_optimal { get; set; }
        public float fV_sol_ref { get; set; }
        public P0MonthlyValue f_K_w { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue ff_M { get; set; } = new P0MonthlyValue();
        public float ff_NA { get; set; }
        public float ff_h_T { get; set; }
        public float ff_s_V_aux { get; set; }
        public float ff_s_loss { get; set; }
        public float ff_slr { get; set; }
        public float fmaxqquer_sol_d { get; set; }
        public float fslr { get; set; }
        public float[] ft_P_sol { get; set; } = new float[12];
        public float ftheta_h { get; set; }
        public P0MonthlyValue qquer_sol_mth { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// ID of the hot-water storage, kept beside the object reference LinkedStorageDHW; the two
        /// are separate properties and are not kept in step.
        /// </summary>
        public string strLinkedStorageDHWID { get; set; }
    }
}
