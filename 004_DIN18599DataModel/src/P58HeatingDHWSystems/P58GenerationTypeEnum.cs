using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    public static class P58GenerationTypeEnum
    {
        public const short HEAT_NVENTILATION = 0;
        public const short HEAT_PUMP = 1;
        public const short MICRO_CHP = 2;
        public const short SOLAR = 3;
    }
}
