using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Severity group of the cooling calculators' error reports.
    /// </summary>
    public enum errorType
    {
        red,
    }
}
