using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyACMonthlyFQ_m_ac
    {
        public float b { get; set; }
        public float ce { get; set; }
        public object d { get; set; }
        public float f { get; set; }
        public float outg { get; set; }
    }
}
