using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P1Navigator;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P58Enums
    {
        public enum HceBurnerType
        {
            ContinouslyVariable,
            NoncontinouslyVariable,
            OnOff,
            TwoStageModulating,
        }

        public enum HeatingDHW
        {
            // Heating and hot water under the names the code generations use for them.
            HEATING = 0,
            DHW = 1,
            RV = 2,
            DHWWith = 3,
            HeatingWith = 4,
            Heating = HEATING,
            heating = HEATING,
            hdwHeating = HEATING,
            hdwDHW = DHW,
        }

        public enum HgBiomassBlowerType
        {
            HighPressureFanModulating,
            HighPressureFanOn_Off,
            LowPressureFanModulating,
            PelletOn_Off,
            WoodChips,
            WoodChipsOn_Off,
            WoodLogsBatchOperation,
            WoodLogsContinousOperation,
            WoodPelletsOnOffOperation,
            WoodPelletsOnOperation,
        }

        public enum HgBoilerType
        {
            // The GEG certificate's kinds of boiler with the codes of HeatGeneratorBoilerType and
            // BoilerType; dual-fuel and solid-fuel boilers, which have none, with numbers no code has.
            Atmospheric_biogenic_fuel = HeatGeneratorBoilerType.Biomass,
            Atmospheric_combustion_chamber = BoilerType.AtmosphericGasBoiler,
            Atmospheric_duel = 35,
            Atmospheric_fuel = 36,
            // The names under which the 2011 operating data and checks, the 2018 auxiliary power
            // and hot-water factor and the GEG certificate read P58HeatGeneratorBoiler.enumBoilerType
            // carry the codes of HeatGeneratorBoilerType (the other names keep their numbers).
            BIOMASS_BOILER = HeatGeneratorBoilerType.Biomass,
            Biomass = HeatGeneratorBoilerType.Biomass,
            Blower,
            COMBINATION_BOILER = HeatGeneratorBoilerType.Cogener,
            COMBINATION_BOILER_CONDENSIG = HeatGeneratorBoilerType.CondensingCogener,
            CONDENSATING_BOILER = HeatGeneratorBoilerType.Condensing,
            CONSTANT_TEMPERATURE = HeatGeneratorBoilerType.ConstantTemperatureBoiler,
            ChangeOver = 11,
            CogenerationChp,
            Condensing = HeatGeneratorBoilerType.Condensing,
            CondensingBoiler = HeatGeneratorBoilerType.Condensing,
            Condensing_boiler = HeatGeneratorBoilerType.Condensing,
            Condensing_boiler_with_oxygen_boost = 16,
            Electrical,
            Gas,
            GasOil,
            GasOilLowNOx,
            LowTemperature,
            LowTemperatureBoiler = HeatGeneratorBoilerType.LowTemperatureBoiler,
            LowTemperatureUpdate = 23,
            Low_temperature_boiler = HeatGeneratorBoilerType.LowTemperatureBoiler,
            NonCondensing = 25,
            Solid,
            SolidComb,
            SolidFuel,
            Special_gas_fired_boiler = HeatGeneratorBoilerType.ConstantTemperatureBoiler,
            Standard = 30,
            StandardLowTemperature,
            StoveWithBoiler,
            StoveWithBoilerCirculatoryWaterHeating,
            StoveWithHeatingInserted,
            // the other two constant-temperature boilers of the 2011 operating data, which the
            // 2018 operating data names ConventionalGasBoiler and ConventionalOilBoiler
            TEMPERATURE_VARIABLE_BOILER = HeatGeneratorBoilerType.ConstantTemperatureGasBoiler,
            TEMPERATURE_VARIABLE_BURNER = HeatGeneratorBoilerType.HeavyOil,
            Wood = 37,
        }

        public enum HgStandardLowTemperatureBoilerType
        {
            BoilerWithHorizontalFlueGasPipeAndBuiltInTemperatureControl,
            Compact,
            ConventionalVerticalFlueGasPipeOrVentilator,
            FanBoiler,
            FanBoilerCoaxialOrNoTemperatureControl,
            FloorStanding,
            NonCondensing_CentralHeatingBoilerToConnectTheHeatingGeneratingInsert,
            Premix,
            StandardLowTemperatureBoilerWithTwoStageModulatingGasBurnerOrPressureFan,
        }

        public enum HpHeatPumpBrineSourceType
        {
            enBrineDownholeProbe,
        }

        public enum HpHeatPumpDataClassType
        {
            Cold,
            Combibetrieb,
            DHW,
            DHW_CONSTANT,
            DHW_TACTING,
            EN14511Class,
            HEATING_HIGH,
            HEATING_MEDIUM,
            HEATING_MODULATING,
            HEATING_TACTING,
            Hot,
            Medium,
            NoWPInEN14511,
            Other,
            StandardClass,
            SuperHot,
        }

        public static class HpHeatPumpDrive
        {
            // the codes of the parameter tables: 0 electric, 1 engine-driven, 2 absorption
            public const short COMPRESSION_MOTOR = 1;
            public const short ELECTRICAL = 0;
            // The 2018 calculators' names for the electric and the engine-driven heat pump.
            public const short Electric = ELECTRICAL;
            public const short Electrical = ELECTRICAL;
            public const short GasMotor = COMPRESSION_MOTOR;
            public const short electric = ELECTRICAL;
            public const short gas = COMPRESSION_MOTOR;
            public const short Elektromotor = ELECTRICAL;
            public const short Gasmotor = COMPRESSION_MOTOR;
            public const short HEAT_HEAT_EXCHANGER = 2;
            public const short enAbsorption = HEAT_HEAT_EXCHANGER;
            public const short enElectrical = ELECTRICAL;
            public const short enEngine = COMPRESSION_MOTOR;
        }

        public enum HpHeatPumpElectricDrivenHeatPumpType
        {
            enAirToAir,
            enAirToWater,
            enBrineToWater,
            enWaterToWater,
        }

        public enum HpHeatPumpExternalDataType
        {
            Binary,
            ConstantRun,
            DataClass,
            DataClassMedium,
            DistinguishedTemperatures,
            HEATPUMP_MODULATING,
            HEATPUMP_SINGLESTAGE_OR_TACTING,
            HEATPUMP_TWO_STAGED,
            NONE,
            P6SpeedControlled,
            PrimaryStandardValue,
            SinglePoint_35_27,
            StandardValue,
            StandardValues,
            TemperatureClasses,
            enExternalModulation,
        }

        public enum HpHeatPumpGasEngineType
        {
            enair_Air,
            enair_Water,
        }

        public static class HpHeatPumpType
        {
            public const short AIR_LIQ_LIQ_WATER = 0;
            public const short AIR_WATER_LIQ_WATER = 1;
            // the codes of the parameter tables: 0 outside air, 1 air to air, 2 brine, 3 water
            public const short GRD_LIQ_LIQ_WATER = 2;
            public const short WAT_LIQ_LIQ_WATER = 3;
            // The 2018 calculators' names for outside air to water, air to air, brine to water
            // and water to water.
            public const short Air = AIR_LIQ_LIQ_WATER;
            public const short AirToAir = AIR_WATER_LIQ_WATER;
            public const short AirToWater = AIR_LIQ_LIQ_WATER;
            public const short BrineToWater = GRD_LIQ_LIQ_WATER;
            public const short WaterToWater = WAT_LIQ_LIQ_WATER;
            public const short Ground = GRD_LIQ_LIQ_WATER;
            public const short SoleWasser = GRD_LIQ_LIQ_WATER;
            public const short WasserWasser = WAT_LIQ_LIQ_WATER;
            public const short WaterOverGround = WAT_LIQ_LIQ_WATER;
            public const short AIR_AIR = AIR_WATER_LIQ_WATER;
            public const short AIR_WATER = AIR_LIQ_LIQ_WATER;
            public const short BRINE_WATER = GRD_LIQ_LIQ_WATER;
            public const short WATER_WATER = WAT_LIQ_LIQ_WATER;
            public const short Luft_Luft = AIR_WATER_LIQ_WATER;
            public const short Luft_Wasser = AIR_LIQ_LIQ_WATER;

            /// <summary>
            /// The name of a heat pump type (the first name that has the value), or the number
            /// when no name has it.
            /// </summary>
            public static string GetName(short pHeatPumpType)
            {
                foreach (System.Reflection.FieldInfo lField in typeof(HpHeatPumpType).GetFields())
                {
                    if ((short)lField.GetValue(null) == pHeatPumpType)
                    {
                        return lField.Name;
                    }
                }
                return pHeatPumpType.ToString();
            }
        }

        public enum HpTypeHeatDistribution
        {
            DirectEvaporation,
            FanCoilUnit_Radiator,
            FanCoilUnit_Radiator_Storage,
            FloorHeating,
        }

        public static class BiomassControl
        {
            public const short TwoPointControl = 0;
        }

        public enum BoilerErrors
        {
            eta_kPn_under0,
        }

        /// <summary>
        /// Boiler types (P58HeatGeneratorBoiler.enumBoilerType) named by burner and use, with the
        /// codes of HeatGeneratorBoilerType: a gas boiler with fan burner is a low-temperature
        /// boiler, a combined boiler (heating and instantaneous hot water) is a "Kombikessel".
        /// </summary>
        public static class BoilerType
        {
            public const short NonAtmosphericGasBoiler = HeatGeneratorBoilerType.LowTemperatureBoiler;
            public const short GasCondBoiler = HeatGeneratorBoilerType.Condensing;
            public const short ChipBiomassBoiler = HeatGeneratorBoilerType.Biomass;
            public const short CombinedBoiler = HeatGeneratorBoilerType.Cogener;
            public const short CombinedBoilerCondensing = HeatGeneratorBoilerType.CondensingCogener;
            public const short AtmosphericGasBoiler = 3;
        }

        public enum BoilerWarnings
        {
            f_Qdot_greater1,
        }

        public enum Calculation
        {
            GeometryError,
        }

        public static class CondensingBurnerType
        {
            public const short ModulatingGasBurner = 0;
            public const short ModulatingOilBurner = 1;
            public const short TwoStepGasBurner = 2;
            public const short TwoStepOilBurner = 3;
        }

        public enum DHWStorageType
        {
            // The bivalent solar storage (solar and auxiliary part) of P8Enums.DHWStorageType.
            dwdSolar = P8Enums.DHWStorageType.DHW_PLUS_AUX,
        }

        public static class GenerationType
        {
            public const short Electric_Decentral = 0;
            public const short Fuel_Decentral = 1;
        }

        // The 2018 generation's names of the generator kinds (P58HeatGeneratorComponent.enumGenerationType),
        // with the codes of HeatGenerator that the components carry: a combined device is a boiler
        // (the 2018 nominal output reads it as a boiler component); the kinds without nominal
        // output are those of the base (solar, environmental heat) and district heating.
        public static class Generator
        {
            public const short Boiler = HeatGenerator.BoilerInteral;
            public const short CombinedDevice = HeatGenerator.BoilerInteral;
            public const short DHWHeatpump = HeatGenerator.HeatPump;
            public const short DistrictHeatingStationHeating = HeatGenerator.District;
            public const short ExtractedEnviromentalHeat = HeatGenerator.EnvironmentalHeat;
            public const short GreenPower = HeatGenerator.Solar;
            public const short Heatpump = HeatGenerator.HeatPump;
            public const short LinkedToHeating = HeatGenerator.LinkedHeatingStation;
        }

        public enum HAmbientType
        {
            Exterior,
            Terrain,
        }

        // The boiler of the EnEV reference building: a condensing boiler with an oil burner.
        public const short HGBtadAthmospheric = CondensingBurnerType.ModulatingOilBurner;
        public const short HGBtexHeatingOil = HeatGeneratorBoilerType.Condensing;
        public enum HcgwMultiProcessPrinciple
        {
            parallel,
            sequential,
        }

        /// <summary>
        /// Central or decentral distribution of hot water; the two spellings of each are one.
        /// </summary>
        public enum HdDistributionType
        {
            hddtCentral = 0,
            hddtDecentral = 1,
            Decentral = hddtDecentral,
        }

        /// <summary>
        /// Hydraulic balance types after the three of the 2011 tables (done, partly, not; 0 to 2).
        /// </summary>
        public enum HdHydraulicBalanceType
        {
            UNCONSIDERED = 3,
        }

        public static class HdNetworkType
        {
            public const short Singlepipe = 0;
        }

        public enum HdPipeInsulation
        {
            Before1980,
            New,
            P1S1995,
            P2D1995,
            P2S1995,
            P3D1980,
            P3S1980,
        }

        public enum HdPipeRoutingType
        {
            POINT_TO_POINT,
        }

        /// <summary>
        /// Kinds of generator (P58HeatGeneratorComponent.enumGenerationType), as the generation
        /// calculator dispatches them; each component class sets its kind.
        /// </summary>
        public static class HeatGenerator
        {
            public const short BoilerInteral = 0;
            public const short BoilerWoodInteral = BoilerInteral;
            public const short District = 1;
            public const short BiomassManually = 2;
            public const short FuelDecentral = 3;
            public const short Electric = 4;
            public const short HeatPump = 5;
            // the 2011 balance's codes: a ventilation heat pump 12, a CHP unit 6
            public const short P6HeatPump = 12;
            public const short Solar = 7;
            public const short ElectricDHW = 8;
            public const short HeatedStorage = 9;
            public const short LinkedHeatingStation = 10;
            public const short HallDecentral = 11;
            public const short EnvironmentalHeat = 14;
            public const short SorptionGasHeatPump = 13;
            public const short MicroCHP = 6;
            public const short Gas = 15;
            public const short DHWStation = 16;
        }

        public static class HeatPumpDrive
        {
            // The certificates' names of the engine-driven heat pump (HpHeatPumpDrive's code).
            public const short Compressor_safety_driven = HpHeatPumpDrive.COMPRESSION_MOTOR;
            public const short Gasoline = HpHeatPumpDrive.COMPRESSION_MOTOR;
        }

        public static class HeatPumpType
        {
            public const short Air_Water = 0;
            public const short Air_only = 1;
            public const short Brine_Water = 2;
            public const short Water_Water = 3;
        }

        public enum HeatingPumpControls
        {
            hpcDeltaPConstant,
        }

        public enum HeatingPumpDesignings
        {
            hpdStandard,
        }

        public static class HgBiomassBurnerType
        {
            public const short Pellet = 0;
            public const short Wood_Chips = 1;
        }

        public static class HgBoilerTypeAdd
        {
            public const short Combi_Boiler_DL = 0;
            public const short Fan_Heater = 1;
            public const short Fan_Heater_with_scavenge_air_tube = 2;
            public const short Water_Heater = 3;
        }

        public enum HgCHPType
        {
            FUEL_CELL_CHP,
            INTERNAL_COMBUSTION_ENGINE_CHP,
            INTERNAL_COMBUSTION_ENGINE_CHP_GENERAL,
            STEAM_TURBINE_CHP,
            STIRLING_ENGINE_CHP,
        }

        public enum HgCollectorType
        {
            FlatPlateLiquidAntiReflectionGlazing,
            VacuumLiquid,
        }

        public static class HgCondensingBurnerType
        {
            // past the burner types of enumCondensingBurnerType (HceBurnerType 0 to 3), whose 0
            // every boiler carries unless it is set
            public const short oxygen_boost = 4;
            public const short oxygen_boost_and_air_preheat = 5;
        }

        public static class HgHallDecentralType
        {
            public const short Forced_convection_heater = 0;
            public const short Gas_dark_heater = 1;
        }

        /// <summary>
        /// Generator kinds of the results and of the product data under the names of the callers;
        /// every name of a kind of P58HeatGeneratorComponent.enumGenerationType has that kind's
        /// code (HeatGenerator), the kinds without one have codes past HeatGenerator's.
        /// </summary>
        public static class HgHeatGenerationType
        {
            public const short CHP = HeatGenerator.MicroCHP;
            public const short Custom = 27;
            public const short Electric = HeatGenerator.Electric;
            public const short FuelCell = 28;
            public const short HG_BOILER = HeatGenerator.BoilerInteral;
            public const short HG_DHG = HeatGenerator.District;
            public const short HG_DHG_PUFFER = HeatGenerator.DHWStation;
            public const short HG_HP_INDOOR_AIR = HeatGenerator.P6HeatPump;
            public const short HG_LINKED_TO_HEATING = HeatGenerator.LinkedHeatingStation;
            public const short HG_OWN = HeatGenerator.FuelDecentral;
            public const short HG_PV_ELECTRICAL = HeatGenerator.ElectricDHW;
            public const short HG_SONNE_THERMISCH = HeatGenerator.Solar;
            public const short HP_ABS_GAS_ZWEISTUFIG = HeatGenerator.SorptionGasHeatPump;
            public const short HP_AIR_WATER = HeatGenerator.HeatPump;
            public const short HP_STIRLING_ERDGAS = HeatGenerator.MicroCHP;
            public const short HallHeating = HeatGenerator.HallDecentral;
            public const short HeatPumpAir = HeatGenerator.HeatPump;
            public const short HeatPumpCalibration = 17;
            public const short HeatPumpExhaust = HeatGenerator.P6HeatPump;
            public const short HeatPumpSorption = HeatGenerator.SorptionGasHeatPump;
            public const short HeatPumpWater = HeatGenerator.HeatPump;
            public const short HeatTransferStation = HeatGenerator.District;
            public const short HeaterBoiler = HeatGenerator.BiomassManually;
            public const short HeaterBoilerBioth = HeatGenerator.BoilerInteral;
            public const short Onsite = 24;
            public const short ProductDataProductData = 25;
            public const short Solar = HeatGenerator.Solar;
            public const short combined_heat_and_power = HeatGenerator.MicroCHP;
            public const short district_heating = HeatGenerator.District;
            public const short electric_direct_heating = HeatGenerator.Electric;
            public const short electric_heating = HeatGenerator.ElectricDHW;
            public const short heat_pumps_for_heat_and_water = HeatGenerator.HeatPump;
            public const short heat_pumps_residential_ventilation = HeatGenerator.P6HeatPump;
            public const short solar_thermic = HeatGenerator.Solar;
            public const short sorption_heat_pump_gas = HeatGenerator.SorptionGasHeatPump;
            public const short station = HeatGenerator.DHWStation;
            // A decentral heater for fuels (stove), which the 2018 check looks for.
            public const short P5HeatGeneratorFuelDecentral = HeatGenerator.FuelDecentral;
        }

        public enum HgHeatPumpCombinedOperationType
        {
            // the combined operation of heating and hot water (enumCombinedOperation 1, the
            // 2011 calculators' "Kombianlage"), for which standard values are not available
            CONSECUTIVE = Hp_CombinedOutput.Priority,
        }

        public enum HgHeatPumpDriveType
        {
            ELECTRIC_DRIVE,
            GAS_DRIVE,
        }

        public enum HgHeatPumpHeatSourceMediumType
        {
            AIR,
            GROUND,
            WATER,
        }

        public enum HgHeatPumpPartLoad
        {
            SINGLESTAGE,
        }

        public enum HgSolarThermalSystemSizeType
        {
            MODEL_SIMULATION = HgSolarSize.SolarSizeOwnCalculation,
        }

        public static class HpCombinedHeatPumpBoilerOperation
        {
            // the simultaneous (parallel) operation of heating and hot water, which reads the
            // combined data class 4 (Hp_CombinedOutput.Parallele_Priorisierung_WP)
            public const short ParallelMode = Hp_CombinedOutput.Priority;
        }

        public enum LSPositioningTypes
        {
            lsptFreeStandig,
        }

        public static class MultiGenerator
        {
            public const short ParallelGenerator = 0;
            public const short SerialGenerator = 1;
        }

        public static class P58AmbientTemperatureControlType
        {
            // A generator inside the heated envelope or in the zones around it, with the codes of
            // P0AmbientTemperature.enumAmbientType (TemperaturesAmbientType tatFreeE and tatZone).
            public const short Inside = DIN18599DataModel.P0GeneralModel.P0AmbientTypeEnumerationType.UNCHANGED_INTERNAL;
            public const short Inside_Theoretical = DIN18599DataModel.P0GeneralModel.P0AmbientTypeEnumerationType.ZONE_AVERAGE;
        }

        public enum P58BlowOffTemperature
        {
            hehbtLower80,
        }

        public enum P58ControlType
        {
            // Row of the radiator control table (m_Part5_eta_C_Radiator): P controller of 1 K.
            tcManualPZ = 3,
        }

        /// <summary>
        /// Emitter types, numbered as EmissionType (enumEmissionType of the emission data).
        /// </summary>
        public enum P58EmissionDeviceType
        {
            FLOOR_HEATING_SYSTEM = EmissionType.WaterFloor,
            RADIATOR = EmissionType.WaterRadiator,
        }

        public enum P58HallBurnerType
        {
            heBConstantBlower,
        }

        public enum P58HallEmissionHotAirType
        {
            hehtBlowingDevice,
        }

        public enum P58HeatEmissionAirDistributionType
        {
            hehadteF_ED,
        }

        public enum P58HeatEmissionAirPerformance
        {
            hpAverage,
        }

        public enum P58HeatEmissionHallHotAir
        {
            // the warm-air heating of HallHeatingType (enumHallEmissionType)
            hehWarmAir = HallHeatingType.WarmAir,
        }

        /// <summary>
        /// The 2011 operating-data calculator's names of the generator kinds
        /// (P58HeatGeneratorComponent.enumGenerationType), with the values of HeatGenerator.
        /// </summary>
        public enum P58HeatGenerationType
        {
            BOILER = HeatGenerator.BoilerInteral,
            CHP = HeatGenerator.MicroCHP,
            HEAT_PUMP = HeatGenerator.HeatPump,
            HEAT_PUMP_DHW = HeatGenerator.HeatPump,
            RV_HEAT_PUMP = HeatGenerator.P6HeatPump,
            SOLAR = HeatGenerator.Solar,
        }

        public enum P58PositionAirOutlet
        {
            hehtiPAOClose,
        }

        public enum P58PositionCircuitEmission
        {
            // Rows of the radiator position table (m_Part5_eta_L2_Radiator): 0 at an outer wall.
            HeatingEmission = 0,
            RadiatorInFacade = 0,
        }

        public enum P5EmissionControlType
        {
            MULTI_ROOM_CONTROL,
            ROOM_TEMPERATURE_CONTROL,
            ROOM_TEMPERATURE_CONTROL_FLOOR_HEATING,
        }

        public enum P5HdTemperatureDifferences
        {
            hdtdDT_35_25,
        }

        public enum P5HeatAirEmissionType
        {
            haetCondensingAppliance,
        }

        public enum P5HeatHydraulicBalances
        {
            hhbPressure22,
        }

        public enum StorageTypes
        {
            EXPOSED,
            NOT_EXPOSED,
        }

        public enum enumHeatPumpType
        {
            AirWater = HpHeatPumpType.AIR_LIQ_LIQ_WATER,
            BrineWater = HpHeatPumpType.GRD_LIQ_LIQ_WATER,
            ExhaustAirWater = 12,
            WaterWater = HpHeatPumpType.WAT_LIQ_LIQ_WATER,
        }


        /// <summary>
        /// Kinds of generator by their role in a heating unit, with the codes of HeatGenerator
        /// (P58HeatGeneratorComponent.enumGenerationType): a boiler, district heating (heat
        /// feeder station), hand-fired biomass, heat pumps, solar, CHP, heated storage.
        /// </summary>
        public static class HeatGenerationType
        {
            public const short Heating = HeatGenerator.BoilerInteral;
            public const short HeatFeederStation = HeatGenerator.District;
            public const short HeatgeneratorBiomassManually = HeatGenerator.BiomassManually;
            public const short HeatPump = HeatGenerator.HeatPump;
            public const short SolarPanel = HeatGenerator.Solar;
            public const short CHPUnit = HeatGenerator.MicroCHP;
            public const short HotWaterStorage = HeatGenerator.HeatedStorage;
            public const short HeatPumpRV = HeatGenerator.P6HeatPump;
        }

        public static class CircuitType
        {
            public const short None = 0;
        }

        /// <summary>
        /// Severity group of the heat pump calculators' error reports.
        /// </summary>
        public enum eCalcMessageErrorSeverity
        {
            Error,
        }

        /// <summary>
        /// Boiler types (P58HeatGeneratorBoiler.enumBoilerType) with the codes the parameter
        /// tables of boilers are indexed by (P58MethodParameters: condensing boilers 4 and 7,
        /// boilers without burner variants 0 and 1, biomass 5 with its burner type as additional
        /// type, combined boilers 6 and 7 with a fixed standby loss). Cogener is the combined
        /// boiler (Kombikessel).
        /// </summary>
        public static class HeatGeneratorBoilerType
        {
            public const short ConstantTemperatureBoiler = 0;
            public const short LowTemperatureBoiler = 2;
            public const short Condensing = 4;
            public const short Biomass = 5;
            public const short Cogener = 6;
            public const short CondensingCogener = 7;
            public const short PowerHeat = 8;
            public const short HeavyOil = 9;
            // the second constant-temperature row of the tables: the conventional gas boiler
            public const short ConstantTemperatureGasBoiler = 1;
        }

        public static class HgStationReturnTempConfiguration
        {
            public const short ConstReturnTemp = 0;
            public const short DependingReturnTemp = 1;
            public const short OnOffReturnTemp = 2;
        }
    }
}
