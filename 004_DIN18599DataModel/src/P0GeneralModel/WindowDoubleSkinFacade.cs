/*
 * Holds the glazing type code and four float coefficients of a double-skin façade window as a
 * plain serializable record.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class WindowDoubleSkinFacade
    {
        public short enumEnEVGlazingType { get; set; }
        public float fk_1 { get; set; }
        public float fk_2 { get; set; }
        public float fk_3 { get; set; }
        public float ftau_D65_SNA { get; set; }
    }
}
