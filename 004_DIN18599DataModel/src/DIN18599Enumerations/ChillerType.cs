/*
 * Short codes of the chiller kind: 0 for electric, 1 for thermal chillers.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class ChillerType
    {
        public const short Electric = 0;
        public const short Thermal = 1;
    }
}
