/*
 * A combined heat and power generator component. Its constructor presets the MicroCHP type, and
 * the rest is stored settings and results with no logic. Monthly series come in two forms,
 * P0MonthlyValue objects and twelve-entry float arrays, all created at construction. The annual
 * *_a figures are plain floats that nothing in this class derives from the monthly series.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P9CombinedHeatPowerGeneration : P58HeatGeneratorComponent
    {
        public P9CombinedHeatPowerGeneration()
        {
            enumGenerationType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.MicroCHP;
        }

        /// <summary>
        /// A P0MonthlyValue series. fQ_h_outg_CHP is the same, while fQ_f_Bonus and the heat output
        /// series for HP and DHW are float arrays.
        /// </summary>
        public P0MonthlyValue Q_f_prod_CHP { get; set; } = new P0MonthlyValue();
        public bool bAccountElectricalEnergyCHPInP1 { get; set; }
        public bool bC_Standard { get; set; }
        public bool bCalculateLoadingLevelCHP { get; set; }
        public bool bCapacityInsteadOfUtilisationLevel { get; set; }
        public bool bCombinedHeatingDHW { get; set; }
        public bool bConsiderNetworkToTransferStation { get; set; }
        public bool bFuelCellModulates { get; set; }
        public bool bFuelCellModulatesWithUnknownEtas { get; set; }
        public bool bbeta_Standard { get; set; }
        /// <summary>
        /// Stored as a short. The enumCHPType enum in this namespace numbers its members from
        /// FuelCell = 0 to UserDefined = 4, so a cast between the two maps these values, for
        /// example 2 to MicroSorption.
        /// </summary>
        public short enumCHPType { get; set; }
        public float fC { get; set; }
        public float fCO2 { get; set; }
        public float fChi_mod_op { get; set; }
        public float fE_CHP_a { get; set; }
        public float fP_el_CHP { get; set; }
        public float fP_el_CHP_BOL { get; set; }
        public float fP_el_CHP_Pint_lower { get; set; }
        public float fP_el_CHP_Pint_lower_BOL { get; set; }
        public float fP_el_CHP_Pint_lower_design { get; set; }
        public float fP_el_CHP_Pint_op { get; set; }
        public float fP_min { get; set; }
        public float fP_min_design { get; set; }
        public float fP_star_th_CHP { get; set; }
        public float fP_th_CHP { get; set; }
        public float fP_th_CHP_m { get; set; }
        public float fP_th_CHP_w { get; set; }
        public float fP_w_outg { get; set; }
        public float fP_w_th_CHP_BOL { get; set; }
        public float fP_w_th_CHP_Pint_lower { get; set; }
        public float fP_w_th_CHP_Pint_lower_BOL { get; set; }
        public float fQ_Netz_a { get; set; }
        /// <summary>
        /// Twelve zeros at construction. fQ_f_Bonus_a beside it is not computed from this array
        /// here.
        /// </summary>
        public float[] fQ_f_Bonus { get; set; } = new float[12];
        public float fQ_f_Bonus_a { get; set; }
        public float fQ_h_f_CHP_a { get; set; }
        public float fQ_h_f_a { get; set; }
        public P0MonthlyValue fQ_h_outg_CHP { get; set; } = new P0MonthlyValue();
        public float fQ_h_outg_CHP_a { get; set; }
        /// <summary>
        /// The arrays for HP heat and for DHW from CHP and HP each start as twelve zeros and are
        /// stored as given when replaced.
        /// </summary>
        public float[] fQ_h_outg_HP { get; set; } = new float[12];
        public float fQ_h_outg_HP_a { get; set; }
        public float[] fQ_w_outg_CHP { get; set; } = new float[12];
        public float[] fQ_w_outg_HP { get; set; } = new float[12];
        public float fTheta_Grenz { get; set; }
        public float fV_PS { get; set; }
        public float fW_f_CHP { get; set; }
        public float fW_f_CHP_a { get; set; }
        public float fbeta { get; set; }
        public float fd_CHP { get; set; }
        public float feta_CHP { get; set; }
        public float feta_CHP_BOL { get; set; }
        public float feta_HN { get; set; }
        public float feta_HN_design { get; set; }
        public float feta_el_CHP { get; set; }
        public float feta_el_CHP_BOL { get; set; }
        public float feta_el_CHP_Pint_lower { get; set; }
        public float feta_el_CHP_Pint_lower_BOL { get; set; }
        public float feta_th_CHP { get; set; }
        public float feta_th_CHP_m { get; set; }
        public float feta_w_CHP_Pint_lower { get; set; }
        public float feta_w_th_CHP { get; set; }
        public float feta_w_th_CHP_Pint_lower_BOL { get; set; }
        public float ff_p { get; set; }
    }
}
