/*
 * Holds an air-handling unit's configuration together with the results that zones add into it. The
 * flags, bounds and PartLoadCases describe the unit. The monthly arrays, monthly totals and peak
 * floats build up during a run. ResetResults replaces or zeroes the results so sums from an
 * earlier run do not carry over. It must therefore run before zones add their results, and it does
 * not touch the configuration.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599Utilities;

namespace DIN18599DataModel.P3AirConditioning
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P3ResultsACUnit
    {
        public bool bHasExhaustAir { get; set; }
        public bool bHasSupplyAir { get; set; }
        public bool bHumidificationWithoutTolerance { get; set; }
        public bool bInterpolate { get; set; }
        public bool bWithHeatRecovery { get; set; }
        public bool bWithHumidification { get; set; }
        public bool bWithHumidificationByEvaporation { get; set; }
        public bool bWithHumidificationBySteam { get; set; }
        public P0MonthlyValue d_nutz { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue d_we { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// fFacInterpolation, feta_WRG and ft_v_op_d are not reset by ResetResults, so they keep
        /// their values across runs.
        /// </summary>
        public float fFacInterpolation { get; set; }
        public float fVdot_ac_ABL { get; set; }
        public float fVdot_ac_ZUL { get; set; }
        public float feta_WRG { get; set; }
        public float ft_v_op_d { get; set; }
        public string strSystemIDLowerBound { get; set; }
        public string strSystemIDUpperBound { get; set; }
        public IBPArrayList<P3PartLoadVolumeFlow> PartLoadCases { get; set; } = new IBPArrayList<P3PartLoadVolumeFlow>();
        /// <summary>
        /// Clears what the zones add into the unit on each run (monthly results of usage and
        /// non-usage days, monthly totals, peak powers and design flows). The unit's
        /// configuration from the consistency check (flags, part-load cases) stays.
        /// </summary>
        public void ResetResults()
        {
            // New arrays of NoOfMonths entries replace the old ones rather than clearing them in
            // place, so a caller still holding a previous array keeps the old values.
            ResultsAC_nutz = Utilities.NewArray<ResultsAC_nutz>(P0MonthlyValue.NoOfMonths);
            ResultsAC_we = Utilities.NewArray<ResultsAC_we>(P0MonthlyValue.NoOfMonths);
            // Each monthly total becomes a new P0MonthlyValue, so a reference taken before the
            // reset no longer sees the unit's current figures.
            fQ_V_E_m = new P0MonthlyValue();
            fQ_V_St_b = new P0MonthlyValue();
            fQ_V_c_b = new P0MonthlyValue();
            fQ_V_h_b = new P0MonthlyValue();
            ft_C = new P0MonthlyValue();
            ft_H = new P0MonthlyValue();
            ft_St = new P0MonthlyValue();
            ft_VB = new P0MonthlyValue();
            ft_WRG = new P0MonthlyValue();
            // Peak powers restart at 0.
            fQdot_St_ac_max = 0;
            fQdot_c_ac_max = 0;
            fQdot_h_ac_max = 0;
            // The two design flows are declared among the configuration members but are cleared
            // here, so they count as results. fd_op_a is not cleared and keeps its value.
            fVdot_ac_ABL = 0;
            fVdot_ac_ZUL = 0;
        }

        public ResultsAC_nutz[] ResultsAC_nutz { get; set; } = Utilities.NewArray<ResultsAC_nutz>(P0MonthlyValue.NoOfMonths);
        public ResultsAC_we[] ResultsAC_we { get; set; } = Utilities.NewArray<ResultsAC_we>(P0MonthlyValue.NoOfMonths);
        public bool bIsKVS { get; set; }
        public bool bIsVVS { get; set; }
        public bool bWithCooling { get; set; }
        public bool bWithHeating { get; set; }
        public P2Enums.AirConditioning enAirConditioning { get; set; }
        public P3Enums.HumidificationRequirement enHumidificationRequirement { get; set; }
        public P0MonthlyValue fQ_V_E_m { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_V_St_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_V_c_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_V_h_b { get; set; } = new P0MonthlyValue();
        public float fQdot_St_ac_max { get; set; }
        public float fQdot_c_ac_max { get; set; }
        public float fQdot_h_ac_max { get; set; }
        public P0MonthlyValue ft_C { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue ft_H { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue ft_St { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue ft_VB { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue ft_WRG { get; set; } = new P0MonthlyValue();
        public float fd_op_a { get; set; }
    }
}
