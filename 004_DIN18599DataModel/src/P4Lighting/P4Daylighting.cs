/*
 * Daylight settings of a lighting domain: a short mode code, named by DayLightMode, and two float
 * values.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P4Daylighting
    {
        public short enumDaylightMode { get; set; }
        public float fD_RB { get; set; }
        public float fD_mean_j { get; set; }
    }
}
