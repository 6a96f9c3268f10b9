using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class HgSolarSize
    {
        // the yield from a simulation of one's own (external data); 0 and 1 are the standard and
        // the exact sizing (P58HeatGeneratorSolarComponentEnumSolarSize) that the calculation does,
        // 0 that of a solar system given no size (the reference building's)
        public const short SolarSizeOwnCalculation = 2;
    }
}
