/*
 * Battery record with two float values, fC_eff and feta, both 0 until set; it contains no logic.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Battery
    {
        public float fC_eff { get; set; }
        public float feta { get; set; }
    }
}
