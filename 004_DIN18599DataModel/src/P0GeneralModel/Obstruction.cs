/*
 * Groups the obstruction inputs that P0FenestrationSystem keeps in its Obstruction property. It
 * holds a WindowDoubleSkinFacade object, created with the instance, and fourteen floats that stay
 * zero until set.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Obstruction
    {
        public WindowDoubleSkinFacade WindowDoubleSkinFacade { get; set; } = new WindowDoubleSkinFacade();
        public float fI_V { get; set; }
        public float fI_V_GDF { get; set; }
        public float fI_V_In_At { get; set; }
        public float fI_V_hA { get; set; }
        public float fI_V_lV { get; set; }
        public float fI_V_vA { get; set; }
        public float fa_IN_AT { get; set; }
        public float fb_IN_AT { get; set; }
        public float fgamma_V_hA { get; set; }
        public float fgamma_V_lV { get; set; }
        /// <summary>
        /// The vA angle is held as separate left and right values, while hA and lV each have one.
        /// </summary>
        public float fgamma_V_vA_left { get; set; }
        public float fgamma_V_vA_right { get; set; }
        public float fh_IN_AT { get; set; }
        public float fwi { get; set; }
    }
}
