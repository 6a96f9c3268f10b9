/*
 * Short constants 0 to 5 name the ambient kinds; being plain shorts, they compare with short
 * fields without a cast.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class AmbientTypes
    {
        public const short Exterior = 0;
        public const short GroundLayer = 1;
        public const short Month = 2;
        public const short UnconditionedSpace = 3;
        public const short Year = 4;
        public const short Zone = 5;
    }
}
