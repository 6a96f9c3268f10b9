/*
 * Plain serializable, COM-visible set of a zone's geometry inputs, which P0Zone creates as its
 * Geometry: seven floats, two shorts and one flag, with no logic that checks or derives any of
 * them.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0Geometry
    {
        public float fA_NGF { get; set; }
        public float fB { get; set; }
        public float fL { get; set; }
        public float fh_G { get; set; }
        public short sn_G { get; set; }
        public float fA_Wfl { get; set; }
        public float fV_design { get; set; }
        public float fV_e { get; set; }
        public short sn_we { get; set; }
        public bool bGetLandBFromSimplificationP1 { get; set; }
    }
}
