using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Event codes of the 2018 construction-element check: the severities of P2's events.
    /// </summary>
    public static class Error
    {
        public const short falsch = P2Enums.DIN18599EventSeverity.HARMFUL;
        public const short fehlendeInformation = P2Enums.DIN18599EventSeverity.HARMFUL;
    }
}
