/*
 * Stores the outcome of a PV check: the deduction and eligible amount, the limits it was checked
 * against, minimum battery and peak-power sizes for a bonus with flags for whether they are met,
 * total power and whether the detailed method was used.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsGEG20PVResults
    {
        public bool bPV_Battery_large_enough { get; set; }
        public bool bPeakPower_high_enough { get; set; }
        public float fDeduction { get; set; }
        public float fEligibleAmount { get; set; }
        public float fLimit_Q_Ertrag { get; set; }
        public float fLimit_Q_P { get; set; }
        public float fLimit_Q_P_ref { get; set; }
        public float fMinimumSizeOfBatteryForBonus { get; set; }
        public float fMinimumSizeOfPeakPowerForBonus { get; set; }
        public float fP_total { get; set; }
        public float fQ_e_AT { get; set; }
        /// <summary>
        /// No initialiser, so it stays null until a caller assigns a monthly series.
        /// </summary>
        public P0MonthlyValue PVProducedAndUsed { get; set; }
        public bool bUseDetailedMethod { get; set; }
    }
}
