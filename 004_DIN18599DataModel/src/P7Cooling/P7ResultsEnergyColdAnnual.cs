using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyColdAnnual
    {
        public P7ResultsEnergyColdAnnualFQ_c fQ_c { get; set; }
        public P7ResultsEnergyColdAnnualFQ_c_ac fQ_c_ac { get; set; }
        public P7ResultsEnergyColdAnnualFQ_c_ac_aux fQ_c_ac_aux { get; set; }
        public P7ResultsEnergyColdAnnualFQ_c_aux fQ_c_aux { get; set; }
        public P7ResultsEnergyColdAnnualFQ_c_rc fQ_c_rc { get; set; }
        public P7ResultsEnergyColdAnnualFQ_c_rc_aux fQ_c_rc_aux { get; set; }
        public P7ResultsEnergyColdAnnualFQ_vh fQ_vh { get; set; }
    }
}
