/*
 * These tests check how Supplement3DataMapping.TransferdataFromDIN18599Building turns a calculated
 * DIN V 18599 building into a Supplement3Project. The input comes from one of two sources.
 * CalculatedBuilding fills in the results fields by hand. Otherwise the example's building file is
 * parsed by BuildingBuilder and calculated by KernelNavigator. For the kernel, the steps must run
 * in this order: build, distribute the construction elements to the zones, calculate heat transfer
 * to the ground, then start the calculation; only then is the building mapped. Every test makes
 * its own building and mapper, so no state is shared between tests.
 */
using System;
using System.IO;
using System.Linq;
using BeldeRen;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P7Cooling;
using Example;
using GG18599Supplement3DataMapping;
using GG18599Supplement3DataModel;
using TorlaFen;
using Xunit;
using static DIN18599DataModel.DIN18599Enumerations.P1Enums;

namespace Kernel.Tests
{
    /// <summary>
    /// Each fact builds its input afresh, so a test may change the building before mapping without
    /// affecting the others.
    /// </summary>
    public class Part002Supplement3Tests
    {
        /// <summary>
        /// A building as the calculation leaves it: one heated residential zone of 200 m² with a net
        /// heating demand of 12000 kWh, covered by 15000 kWh of gas.
        /// </summary>
        private static DIN18599Building CalculatedBuilding()
        {
            var building = new DIN18599Building("B1", "Haus", null);
            // Calculation status and standard are filled in as a finished calculation would leave
            // them, next to the results set below.
            building.ResultsParameterBuilding.StatusOfCalculation.sNumberOfIterations = 3;
            building.ResultsParameterBuilding.enumCalculationDoneAccordingTo = "DIN V 18599:2018";
            // The conditioned and total net floor areas are both 200 m², so the heated share the
            // mapping derives is 200 / 200 = 1.
            building.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF = 200f;
            building.BuildingAreaAndVolume.AreaVolume_total.fA_NGF = 200f;
            // Registers the GAS carrier; the zone and building final-energy entries below refer to
            // it by the same "GAS" id.
            building.NewEnergySource("GAS", "Erdgas", CategoryEnergySource.FuelBased, TypeOfEnergySource.In, 1.1f, 1.1f, 1.11f);

            var zone = new P0Zone { strObjectID = "Z1", strName = "Wohnen" };
            // Zones are keyed by their object id, so the key and strObjectID must match.
            building.Zones.Add(zone.strObjectID, zone);
            zone.Geometry.fA_NGF = 200f;
            // Only heating is flagged, which the first test reads back as heated and not cooled.
            zone.ResultsParameterZone = new P0ZoneResultsParameter { IsHeated = true };
            zone.BoundaryCondition.UserProfile = new P10UserProfile("w01_ResidentialBuilding_EFH", "Wohnen");
            // 12000 kWh over the zone's 200 m² gives the 60 kWh/m² per year that the first test
            // expects.
            var heating = zone.P2Results.Q_h_b_a;
            heating.fValue = 12000f;
            // Both the net energy total and its heating part are set to 12000, so the total and
            // the per-use value agree.
            zone.NetEnergy = new P1NetEnergy { fValue = 12000f };
            zone.NetEnergy.Heating.fValue = 12000f;
            var gasOfZone = new P1EnergySummary { strEnergySourceID = "GAS", strEnergySourceName = "Erdgas", enTypeOfEnergySource = TypeOfEnergySource.In, fValue = 15000f };
            gasOfZone.Heating.fValue = 15000f;
            // The non-renewable and total summaries start empty, so they exist for the mapping
            // even though only the per-carrier entry holds values.
            zone.FinalEnergy = new P1FinalEnergy { NonRenewableFinalEnergy = new P1EnergySummary(), TotalFinalEnergy = new P1EnergySummary() };
            zone.FinalEnergy.FinalEnergyByEnergySource.Add("GAS", gasOfZone);
            zone.PrimaryEnergy = new P1EnergySummary();

            building.NetEnergy = new P1NetEnergy { fValue = 12000f };
            building.NetEnergy.Heating.fValue = 12000f;
            // The building's final-energy container is created with the building passed in, before
            // any carrier is added to it.
            building.FinalEnergy = new P1FinalEnergyBuilding(building);
            var gas = new P1FinalEnergyValues { strEnergySourceID = "GAS", strEnergySourceName = "Erdgas", enTypeOfEnergySource = TypeOfEnergySource.In };
            // The chained assignment sets the final and delivered energy, each as total and
            // heating part, to the same 15000 kWh.
            gas.Q_f.fValue = gas.Q_f.Heating.fValue = gas.Q_f_in.fValue = gas.Q_f_in.Heating.fValue = 15000f;
            building.FinalEnergy.FinalEnergyByEnergySource.Add("GAS", gas);
            building.FinalEnergy.TotalFinalEnergy.Q_f.fValue = building.FinalEnergy.TotalFinalEnergy.Q_f.Heating.fValue = 15000f;
            building.PrimaryEnergy = new P1PrimaryEnergyBuilding();
            // Only the delivered primary energy is set; the first test expects these 16500 kWh as
            // the mapped primary-energy total.
            building.PrimaryEnergy.Q_p_in.fValue = 16500f;
            return building;
        }

