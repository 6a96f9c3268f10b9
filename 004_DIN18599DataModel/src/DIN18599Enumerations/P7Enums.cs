/*
 * Collects this part's cooling codes as nested enums and short-constant classes. Several enums
 * list their primary names first and then aliases set to those members. The aliases add names but
 * no new values, and they leave the primary numbering unchanged. ChillerType, CompressionChiller
 * and ControlReciprocatingCompressor take their numbers by cast from ChillerCompression and
 * ChillerControlScrollCompressor. Renumbering either of those two enums therefore changes these
 * three as well.
 */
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
            /// <summary>
            /// GroundProbes is 2 and GroundWater is 3. The aliases below must stay after all four
            /// primary members. A plain member placed after an alias would continue counting from
            /// that alias's value.
            /// </summary>
            GroundProbes,
            GroundWater,
            CompressionChiller = Compression,
            AbsorptionChiller = Absorption,
            GeothermalCoolingGroundProbe = GroundProbes,
            GeothermalCoolingGroundWater = GroundWater,
        }

        /// <summary>
        /// Kind of a compression chiller (P7ColdGenerator.enumCompressionChiller): 0 water-cooled,
        /// 1 air-cooled (the GEG reference chiller), 2 room AC system, in the order Get_SystemType
        /// and the part-load values read them; the 2018 names are aliases.
        /// </summary>
        public enum ChillerCompression
        {
            /// <summary>
            /// WaterCooled is 0, so a field of this type left at its default reads as WaterCooled.
            /// </summary>
            WaterCooled,
            AirCooled,
            RoomACSystem,
            Compression = WaterCooled,
            compressionAir = AirCooled,
        }

        /// <summary>
        /// Compressor of a compression chiller (P7ColdGenerator.enumCompressor), the last index of
        /// the EER tables: 0 piston or scroll (the reference chillers), 1 screw, 2 turbo; the
        /// certificates' names are aliases.
        /// </summary>
        public enum ChillerCompressor
        {
            /// <summary>
            /// Index 2 carries the inverter screw name, but it is also reached as
            /// ScrewAndTurbineCompressors and Turbo_compressor.
            /// </summary>
            ScrollCompressor,
            ScrewCompressor,
            InverterControlledScrewCompressor,
            PistonScrollCompressors = ScrollCompressor,
            Piston_or_scroll_compressor = ScrollCompressor,
            Screw_compressor = ScrewCompressor,
            ScrewAndTurbineCompressors = InverterControlledScrewCompressor,
            Turbo_compressor = InverterControlledScrewCompressor,
        }

        /// <summary>
        /// Four room AC controls, numbered 0 to 3. Each name's suffix is its value plus one; for
        /// example, ContinousOneZone_3 is 2.
        /// </summary>
        public enum ChillerControlRoomAC
        {
            TwoStepSynchronizedOneZone_1,
            TwoStepSynchronizedMultiZone_2,
            ContinousOneZone_3,
            ContinousMultiZone_4,
        }

        /// <summary>
        /// Control of a piston or scroll compressor
        /// (P7ColdGenerator.enumControlReciprocatingCompressor), numbered from 0 in the order of
        /// the names' suffixes: the GEG reference chiller's 1 is the multistage operation.
        /// </summary>
        public enum ChillerControlScrollCompressor
        {
            /// <summary>
            /// Worked values: TwoStepSynchronized_1 is 0 and DigitalScroll_5 is 4.
            /// </summary>
            TwoStepSynchronized_1,
            MultistageOperation_2,
            CylinderClosure_3,
            HotGasBypass_4,
            DigitalScroll_5,
        }

        /// <summary>
        /// Values follow list position, not the digits or letters in the suffixes.
        /// AbsorptionWater_7 is 0, CompressionWaterScrewCompressor_5 is 13 and the last member is
        /// 32. Adding a name anywhere but the end shifts every later value.
        /// </summary>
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

        /// <summary>
        /// Curve of Get_EER (P7ColdGeneratorComponent.enumSystem): 0 the cold-water chiller
        /// (indirect, as enumSystemCompressionChiller.CompressionChiller), 1 direct evaporation.
        /// </summary>
        public enum SystemTypeEERCase
        {
            Indirect,
            Direct,
        }

        public enum TypeHeatRecovery
        {
            CrossCounterCurrentHeatExchanger,
            PlatewiseHeatExchanger,
            RotaryHeatExchanger,
        }

        /// <summary>
        /// Short constants: 0 is compact and 1 is window-mounted. Being plain shorts, they get no
        /// type check against other short code sets.
        /// </summary>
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

        /// <summary>
        /// Each control appears in two spellings as separate members with distinct values. Here
        /// MultistageSwitching is 0, Multistage_switching is 1, OnOff is 2 and On_off is 3, so the
        /// two spellings never compare equal.
        /// </summary>
        public enum ChillerCompressorControlAirCooled
        {
            MultistageSwitching,
            Multistage_switching,
            OnOff,
            On_off,
        }

        /// <summary>
        /// The same split holds here: OnOff is 2 and On_off is 3.
        /// </summary>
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

        /// <summary>
        /// Here MultistageSwitching is 2, Multistage_switching is 3, OnOff is 5 and On_off is 6.
        /// </summary>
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

        // the certificates' names of the compression chiller's kind (ChillerCompression)
        public static class ChillerType
        {
            /// <summary>
            /// Worked values: Air is 1, DirectExpansion is 2 and Water is 0. All three are fixed
            /// from ChillerCompression at compile time.
            /// </summary>
            public const short Air = (short)ChillerCompression.AirCooled;
            public const short DirectExpansion = (short)ChillerCompression.RoomACSystem;
            public const short Water = (short)ChillerCompression.WaterCooled;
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

        // the EnEV reference chiller's names for the GEG reference chiller's codes (the same
        // chiller: piston or scroll, multistage, R134a, air-cooled)
        public enum CompressionChiller
        {
            /// <summary>
            /// Evaluates to 1, AirCooled's value, so casting it to ChillerCompression gives
            /// AirCooled.
            /// </summary>
            one_stage = (int)ChillerCompression.AirCooled,
        }

        public enum Compressor
        {
            Reciprocating,
        }

        public enum ControlReciprocatingCompressor
        {
            /// <summary>
            /// Evaluates to 1, the value of MultistageOperation_2. It is the only member, so this
            /// enum's default value 0 has no name.
            /// </summary>
            Conbination_with_normal_switches = (int)ChillerControlScrollCompressor.MultistageOperation_2,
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

        /// <summary>
        /// Values run from LargeParallel at 0 through SmallSequence at 4. NoGenerators sits at 2
        /// rather than first.
        /// </summary>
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
            /// <summary>
            /// Dry is 0 in this enum. RecoolingType.DryCooler below is also 0, but it is a short
            /// constant, not a member of this enum.
            /// </summary>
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

        /// <summary>
        /// Fourteen members, numbered 0 to 13 in listed order. Each Tabs variant is a separate
        /// value from its non-Tabs counterpart.
        /// </summary>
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

        /// <summary>
        /// This set reuses names of the 2007 set but numbers them by its own order. Category200_380
        /// is 2 in UserProfileCategory_2007 but 0 here, so a value cast between the two enums lands
        /// on a different name.
        /// </summary>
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
