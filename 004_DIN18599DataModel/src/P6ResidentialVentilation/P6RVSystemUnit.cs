/*
 * Configuration and results of a ventilation unit: flags, short codes and scalars, twelve-entry
 * arrays and P0MonthlyValue results, with fresh operating data and energy results created per
 * instance. Nothing here computes or resets anything, so values persist until the calculation
 * overwrites them.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6RVSystemUnit : P0BaseClass
    {
        /// <summary>
        /// No initializer: null until a building is assigned.
        /// </summary>
        public DIN18599Building Building { get; set; }
        public P5OperatingData OperatingData { get; set; } = new P5OperatingData();
        public P5ResultsEnergyHeat ResultsEnergy { get; set; } = new P5ResultsEnergyHeat();
        public bool bCalculateAuxiliaryEnergyControl { get; set; }
        public bool bCalculateAuxiliaryEnergyFans { get; set; }
        public bool bElectricalPreheating { get; set; }
        public bool bRVHeatExchanger { get; set; }
        public bool bf_z_Standard { get; set; }
        public bool bp_el_Vent_Standard { get; set; }
        public bool btheta_L_m_Abluft_Standard { get; set; }
        public bool btheta_L_m_Zuluft_Standard { get; set; }
        /// <summary>
        /// An int while the other codes are short, so copying it into a short field needs an
        /// explicit cast.
        /// </summary>
        public int enumDefrostingOperation { get; set; }
        public short enumFanType { get; set; }
        public short enumRVOperatingMode { get; set; }
        /// <summary>
        /// Twelve-entry arrays such as this can be replaced wholesale by any caller; nothing here
        /// checks the new length.
        /// </summary>
        public float[] fF_Gt_Vorw { get; set; } = new float[12];
        public float fP_el_Reg { get; set; }
        public P0MonthlyValue fQ_Reg_aux { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_Vent_aux { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_Vorw_aux { get; set; } = new P0MonthlyValue();
        public float feta_WRG { get; set; }
        public float[] feta_WUET_mth { get; set; } = new float[12];
        public float ff_EWUET { get; set; }
        public float ff_z { get; set; }
        public float fp_el_Vent { get; set; }
        public float ftheta_ActivationFrostPrevention { get; set; }
        /// <summary>
        /// Separate from the same-named fields of P6OperatingConfiguration; the two are not kept in
        /// step here.
        /// </summary>
        public float[] ftheta_L_m_Abluft { get; set; } = new float[12];
        public float[] ftheta_L_m_Zuluft { get; set; } = new float[12];
        public float ftheta_Zuluft_Auslegung { get; set; }
        public short sSystemAge { get; set; }
    }
}
