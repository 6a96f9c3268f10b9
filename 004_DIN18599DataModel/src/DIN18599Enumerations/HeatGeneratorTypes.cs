/*
 * Holds a generator-type code as a short constant; BOILER is 0.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class HeatGeneratorTypes
    {
        public const short BOILER = 0;
    }
}
