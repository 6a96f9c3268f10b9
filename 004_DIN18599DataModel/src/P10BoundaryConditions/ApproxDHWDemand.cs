/*
 * Holds two float values, fValueBasedOnArea and fValueBasedOnUse, and a short sn_sp as a plain
 * record.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P10BoundaryConditions
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ApproxDHWDemand
    {
        public float fValueBasedOnArea { get; set; }
        public float fValueBasedOnUse { get; set; }
        public short sn_sp { get; set; }
    }
}
