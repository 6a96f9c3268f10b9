/*
 * Plain serializable record of a shading device: a short control code, an int type and one float
 * value.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0ShadingSystem
    {
        public short enumControlShadingDevice { get; set; }
        public int iType { get; set; }
        public float fC_TL_Vers_Sa { get; set; }
    }
}
