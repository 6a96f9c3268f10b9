using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class HgSolarSize
    {
        public const short SolarSizeOwnCalculation = 0;
    }
}
