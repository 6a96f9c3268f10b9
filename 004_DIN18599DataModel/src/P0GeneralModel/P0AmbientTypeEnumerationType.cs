/*
 * Defines six short constants, numbered 0 to 5, used as ambient type codes.
 * EN12831AmbientTemperatures takes its two values from UNCHANGED_INTERNAL and ENVIRONMENTAL.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    public static class P0AmbientTypeEnumerationType
    {
        public const short CELLAR = 0;
        public const short COLD = 1;
        public const short ENVIRONMENTAL = 2;
        public const short UNCHANGED_INTERNAL = 3;
        public const short UNCONDITIONED = 4;
        public const short ZONE_AVERAGE = 5;
    }
}
