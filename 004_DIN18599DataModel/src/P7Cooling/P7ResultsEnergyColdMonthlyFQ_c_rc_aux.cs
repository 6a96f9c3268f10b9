using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyColdMonthlyFQ_c_rc_aux
    {
        public float ce_aux { get; set; }
        public double d_aux { get; set; }
        public float fValue { get; set; }
        public float g_aux { get; set; }
        public short s_aux { get; set; }
    }
}
