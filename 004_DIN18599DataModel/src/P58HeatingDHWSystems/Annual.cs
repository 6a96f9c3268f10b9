using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Annual
    {
        public AnnualFQ_h fQ_h { get; set; }
        public AnnualFQ_h_ac fQ_h_ac { get; set; }
        public AnnualFQ_h_aux fQ_h_aux { get; set; }
        public AnnualFQ_h_r fQ_h_r { get; set; }
        public AnnualFQ_rv fQ_rv { get; set; }
        public AnnualFQ_rv_aux fQ_rv_aux { get; set; }
        public AnnualFQ_w fQ_w { get; set; }
        public float fValue { get; set; }
    }
}
