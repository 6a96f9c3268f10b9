using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class Hp_CombinedOutput
    {
        public const short PARALLEL = 0;
    }
}
