using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58ResultsEnergyAnnual
    {
        public P58ResultsEnergyAnnualFQ_h fQ_h { get; set; }
        public P58ResultsEnergyAnnualFQ_h_aux fQ_h_aux { get; set; }
        public P58ResultsEnergyAnnualFQ_rv fQ_rv { get; set; }
        public P58ResultsEnergyAnnualFQ_rv_aux fQ_rv_aux { get; set; }
        public P58ResultsEnergyAnnualFQ_w fQ_w { get; set; }
        public P58ResultsEnergyAnnualFQ_w_aux fQ_w_aux { get; set; }
    }
}
