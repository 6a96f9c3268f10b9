/*
 * Accumulates one energy source's final energy for a building from zone summaries and derives its
 * monthly totals. AddUpFinalEnergyResultsFromZone maps a zone's P1EnergySummary onto the Q_ parts,
 * Lighting and Ventilation, and puts the auxiliary energy into W. AddUp then builds Heating,
 * Cooling and DHW from those parts and forms the monthly total, which also takes in the Q_x array.
 * AddUp must therefore follow the zone additions before any total is read.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1EnergyTotalValues : P0MonthlyValue
    {
        public override void AddUp()
        {
            // Final energy of one energy source per month: heating (static, air conditioning, residential
            // ventilation), cooling (cold water, air conditioning, recooling, heat for chillers), hot water,
            // lighting and ventilation, the auxiliary energy of the services (W) and the produced
            // electricity credited (Q_x, negative).
            W.AddUp();
            // Lighting and Ventilation are not derived here; they keep what the zone additions
            // accumulated. Q_prod_x is added up but stays out of the total. Example for one month:
            // Q_h 10, Q_h_ac 2, Q_w 3, W.Heating 1 and Q_x −4, all else 0, give Heating 12, DHW 3
            // and a total of 12.
            for (int i = 0; i < NoOfMonths; i++)
            {
                Heating[i] = Q_h[i] + Q_h_ac[i] + Q_rv[i];
                Cooling[i] = Q_c[i] + Q_c_ac[i] + Q_rc[i] + Q_h_r[i];
                DHW[i] = Q_w[i];
                this[i] = Heating[i] + Cooling[i] + DHW[i] + Lighting[i] + Ventilation[i]
                    + W.Heating[i] + W.Cooling[i] + W.DHW[i] + W.Lighting[i] + W.Ventilation[i] + Q_x[i];
            }
            // Q_x is a bare float array with no AddUp, so it is not in this list.
            foreach (P0MonthlyValue lPart in new P0MonthlyValue[] { Heating, Cooling, DHW, Lighting, Ventilation, Q_c, Q_c_ac, Q_h, Q_h_ac, Q_prod_x, Q_rc, Q_rv, Q_w, Q_h_r })
            {
                lPart.AddUp();
            }
            base.AddUp();
            // Copies this[0] (January) to this[11] (December) once the total is final; these
            // fields are stale until the next AddUp.
            fJan = this[0]; fFeb = this[1]; fMar = this[2]; fApr = this[3]; fMay = this[4]; fJun = this[5];
            fJul = this[6]; fAug = this[7]; fSep = this[8]; fOct = this[9]; fNov = this[10]; fDec = this[11];
        }

        public P1MonthlyEnergyValues Cooling { get; set; } = new P1MonthlyEnergyValues();
        public P1MonthlyEnergyValues DHW { get; set; } = new P1MonthlyEnergyValues();
        public P1MonthlyEnergyValues Heating { get; set; } = new P1MonthlyEnergyValues();
        public P1MonthlyEnergyValues Lighting { get; set; } = new P1MonthlyEnergyValues();
        public P0MonthlyValue Q_c { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_c_ac { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_h { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_h_ac { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_prod_x { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_rc { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_rv { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_w { get; set; } = new P0MonthlyValue();
        public P1MonthlyEnergyValues Ventilation { get; set; } = new P1MonthlyEnergyValues();
        public P1EnergyPerService W { get; set; } = new P1EnergyPerService();
        public float fApr { get; set; }
        public float fAug { get; set; }
        public float fDec { get; set; }
        public float fFeb { get; set; }
        public float fJan { get; set; }
        public float fJul { get; set; }
        public float fJun { get; set; }
        public float fMar { get; set; }
        public float fMay { get; set; }
        public float fNov { get; set; }
        public float fOct { get; set; }
        public float fSep { get; set; }
        /// <summary>
        /// Humidification (Cooling.st) is folded into Q_c_ac, AdditionalPower into Ventilation and
        /// the zone's Prod total into Q_prod_x, while Q_x is not touched. Prod[i] is only set by
        /// P1EnergySummary.AddUp, so the zone summary must be added up first. Nothing is derived
        /// here; call AddUp afterwards.
        /// </summary>
        public void AddUpFinalEnergyResultsFromZone(P1EnergySummary pFinalZoneByESrc)
        {
            // Adds a zone's final energy of the energy source, by service.
            for (int i = 0; i < NoOfMonths; i++)
            {
                Q_h[i] += pFinalZoneByESrc.Heating.h[i];
                Q_h_ac[i] += pFinalZoneByESrc.Heating.h_ac[i];
                Q_rv[i] += pFinalZoneByESrc.Heating.rv[i];
                Q_w[i] += pFinalZoneByESrc.DHW[i];
                Q_c[i] += pFinalZoneByESrc.Cooling.c[i];
                Q_c_ac[i] += pFinalZoneByESrc.Cooling.c_ac[i] + pFinalZoneByESrc.Cooling.st[i];
                Q_rc[i] += pFinalZoneByESrc.Cooling.c_rc[i];
                Q_h_r[i] += pFinalZoneByESrc.Cooling.h_r[i];
                Lighting[i] += pFinalZoneByESrc.Lighting[i];
                Ventilation[i] += pFinalZoneByESrc.Ventilation[i] + pFinalZoneByESrc.AdditionalPower[i];
                Q_prod_x[i] += pFinalZoneByESrc.Prod[i];
            }
            // Auxiliary energy goes into W alone, since the Q_ parts take only the non-auxiliary
            // parts of the zone summary, so nothing is counted twice.
            W.Add(pFinalZoneByESrc.Aux, 1f);
        }

        public P0MonthlyValue Q_h_r { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// Nothing in this class fills Q_x; whatever a caller stores enters the monthly total
        /// unchanged.
        /// </summary>
        public float[] Q_x { get; set; } = new float[12];
    }
}
