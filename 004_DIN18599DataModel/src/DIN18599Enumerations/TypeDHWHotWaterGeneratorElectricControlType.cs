/*
 * One short constant, PointToPoint, with value 0.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class TypeDHWHotWaterGeneratorElectricControlType
    {
        public const short PointToPoint = 0;
    }
}
