/*
 * Settings of a residential ventilation unit: flags, codes stored as shorts, and efficiency and
 * correction values. One monthly series is created at construction.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class LinkedRVUnit
    {
        public bool bImprovedStandardBoundary { get; set; }
        public bool bRVHeatExchanger { get; set; }
        public bool bSystemAgeUpTo1999 { get; set; }
        public bool beta_WRG_Standard { get; set; }
        public short enumAirTightnessVentilationUnit { get; set; }
        public short enumDefrostingOperation { get; set; }
        public short enumHeatLossVentilationUnit { get; set; }
        /// <summary>
        /// Stored as a short, like the other enum-named codes here, so no set of allowed values is
        /// enforced.
        /// </summary>
        public short enumRVOperatingMode { get; set; }
        public short enumSwitchOffSupplyFan { get; set; }
        public float feta_WRG { get; set; }
        /// <summary>
        /// The only monthly series in this class; it starts empty rather than null.
        /// </summary>
        public P0MonthlyValue feta_WUET_mth { get; set; } = new P0MonthlyValue();
        public float ff_v_WUET_Dicht { get; set; }
        public float ff_v_WUET_Frost { get; set; }
        public float ff_v_WUET_Waerme { get; set; }
        public float ftheta_ex_design { get; set; }
    }
}
