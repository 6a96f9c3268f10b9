using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class AnnualFQ_h_r
    {
        public float b { get; set; }
        public float f_in { get; set; }
        public float outg { get; set; }
    }
}
