using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P1Navigator;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P0Enums
    {
        public enum CircuitType
        {
            AC,
            ClosedWaterCircuit,
            ColdGenerationOverhead,
            ColdGenerationRecooling,
            ColdStorage,
            ColdWater,
            ColdWaterForAC,
            CoolingColdWaterForAirConditioningSupplyAndReturn,
            CoolingColdWaterSupplyAndReturn,
            Heating,
            HeatingAndCoolingAirCirculationSystem,
            HeatingAndCoolingRVAirSystem,
            NoAC,
            PrimaryCircuitOfChiller,
            RVSystem,
            RecoolingCircuitOfChiller,
            TABL,
            TABWS,
            airconditioning,
            cirtypeCoolingCoolingDistribution,
            cirtypeCoolingRVCoolingDistribution,
            cirtypeCoolingRVCoolingEmission,
            cirtypeHeatExchanger,
            cirtypeHeatingPrimary,
            cirtypeHeatingSecondary,
            cold_air_air_conditioning,
            cold_generation_primary,
            cold_water_air_conditioning,
            cold_water_cooling,
            e_AIR,
            e_COLD_WATER,
            e_COLD_WATER_PIPE,
            e_PRIMARY_CIRCUIT,
            primarySystem,
            radiatorYN,
            recoolingSystem,
            secondarySystem,
            supply,
            ventilation,
            ventilationSystemHC,
            DHW,
            HeatAir,
            HeatAirRV,
            HeatWaterForAC,
            HeatWaterForChiller,
            HeatWaterRV,
        }

        public enum MessageCodesError
        {
            P7_ColdVolumetricFlowRateValues_01,
        }

        public static class P7ColdGeneratorCompressionChiller
        {
            public const short compressionChiller = 0;
        }

        public enum P7ColdGeneratorParameterType
        {
            EERBased,
            zetaBased,
        }

        public enum AddType
        {
            Zone,
        }

        public enum HumidificationRequirement
        {
            NoHumidification,
            RequirementCategoryI,
            RequirementCategoryII,
        }

        public enum Inclines
        {
            T_0,
            T_30,
            T_45,
            T_60,
            T_90,
        }

        public enum Orientations
        {
            EAST,
            East,
            HORIZONTAL,
            Horizontal,
            NORTH,
            NORTHEAST,
            NORTHWEST,
            North,
            Northeast,
            Northwest,
            SOUTH,
            SOUTHEAST,
            SOUTWEST,
            South,
            Southeast,
            Southwest,
            VERTICAL,
            WEST,
            West,
            WithoutOrientation,
            eastern,
            horizontal,
            north,
            north_eastern,
            north_western,
            south,
            south_eastern,
            south_western,
            western,
        }

        public enum TypeHeatRecoverySystem
        {
            HeatExchangingSystemWithoutHumidityUtilization,
            NoHeatRecoverySystem,
            PlatewiseHeatExchanger,
        }


        /// <summary>
        /// Heating operation outside the use time: none, reduced (setback) or switched off.
        /// </summary>
        public enum OperationMode
        {
            None,
            NB_NTV_NGBA,
            GK_GSB_SH_PhA,
        }

        /// <summary>
        /// Where a zone lies in the building; m_c is the cellar.
        /// </summary>
        public enum Location
        {
            m_c = P2LocatedInBuilding.BuildingCellar,
        }

        public enum VarCalculateWirksameSpeicherfaehigkeit
        {
            useDIN13789,
            useConstant50,
            useConstant90,
            useConstant130,
        }
    }
}
