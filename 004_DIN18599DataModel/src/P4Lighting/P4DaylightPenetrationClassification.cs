/*
 * Four daylight classes, A to D, numbered 0 to 3 by declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    public enum P4DaylightPenetrationClassification
    {
        Daylight_A,
        Daylight_B,
        Daylight_C,
        Daylight_D,
    }
}
