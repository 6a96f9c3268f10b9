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
            DHW,
            DHWWith,
            HEATING,
            Heating,
            HeatingWith,
            RV,
            hdwDHW,
            hdwHeating,
            heating,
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
            Atmospheric_biogenic_fuel,
            Atmospheric_combustion_chamber,
            Atmospheric_duel,
            Atmospheric_fuel,
            BIOMASS_BOILER,
            Biomass,
            Blower,
            COMBINATION_BOILER,
            COMBINATION_BOILER_CONDENSIG,
            CONDENSATING_BOILER,
            CONSTANT_TEMPERATURE,
            ChangeOver,
            CogenerationChp,
            Condensing,
            CondensingBoiler,
            Condensing_boiler,
            Condensing_boiler_with_oxygen_boost,
            Electrical,
            Gas,
            GasOil,
            GasOilLowNOx,
            LowTemperature,
            LowTemperatureBoiler,
            LowTemperatureUpdate,
            Low_temperature_boiler,
            NonCondensing,
            Solid,
            SolidComb,
            SolidFuel,
            Special_gas_fired_boiler,
            Standard,
            StandardLowTemperature,
            StoveWithBoiler,
            StoveWithBoilerCirculatoryWaterHeating,
            StoveWithHeatingInserted,
            TEMPERATURE_VARIABLE_BOILER,
            TEMPERATURE_VARIABLE_BURNER,
            Wood,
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

        public enum HpHeatPumpDrive
        {
            COMPRESSION_MOTOR,
            ELECTRICAL,
            Electric,
            Electrical,
            GasMotor,
            HEAT_HEAT_EXCHANGER,
            enAbsorption,
            enElectrical,
            enEngine,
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

        public enum HpHeatPumpType
        {
            AIR_LIQ_LIQ_WATER,
            AIR_WATER_LIQ_WATER,
            Air,
            AirToAir,
            AirToWater,
            BrineToWater,
            GRD_LIQ_LIQ_WATER,
            Ground,
            SoleWasser,
            WAT_LIQ_LIQ_WATER,
            WasserWasser,
            WaterOverGround,
            WaterToWater,
        }

        public enum HpTypeHeatDistribution
        {
            DirectEvaporation,
            FanCoilUnit_Radiator,
            FanCoilUnit_Radiator_Storage,
            FloorHeating,
        }

        public enum BiomassControl
        {
            TwoPointControl,
        }

        public enum BoilerErrors
        {
            eta_kPn_under0,
        }

        public enum BoilerType
        {
            AtmosphericGasBoiler,
            ChipBiomassBoiler,
            CombinedBoiler,
            CombinedBoilerCondensing,
            GasCondBoiler,
            NonAtmosphericGasBoiler,
        }

        public enum BoilerWarnings
        {
            f_Qdot_greater1,
        }

        public enum Calculation
        {
            GeometryError,
        }

        public enum CondensingBurnerType
        {
            ModulatingGasBurner,
            ModulatingOilBurner,
            TwoStepGasBurner,
            TwoStepOilBurner,
        }

        public enum DHWStorageType
        {
            dwdSolar,
        }

        public enum GenerationType
        {
            Electric_Decentral,
            Fuel_Decentral,
        }

        public enum Generator
        {
            Boiler,
            CombinedDevice,
            DHWHeatpump,
            DistrictHeatingStationHeating,
            ExtractedEnviromentalHeat,
            GreenPower,
            Heatpump,
            LinkedToHeating,
        }

        public enum HAmbientType
        {
            Exterior,
            Terrain,
        }

        public static short HGBtadAthmospheric { get; set; }
        public static short HGBtexHeatingOil { get; set; }
        public enum HcgwMultiProcessPrinciple
        {
            parallel,
            sequential,
        }

        public enum HdDistributionType
        {
            Decentral,
            hddtCentral,
            hddtDecentral,
        }

        public enum HdHydraulicBalanceType
        {
            UNCONSIDERED,
        }

        public enum HdNetworkType
        {
            Singlepipe,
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

        public enum HeatGenerator
        {
            BoilerInteral,
            BoilerWoodInteral,
            EnvironmentalHeat,
            Gas,
            HeatPump,
            LinkedHeatingStation,
            P6HeatPump,
            Solar,
            SorptionGasHeatPump,
        }

        public enum HeatPumpDrive
        {
            Compressor_safety_driven,
            Gasoline,
        }

        public enum HeatPumpType
        {
            Air_Water,
            Air_only,
            Brine_Water,
            Water_Water,
        }

        public enum HeatingPumpControls
        {
            hpcDeltaPConstant,
        }

        public enum HeatingPumpDesignings
        {
            hpdStandard,
        }

        public enum HgBiomassBurnerType
        {
            Pellet,
            Wood_Chips,
        }

        public enum HgBoilerTypeAdd
        {
            Combi_Boiler_DL,
            Fan_Heater,
            Fan_Heater_with_scavenge_air_tube,
            Water_Heater,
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

        public enum HgCondensingBurnerType
        {
            oxygen_boost,
            oxygen_boost_and_air_preheat,
        }

        public enum HgHallDecentralType
        {
            Forced_convection_heater,
            Gas_dark_heater,
        }

        public enum HgHeatGenerationType
        {
            CHP,
            Custom,
            Electric,
            FuelCell,
            HG_BOILER,
            HG_DHG,
            HG_DHG_PUFFER,
            HG_HP_INDOOR_AIR,
            HG_LINKED_TO_HEATING,
            HG_OWN,
            HG_PV_ELECTRICAL,
            HG_SONNE_THERMISCH,
            HP_ABS_GAS_ZWEISTUFIG,
            HP_AIR_WATER,
            HP_STIRLING_ERDGAS,
            HallHeating,
            HeatPumpAir,
            HeatPumpCalibration,
            HeatPumpExhaust,
            HeatPumpSorption,
            HeatPumpWater,
            HeatTransferStation,
            HeaterBoiler,
            HeaterBoilerBioth,
            Onsite,
            ProductDataProductData,
            Solar,
            combined_heat_and_power,
            district_heating,
            electric_direct_heating,
            electric_heating,
            heat_pumps_for_heat_and_water,
            heat_pumps_residential_ventilation,
            solar_thermic,
            sorption_heat_pump_gas,
            station,
        }

        public enum HgHeatPumpCombinedOperationType
        {
            CONSECUTIVE,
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
            MODEL_SIMULATION,
        }

        public enum HpCombinedHeatPumpBoilerOperation
        {
            ParallelMode,
        }

        public enum LSPositioningTypes
        {
            lsptFreeStandig,
        }

        public enum MultiGenerator
        {
            ParallelGenerator,
            SerialGenerator,
        }

        public enum P58AmbientTemperatureControlType
        {
            Inside,
            Inside_Theoretical,
        }

        public enum P58BlowOffTemperature
        {
            hehbtLower80,
        }

        public enum P58ControlType
        {
            tcManualPZ,
        }

        public enum P58EmissionDeviceType
        {
            FLOOR_HEATING_SYSTEM,
            RADIATOR,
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
            hehWarmAir,
        }

        public enum P58HeatGenerationType
        {
            BOILER,
            CHP,
            HEAT_PUMP,
            HEAT_PUMP_DHW,
            RV_HEAT_PUMP,
            SOLAR,
        }

        public enum P58PositionAirOutlet
        {
            hehtiPAOClose,
        }

        public enum P58PositionCircuitEmission
        {
            HeatingEmission,
            RadiatorInFacade,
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
            AirWater,
            BrineWater,
            ExhaustAirWater,
            WaterWater,
        }

    }
}
