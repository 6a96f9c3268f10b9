/*
 * Checks four pieces of the data model on objects built by hand, with no calculation run. Each
 * test sets up only the tables or objects it needs. A building's energy sources take their factors
 * from the database entry with the same ID. The radiator efficiency is interpolated from a table.
 * An infiltration object keeps its values through two clones. A construction element reports the
 * alpha of its construction.
 */
using DIN18599DataModel.DIN18599MethodParameters;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.DIN18599MethodParameters.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;
using Xunit;
using static DIN18599DataModel.DIN18599Enumerations.P1Enums;

namespace Kernel.Tests
{
    public class DataModelTests
    {
        [Fact]
        public void EnergySourceOfTheBuildingTakesTheFactorsOfTheDatabase()
        {
            var data = new DataTablesAndStructures { m_P1_EnergySources = new IBPHashtable() };
            // The database holds only "GAS". The building's second source, "OWN", has no entry, so
            // the asserts expect it to keep its own factor of 3.
            data.m_P1_EnergySources.Add("GAS", new P1EnergySource("GAS", "Erdgas", CategoryEnergySource.FuelBased, TypeOfEnergySource.In, 1.1f, 1.1f, 1.11f));
            var parameters = new P1MethodParameters();
            parameters.SetDataTablesAndStructuresObject(data);
            var building = new DIN18599Building();
            var own = new P1EnergySource("GAS", "Erdgas", CategoryEnergySource.FuelBased, TypeOfEnergySource.In, 2f, 2f, 1f);
            var unknown = new P1EnergySource("OWN", "Eigener", CategoryEnergySource.FuelBased, TypeOfEnergySource.In, 3f, 3f, 1f);
            building.EnergySources.Add(own.strObjectID, own);
            building.EnergySources.Add(unknown.strObjectID, unknown);

            // The asserts expect the matching source to be changed in place. own, still the object
            // at index 0, now holds the database's 1.1 and 1.11 instead of its own 2 and 1.
            parameters.UpdateReferencesEnergySources(building);

            Assert.Equal(1.1f, own.ff_p_total);
            Assert.Equal(1.11f, own.ff_HS_HI);
            Assert.Equal(3f, unknown.ff_p_total);
            Assert.Same(own, building.EnergySources[0]);
        }

        [Fact]
        public void RadiatorEfficiencyIsInterpolatedAndHeldAtTheEndsOfTheTable()
        {
            // Table points are (10, 0.9), (20, 0.8) and (40, 0.7). 15 lies halfway between the
            // first two and gives 0.85. 30 lies halfway between 20 and 40 and gives 0.75. 0 and 60
            // lie outside the table and take the value at the nearer end.
            var data = new DataTablesAndStructures
            {
                m_Part5_eta_L1_Radiator = new[] { new s21DPoint(10f, 0.9f), new s21DPoint(20f, 0.8f), new s21DPoint(40f, 0.7f) }
            };
            var parameters = new P58MethodParameters();
            parameters.SetDataTablesAndStructuresObject(data);

            Assert.Equal(0.85f, parameters.Get_eta_L1_Radiator(15f), 4);
            Assert.Equal(0.75f, parameters.Get_eta_L1_Radiator(30f), 4);
            Assert.Equal(0.9f, parameters.Get_eta_L1_Radiator(0f), 4);
            Assert.Equal(0.7f, parameters.Get_eta_L1_Radiator(60f), 4);
        }

        [Fact]
        public void InfiltrationKeepsItsADTFactorAndRateThroughACopyOfACopy()
        {
            var io = new DIN18599DataModel.DIN18599IO.IO(null);
            var infiltration = new DIN18599DataModel.P2HeatingCooling.P2HeatTransferCoefficientVentilationInfiltration { f_ADT = 0.5f, fn_inf_0 = 0.2f };

            // The object is cloned twice, so f_ADT and fn_inf_0 must survive a copy made from a
            // copy, not only one made from the original.
            var copy = (DIN18599DataModel.P2HeatingCooling.P2HeatTransferCoefficientVentilationInfiltration)io.CloneObject(io.CloneObject(infiltration));

            Assert.Equal(0.5f, copy.f_ADT);
            Assert.Equal(0.2f, copy.fn_inf_0);
        }

        [Fact]
        public void ElementTakesTheExactAlphaOfItsConstruction()
        {
            var construction = new DIN18599DataModel.P2HeatingCooling.P2Construction("C1", "Dach", 0.2f, false, 0.6f, 0.7f);
            var roof = new P0ConstructionElement { strObjectID = "R1", Construction = construction };

            // GetAlpha is expected to return 0.7, the construction's last constructor argument.
            // The element has nothing set besides its ID and construction, and the checker is
            // built with two nulls.
            Assert.Equal(0.7f, new DIN18599P2Calculator.P2CheckConsistency(null, null).GetAlpha(roof));
        }
    }
}
