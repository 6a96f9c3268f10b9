/*
 * Keeps thirteen monthly series for a heat pump in hot-water operation and resets or sums them as
 * one group. AllValues lists the current property objects, and Reset and AddUp loop over that
 * list, so each call acts on whatever objects the setters last assigned.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    /// <summary>
    /// Monthly results of a heat pump in hot-water operation: source temperature, Carnot and
    /// corrected COPs, outputs and running times in single and combined operation.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58ResultsHeatPumpPerBinDHW
    {
        public P0MonthlyValue P_gen_combi { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue P_gen_sng { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Phi_gen_combi_corr { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Phi_gen_sng_corr { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fCOP_C_eff_g_i { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fCOP_combi_i { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fCOP_sin_i { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue ff_T_g_i { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue ftheta_source_i { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue ft_i { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue t_op_max { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue t_w_gen_op_combi { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue t_w_gen_op_sng { get; set; } = new P0MonthlyValue();

        /// <summary>
        /// Builds a new array on every call from the properties as they are at that moment. A
        /// P0MonthlyValue property left out of this list is skipped by both Reset and AddUp.
        /// </summary>
        private P0MonthlyValue[] AllValues()
        {
            return new[] { P_gen_combi, P_gen_sng, Phi_gen_combi_corr, Phi_gen_sng_corr, fCOP_C_eff_g_i, fCOP_combi_i,
                fCOP_sin_i, ff_T_g_i, ftheta_source_i, ft_i, t_op_max, t_w_gen_op_combi, t_w_gen_op_sng };
        }

        /// <summary>
        /// Resets each series in turn. If a property has been set to null, the loop throws at that
        /// entry and the series after it stay as they were.
        /// </summary>
        public void Reset()
        {
            foreach (P0MonthlyValue theValue in AllValues())
            {
                theValue.Reset();
            }
        }

        /// <summary>
        /// Sums each series through its own AddUp, in the order AllValues gives; the same null rule
        /// as Reset applies.
        /// </summary>
        public void AddUp()
        {
            foreach (P0MonthlyValue theValue in AllValues())
            {
                theValue.AddUp();
            }
        }
    }
}
