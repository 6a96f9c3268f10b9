using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Compressor types of compression chillers. The 2011 tables hold eight (0 to 7); the
    /// air-cooled turbo compressor comes after them and has no 2011 values.
    /// </summary>
    public enum enumCompressionChillerType
    {
        TurboCompressorAirCooled = 8,
    }
}
