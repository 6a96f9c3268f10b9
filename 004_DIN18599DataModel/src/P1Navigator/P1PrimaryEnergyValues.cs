/*
 * Accumulates primary energy from final or delivered energy values, each multiplied by a factor.
 * Besides the inherited P1EnergyIn parts, it keeps values without auxiliary energy, Q_x and the
 * auxiliary parts in W. ImportAndAddP0MonthlyValueWithFactor is called once for each source and
 * factor, and AddUp afterwards adds up these extra parts and then the base.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1PrimaryEnergyValues : P1EnergyIn
    {
        public override void AddUp()
        {
            // Only the parts this class fills by service are listed; base.AddUp handles the rest
            // and runs last.
            foreach (P0MonthlyValue lPart in new P0MonthlyValue[] { CoolingWithoutAux, DHWWithoutAux, HeatingWithoutAux, Q_x, W.DHW, W.Heating, W.Heating.h, W.Heating.h_ac, W.Heating.rv, W_f_in.Cooling })
            {
                lPart.AddUp();
            }
            base.AddUp();
        }

        public P0MonthlyValue CoolingWithoutAux { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// The parts filled depend on the runtime type of pQ_f_in. A P1EnergyTotalValues fills the
        /// parts without auxiliary energy, Q_x and W. A P1EnergyIn, including a
        /// P1PrimaryEnergyValues, fills the services. Any other P0MonthlyValue only adds to the
        /// monthly total.
        /// </summary>
        public void ImportAndAddP0MonthlyValueWithFactor(P0MonthlyValue pQ_f_in, float pFConversionFactor)
        {
            // Adds final (or delivered) energy times the primary energy factor: the total, and by service
            // where the values have services (delivered energy also by use, auxiliary energy included).
            for (int i = 0; i < NoOfMonths; i++)
            {
                this[i] += pQ_f_in[i] * pFConversionFactor;
            }
            if (pQ_f_in is P1EnergyTotalValues)
            {
                P1EnergyTotalValues lQ_f = (P1EnergyTotalValues)pQ_f_in;
                for (int i = 0; i < NoOfMonths; i++)
                {
                    // The Heating, DHW and Cooling of a P1EnergyTotalValues hold no auxiliary
                    // energy, which sits in its W, so they go into the WithoutAux parts; the
                    // inherited Heating, Lighting and the like stay untouched in this case.
                    HeatingWithoutAux[i] += lQ_f.Heating[i] * pFConversionFactor;
                    DHWWithoutAux[i] += lQ_f.DHW[i] * pFConversionFactor;
                    CoolingWithoutAux[i] += lQ_f.Cooling[i] * pFConversionFactor;
                    Q_x[i] += lQ_f.Q_x[i] * pFConversionFactor;
                    W.DHW[i] += lQ_f.W.DHW[i] * pFConversionFactor;
                    W.Heating.h[i] += lQ_f.W.Heating.h[i] * pFConversionFactor;
                    W.Heating.h_ac[i] += lQ_f.W.Heating.h_ac[i] * pFConversionFactor;
                    W.Heating.rv[i] += lQ_f.W.Heating.rv[i] * pFConversionFactor;
                    W.Heating[i] += lQ_f.W.Heating[i] * pFConversionFactor;
                    W_f_in.Cooling[i] += lQ_f.W.Cooling[i] * pFConversionFactor;
                }
            }
            else if (pQ_f_in is P1EnergyIn)
            {
                P1EnergyIn lQ_f_in = (P1EnergyIn)pQ_f_in;
                for (int i = 0; i < NoOfMonths; i++)
                {
                    HeatingWithoutAux[i] += lQ_f_in.HeatingWithoutAux[i] * pFConversionFactor;
                    DHWWithoutAux[i] += lQ_f_in.DHWWithoutAux[i] * pFConversionFactor;
                    Heating[i] += lQ_f_in.Heating[i] * pFConversionFactor;
                    DHW[i] += lQ_f_in.DHW[i] * pFConversionFactor;
                    Cooling[i] += lQ_f_in.Cooling[i] * pFConversionFactor;
                    Lighting[i] += lQ_f_in.Lighting[i] * pFConversionFactor;
                    Ventilation[i] += lQ_f_in.Ventilation[i] * pFConversionFactor;
                    // Derived by subtracting auxiliary cooling. Example: Cooling 50,
                    // W_f_in.Cooling 8 and a factor of 1.8 add 42 × 1.8 = 75.6.
                    CoolingWithoutAux[i] += (lQ_f_in.Cooling[i] - lQ_f_in.W_f_in.Cooling[i]) * pFConversionFactor;
                    // W receives only the DHW and Heating totals here, not the h, h_ac and rv
                    // parts.
                    W.DHW[i] += lQ_f_in.W_f_in.DHW[i] * pFConversionFactor;
                    W.Heating[i] += lQ_f_in.W_f_in.Heating[i] * pFConversionFactor;
                    W_f_in.Cooling[i] += lQ_f_in.W_f_in.Cooling[i] * pFConversionFactor;
                }
            }
        }

        public P0MonthlyValue Q_x { get; set; } = new P0MonthlyValue();
        public W W { get; set; } = new W();
    }
}
