/*
 * Holds the state of one residential-ventilation heat pump: configuration flags, three arrays of
 * per-bin results, and many twelve-entry arrays and P0MonthlyValue results that a calculation
 * fills. Reset clears only the two summed output arrays and four P0MonthlyValue results, so every
 * other result keeps the last pass's numbers until overwritten. The bin property shares the base
 * class's storage, while binDHW keeps its own.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;
using System.Collections.Generic;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6HeatGeneratorHeatPumpComponent : P58HeatGeneratorComponent
    {
        public P6HeatGeneratorHeatPumpComponent()
        {
            // Set after the base constructor runs, and an object initializer can still override
            // it.
            enumGenerationType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.P6HeatPump;
        }

        /// <summary>
        /// Has its own fQ_h_outg_remaining, separate from the component's, and Reset leaves it
        /// alone.
        /// </summary>
        public P6LinkedStaticEmission LinkedStaticEmission { get; set; } = new P6LinkedStaticEmission();
        public void Reset()
        {
            // The monthly sums that the calculation of the heat pump adds up over the bins.
            fQ_rv_h_outg = new float[12];
            fQ_rv_w_outg = new float[12];
            // These are reset in place, so references to them held elsewhere still see the same
            // objects; the two arrays above are replaced instead, so old references keep the old
            // sums.
            fQ_h_outg_remaining.Reset();
            fQ_w_outg_remaining.Reset();
            fQ_rv_h_f_WP.Reset();
            fQ_rv_w_f_WP.Reset();
        }

        public bool bRatioVolumeFlow_Standard { get; set; }
        public bool bReheatingElectric { get; set; }
        public bool bf_ce_NH_mth_Standard { get; set; }
        public bool bf_ce_WP_mth_Standard { get; set; }
        public P6ResultsHeatPumpPerBin[] binAirHeating { get; set; }
        /// <summary>
        /// Hides the base binDHW with separate storage: code reading binDHW through a base-type
        /// reference sees a different array from this one.
        /// </summary>
        public new P6ResultsHeatPumpPerBin[] binDHW { get; set; }

        /// <summary>
        /// The heating bins of the heat pump of a residential ventilation unit; the same array as
        /// the base's bins.
        /// </summary>
        public new P6ResultsHeatPumpPerBin[] bin
        {
            // The cast succeeds on null or on an array created with element type
            // P6ResultsHeatPumpPerBin; any other array throws InvalidCastException.
            get { return (P6ResultsHeatPumpPerBin[])base.bin; }
            // Storing the derived array in the base slot means base code writing an element that
            // is not a P6ResultsHeatPumpPerBin into it throws ArrayTypeMismatchException.
            set { base.bin = value; }
        }
        public short enPriorityOfGeneration { get; set; }
        public P0MonthlyValue fQ_h_outg_remaining { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_rv_h_f_WP { get; set; } = new P0MonthlyValue();
        public float[] fQ_rv_h_g_NH { get; set; } = new float[12];
        public float[] fQ_rv_h_g_WP { get; set; } = new float[12];
        public float[] fQ_rv_h_outg { get; set; } = new float[12];
        public float[] fQ_rv_h_outg_NH { get; set; } = new float[12];
        public float[] fQ_rv_h_outg_WUET { get; set; } = new float[12];
        public float[] fQ_rv_h_outg_max { get; set; } = new float[12];
        public float[] fQ_rv_h_reg { get; set; } = new float[12];
        public P0MonthlyValue fQ_rv_w_f_WP { get; set; } = new P0MonthlyValue();
        public float[] fQ_rv_w_g_WP { get; set; } = new float[12];
        public float[] fQ_rv_w_outg { get; set; } = new float[12];
        public float[] fQ_rv_w_outg_max { get; set; } = new float[12];
        public float[] fQ_rv_w_reg { get; set; } = new float[12];
        public P0MonthlyValue fQ_w_outg_remaining { get; set; } = new P0MonthlyValue();
        public float fRatioVolumeFlow { get; set; }
        public float ff_T { get; set; }
        public float ff_V { get; set; }
        public P0MonthlyValue ff_ce_NH_mth { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue ff_ce_WP_mth { get; set; } = new P0MonthlyValue();
        public float ff_theta { get; set; }
        public float fsigma_e_add { get; set; }
        public float[] ft_on_h { get; set; } = new float[12];
        public float[] ft_on_h_max { get; set; } = new float[12];
        public float[] ft_on_w { get; set; } = new float[12];
        public float[] ft_on_w_max { get; set; } = new float[12];
        public float ftheta_sigma_add { get; set; }
    }
}
