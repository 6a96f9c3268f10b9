/*
 * Two priority codes as short constants: EnEVWarning is 0 and InputDataError is 1.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    public static class Priorities
    {
        public const short EnEVWarning = 0;
        public const short InputDataError = 1;
    }
}
