/*
 * Holds monthly net energy needs, the heating, cooling, hot water and lighting totals built from
 * them, and a yearly sum in jz. AddUp rebuilds the totals from the needs and sums every series;
 * operator + merges one set into another in place through the shared Components order.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1NetEnergy : P0ResultsBaseClass
    {
        public P0MonthlyValue Cooling { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Heating { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_c_ac_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_h_ac_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_l_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_st_ac_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_w_b { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// Sums the months of every need and forms the service totals: heating (zone, air
        /// heating, residential ventilation, reheating), cooling (zone, air cooling, steam), hot
        /// water and lighting; the total is their sum.
        /// </summary>
        public override void AddUp()
        {
            // Totals are written month by month before the AddUp calls below, so those calls sum
            // the values set here.
            for (int i = 0; i < P0MonthlyValue.NoOfMonths; i++)
            {
                Heating[i] = Q_h_b[i] + Q_h_ac_b[i] + Q_rv_b[i] + Q_h_r_b[i];
                Cooling[i] = Q_c_b[i] + Q_c_ac_b[i] + Q_st_ac_b[i];
                DHW[i] = Q_w_b[i];
                Lighting[i] = Q_l_b[i];
            }
            foreach (P0MonthlyValue lValue in Components())
            {
                lValue.AddUp();
            }
            jz = Heating.fValue + Cooling.fValue + DHW.fValue + Lighting.fValue;
        }

        private P0MonthlyValue[] Components()
        {
            // Operator + pairs entries by index, so both sides rely on this same order.
            return new P0MonthlyValue[] { Q_h_b, Q_h_ac_b, Q_rv_b, Q_h_r_b, Q_c_b, Q_c_ac_b, Q_st_ac_b, Q_w_b, Q_l_b, Heating, Cooling, DHW, Lighting };
        }

        /// <summary>
        /// Adds the needs of pAdd (a zone) month by month to pSum (the building) and returns pSum.
        /// </summary>
        public static P1NetEnergy operator +(P1NetEnergy pSum, P1NetEnergy pAdd)
        {
            P0MonthlyValue[] lSum = pSum.Components();
            P0MonthlyValue[] lAdd = pAdd.Components();
            for (int c = 0; c < lSum.Length; c++)
            {
                for (int i = 0; i < P0MonthlyValue.NoOfMonths; i++)
                {
                    // Totals are added here too, but the AddUp below rewrites them from the summed
                    // needs, e.g. Q_h_b 10 + 5 = 15 with Q_h_ac_b 2 and the other heating needs 0
                    // gives Heating 17.
                    lSum[c][i] += lAdd[c][i];
                }
            }
            pSum.AddUp();
            // pSum itself is changed and returned, so sum = sum + zone updates the existing
            // object.
            return pSum;
        }

        public P0MonthlyValue DHW { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Lighting { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_c_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_h_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_h_r_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_rv_b { get; set; } = new P0MonthlyValue();
    }
}
