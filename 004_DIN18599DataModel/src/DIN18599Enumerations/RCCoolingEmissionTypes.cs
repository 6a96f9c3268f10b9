/*
 * One short constant, CCET3Way, with value 0.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class RCCoolingEmissionTypes
    {
        public const short CCET3Way = 0;
    }
}
