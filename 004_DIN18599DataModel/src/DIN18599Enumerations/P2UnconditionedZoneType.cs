using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P2UnconditionedZoneType
    {
        public const short Unconditioned = 0;
        // The 2018 ventilation calculator's name for the zone of table D.1.
        public const short Stairway = Unconditioned;
    }
}
