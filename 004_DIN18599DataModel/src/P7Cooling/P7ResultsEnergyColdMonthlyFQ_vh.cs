using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyColdMonthlyFQ_vh
    {
        public float b { get; set; }
        public float ce { get; set; }
        public float d { get; set; }
    }
}
