using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8ResultsEnergyDHWAnnualFQ_w_aux
    {
        public double d_aux { get; set; }
        public float g_aux { get; set; }
        public short s_aux { get; set; }
    }
}
