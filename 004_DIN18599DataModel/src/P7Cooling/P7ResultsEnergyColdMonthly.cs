using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyColdMonthly
    {
        public float fQ_I_cc { get; set; }
        public float fQ_I_ch { get; set; }
        public P7ResultsEnergyColdMonthlyFQ_c fQ_c { get; set; }
        public P7ResultsEnergyColdMonthlyFQ_c_ac fQ_c_ac { get; set; }
        public P7ResultsEnergyColdMonthlyFQ_c_ac_aux fQ_c_ac_aux { get; set; }
        public P7ResultsEnergyColdMonthlyFQ_c_aux fQ_c_aux { get; set; }
        public P7ResultsEnergyColdMonthlyFQ_c_rc fQ_c_rc { get; set; }
        public P7ResultsEnergyColdMonthlyFQ_c_rc_aux fQ_c_rc_aux { get; set; }
        public P7ResultsEnergyColdMonthlyFQ_m_ac fQ_m_ac { get; set; }
        public P7ResultsEnergyColdMonthlyFQ_m_ac_aux fQ_m_ac_aux { get; set; }
        public P7ResultsEnergyColdMonthlyFQ_vc fQ_vc { get; set; }
        public P7ResultsEnergyColdMonthlyFQ_vh fQ_vh { get; set; }
        public float fValue { get; set; }
    }
}
