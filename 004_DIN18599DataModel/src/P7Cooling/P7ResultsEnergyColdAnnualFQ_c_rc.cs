using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyColdAnnualFQ_c_rc
    {
        public object b { get; set; }
        public object ce { get; set; }
        public object d { get; set; }
        public object f { get; set; }
        public float outg { get; set; }
        public object reg { get; set; }
        public object s { get; set; }
    }
}
