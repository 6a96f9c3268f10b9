using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    /// <summary>
    /// Values of P58HeatGeneratorSolarComponent.enumSolarSize: the collector and storage sizes
    /// from the standard values or the exact input.
    /// </summary>
    public static class P58HeatGeneratorSolarComponentEnumSolarSize
    {
        public const short Standard = 0;
        public const short Exact = 1;
    }
}
