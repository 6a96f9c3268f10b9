/*
 * Three mode codes: 1, 2 and 4. No code is named 0 or 3, and the declaration order is not the
 * value order.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    public static class P4LDMode
    {
        public const short ExternallySetMonthlyFactors = 4;
        public const short RF = 1;
        public const short Simple2D = 2;
    }
}
