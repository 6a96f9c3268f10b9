/*
 * A domain's lighting-control settings as two short codes, one for presence control and one for
 * daylight-dependent control, plus base-class identity.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P4Lighting
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P4LightingControl : P0BaseClass
    {
        public short enumC_prae_kon { get; set; }
        public short enumDaylightDependingControl { get; set; }
    }
}
