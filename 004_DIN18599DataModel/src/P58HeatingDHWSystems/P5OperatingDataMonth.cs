using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5OperatingDataMonth
    {
        public float fQ_x_outg { get; set; }
        public float fdeltatheta_HK { get; set; }
    }
}
