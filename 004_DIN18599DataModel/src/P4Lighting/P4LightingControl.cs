using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P4LightingControl
    {
        public int enumC_prae_kon { get; set; }
        public int enumDaylightDependingControl { get; set; }
    }
}
