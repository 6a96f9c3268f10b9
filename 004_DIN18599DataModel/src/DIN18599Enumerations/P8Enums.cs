/*
 * Hot water storage codes as short constants. DHWStorageType numbers its four types 0 to 3.
 * StorageTypeByEnergyCarrier numbers its two electric entries 0 and 1.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P8Enums
    {
        public static class DHWStorageType
        {
            public const short DHW_LOW_TEMP = 0;
            public const short DHW_PLUS_AUX = 1;
            public const short DHW_HIGH_TEMP = 2;
            public const short DHW_INSTANT = 3;
        }

        public static class StorageTypeByEnergyCarrier
        {
            public const short ELECTRIC_DIP = 0;
            public const short ELECTRIC_FLANGE = 1;
        }
    }
}
