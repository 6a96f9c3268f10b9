/*
 * Holds an energy-type code as a short constant; heating is 0.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class NetEnergtType
    {
        public const short heating = 0;
    }
}
