using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class EmEmissionType
    {
        public const short FloorHeating = 0;
        public const short Hall = 1;
    }
}
