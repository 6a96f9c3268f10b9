/*
 * Circulation modes as short codes. No is 1, between intermittent (0) and permanent (2), so zero
 * does not mean none.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P8DHWdistributionCirculation
    {
        public const short IntermittentCirculation = 0;
        public const short No = 1;
        public const short PermanentCirculation = 2;
    }
}
