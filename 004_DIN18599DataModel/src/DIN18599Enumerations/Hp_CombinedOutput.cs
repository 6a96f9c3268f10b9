using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class Hp_CombinedOutput
    {
        public const short PARALLEL = 0;
        // Combined heating and hot water with priority of the heat pump (the 2011 edition's 1).
        public const short Priority = 1;
        public const short Parallele_Priorisierung_WP = Priority;
    }
}
