/*
 * Adds up heating and DHW results on two levels. AddUp works through the month array and computes,
 * for each month, the total of the energy breakdowns and the fValue of each auxiliary breakdown.
 * AddUpMonth then builds a fresh annual record from the months. The helper methods add field by
 * field. AddUpMonth copies each month's fValue without computing it, so AddUp must run first or
 * the annual fValue stays stale.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5ResultsEnergyHeat
    {
        /// <summary>
        /// Safe to call repeatedly, because each total is reset or assigned rather than added onto.
        /// </summary>
        public void AddUp()
        {
            // Per month: the heat the generators deliver for all processes, demand plus emission,
            // distribution and storage losses (fValue), and the auxiliary energy of each process.
            foreach (P5Results lMonth in Monthly)
            {
                // The reset keeps a second call from doubling the month total.
                lMonth.fValue = 0;
                foreach (P58ResultsEnergy lEnergy in new[] { lMonth.fQ_h, lMonth.fQ_h_ac, lMonth.fQ_h_r, lMonth.fQ_rv, lMonth.fQ_w })
                {
                    // Example: fQ_h with b=10, ce=2, d=3, s=1 and the other four objects all zero
                    // gives fValue = 16.
                    lMonth.fValue += lEnergy.b + lEnergy.ce + lEnergy.d + lEnergy.s;
                }
                foreach (P58ResultsAuxiliary lAux in new[] { lMonth.fQ_h_aux, lMonth.fQ_h_ac_aux, lMonth.fQ_h_r_aux, lMonth.fQ_rv_aux, lMonth.fQ_w_aux })
                {
                    // Uses plain assignment, so each auxiliary fValue is recomputed from its four
                    // parts, whatever it held before.
                    lAux.fValue = lAux.ce_aux + lAux.d_aux + lAux.s_aux + lAux.g_aux;
                }
            }
        }

        /// <summary>
        /// The array length is P0MonthlyValue.NoOfMonths. AddUp and AddUpMonth both loop over
        /// whatever array is stored here.
        /// </summary>
        public P5Results[] Monthly { get; set; } = Utilities.NewArray<P5Results>(P0MonthlyValue.NoOfMonths);
        /// <summary>
        /// Replaces Annual rather than adding into it, so calling it twice gives the same totals.
        /// </summary>
        public void AddUpMonth()
        {
            // Yearly sums of the monthly results.
            Annual = new P58ResultsEnergyAnnual();
            foreach (P5Results lMonth in Monthly)
            {
                AddEnergy(Annual.fQ_h, lMonth.fQ_h);
                AddEnergy(Annual.fQ_h_ac, lMonth.fQ_h_ac);
                AddEnergy(Annual.fQ_h_r, lMonth.fQ_h_r);
                AddEnergy(Annual.fQ_rv, lMonth.fQ_rv);
                AddEnergy(Annual.fQ_w, lMonth.fQ_w);
                AddAux(Annual.fQ_h_aux, lMonth.fQ_h_aux);
                // The AC and room auxiliary energies go into Annual.fQ_h_aux together with
                // heating. The five energy breakdowns, by contrast, stay in separate annual
                // fields.
                AddAux(Annual.fQ_h_aux, lMonth.fQ_h_ac_aux);
                AddAux(Annual.fQ_h_aux, lMonth.fQ_h_r_aux);
                AddAux(Annual.fQ_rv_aux, lMonth.fQ_rv_aux);
                AddAux(Annual.fQ_w_aux, lMonth.fQ_w_aux);
                // This takes the month's fValue as it stands, so AddUp has to run before this
                // method.
                Annual.fValue += lMonth.fValue;
            }
        }

        public P58ResultsEnergyAnnual Annual { get; set; } = new P58ResultsEnergyAnnual();

        /// <summary>
        /// Adds all nine energy fields of the month into the running sum, so g, outg and the fuel
        /// values are summed here, even though the month's fValue leaves them out.
        /// </summary>
        private static void AddEnergy(P58ResultsEnergy pSum, P58ResultsEnergy pMonth)
        {
            pSum.b += pMonth.b;
            pSum.ce += pMonth.ce;
            pSum.d += pMonth.d;
            pSum.s += pMonth.s;
            pSum.g += pMonth.g;
            pSum.outg += pMonth.outg;
            pSum.f_in += pMonth.f_in;
            pSum.f_prod += pMonth.f_prod;
            pSum.f_Bonus_CHP += pMonth.f_Bonus_CHP;
        }

        private static void AddAux(P58ResultsAuxiliary pSum, P58ResultsAuxiliary pMonth)
        {
            pSum.ce_aux += pMonth.ce_aux;
            pSum.d_aux += pMonth.d_aux;
            pSum.s_aux += pMonth.s_aux;
            pSum.g_aux += pMonth.g_aux;
            // Rebuilt from the month's four parts rather than taken from pMonth.fValue, so it is
            // correct even if AddUp never ran. For example, ce_aux 1 and d_aux 2 add 3.
            pSum.fValue += pMonth.ce_aux + pMonth.d_aux + pMonth.s_aux + pMonth.g_aux;
        }
    }
}
