using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyColdMonthlyFQ_c_rc
    {
        public float b { get; set; }
        public float ce { get; set; }
        public float d { get; set; }
        public float f { get; set; }
        public float outg { get; set; }
        public object reg { get; set; }
        public object s { get; set; }
    }
}
