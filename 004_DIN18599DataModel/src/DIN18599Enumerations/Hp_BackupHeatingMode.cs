/*
 * Holds a heat pump's backup heating modes as short constants 0 to 2; because they are only
 * constants, a short field holding a mode can also take other values unchecked.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class Hp_BackupHeatingMode
    {
        public const short ALTERNATING = 0;
        public const short IN_PARALLEL = 1;
        public const short REPLACE_BELOW_BIV = 2;
    }
}
