/*
 * Groups nested code sets of two kinds: enums, and static classes of short constants for settings
 * held as numbers. Enum members number from 0 in declaration order unless a value is set.
 * Inserting or reordering an enum member therefore changes the number that each later name stands
 * for.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P6Enums
    {
        /// <summary>
        /// Six orderings, numbered 0 to 5. Because they are plain short constants, any short value
        /// compiles where they are expected, and nothing rejects a number outside that range.
        /// </summary>
        public static class RVHeatpumpPriority
        {
            public const short DHW = 0;
            public const short DHW_RV_H = 1;
            public const short H = 2;
            public const short H_DHW_RV = 3;
            public const short RV = 4;
            public const short RV_DHW_H = 5;
        }

        /// <summary>
        /// ExhaustVentilationSystem and WRG0 are aliases that carry ExhaustAir's value. They
        /// compare equal to it, and ToString on that value may return any of the three names.
        /// </summary>
        public enum RVSystem
        {
            AirHeatingSystem,
            CentralACById,
            CentralExtractAirById,
            Combination,
            Combination_SupplyExhaust,
            Commercial,
            Constant,
            Continous,
            DecentralFilteredInlet,
            DecentralIndu,
            DecentralizedVentilation_d,
            Demand,
            E1,
            E11,
            E2,
            E4,
            ExhaustAir,
            ExhaustAir_Base,
            // the central exhaust system under the name of the ventilation parameters
            ExhaustVentilationSystem = ExhaustAir,
            Exhaust_Air,
            ExtractAir,
            MECHB,
            REC,
            SerialSystem,
            SingleSystem,
            Single_or_Parallel,
            SupplyAir,
            SupplyAndExhaustVentilationSystem,
            SupplySystem,
            Supply_Air,
            Supply_Exhaust_Air_and_Heat_Recovery,
            Supply_Exhaust_Air_without_Heat_Recovery,
            TransmissionHeatRecovery,
            VariableMassFlow,
            VariableMassFlowReheat,
            // Ventilation without heat recovery of the reference building: a central exhaust system.
            WRG0 = ExhaustAir,
        }

        public enum ChillerRV
        {
            Absorption,
            Adsorption,
            Compression,
        }

        public enum DuctType
        {
            Extract,
            Supply,
        }

        /// <summary>
        /// NoWP is an ordinary member at index 4, not the default. A field of this enum left at its
        /// default value 0 reads as Air.
        /// </summary>
        public enum HeatPumpRV
        {
            Air,
            Brine,
            Earth,
            InHE,
            NoWP,
            inRLT,
            HeatPumpAirRegister,
            HeatPumpAirOutgoing,
        }

        public enum SystemTypeRV
        {
            ConcreteCoreConditioning,
            ConvectorHeaterCooler,
            RadiationCeilingCooling,
        }


        /// <summary>
        /// Only the value 0 has a name here; no other number has a constant.
        /// </summary>
        public static class RVOperatingMode
        {
            public const short UnregulatedAirflow = 0;
        }

        /// <summary>
        /// As above, only 0 is named. Other short values pass through without a matching constant.
        /// </summary>
        public static class SystemHeatRecovery
        {
            public const short None = 0;
        }
    }
}
