using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P1Enums
    {
        public enum CategoryEnergySource
        {
            AdditionalEnergySource,
            ElectricPower,
            ElectricPowerForCooling,
            Environmental,
            FuelBased,
            NaturalGas,
            NotRenewable,
            Renewable,
            RenewableON_siteProduction,
            RenewableProducedOnSite,
            Strom,
            enumCategoryEnergySource_ElectricityFromGrid,
            Biogas,
            BiogasAdditional,
            Biomass_Liquid,
            DistrictHeating,
            DistrictHeating2,
            FuelOil,
            OtherRenewable,
            PhotovoltaicsWind,
            StoneCoal,
            BiomassPelletsWoodchip,
            CoGenFossil,
            HeatPlantFossil,
            LiquidGas,
            RenewableElectrical,
            Electricity = Strom,
            Electrical = Strom,
            BiomassGaseous = Biogas,
            BiomassLiquid = Biomass_Liquid,
            MineralCoal = StoneCoal,
        }

        public enum DIN18599P1_TypeOfPEFactor
        {
            notRenewablePartOfEnergySources,
            totalyConsumedPrimaryEnergysource,
        }

        public enum TypeOfEnergySource
        {
            ElectricalEnergy = In,
            Electricity = 1,
            EnergySource,
            FuelUsingBoiler,
            In,
            Produced,
            ThermalEnergyHeatSource = Produced,
            enEnergyProduced = Produced,
            enEnergyUsed = In,
            main = 9,
            non_renewable,
            productionOnSite,
        }

        public enum AirTightness
        {
            Air_tightness_existing,
            Air_tightness_existing_limited_3,
            Air_tightness_existing_limited_50,
            Air_tightness_new_buildings_limited_3,
        }

        public enum EnergySourceCategory
        {
            electricity,
            local_heat_supply,
        }

        public enum Orientation
        {
            Y = 1,
        }

        public enum TypeOfPrimaryEnergyFactor
        {
        }

    }
}
