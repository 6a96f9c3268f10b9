/*
 * Short constants for storage types: HEATING and its alias Heating are both 0, and Common is 1.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    public static class P58StorageTypeEnum
    {
        public const short HEATING = 0;
        public const short Heating = HEATING;
        public const short Common = 1;
    }
}
