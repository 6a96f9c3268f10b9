/*
 * Enum and code groupings used with DHW circulation and distribution.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    public static class P8DHWEnums
    {
        /// <summary>
        /// Each member takes the numeric value of the P8DHWdistributionCirculation member it names,
        /// so casts between the two enums keep the meaning.
        /// </summary>
        public enum P8DHWCirculation
        {
            // The codes of P8DHWdistributionCirculation.
            dhc1CirculationWithHotWaterLine = DIN18599Enumerations.P8DHWdistributionCirculation.PermanentCirculation,
            dhc3NoCirculation = DIN18599Enumerations.P8DHWdistributionCirculation.No,
        }

        public enum P8DHWDistributionSystem
        {
            /// <summary>
            /// The only member, so it has the value 0.
            /// </summary>
            hdsDHWSystem,
        }

    }
}
