/*
 * Holds one float, Y, which is zero until set. P0FenestrationSystem creates one per fenestration
 * system.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Origin
    {
        public float Y { get; set; }
    }
}
