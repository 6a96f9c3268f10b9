using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P2UnconditionedZoneType
    {
        public const short Unconditioned = 0;
    }
}
