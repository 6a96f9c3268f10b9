using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyColdMonthlyFQ_m_ac
    {
        public float b { get; set; }
        public int ce { get; set; }
        public int d { get; set; }
        public float outg { get; set; }
    }
}
