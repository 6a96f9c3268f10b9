using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class HpHeatPumpControlType
    {
        public const short ConstantRun = 0;
    }
}
