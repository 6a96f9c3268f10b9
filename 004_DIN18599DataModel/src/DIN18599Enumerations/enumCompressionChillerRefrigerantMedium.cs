using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Refrigerants of compression chillers. The 2011 tables hold the first four (0 to 3); the
    /// two below come after them and have no 2011 values.
    /// </summary>
    public enum enumCompressionChillerRefrigerantMedium
    {
        R1233zd = 4,
        R1234ze = 5,
    }
}