        [Fact]
        public void TransferFillsTheProjectFromTheCalculatedBuilding()
        {
            // The mapping is called once on a fresh building; every assertion below reads the
            // resulting project.
            Supplement3Project project = new Supplement3DataMapping().TransferdataFromDIN18599Building(CalculatedBuilding());

            // Assert.Single fails unless the one hand-built zone comes out as exactly one mapped
            // zone, and returns that zone.
            Zone zone = Assert.Single(project.Building.Zones);
            // The zone's heating demand per area is 12000 / 200 = 60, compared to three decimal
            // places.
            Assert.Equal(60f, zone.ThermalDemand.HeatingDemandPerYear.Amount, 3);
            Assert.Equal(200f, project.Building.Geometry.ThermalConditionedAreas.Heating);
            Assert.Equal(1f, project.Building.Geometry.ThermalConditionedAreaShares.Heating);
            Assert.True(project.Visibilities.IsHeated);
            Assert.False(project.Visibilities.IsCooled);
            Assert.Equal(12000f, project.Building.EnergyResults.NetEnergy.Absolute.HeatingTotal);
            // The final-energy total comes from the building's TotalFinalEnergy (15000), not from
            // summing the carriers.
            Assert.Equal(15000f, project.Building.EnergyResults.FinalEnergy.FinalEnergyIncludingEnvironmentalIncludingAux.Absolute.Total);
            Assert.Equal(16500f, project.Building.EnergyResults.PrimaryEnergy.FinalEnergyWithoutEnvironmentalIncludingAux.Absolute.Total);
            // The fuel-based gas carrier is the only entry in the other-carriers block, for the
            // building and for the zone.
            EnergyResultsWithShares gasOfBuilding = Assert.Single(project.Building.EnergyResults.FinalEnergy.OtherEnergySources.Absolute.ByEnergyCarrier);
            Assert.Equal(15000f, gasOfBuilding.HeatingTotal);
            EnergyResultsWithShares gasOfZone = Assert.Single(zone.EnergyResults.FinalEnergy.OtherEnergySources.Absolute.ByEnergyCarrier);
            Assert.Equal(15000f, gasOfZone.HeatingTotal);
        }

