using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Kind of system a compression chiller component stands for.
    /// </summary>
    public enum enumSystemCompressionChiller
    {
        CompressionChiller = 0,
    }
}
