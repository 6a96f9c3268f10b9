using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyColdAnnualFQ_c_aux
    {
        public double d_aux { get; set; }
        public short s_aux { get; set; }
    }
}
