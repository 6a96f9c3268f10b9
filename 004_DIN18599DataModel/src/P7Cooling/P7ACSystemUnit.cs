/*
 * Configuration and results of an air-conditioning unit, with its heat recovery, steam and water
 * moisteners and P3 unit results as owned objects. AddUp totals the energy results, then their
 * months, then the monthly operating data. Reset starts a new pass by resetting the energy results
 * and giving the operating data a new monthly array. Everything else, including the owned
 * sub-objects, keeps its values across Reset.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P3AirConditioning;
using DIN18599DataModel.DIN18599Enumerations;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ACSystemUnit : P0BaseClass
    {
        public void AddUp()
        {
            // Calls AddUp before AddUpMonth; the same three-call order appears in P7Circuit and
            // P7ColdGenerationUnit.
            ResultsEnergy.AddUp();
            ResultsEnergy.AddUpMonth();
            OperatingData.AddUpMonth();
        }

        public P7HeatRecovery HeatRecovery { get; set; } = new P7HeatRecovery();
        public P7OperatingData OperatingData { get; set; } = new P7OperatingData();
        public P3ResultsACUnit P3ResultsForUnit { get; set; } = new P3ResultsACUnit();
        public void Reset()
        {
            // New results and monthly operating data for the next pass; the configuration stays.
            ResultsEnergy.Reset();
            // Only Monthly is replaced: the OperatingData object and its other members survive,
            // unlike P7Circuit.Reset, which creates a whole new P7OperatingData. Any reference to
            // the old Monthly array keeps the old values.
            OperatingData.Monthly = DIN18599DataModel.DIN18599Utilities.Utilities.NewArray<P7OperatingDataMonth>(DIN18599DataModel.P0GeneralModel.P0MonthlyValue.NoOfMonths);
        }

        public P7ResultsEnergyAC ResultsEnergy { get; set; } = new P7ResultsEnergyAC();
        public P7SteamMoistener SteamMoistener { get; set; } = new P7SteamMoistener();
        public static class TypeHeatRecovery
        {
            /// <summary>
            /// Equal to the default of short, so enTypeHeatRecovery and enumTypeHeatRecovery both
            /// start as None.
            /// </summary>
            public const short None = 0;
        }

        public P7WaterMoistener WaterMoistener { get; set; } = new P7WaterMoistener();
        public bool bHasConstantVolumeFlow { get; set; }
        public bool bHasExtendedPower13779_GasFilter { get; set; }
        public bool bHasExtendedPower13779_HEPAFilter { get; set; }
        public bool bHasExtendedPower13779_HeatRecoveryClassH2orH1 { get; set; }
        public bool bIntegratedFluidCirculationSystem { get; set; }
        public bool bMechanicalVentilationSwitchedOffWhileNonOperatingTimes { get; set; }
        public bool btheta_h_ac_Standard { get; set; }
        /// <summary>
        /// enTypeHeatRecovery and enumTypeHeatRecovery are separate properties; setting one leaves
        /// the other unchanged.
        /// </summary>
        public short enTypeHeatRecovery { get; set; }
        public short enTypeHumidification { get; set; }
        public short enumTypeHeatRecovery { get; set; }
        public float fHeatRecoveryRate { get; set; }
        public float fP_sfp_ABL { get; set; }
        public float fP_sfp_ZUL { get; set; }
        public float fdelta_p_ac_ABL { get; set; }
        public float fdelta_p_ac_ZUL { get; set; }
        public float fdelta_p_const_ABL { get; set; }
        public float fdelta_p_const_ZUL { get; set; }
        public float feta_ABL { get; set; }
        public float feta_ZUL { get; set; }
        public float ftheta_ZUL_So_Design { get; set; }
        public float ftheta_ZUL_Wi_Design { get; set; }
        public float[] ftheta_h_ac_RL { get; set; } = new float[12];
        public float[] ftheta_h_ac_VL { get; set; } = new float[12];
        public P0MonthlyValue theta_ZUL_setpoint { get; set; } = new P0MonthlyValue();
        public float fVdot_mech_min_design { get; set; }
        public bool bHumidification { get; set; }
    }
}
