/*
 * Holds the air-conditioning results per month and as a yearly total. AddUp fills each month's
 * fValue totals from their parts, and AddUpMonth rebuilds Annual from the monthly fQ_m_ac values.
 * Reset replaces the months and the total with fresh objects. AddUpMonth and Reset both leave
 * P58ResultsEnergyAnnual pointing at the same object as Annual.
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
    public class P7ResultsEnergyAC
    {
        public P7ResultsEnergyACMonthly[] Monthly { get; set; } = Utilities.NewArray<P7ResultsEnergyACMonthly>(P0MonthlyValue.NoOfMonths);
        public void AddUp()
        {
            // Per month: the energies of the air treatment processes and their auxiliary energy.
            foreach (P7ResultsEnergyACMonthly lMonth in Monthly)
            {
                // The total takes b, ce, d and s, and leaves f, outg and reg out; for example b 5,
                // ce 1, d 2 and s 0 give 8.
                lMonth.fQ_vc.fValue = lMonth.fQ_vc.b + lMonth.fQ_vc.ce + lMonth.fQ_vc.d + lMonth.fQ_vc.s;
                lMonth.fQ_vh.fValue = lMonth.fQ_vh.b + lMonth.fQ_vh.ce + lMonth.fQ_vh.d + lMonth.fQ_vh.s;
                lMonth.fQ_m_ac_aux.fValue = lMonth.fQ_m_ac_aux.mh_f_aux;
            }
        }

        public void AddUpMonth()
        {
            // A fresh Annual on each call, so repeated calls do not add onto earlier totals.
            Annual = new P7ResultsEnergyACAnnual();
            foreach (P7ResultsEnergyACMonthly lMonth in Monthly)
            {
                // Only fQ_m_ac reaches the year; fQ_vc, fQ_vh and the auxiliary totals stay
                // monthly.
                P7ResultsEnergyCold.AddEnergy(Annual.fQ_m_ac, lMonth.fQ_m_ac);
            }
            // The same instance as Annual, not a copy, so changes to either one show in both.
            P58ResultsEnergyAnnual = Annual;
        }

        public P7ResultsEnergyACAnnual P58ResultsEnergyAnnual { get; set; } = new P7ResultsEnergyACAnnual();
        public void Reset()
        {
            Monthly = DIN18599DataModel.DIN18599Utilities.Utilities.NewArray<P7ResultsEnergyACMonthly>(DIN18599DataModel.P0GeneralModel.P0MonthlyValue.NoOfMonths);
            Annual = new P7ResultsEnergyACAnnual();
            P58ResultsEnergyAnnual = Annual;
        }

        public P7ResultsEnergyACAnnual Annual { get; set; } = new P7ResultsEnergyACAnnual();
    }
}
