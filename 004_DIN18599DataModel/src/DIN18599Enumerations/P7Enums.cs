using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P7Enums
    {
        /// <summary>
        /// Kind of a cold generator (P7ColdGenerator.enumChiller): 0 the electric compression
        /// chiller, 1 the thermal absorption chiller, as the 2007 calculation reads the field
        /// (EERBased, zetaBased) and the reference buildings set it (0); the 2011 names are
        /// aliases of the 2018 ones.
        /// </summary>
        public enum Chiller
        {
            Compression,
            Absorption,
            GroundProbes,
            GroundWater,
            CompressionChiller = Compression,
            AbsorptionChiller = Absorption,
            GeothermalCoolingGroundProbe = GroundProbes,
            GeothermalCoolingGroundWater = GroundWater,
        }

        public enum ChillerCompression
        {
            AirCooled,
            Compression,
            RoomACSystem,
            WaterCooled,
            compressionAir,
        }

        public enum ChillerCompressor
        {
            InverterControlledScrewCompressor,
            PistonScrollCompressors,
            Piston_or_scroll_compressor,
            ScrewAndTurbineCompressors,
            ScrewCompressor,
            Screw_compressor,
            ScrollCompressor,
            Turbo_compressor,
        }

        public enum ChillerControlRoomAC
        {
            ContinousMultiZone_4,
            ContinousOneZone_3,
            TwoStepSynchronizedMultiZone_2,
            TwoStepSynchronizedOneZone_1,
        }

        public enum ChillerControlScrollCompressor
        {
            CylinderClosure_3,
            DigitalScroll_5,
            HotGasBypass_4,
            MultistageOperation_2,
            TwoStepSynchronized_1,
        }

        public enum SystemType
        {
            AbsorptionWater_7,
            AirProcessingA,
            AirProcessingBCD,
            ClosedCracCoolingCeling,
            ClosedCracCoolingFloor,
            CompressionAirDigitalScrollCompressor_F,
            CompressionAirScrewCompressorWithInverter_D,
            CompressionAirScrewCompressor_C,
            CompressionAirScrollCompressorMultistageOperation_B,
            CompressionAirScrollCompressorTwoStepSychronized_A,
            CompressionAirTurboCompressorWithInverter_E,
            CompressionWaterInverterControlledScrewCompressor_7,
            CompressionWaterInverterControlledTurboCompressor_8,
            CompressionWaterScrewCompressor_5,
            CompressionWaterScrollCompressorCylinderCutoff_3,
            CompressionWaterScrollCompressorHotGasBypass_4,
            CompressionWaterScrollCompressorMultistageOperation_2,
            CompressionWaterScrollCompressorTwoStepSychronized_1,
            CompressionWaterTurboCompressor_6,
            ConcreteCoreConditioning,
            ConcreteSuspendedCeilingAirTight,
            ConvectorHeaterCooler,
            DecentralisedRoomConditioner,
            DisplacementVentilation,
            DisplacementVentilationxSK,
            HybridUnit,
            InductionUnit,
            ParticleReinforcedCement,
            RadiationCeiling,
            RoomACSystemContinousMultiZone_G,
            RoomACSystemContinousOneZone_F,
            RoomACSystemTwoStepSychronizedMultiZone_E,
            RoomACSystemTwoStepSychronizedOneZone_D,
        }

        public enum SystemTypeEERCase
        {
            Direct,
            Indirect,
        }

        public enum TypeHeatRecovery
        {
            CrossCounterCurrentHeatExchanger,
            PlatewiseHeatExchanger,
            RotaryHeatExchanger,
        }

        public static class AirACRoomSystemType
        {
            public const short Compact = 0;
            public const short WindowMounted = 1;
        }

        public enum CgColdGenerationType
        {
            AbsorptionChiller,
            CompressionChiller,
            DirectEvaporation,
            DistrictCooling,
            FreeCooling,
            ReversibleHeatPump,
        }

        public enum ChillerCompressorControlAirCooled
        {
            MultistageSwitching,
            Multistage_switching,
            OnOff,
            On_off,
        }

        public enum ChillerCompressorControlRoomACSystem
        {
            Heat_pump,
            InverterCompressor,
            OnOff,
            On_off,
            RestartControl,
            Split,
            ThermalPump,
            Window_mounted,
        }

        public enum ChillerCompressorControlWaterCooled
        {
            HotGasBypassOrSimilar,
            InverterCompressor,
            MultistageSwitching,
            Multistage_switching,
            Multistage_switching_with_hot_gas_bypass,
            OnOff,
            On_off,
            Variable_by_inverter,
        }

        public enum ChillerRecooling
        {
            Drycooler,
            Evaporation,
        }

        public static class ChillerType
        {
            public const short Air = 0;
            public const short DirectExpansion = 1;
            public const short Water = 2;
        }

        public enum ChillerWaterInlet
        {
            Value15,
            Value19,
        }

        public enum ColdGenerator
        {
            air_cooled,
        }

        public enum ColdWaterEmissionType
        {
            air_cooling_convector,
        }

        public enum CompressionChiller
        {
            one_stage,
        }

        public enum Compressor
        {
            Reciprocating,
        }

        public enum ControlReciprocatingCompressor
        {
            Conbination_with_normal_switches,
        }

        public enum CoolingEmitter_SystemType
        {
            CoolingWaterSystem,
            DirectEvaporationSystem,
        }

        public enum CoolingSystem
        {
            centralized_cooling_by_chillers,
        }

        public enum FreecoolingType
        {
            Series,
        }

        public enum MultiProcessingSystemTypes
        {
            LargeParallel,
            LargeSequence,
            NoGenerators,
            SmallParallel,
            SmallSequence,
        }

        public enum PipePlacement
        {
            diagonalWallAndWindow,
        }

        public enum RecoolingSystem
        {
            Dry,
            WetDeviceWithoutZwischenkreislaufpumpe,
        }

        public static class RecoolingType
        {
            public const short DryCooler = 0;
        }

        public enum RefrigerantMedium
        {
            daikin_refrigerant_160,
        }

        public static class SensorCategoryDemandControlIndoorAirQuality
        {
            public const short Category2000ppm = 0;
        }

        public enum SupplySystemType
        {
            AbsorptionChiller,
            Chiller,
            CompressionChiller,
            CoolingSeailingTabsAsChiller,
            CoolingSeailingTabsAsCompressionChiller,
            FreeCooling,
            FreeCoolingGroundWater,
            GeothermalCoolingGroundProbe,
            GeothermalCoolingGroundWater,
            TabsAbsorptionChiller,
            TabsFreeCooling,
            TabsFreeCoolingGroundWater,
            TabsGroundProbe,
            TabsGroundWater,
        }

        public enum UserProfileCategory_2007
        {
            Auditorium,
            CanteenDining,
            Category200_380,
            Category25_40,
            Category40_60,
            Category55_75,
            Category75_100,
            Category82_5,
            CategoryEdp,
            CategoryUnlimited,
            CategoryUpTo27,
            Classroom,
            ExhibitionHall,
            Fitness,
            GymnasiumSportingHall,
            HospitalRoom,
            HotelRoom,
            Kitchen,
            Labs,
            OneOffice,
            ProductionHall,
            RetailFacility,
            ServerRoom,
            SpectatorSeats,
            Stage,
            Warehouse,
        }

        public enum UserProfileCategory_2016
        {
            Category200_380,
            Category25_40,
            Category40_60,
            Category55_75,
            Category82_5,
            CategoryEdp,
            CategoryUnlimited,
            CategoryUpTo27,
        }

    }
}
