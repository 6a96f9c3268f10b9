/*
 * The delivered energy of an energy source per month: a total, fifteen monthly parts by service
 * and kind, and auxiliary energy in W_f_in. TransferEnergiesFrom_Q_f fills it from a
 * P1EnergyTotalValues, AddEnergy adds another source's values onto it, MultiplyWithMonthlyFactor
 * weights each month, and AddUp forms the yearly sums. Parts() returns the parts in a fixed order,
 * which AddEnergy relies on to pair parts by index. Neither AddEnergy nor
 * MultiplyWithMonthlyFactor refreshes yearly sums, so AddUp has to run after them.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1EnergyIn : P0MonthlyValue
    {
        public void AddEnergy(object pQ_f_in)
        {
            // Adds the delivered energy of one energy source.
            P1EnergyIn lAdd = pQ_f_in as P1EnergyIn;
            // A null argument or one of another type is ignored without error and adds nothing.
            if (lAdd == null)
            {
                return;
            }
            P0MonthlyValue[] lSum = Parts();
            // Both arrays come from the same method and so have the same order, which makes index
            // c the same part on both sides.
            P0MonthlyValue[] lPart = lAdd.Parts();
            for (int c = 0; c < lSum.Length; c++)
            {
                for (int i = 0; i < NoOfMonths; i++)
                {
                    // lSum[c] is the live property object, so this writes straight into this
                    // instance's parts.
                    lSum[c][i] += lPart[c][i];
                }
            }
            // A factor of 1 adds the other source's auxiliary energy unchanged.
            W_f_in.Add(lAdd.W_f_in, 1f);
            for (int i = 0; i < NoOfMonths; i++)
            {
                // The total is not in Parts(), so it is added separately here.
                this[i] += lAdd[i];
            }
        }

        public override void AddUp()
        {
            // W_f_in.AddUp also recomputes its heating and cooling months from their parts before
            // summing.
            W_f_in.AddUp();
            foreach (P0MonthlyValue lPart in Parts())
            {
                lPart.AddUp();
            }
            // The own total is handled last, after all parts.
            base.AddUp();
        }

        public P0MonthlyValue Cooling { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue DHW { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Heating { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Lighting { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_c_ac_f_in { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_c_f_in { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_h_ac_f_in { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_h_f_in { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_rc_f_in { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_rv_f_in { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_w_f_in { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Steam { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Ventilation { get; set; } = new P0MonthlyValue();
        public P1EnergyPerService W_f_in { get; set; } = new P1EnergyPerService();
        public void MultiplyWithMonthlyFactor(float[] pFValues)
        {
            // Weights every month of the delivered energy with the month's factor.
            foreach (P0MonthlyValue lPart in Parts())
            {
                for (int i = 0; i < NoOfMonths; i++)
                {
                    // e.g. a January factor of 0.5 turns 200 into 100; pFValues needs at least
                    // NoOfMonths entries or IndexOutOfRangeException is thrown.
                    lPart[i] *= pFValues[i];
                }
            }
            foreach (P0MonthlyValue lPart in W_f_in.Parts())
            {
                for (int i = 0; i < NoOfMonths; i++)
                {
                    // The monthly parts of the auxiliary energy are weighted as well, but W_f_in's
                    // yearly values change only when AddUp runs again.
                    lPart[i] *= pFValues[i];
                }
            }
            for (int i = 0; i < NoOfMonths; i++)
            {
                this[i] *= pFValues[i];
            }
        }

        public void TransferEnergiesFrom_Q_f(P1EnergyTotalValues pQ_f)
        {
            // The delivered energy of an energy source is its final energy (before produced energy is
            // credited): the same values by service.
            for (int i = 0; i < NoOfMonths; i++)
            {
                Q_h_f_in[i] = pQ_f.Q_h[i];
                Q_h_ac_f_in[i] = pQ_f.Q_h_ac[i];
                Q_rv_f_in[i] = pQ_f.Q_rv[i];
                Q_w_f_in[i] = pQ_f.Q_w[i];
                Q_c_f_in[i] = pQ_f.Q_c[i];
                Q_c_ac_f_in[i] = pQ_f.Q_c_ac[i];
                // This part combines two sources of the input, Q_rc and Q_h_r.
                Q_rc_f_in[i] = pQ_f.Q_rc[i] + pQ_f.Q_h_r[i];
                // The WithoutAux parts keep the final energy alone, while Heating below adds the
                // auxiliary share: 500 + 20 gives 520 there but 500 here.
                HeatingWithoutAux[i] = pQ_f.Heating[i];
                DHWWithoutAux[i] = pQ_f.DHW[i];
                Heating[i] = pQ_f.Heating[i] + pQ_f.W.Heating[i];
                DHW[i] = pQ_f.DHW[i] + pQ_f.W.DHW[i];
                Cooling[i] = pQ_f.Cooling[i] + pQ_f.W.Cooling[i];
                Lighting[i] = pQ_f.Lighting[i] + pQ_f.W.Lighting[i];
                Ventilation[i] = pQ_f.Ventilation[i] + pQ_f.W.Ventilation[i];
                // The total is the sum of the five services, auxiliary energy included; Steam is
                // not set here and keeps whatever it held before.
                this[i] = Heating[i] + DHW[i] + Cooling[i] + Lighting[i] + Ventilation[i];
            }
            // A fresh object keeps earlier auxiliary values from piling up; W_f_in then holds a
            // copy of pQ_f.W, made by adding it once with factor 1.
            W_f_in = new P1EnergyPerService();
            W_f_in.Add(pQ_f.W, 1f);
        }

        public P0MonthlyValue DHWWithoutAux { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue HeatingWithoutAux { get; set; } = new P0MonthlyValue();

        /// <summary>
        /// The monthly parts of the delivered energy (the auxiliary energy is in W_f_in).
        /// </summary>
        internal P0MonthlyValue[] Parts()
        {
            // A new array on each call, but its elements are the live property objects; W_f_in and
            // the object's own total are left out.
            return new P0MonthlyValue[] { Cooling, DHW, Heating, Lighting, Q_c_ac_f_in, Q_c_f_in, Q_h_ac_f_in, Q_h_f_in, Q_rc_f_in, Q_rv_f_in, Q_w_f_in, Steam, Ventilation, DHWWithoutAux, HeatingWithoutAux };
        }
    }
}
