using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P7_1_Enums
    {
        public static class HgHeatAbsorptionChillerType
        {
            public const short TypeT = 0;
        }
    }
}
