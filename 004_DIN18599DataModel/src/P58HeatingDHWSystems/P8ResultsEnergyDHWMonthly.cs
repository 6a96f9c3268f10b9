using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8ResultsEnergyDHWMonthly
    {
        public float fQ_I_w { get; set; }
        public P58ResultsEnergy fQ_w { get; set; } = new P58ResultsEnergy();
        public P58ResultsAuxiliary fQ_w_aux { get; set; } = new P58ResultsAuxiliary();
    }
}
