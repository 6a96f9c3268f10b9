using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class MonthlyFQ_h_r
    {
        public float b { get; set; }
        public object ce { get; set; }
        public object d { get; set; }
        public float f_prod { get; set; }
        public float outg { get; set; }
        public object s { get; set; }
    }
}
