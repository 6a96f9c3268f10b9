/*
 * Holds the cold results of a system per month and per year. AddUp works within each month and
 * fills the fValue totals from their parts. AddUpMonth builds a new Annual by adding the months
 * part by part, using only the parts and not the monthly totals. Reset replaces the months, the
 * year and the auxiliary array, sized by P0MonthlyValue.NoOfMonths, with fresh ones. AddUpMonth
 * and Reset both leave P58ResultsEnergyAnnual pointing at the same object as Annual.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyCold
    {
        public P7ResultsEnergyColdMonthly[] Monthly { get; set; } = Utilities.NewArray<P7ResultsEnergyColdMonthly>(P0MonthlyValue.NoOfMonths);
        public void AddUp()
        {
            // Per month: the cold the generators deliver for all processes (demand plus emission,
            // distribution and storage losses), and the auxiliary energy of each process.
            foreach (P7ResultsEnergyColdMonthly lMonth in Monthly)
            {
                // Reset to 0 before summing, so repeated AddUp calls do not grow the total.
                lMonth.fValue = 0;
                foreach (P7ResultsEnergyC lEnergy in new[] { lMonth.fQ_c, lMonth.fQ_c_ac, lMonth.fQ_c_rc })
                {
                    // Only b, ce, d and s are added, so f, outg and reg stay out. For example,
                    // fQ_c parts 10, 1, 2, 0 and fQ_c_ac parts 5, 0, 1, 0, with fQ_c_rc all 0,
                    // give fValue 19.
                    lMonth.fValue += lEnergy.b + lEnergy.ce + lEnergy.d + lEnergy.s;
                }
                foreach (P7ResultsAuxiliaryC lAux in new[] { lMonth.fQ_c_aux, lMonth.fQ_c_ac_aux, lMonth.fQ_c_rc_aux })
                {
                    // Overwrites fValue with the sum of the four parts instead of adding to it, so
                    // AddUp can run again safely.
                    lAux.fValue = lAux.ce_aux + lAux.d_aux + lAux.s_aux + lAux.g_aux;
                }
                // fQ_vh and fQ_vc get their own totals and are not part of lMonth.fValue.
                lMonth.fQ_vh.fValue = lMonth.fQ_vh.b + lMonth.fQ_vh.ce + lMonth.fQ_vh.d + lMonth.fQ_vh.s;
                lMonth.fQ_vc.fValue = lMonth.fQ_vc.b + lMonth.fQ_vc.ce + lMonth.fQ_vc.d + lMonth.fQ_vc.s;
                lMonth.fQ_m_ac_aux.fValue = lMonth.fQ_m_ac_aux.mh_f_aux;
            }
        }

        public void AddUpMonth()
        {
            // A new Annual on each call, so calling it twice does not double the year.
            Annual = new P7ResultsEnergyColdAnnual();
            foreach (P7ResultsEnergyColdMonthly lMonth in Monthly)
            {
                // AddEnergy adds every part, including f, outg and reg, which the monthly fValue
                // leaves out.
                AddEnergy(Annual.fQ_c, lMonth.fQ_c);
                AddEnergy(Annual.fQ_c_ac, lMonth.fQ_c_ac);
                AddEnergy(Annual.fQ_c_rc, lMonth.fQ_c_rc);
                // fQ_vc, fQ_m_ac and fQ_m_ac_aux are not carried into the year.
                AddEnergy(Annual.fQ_vh, lMonth.fQ_vh);
                AddAux(Annual.fQ_c_aux, lMonth.fQ_c_aux);
                AddAux(Annual.fQ_c_ac_aux, lMonth.fQ_c_ac_aux);
                AddAux(Annual.fQ_c_rc_aux, lMonth.fQ_c_rc_aux);
            }
            // AddEnergy leaves fValue alone, so the yearly fQ_vh total is formed here from the
            // summed parts.
            Annual.fQ_vh.fValue = Annual.fQ_vh.b + Annual.fQ_vh.ce + Annual.fQ_vh.d + Annual.fQ_vh.s;
            P58ResultsEnergyAnnual = Annual;
        }

        public P7ResultsEnergyColdAnnual P58ResultsEnergyAnnual { get; set; } = new P7ResultsEnergyColdAnnual();
        public void Reset()
        {
            Monthly = DIN18599DataModel.DIN18599Utilities.Utilities.NewArray<P7ResultsEnergyColdMonthly>(P0MonthlyValue.NoOfMonths);
            Annual = new P7ResultsEnergyColdAnnual();
            P58ResultsEnergyAnnual = Annual;
            // Neither AddUp nor AddUpMonth touches this array; only Reset renews it.
            fQ_x_aux = new float[P0MonthlyValue.NoOfMonths];
        }

        public float[] fQ_x_aux { get; set; } = new float[P0MonthlyValue.NoOfMonths];
        public P7ResultsEnergyColdAnnual Annual { get; set; } = new P7ResultsEnergyColdAnnual();

        /// <summary>
        /// Adds every part of pMonth onto pSum in place. pSum changes, pMonth is left alone, and
        /// fValue is not touched even when both objects have one.
        /// </summary>
        internal static void AddEnergy(P7ResultsEnergyC pSum, P7ResultsEnergyC pMonth)
        {
            pSum.b += pMonth.b;
            pSum.ce += pMonth.ce;
            pSum.d += pMonth.d;
            pSum.f += pMonth.f;
            pSum.outg += pMonth.outg;
            pSum.reg += pMonth.reg;
            pSum.s += pMonth.s;
        }

        internal static void AddAux(P7ResultsAuxiliaryC pSum, P7ResultsAuxiliaryC pMonth)
        {
            pSum.ce_aux += pMonth.ce_aux;
            pSum.d_aux += pMonth.d_aux;
            pSum.g_aux += pMonth.g_aux;
            pSum.s_aux += pMonth.s_aux;
            // The total is computed from pMonth's parts rather than from pMonth.fValue, so it is
            // right even if AddUp was not run; for example, parts 1, 2, 3 and 4 add 10.
            pSum.fValue += pMonth.ce_aux + pMonth.d_aux + pMonth.g_aux + pMonth.s_aux;
        }
    }
}
