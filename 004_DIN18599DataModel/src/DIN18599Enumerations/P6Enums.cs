using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P6Enums
    {
        public enum RVHeatpumpPriority
        {
            DHW,
            DHW_RV_H,
            H,
            H_DHW_RV,
            RV,
            RV_DHW_H,
        }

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
            ExhaustVentilationSystem,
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
            WRG0,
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

        public enum HeatPumpRV
        {
            Air,
            Brine,
            Earth,
            InHE,
            NoWP,
            inRLT,
        }

        public enum SystemTypeRV
        {
            ConcreteCoreConditioning,
            ConvectorHeaterCooler,
            RadiationCeilingCooling,
        }

    }
}
