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
            ColdGenerationRecooling,
            ColdStorage,
            ColdWater,
            ColdWaterForAC,
            CoolingColdWaterForAirConditioningSupplyAndReturn,
            CoolingColdWaterSupplyAndReturn,
            HeatingAndCoolingAirCirculationSystem,
            HeatingAndCoolingRVAirSystem,
            NoAC,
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
            cold_water_air_conditioning,
            e_AIR,
            e_COLD_WATER_PIPE,
            primarySystem,
            radiatorYN,
            recoolingSystem,
            supply,
            ventilation,
            ventilationSystemHC,
            DHW,
            HeatAir,
            HeatAirRV,
            HeatWaterForAC,
            HeatWaterForChiller,
            HeatWaterRV,
            // The 2011 calculators' names: heating and residential-ventilation emitters, the
            // cooling circuits of the simplified pump calculation (the same cases as the 2018
            // names with the same pump category), the chiller's recooling circuit and the
            // residential-ventilation cooling circuit.
            HeatingGenerator = HeatAir,
            RVDevice = HeatAirRV,
            CoolingDistribution = cirtypeHeatingPrimary,
            CoolingDistributionRoomConditioning = cirtypeHeatingSecondary,
            CoolingDistributionRoomConditioningHeatCoolSVorlauf = cirtypeHeatExchanger,
            HeatRejection = RecoolingCircuitOfChiller,
            CoolingRoomSVorlauf = HeatingAndCoolingRVAirSystem,
            // The 2018 emission calculator's name for the emitters of heating water circuits.
            Heating = HeatAir,
            RVSystem = HeatAirRV,
            // The cold-water circuit of static cooling, as the circuit, its emissions,
            // distribution and pumps carry it: the 2007 calculators' emissions, distributions and
            // pumps name it secondarySystem, the reference buildings cold_water_cooling (EnEV)
            // and e_COLD_WATER (GEG).
            secondarySystem = CoolingColdWaterSupplyAndReturn,
            cold_water_cooling = CoolingColdWaterSupplyAndReturn,
            e_COLD_WATER = CoolingColdWaterSupplyAndReturn,
            // The primary circuit of a chiller: the 2007 calculation marks its pumps
            // PrimaryCircuitOfChiller, the 2018 one ColdGenerationOverhead, the pump calculation
            // reads primarySystem, the reference buildings cold_generation_primary and
            // e_PRIMARY_CIRCUIT.
            PrimaryCircuitOfChiller = primarySystem,
            ColdGenerationOverhead = primarySystem,
            cold_generation_primary = primarySystem,
            e_PRIMARY_CIRCUIT = primarySystem,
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

        /// <summary>
        /// The numbers are the orientation codes that the climate and shading tables are indexed by
        /// (0 horizontal, 1 south ... 8 north); the other spellings are the same orientations.
        /// </summary>
        public enum Orientations
        {
            EAST = eastern,
            East = eastern,
            HORIZONTAL = horizontal,
            Horizontal = horizontal,
            NORTH = north,
            NORTHEAST = north_eastern,
            NORTHWEST = north_western,
            North = north,
            Northeast = north_eastern,
            Northwest = north_western,
            SOUTH = south,
            SOUTHEAST = south_eastern,
            SOUTWEST = south_western,
            South = south,
            Southeast = south_eastern,
            Southwest = south_western,
            VERTICAL = 9,
            WEST = western,
            West = western,
            WithoutOrientation = 10,
            eastern = 4,
            horizontal = 0,
            north = 8,
            north_eastern = 7,
            north_western = 6,
            south = 1,
            south_eastern = 2,
            south_western = 3,
            western = 5,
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
