using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P1Enums
    {
        public enum CategoryEnergySource
        {
            // Electricity from the grid: the supplement-3 mapping's names of the database's ElectricPower.
            AdditionalEnergySource = ElectricPower,
            // 3, the code of electricity the GEG results compare with; environmental energy takes the
            // 1, the other categories keep their numbers
            ElectricPower = 3,
            ElectricPowerForCooling = 2,
            Environmental = 1,
            FuelBased = 4,
            NaturalGas,
            NotRenewable,
            Renewable,
            // On-site renewable production as the database stores it, under the 2011 balance's name.
            RenewableON_siteProduction = RenewableProducedOnSite,
            RenewableProducedOnSite = 9,
            // Electricity from the grid under the names the GEG results and the EnEV certificate read.
            Strom = ElectricPower,
            enumCategoryEnergySource_ElectricityFromGrid = ElectricPower,
            Solid = 12,
            LiquidBiomass,
            GaseousBiomass,
            Gas,
            Oil,
            FossilSolidWasteGas,
            FossilLiquidWasteGas,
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

        /// <summary>
        /// Kind of an energy source (the parameter databases store these numbers): energy brought
        /// into the building (In; the calculators call it non_renewable or enEnergyUsed) or
        /// produced on site (Produced, productionOnSite, enEnergyProduced).
        /// </summary>
        public enum TypeOfEnergySource
        {
            ElectricalEnergy = In,
            // The produced electricity the use of renewable energies looks for (RenewableProducedOnSite
            // sources, which the database stores as produced).
            Electricity = Produced,
            EnergySource = 2,
            // The energy sources whose energy is bought (the kernels' final energy) under the name
            // the EnEV results read.
            FuelUsingBoiler = In,
            In = 4,
            Produced = 5,
            ThermalEnergyHeatSource = Produced,
            enEnergyProduced = Produced,
            enEnergyUsed = In,
            // The GEG results' name for the bought energy sources they balance.
            main = In,
            non_renewable = In,
            productionOnSite = Produced,
        }

        public static class AirTightness
        {
            // the rows of the n50 table that ZoneVentilation.enumAirTightness indexes: category IV,
            // III, I and II
            public const short Air_tightness_existing = 3;
            public const short Air_tightness_existing_limited_3 = 2;
            public const short Air_tightness_existing_limited_50 = 0;
            public const short Air_tightness_new_buildings_limited_3 = 1;
        }

        public enum EnergySourceCategory
        {
            // The category electricity as the database stores it for the energy sources.
            electricity = (int)CategoryEnergySource.ElectricPower,
            // Local or district heat supply (alpha_f_in weighted delivered energy), not electricity.
            local_heat_supply = (int)CategoryEnergySource.DistrictHeating,
        }

        public static class Orientation
        {
            public const short Y = 1;
        }

        /// <summary>
        /// Which primary energy factor of the energy sources a calculation uses (as
        /// DIN18599P1_TypeOfPEFactor): the non-renewable part, the default, or the total.
        /// </summary>
        public enum TypeOfPrimaryEnergyFactor
        {
            notRenewablePartOfEnergySources = 0,
            totalyConsumedPrimaryEnergysource = 1,
        }


        public static class Variation
        {
            public const short NoVariation = 0;
            public const short OptimizationStartStop = 1;
            public const short Deactivation = 2;
        }

        /// <summary>
        /// Conditioning of a zone by static systems (P0Zone.enumConditioningByStaticSystems).
        /// </summary>
        public static class TypeConditioningOnEnergyLevel
        {
            public const short HeatOnly = 1;
            public const short HeatAndColdConditioning = 3;
        }
    }
}
