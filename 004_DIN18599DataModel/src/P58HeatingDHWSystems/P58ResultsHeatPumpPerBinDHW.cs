using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58ResultsHeatPumpPerBinDHW
    {
        public P0MonthlyValue P_gen_combi { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue P_gen_sng { get; set; } = new P0MonthlyValue();
        public IBPArrayList Phi_gen_combi_corr { get; set; } = new IBPArrayList();
        public IBPArrayList Phi_gen_sng_corr { get; set; } = new IBPArrayList();
        public P0MonthlyValue fCOP_C_eff_g_i { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fCOP_combi_i { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fCOP_sin_i { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue ff_T_g_i { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue ftheta_source_i { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue t_w_gen_op_sng { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue t_w_gen_op_combi { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue t_op_max { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue ft_i { get; set; } = new P0MonthlyValue();

        private P0MonthlyValue[] MonthlyValues()
        {
            return new[] { P_gen_combi, P_gen_sng, fCOP_C_eff_g_i, fCOP_combi_i, fCOP_sin_i, ff_T_g_i, ftheta_source_i,
                t_w_gen_op_sng, t_w_gen_op_combi, t_op_max, ft_i };
        }

        /// <summary>
        /// Clears the monthly values of the hot-water operation before a new calculation.
        /// </summary>
        public void Reset()
        {
            foreach (P0MonthlyValue lValue in MonthlyValues())
            {
                lValue.Reset();
            }
        }

        /// <summary>
        /// Builds the totals of the monthly values.
        /// </summary>
        public void AddUp()
        {
            foreach (P0MonthlyValue lValue in MonthlyValues())
            {
                lValue.AddUp();
            }
        }
    }
}
