using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8OperatingDataMonth
    {
        public float fQ_w_b { get; set; }
        public float fQ_w_outg { get; set; }
    }
}
