using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;
using GG18599Supplement3DataMapping;
using GG18599Supplement3DataModel;
using TorlaFen;
using Xunit;
using static DIN18599DataModel.DIN18599Enumerations.P1Enums;

namespace Kernel.Tests
{
    public class Part002Supplement3Tests
    {
        /// <summary>
        /// A building as the calculation leaves it: one heated residential zone of 200 m² with a net
        /// heating demand of 12000 kWh, covered by 15000 kWh of gas.
        /// </summary>
        private static DIN18599Building CalculatedBuilding()
        {
            var building = new DIN18599Building("B1", "Haus", null);
            building.ResultsParameterBuilding.StatusOfCalculation.sNumberOfIterations = 3;
            building.ResultsParameterBuilding.enumCalculationDoneAccordingTo = "DIN V 18599:2018";
            building.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF = 200f;
            building.BuildingAreaAndVolume.AreaVolume_total.fA_NGF = 200f;
            building.NewEnergySource("GAS", "Erdgas", CategoryEnergySource.FuelBased, TypeOfEnergySource.In, 1.1f, 1.1f, 1.11f);

            var zone = new P0Zone { strObjectID = "Z1", strName = "Wohnen" };
            building.Zones.Add(zone.strObjectID, zone);
            zone.Geometry.fA_NGF = 200f;
            zone.ResultsParameterZone = new P0ZoneResultsParameter { IsHeated = true };
            zone.BoundaryCondition.UserProfile = new P10UserProfile("w01_ResidentialBuilding_EFH", "Wohnen");
            var heating = zone.P2Results.Q_h_b_a;
            heating.fValue = 12000f;
            zone.NetEnergy = new P1NetEnergy { fValue = 12000f };
            zone.NetEnergy.Heating.fValue = 12000f;
            var gasOfZone = new P1EnergySummary { strEnergySourceID = "GAS", strEnergySourceName = "Erdgas", enTypeOfEnergySource = TypeOfEnergySource.In, fValue = 15000f };
            gasOfZone.Heating.fValue = 15000f;
            zone.FinalEnergy = new P1FinalEnergy { NonRenewableFinalEnergy = new P1EnergySummary(), TotalFinalEnergy = new P1EnergySummary() };
            zone.FinalEnergy.FinalEnergyByEnergySource.Add("GAS", gasOfZone);
            zone.PrimaryEnergy = new P1EnergySummary();

            building.NetEnergy = new P1NetEnergy { fValue = 12000f };
            building.NetEnergy.Heating.fValue = 12000f;
            building.FinalEnergy = new P1FinalEnergyBuilding(building);
            var gas = new P1FinalEnergyValues { strEnergySourceID = "GAS", strEnergySourceName = "Erdgas", enTypeOfEnergySource = TypeOfEnergySource.In };
            gas.Q_f.fValue = gas.Q_f.Heating.fValue = gas.Q_f_in.fValue = gas.Q_f_in.Heating.fValue = 15000f;
            building.FinalEnergy.FinalEnergyByEnergySource.Add("GAS", gas);
            building.FinalEnergy.TotalFinalEnergy.Q_f.fValue = building.FinalEnergy.TotalFinalEnergy.Q_f.Heating.fValue = 15000f;
            building.PrimaryEnergy = new P1PrimaryEnergyBuilding();
            building.PrimaryEnergy.Q_p_in.fValue = 16500f;
            return building;
        }

        [Fact]
        public void TransferFillsTheProjectFromTheCalculatedBuilding()
        {
            Supplement3Project project = new Supplement3DataMapping().TransferdataFromDIN18599Building(CalculatedBuilding());

            Zone zone = Assert.Single(project.Building.Zones);
            Assert.Equal(60f, zone.ThermalDemand.HeatingDemandPerYear.Amount, 3);
            Assert.Equal(200f, project.Building.Geometry.ThermalConditionedAreas.Heating);
            Assert.Equal(1f, project.Building.Geometry.ThermalConditionedAreaShares.Heating);
            Assert.True(project.Visibilities.IsHeated);
            Assert.False(project.Visibilities.IsCooled);
            Assert.Equal(12000f, project.Building.EnergyResults.NetEnergy.Absolute.HeatingTotal);
            Assert.Equal(15000f, project.Building.EnergyResults.FinalEnergy.FinalEnergyIncludingEnvironmentalIncludingAux.Absolute.Total);
            Assert.Equal(16500f, project.Building.EnergyResults.PrimaryEnergy.FinalEnergyWithoutEnvironmentalIncludingAux.Absolute.Total);
            EnergyResultsWithShares gasOfBuilding = Assert.Single(project.Building.EnergyResults.FinalEnergy.OtherEnergySources.Absolute.ByEnergyCarrier);
            Assert.Equal(15000f, gasOfBuilding.HeatingTotal);
            EnergyResultsWithShares gasOfZone = Assert.Single(zone.EnergyResults.FinalEnergy.OtherEnergySources.Absolute.ByEnergyCarrier);
            Assert.Equal(15000f, gasOfZone.HeatingTotal);
        }

        [Fact]
        public void BuildingWithoutZonesIsRefused()
        {
            DIN18599Building building = CalculatedBuilding();
            building.Zones.Clear();

            Assert.Throws<OutputTemplateException>(() => new Supplement3DataMapping().TransferdataFromDIN18599Building(building));
        }
    }
}
