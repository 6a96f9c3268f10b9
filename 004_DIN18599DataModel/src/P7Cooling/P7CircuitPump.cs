/*
 * Pump input data: scalar inputs, pressure-loss values with their short type codes, and flags
 * whose names share a stem with a value field, such as bdeltap_KT_Standard with fdeltap_KT and
 * enumKT. The pairing is by name only; nothing in this class chooses between a flag and its value
 * or keeps a code consistent with its pressure loss. A P7CircuitPumpComponent refers to one of
 * these through Pump and strPumpID.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7CircuitPump : P0BaseClass
    {
        public bool bP_Pump_Standard { get; set; }
        public bool bR_Standard { get; set; }
        public bool bdeltap_KT_Standard { get; set; }
        public bool bdeltap_RSV_Standard { get; set; }
        public bool bdeltap_RV_Standard { get; set; }
        public bool bdeltap_UeG_Standard { get; set; }
        public bool bdeltap_WUeE_Standard { get; set; }
        public bool bdeltap_WUeV_Standard { get; set; }
        public bool bdeltap_WUe_Standard { get; set; }
        public bool bz_Standard { get; set; }
        public short enumKT { get; set; }
        public short enumRSV { get; set; }
        public short enumRV { get; set; }
        public short enumUeG { get; set; }
        public short enumWUe { get; set; }
        public short enumWUeE { get; set; }
        public short enumWUeV { get; set; }
        public float fP_Pump { get; set; }
        public float fR { get; set; }
        public float fc_cl { get; set; }
        public float fdeltap_KT { get; set; }
        public float fdeltap_RSV { get; set; }
        public float fdeltap_RV { get; set; }
        public float fdeltap_UeG { get; set; }
        public float fdeltap_WUe { get; set; }
        public float fdeltap_WUeE { get; set; }
        public float fdeltap_WUeV { get; set; }
        public float fny_cl { get; set; }
        public float frho_cl { get; set; }
        public float fz { get; set; }
    }
}
