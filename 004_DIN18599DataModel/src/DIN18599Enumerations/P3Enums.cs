using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P3Enums
    {
        public enum HumidificationRequirement
        {
        }

        public enum HeatRecovery
        {
            Enthalpy,
            No,
            NoHeatRecovery,
            None,
            NotAvailable,
            Sensible,
        }

        public enum HumidificationSystem
        {
            SteamHumidifier,
        }

        public enum TypeUnconditionedZoneEnOb
        {
            Buffer,
            buffer_glazed,
        }

    }
}
