using System;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P10Enums
    {
        /// <summary>
        /// What a hot-water demand of a non-residential zone refers to (P10DHWDemand.enBasedOn):
        /// the floor area, the net usage area (standard value per area), or the use (standard
        /// value per person, bed, meal, ... times its multiplier).
        /// </summary>
        public static class DHWDemandBasedOn
        {
            public const short FloorArea = 0;
            public const short NetUsageArea = 1;
        }
    }
}
