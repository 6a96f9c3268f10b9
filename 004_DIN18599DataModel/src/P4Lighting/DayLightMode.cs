/*
 * Gives the daylight-mode code 0 a name, for short-typed mode fields.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    public static class DayLightMode
    {
        public const short Mean_DF = 0;
    }
}
