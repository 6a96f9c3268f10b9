using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Event codes of the 2018 construction-element check: the severities of P2's events.
    /// </summary>
    public static class Warning
    {
        public const short falscheInformation = P2Enums.DIN18599EventSeverity.PRIOR_WARNING;
    }
}
