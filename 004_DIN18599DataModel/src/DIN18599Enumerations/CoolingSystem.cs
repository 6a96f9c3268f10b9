using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Cooling systems that the circuit calculators treat apart; centralized cooling by chillers is
    /// P7Enums.CoolingSystem's 0.
    /// </summary>
    public static class CoolingSystem
    {
        public const short Passive_Chilled_Ceiling = 1;
        // The 2018 circuit calculator's name for the passive system.
        public const short cosPassiveCold = Passive_Chilled_Ceiling;
    }
}
