/*
 * Holds the daylight inputs of a fenestration system: eight floats and one short classification
 * code. It has no behaviour; callers set and read the properties directly, and every value is zero
 * until set.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class DaylightArea
    {
        public float fA_TL { get; set; }
        public float fC_TL_Vers { get; set; }
        public float fC_TL_Vers_SA { get; set; }
        public float fC_TL_Vers_SNA { get; set; }
        public float fD_RB { get; set; }
        public float fI_Rt { get; set; }
        public float fI_Tr { get; set; }
        public float fa_TL { get; set; }
        public short iDaylightPenetrationClassification { get; set; }
    }
}
