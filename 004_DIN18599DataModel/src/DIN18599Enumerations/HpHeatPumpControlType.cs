using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class HpHeatPumpControlType
    {
        public const short ConstantRun = 0;
        // The 2018 calculators' name for the on/off heat pump.
        public const short ON_OFF = ConstantRun;
    }
}
