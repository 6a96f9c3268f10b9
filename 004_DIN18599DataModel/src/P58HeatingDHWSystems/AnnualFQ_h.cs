using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class AnnualFQ_h
    {
        public float b { get; set; }
        public float ce { get; set; }
        public float d { get; set; }
        public float f_prod { get; set; }
        public float g { get; set; }
        public float s { get; set; }
    }
}
