using System;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Calculation mode of a pump of the cold water circuits: the detailed method (Normal) or one
    /// of the simplified cases, which are the 1-based columns of the fZ table of the simplified
    /// distribution.
    /// </summary>
    public static class enumCalcModePump
    {
        public const short Normal = 0;
        public const short Black = 1;
        public const short Orange = 2;
    }
}
