using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P58CombinedHeatPumpOperation
    {
        // the combined operation of heating and hot water (enumCombinedOperation 1)
        public const short Combi = Hp_CombinedOutput.Priority;
    }
}
