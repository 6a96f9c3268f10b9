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
        public P7ResultsEnergyACMonthlyFQ_m_ac fQ_m_ac { get; set; }
        public P7ResultsEnergyACMonthlyFQ_m_ac_aux fQ_m_ac_aux { get; set; }
        public P7ResultsEnergyACMonthlyFQ_vc fQ_vc { get; set; }
        public P7ResultsEnergyACMonthlyFQ_vh fQ_vh { get; set; }
    }
}
