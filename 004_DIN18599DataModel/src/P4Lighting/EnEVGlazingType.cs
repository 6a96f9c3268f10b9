/*
 * Names the glazing codes 0 to 4 as short constants. A field holding them is a plain short, not an
 * enum.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    public static class EnEVGlazingType
    {
        public const short k13 = 0;
        public const short k17 = 1;
        public const short rIV_rV = 2;
        public const short rVI = 3;
        public const short rVII = 4;
    }
}
