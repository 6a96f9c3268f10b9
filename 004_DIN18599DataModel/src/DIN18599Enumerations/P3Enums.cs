/*
 * Groups ventilation codes for heat recovery and humidification as short constants, so several
 * names can share one number, plus two small enums.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P3Enums
    {
        public enum HumidificationRequirement
        {
        }

        public static class HeatRecovery
        {
            public const short Enthalpy = 0;
            /// <summary>
            /// No, None and NotAvailable all resolve to NoHeatRecovery, 2, so comparing against any
            /// of them gives the same result; C# allows naming a constant declared further down.
            /// </summary>
            public const short No = NoHeatRecovery;
            public const short NoHeatRecovery = 2;
            public const short None = NoHeatRecovery;
            public const short NotAvailable = NoHeatRecovery;
            public const short Sensible = 5;
            public const short Bypass = 6;
            public const short HeatTransfer = 7;
        }

        public static class HumidificationSystem
        {
            public const short SteamHumidifier = 0;
            public const short EvaporationHumidification = 1;
            public const short NoHumidification = 2;
            /// <summary>
            /// SteamHumidification is an alias, so it and SteamHumidifier both equal 0.
            /// </summary>
            public const short SteamHumidification = SteamHumidifier;
            public const short Undefined = 4;
        }

        public enum TypeUnconditionedZoneEnOb
        {
            /// <summary>
            /// Implicitly numbered: Buffer is 0, buffer_glazed 1.
            /// </summary>
            Buffer,
            buffer_glazed,
        }

    }
}
