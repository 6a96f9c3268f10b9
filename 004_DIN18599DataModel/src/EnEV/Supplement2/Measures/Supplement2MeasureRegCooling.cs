using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2MeasureRegCooling
    {
        public float fDG { get; set; }
        public float fPA { get; set; }
        public float fQ_outg_regK { get; set; }
        public float fQ_outg_renewable_BEG { get; set; }
    }
}
