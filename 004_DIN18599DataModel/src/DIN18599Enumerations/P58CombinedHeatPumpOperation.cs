using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P58CombinedHeatPumpOperation
    {
        public const short Combi = 0;
    }
}
