using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P2EnumAirTightness
    {
        public const short Design = 0;
        // The 2018 ventilation calculator's name for the design value.
        public const short WithRequirementse_50orDesign = Design;
    }
}
