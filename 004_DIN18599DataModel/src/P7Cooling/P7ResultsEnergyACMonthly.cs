/*
 * One month of air-conditioning results: three floats and four energy and auxiliary objects
 * created with the month. P7ResultsEnergyAC.AddUp derives the fValue totals of fQ_vc, fQ_vh and
 * fQ_m_ac_aux.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyACMonthly
    {
        public float fQ_I_vc { get; set; }
        public float fQ_I_vh { get; set; }
        public float fQ_hr_f_aux { get; set; }
        public P7ResultsEnergyM fQ_m_ac { get; set; } = new P7ResultsEnergyM();
        public P7ResultsAuxiliaryM fQ_m_ac_aux { get; set; } = new P7ResultsAuxiliaryM();
        public P7ResultsEnergyV fQ_vc { get; set; } = new P7ResultsEnergyV();
        public P7ResultsEnergyV fQ_vh { get; set; } = new P7ResultsEnergyV();
    }
}