        /// <summary>
        /// The example's sample building (gas boiler for heating and, with its storage, for hot
        /// water) calculated by KernelNavigator, each line changed by pEdit and pAdded added.
        /// </summary>
        private static DIN18599Building CalculatedSample(Func<string, string> pEdit = null, params string[] pAdded)
        {
            var kernel = new KernelNavigator();
            // A null pEdit means the identity function, so the lines pass through unchanged;
            // pAdded lines are appended after the file's own lines. The file is read from the test
            // output directory.
            var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "sample.building")).Select(pEdit ?? (l => l)).Concat(pAdded);
            // The parsed file fills a building made by the kernel itself, so the building carries
            // the kernel's method parameters.
            DIN18599Building building = new BuildingBuilder(BuildingFile.Parse(lines), kernel.NewBuilding()).Build();
            kernel.DistributeConstructionElementsFromBuildingToZones(building);
            kernel.CalculateHeatTransferToGroundDIN13370(building);
            // The calculation's return code must be non-negative, so a failed calculation stops
            // the test here rather than in the mapping.
            Assert.True(kernel.StartCalculationAccordingDINV18599(building) >= 0);
            return building;
        }

        [Fact]
        public void CalculatedSampleIsMappedAsItWasCalculated()
        {
            DIN18599Building building = CalculatedSample();

            Supplement3Project project = new Supplement3DataMapping().TransferdataFromDIN18599Building(building);

            // the boiler the host made is read as a boiler (not as the generator kind 0 of another naming)
            BuildingCharacteristics characteristics = project.Building.Characteristics;
            // The flags are derived from the generators the kernel built from the sample: a gas
            // boiler for heating and hot water, and no CHP.
            Assert.True(characteristics.HasHeatGenerationBoilerGasOrOil);
            Assert.True(characteristics.HasDHWGenerationBoilerGasOrOil);
            Assert.False(characteristics.HasHeatGenerationCHP);
            Assert.Null(project.Building.ElectricalSystem);
            // the kernel links the boiler and the hot-water unit from both sides: the boiler is the
            // hot-water unit's one generator
            P58HeatGeneratorComponent boiler = building.UnitHeating.Values.Cast<P5HeatGenerationUnit>().Single().Generators.Cast<P58HeatGeneratorComponent>().Single();
            Assert.Equal(building.UnitDHW.Values.Cast<P8DHWGenerationUnit>().Single().strObjectID, boiler.strLinkedDHWUnitID);
            Assert.Equal(boiler.strObjectID, Assert.Single(project.Building.DHWSystem.ListGeneration).ObjectID);
            // The sample's two zones of 75 m² give 150 m² in total.
            Assert.Equal(150f, project.Building.Geometry.NetFloorAreaTotal, 0.01f);
            // gas in the block of the other carriers, grid electricity in the electrical one, each with
            // its final and delivered energy
            float gas = building.FinalEnergy.FinalEnergyByEnergySource["id_NaturalGas"].Q_f.fValue;
            float electricity = building.FinalEnergy.FinalEnergyByEnergySource["id_Electrical"].Q_f.fValue;
            EnergyResultFinalEnergy finalEnergy = project.Building.EnergyResults.FinalEnergy;
            Assert.Equal("id_NaturalGas", Assert.Single(finalEnergy.OtherEnergySources.Absolute.ByEnergyCarrier).ReferenceID);
            // A tolerance of 0.5 kWh allows for rounding between the float results and the mapped
            // totals.
            Assert.Equal(gas, finalEnergy.OtherEnergySources.Absolute.Total, 0.5f);
            Assert.Equal("id_Electrical", Assert.Single(finalEnergy.ElectricalEnergyEnergyNeed.Absolute.ByEnergyCarrier).ReferenceID);
            Assert.True(electricity > 0f);
            Assert.Equal(electricity, finalEnergy.ElectricalEnergyEnergyNeed.Absolute.Total, 0.5f);
            // Grid electricity appears with the same total both as need and as delivered energy.
            Assert.Equal(electricity, finalEnergy.ElectricalEnergyEnergyIn.Absolute.Total, 0.5f);
            // primary energy by use adds up to the building's primary energy
            EnergyResultsWithShares primary = project.Building.EnergyResults.PrimaryEnergy.FinalEnergyWithoutEnvironmentalIncludingAux.Absolute;
            Assert.Equal(building.PrimaryEnergy.Q_p.fValue, primary.Total, 1f);
            // In the sample only heating and hot water use primary energy, so their sum must match
            // the total to within 1 kWh.
            Assert.Equal(primary.Total, primary.HeatingTotal + primary.DHW, 1f);
        }

        [Fact]
        public void AZoneKeepsItsWindowAreaPerNetFloorArea()
        {
            // the sample's 26 m² of windows, spread by floor area over its two zones of 75 m²
            Supplement3Project project = new Supplement3DataMapping().TransferdataFromDIN18599Building(CalculatedSample());

            // 26 m² split by floor area over two zones of 75 m² gives 13 m² each, and 13 / 75 ≈
            // 0.1733 per m² of net floor area, compared to within 0.001.
            Assert.All(project.Building.Zones, z => Assert.Equal(13f / 75f, z.Envelope.WindowAreaShares.AreaPerNetFloorArea, 0.001f));
        }

        [Fact]
        public void TheLivingAreaIsThatOfAllResidentialZones()
        {
            // the sample's two residential zones of 75 m²
            Supplement3Project project = new Supplement3DataMapping().TransferdataFromDIN18599Building(CalculatedSample());

            // Both residential zones count towards the living area: 75 + 75 = 150 m².
            Assert.Equal(150f, project.Building.Geometry.LivingArea.NetArea, 0.01f);
        }

        [Fact]
        public void AnUnheatedZoneWithoutLightingHasNoLighting()
        {
            // the sample with an unheated cellar; residential zones have no lighting energy
            Supplement3Project project = new Supplement3DataMapping().TransferdataFromDIN18599Building(
                CalculatedSample(null, "zone id=KG name=Keller profile=Residential_EFH area=50 volume=125 height=2.5 storeys=1 gross_volume=180 heated=no"));

            // Single requires that exactly one zone is mapped as not conditioned, namely the added
            // cellar.
            Zone cellar = project.Building.Zones.Single(z => z.Charateristics.notConditioned);
            Assert.False(cellar.Charateristics.hasLighting);
        }

        [Fact]
        public void OfficeWithElementsOfTheWholeBuildingIsMappedWithItsEnvelopeAndUse()
        {
            // two office storeys of 500 lx, walls, window and roof entered for the whole building,
            // a boiler for heating only
            string[] lLines =
            {
                "building id=B name=Buero",
                "profile id=Office name=Buero use=office hours=11 days=250 V_a=4 E_m=500",
                "zone id=EG name=EG profile=Office area=300 volume=900 height=3 gross_volume=1200",
                "zone id=OG name=OG profile=Office area=300 volume=900 height=3 gross_volume=1200",
                "element id=AW_S zone=building type=wall orientation=S area=120 U=0.28",
                "window id=FE_S zone=building in=AW_S area=40 U=1.1 g=0.5 tau=0.7",
                "element id=DA zone=building type=roof orientation=horizontal area=320 U=0.2",
                "element id=BO zone=EG type=floor adjacent=ground area=320 U=0.3 perimeter=72",
                "heating generator=condensing-boiler carrier=id_NaturalGas",
                "lighting power=10",
            };
            var kernel = new KernelNavigator();
            // The same order of steps as in CalculatedSample, but the building is parsed from the
            // lines in the array instead of the sample file.
            DIN18599Building building = new BuildingBuilder(BuildingFile.Parse(lLines), kernel.NewBuilding()).Build();
            kernel.DistributeConstructionElementsFromBuildingToZones(building);
            kernel.CalculateHeatTransferToGroundDIN13370(building);
            Assert.True(kernel.StartCalculationAccordingDINV18599(building) >= 0);

            Supplement3Project project = new Supplement3DataMapping().TransferdataFromDIN18599Building(building);

            LisOfElementsAndTotals envelope = project.Building.EnvelopeElements;
            EnvelopeElement wall = Assert.Single(envelope.WA_FacadeToOutsideAir.ListOfElements);
            // The tuple comparison checks the reference id, the orientation S written as "Süd" and
            // the 90° inclination of a wall in one assertion.
            Assert.Equal(("AW_S", "Süd", "90"), (wall.ReferenceID, wall.Orientiation, wall.Inclination));
            Assert.Equal(0.28f, wall.UValue, 0.001f);
            EnvelopeElement window = Assert.Single(envelope.FA_VerticalWindows.ListOfElements);
            Assert.Equal(("Süd", "90"), (window.Orientiation, window.Inclination));
            Assert.Equal(1.1f, window.UValue, 0.001f);
            Assert.Equal(0.5f, window.TotalSolarTransmission, 0.001f);
            Assert.Equal(0.7f, window.taud65, 0.001f);
            Assert.Equal("DA", Assert.Single(envelope.DA_UpperCompletionToOutsideAir.ListOfElements).ReferenceID);
            // The profile's E_m=500 reaches every zone as its lighting maintenance value.
            Assert.All(project.Building.Zones, z => Assert.Equal(500f, z.UsageBoundaryCondition.LightingMaintenanceValue));
            // The building volume is the sum of the two zones' gross volumes: 1200 + 1200 = 2400.
            Assert.Equal(2400f, project.Building.EnvelopeAndStructure.Characteristics.BuildingVolume);
            // There is no hot-water line in the input, so the one boiler is not marked as combined
            // heating and hot-water generation.
            Assert.False(Assert.Single(project.Building.HeatingSystem.ListGeneration).TechnicalCharacteristic.CombinedGenerationDHW);
        }

        [Fact]
        public void EveryCarrierOfOneCategoryIsKept()
        {
            DIN18599Building building = CalculatedBuilding();
            // A second fuel-based carrier is added; its zone and building entries below mirror the
            // gas entries with 5000 kWh.
            building.NewEnergySource("OIL", "Heizöl", CategoryEnergySource.FuelBased, TypeOfEnergySource.In, 1.1f, 1.1f, 1.06f);
            P0Zone zone = building.Zones.Values.Cast<P0Zone>().Single();
            var oilOfZone = new P1EnergySummary { strEnergySourceID = "OIL", strEnergySourceName = "Heizöl", enTypeOfEnergySource = TypeOfEnergySource.In, fValue = 5000f };
            oilOfZone.Heating.fValue = 5000f;
            zone.FinalEnergy.FinalEnergyByEnergySource.Add("OIL", oilOfZone);
            var oil = new P1FinalEnergyValues { strEnergySourceID = "OIL", strEnergySourceName = "Heizöl", enTypeOfEnergySource = TypeOfEnergySource.In };
            oil.Q_f.fValue = oil.Q_f.Heating.fValue = oil.Q_f_in.fValue = oil.Q_f_in.Heating.fValue = 5000f;
            building.FinalEnergy.FinalEnergyByEnergySource.Add("OIL", oil);

            Supplement3Project project = new Supplement3DataMapping().TransferdataFromDIN18599Building(building);

            EnergyResultsWithSharesAndListOfEnergyCarriers ofBuilding = project.Building.EnergyResults.FinalEnergy.OtherEnergySources.Absolute;
            // Both carriers are kept in the order they were added, GAS before OIL, for the
            // building and for the zone.
            Assert.Equal(new[] { "GAS", "OIL" }, ofBuilding.ByEnergyCarrier.Select(c => c.ReferenceID));
            // The heating total adds both carriers: 15000 + 5000 = 20000.
            Assert.Equal(20000f, ofBuilding.HeatingTotal);
            EnergyResultsWithSharesAndListOfEnergyCarriers ofZone = project.Building.Zones[0].EnergyResults.FinalEnergy.OtherEnergySources.Absolute;
            Assert.Equal(new[] { "GAS", "OIL" }, ofZone.ByEnergyCarrier.Select(c => c.ReferenceID));
            Assert.Equal(20000f, ofZone.HeatingTotal);
        }

        [Fact]
        public void BuildingWithoutZonesIsRefused()
        {
            DIN18599Building building = CalculatedBuilding();
            // With every zone removed, the mapping must throw OutputTemplateException instead of
            // returning a project.
            building.Zones.Clear();

            Assert.Throws<OutputTemplateException>(() => new Supplement3DataMapping().TransferdataFromDIN18599Building(building));
        }

        [Fact]
        public void ABoilerForHeatingOnlyContributesItsHeatingShareToTheHeatingSystem()
        {
            // hot water from electric heaters: the boiler covers the heating (share 1) and no hot water
            DIN18599Building building = CalculatedSample(l => l.StartsWith("dhw ") ? "dhw generator=electric carrier=id_Electrical" : l);

            Supplement3Project project = new Supplement3DataMapping().TransferdataFromDIN18599Building(building);

            // The single heating generator contributes the whole heating share: 1, compared to
            // within 0.001.
            Assert.Equal(1f, Assert.Single(project.Building.HeatingSystem.ListGeneration).Integration.Contribution, 0.001f);
        }

        [Fact]
        public void ABoilerForHeatingOnlyContributesItsHeatingShareToTheAirHeating()
        {
            // the boiler also heats the air of an air-conditioning circuit; hot water from electric heaters
            DIN18599Building building = CalculatedSample(l => l.StartsWith("dhw ") ? "dhw generator=electric carrier=id_Electrical" : l);
            // After the calculation, the one heating unit is given 500 kWh of annual heat for air
            // heating, and an air circuit is added. Both are needed so that the mapping fills
            // HeatingSystemAC.
            building.UnitHeating.Values.Cast<P5HeatGenerationUnit>().Single().ResultsEnergy.Annual.fQ_rv.b = 500f;
            building.CircuitAir.Add("AC", new P7AirCircuit { strObjectID = "AC", strName = "Luft" });

            Supplement3Project project = new Supplement3DataMapping().TransferdataFromDIN18599Building(building);

            Assert.Equal(1f, Assert.Single(project.Building.HeatingSystemAC.ListGeneration).Integration.Contribution, 0.001f);
        }

        [Fact]
        public void TheResidentialAirBalanceServesTheResidentialZonesHeatedByTheVentilation()
        {
            // the sample with residential ventilation that carries half of the heating of both zones
            var kernel = new KernelNavigator();
            // Append adds the ventilation line with heat recovery after the sample's lines.
            var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "sample.building")).Append("ventilation heat_recovery=yes");
            DIN18599Building building = new BuildingBuilder(BuildingFile.Parse(lines), kernel.NewBuilding()).Build();
            foreach (P0Zone zone in building.Zones.Values)
            {
                // The share of heating carried by the ventilation is set on every zone after
                // building and before the calculation, so the calculation uses 0.5.
                zone.ZoneVentilation.fShareHeatingByRV_design = 0.5f;
            }
            kernel.DistributeConstructionElementsFromBuildingToZones(building);
            kernel.CalculateHeatTransferToGroundDIN13370(building);
            Assert.True(kernel.StartCalculationAccordingDINV18599(building) >= 0);

            Supplement3Project project = new Supplement3DataMapping().TransferdataFromDIN18599Building(building);

            // Both residential zones of 75 m² are served, so the serviced area is 150 m².
            Assert.Equal(150f, project.Building.CoolingSystem_AC.EnergyBalanceAirRes.TotalServicedArea, 0.01f);
        }

        [Fact]
        public void AChillerWithoutItsTypeIsMappedWithoutRecoolingAndAge()
        {
            // an office cooled by a chiller whose type the building does not hold
            string[] lines =
            {
                "building id=B name=Buero",
                "profile id=Office name=Buero use=office hours=11 days=250 V_a=4",
                "zone id=EG name=EG profile=Office area=300 volume=900 height=3 gross_volume=1200",
                "element id=AW_S zone=EG type=wall orientation=S area=120 U=0.28",
                "element id=BO zone=EG type=floor adjacent=ground area=300 U=0.3 perimeter=72",
                "heating generator=condensing-boiler carrier=id_NaturalGas",
                "cooling EER=3",
            };
            var kernel = new KernelNavigator();
            DIN18599Building building = new BuildingBuilder(BuildingFile.Parse(lines), kernel.NewBuilding()).Build();
            // Before the calculation, the single chiller gets a generator type id the building
            // does not hold.
            building.UnitCooling.Values.Cast<P7ColdGenerationUnit>().Single().Generators.Cast<P7ColdGeneratorComponent>().Single().strGeneratorID = "none";
            kernel.DistributeConstructionElementsFromBuildingToZones(building);
            kernel.CalculateHeatTransferToGroundDIN13370(building);
            // The return code is deliberately not asserted here, since the calculation runs with
            // the unknown chiller type; only the mapping's output is checked.
            kernel.StartCalculationAccordingDINV18599(building);

            Supplement3Project project = new Supplement3DataMapping().TransferdataFromDIN18599Building(building);

            Generation chiller = Assert.Single(project.Building.CoolingSystem.ListGeneration);
            // With no type found, the recooling kind and the specification stay null instead of
            // being filled with defaults.
            Assert.Null(chiller.TechnicalCharacteristic.TypeOfRecooling);
            Assert.Null(chiller.Specification);
        }
    }
}
