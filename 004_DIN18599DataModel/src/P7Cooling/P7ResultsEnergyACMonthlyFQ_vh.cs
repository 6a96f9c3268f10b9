using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyACMonthlyFQ_vh
    {
        public float b { get; set; }
        public object ce { get; set; }
        public object d { get; set; }
    }
}
