/*
 * Holds a zone's air-conditioning results. These are one P3ACResultDetailsZone per month for each
 * day type, monthly totals, peak powers, design flows, and supply air temperatures for the peak
 * heating and cooling cases. Many of its members share their names with the result members of
 * P3ResultsACUnit. This class has no reset of its own, so clearing it means replacing the instance
 * or its members. Each monthly ft_ value has a float companion with the suffix _r.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P3AirConditioning
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P3ResultsZone
    {
        /// <summary>
        /// Both arrays are built by Utilities.NewArray with P0MonthlyValue.NoOfMonths entries, like
        /// the unit's ResultsAC arrays, but their element type is P3ACResultDetailsZone.
        /// </summary>
        public P3ACResultDetailsZone[] ResultsAC_nutz { get; set; } = Utilities.NewArray<P3ACResultDetailsZone>(P0MonthlyValue.NoOfMonths);
        public P3ACResultDetailsZone[] ResultsAC_we { get; set; } = Utilities.NewArray<P3ACResultDetailsZone>(P0MonthlyValue.NoOfMonths);
        public P0MonthlyValue fQ_V_E_m { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_V_St_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_V_c_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_V_h_b { get; set; } = new P0MonthlyValue();
        public float fQdot_St_ac_max { get; set; }
        public float fQdot_c_ac_max { get; set; }
        public float fQdot_h_ac_max { get; set; }
        public float fVdot_ac_ABL { get; set; }
        public float fVdot_ac_ZUL { get; set; }
        public float ff_h_C { get; set; }
        public float ff_h_H { get; set; }
        public float fh_ZUL_So { get; set; }
        public float fh_ZUL_Wi { get; set; }
        public P0MonthlyValue ft_C { get; set; } = new P0MonthlyValue();
        public float ft_C_r { get; set; }
        public P0MonthlyValue ft_H { get; set; } = new P0MonthlyValue();
        public float ft_H_r { get; set; }
        public P0MonthlyValue ft_St { get; set; } = new P0MonthlyValue();
        public float ft_St_r { get; set; }
        public P0MonthlyValue ft_VB { get; set; } = new P0MonthlyValue();
        public float ft_VB_r { get; set; }
        public P0MonthlyValue ft_WRG { get; set; } = new P0MonthlyValue();
        public float ft_WRG_r { get; set; }
        /// <summary>
        /// The three peak-case floats sit beside the monthly theta_V_mech.
        /// P2NetEnergyMaximumHeatingPower also has a field named ftheta_V_mech_MaxHeatingPower, and
        /// nothing here keeps the two in step.
        /// </summary>
        public float ftheta_V_mech_MaxCoolingPowerJuly { get; set; }
        public float ftheta_V_mech_MaxCoolingPowerSeptember { get; set; }
        public float ftheta_V_mech_MaxHeatingPower { get; set; }
        public P0MonthlyValue theta_V_mech { get; set; } = new P0MonthlyValue();
    }
}
