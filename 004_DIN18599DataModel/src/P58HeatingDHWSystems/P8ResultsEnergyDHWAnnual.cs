using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8ResultsEnergyDHWAnnual
    {
        public P8ResultsEnergyDHWAnnualFQ_w fQ_w { get; set; }
        public P8ResultsEnergyDHWAnnualFQ_w_aux fQ_w_aux { get; set; }
    }
}
