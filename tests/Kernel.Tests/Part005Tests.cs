/*
 * Tests for the energy calculation: most load a text building description next to the test
 * assembly, may rewrite some of its lines, and build a DIN18599Building bound to a new
 * KernelNavigator. They then run the whole calculation and check net, final and primary energy
 * results against each other or against values worked out by hand. Other tests build small
 * buildings, zones, units or result objects in memory and call a single kernel or calculator
 * method directly. Each test that needs a kernel creates one, so no event list or database state
 * passes from one test to another. Errors counts error events of one code, which only works
 * because a kernel keeps its events across calls.
 */
using System;
using System.IO;
using System.Linq;
using BeldeRen;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.P3AirConditioning;
using DIN18599DataModel.P7Cooling;
using DIN18599P3Calculator;
using DIN18599P58Calculator;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using Example;
using Xunit;
using static DIN18599DataModel.DIN18599Enumerations.P1Enums;

namespace Kernel.Tests
{
    /// <summary>
    /// The jobs of KernelNavigator (DIN V 18599:2007, part 005) and rules they rest on.
    /// </summary>
    public class Part005Tests
    {
        /// <summary>
        /// Resolved against the test assembly's base directory, so the file has to be copied to the
        /// build output; if it is missing, File.ReadAllLines throws in every test that uses Sample.
        /// </summary>
        private static string SampleFile =>
            Path.Combine(AppContext.BaseDirectory, "sample.building");

        /// <summary>
        /// The sample building of the example, with lines replaced.
        /// </summary>
        private static DIN18599Building Sample(KernelNavigator pKernel, Func<string, string> pEdit = null)
        {
            // ReadAllLines reads the whole file at once, but the edit runs lazily, line by line,
            // as the sequence is enumerated. An edit can rewrite a line but never add or remove
            // one. Tests edit with string.Replace or a StartsWith check, so if the sample text
            // changes, the edit silently does nothing and the test then fails on its assertions.
            var lLines = File.ReadAllLines(SampleFile).Select(l => pEdit == null ? l : pEdit(l));
            // The target building comes from pKernel.NewBuilding(), so it shares the kernel's
            // AdditionalInterfaces object (see the first test). That ties a parsed building to the
            // kernel that calculates it.
            var lBuilding = new BuildingBuilder(BuildingFile.Parse(lLines), pKernel.NewBuilding()).Build();
            // The building-level construction elements are split over the zones before the
            // building is returned, so every caller gets zones that already hold their shares. A
            // second run replaces these copies rather than adding more (checked in the
            // distribution test).
            pKernel.DistributeConstructionElementsFromBuildingToZones(lBuilding);
            return lBuilding;
        }

        /// <summary>
        /// Walks the indices 0 to sNumErrors + sNumWarnings - 1 and counts only events flagged as
        /// errors with the given code, so a warning that carries the same code is not counted.
        /// </summary>
        private static short Errors(KernelNavigator pKernel, int pCode)
        {
            EventHandling lEvents = pKernel.GetEventHandling();
            short lCount = 0;
            for (short i = 0; i < lEvents.sNumErrors + lEvents.sNumWarnings; i++)
            {
                if (lEvents.GetEvent(i).bIsError && lEvents.GetEvent(i).iCode == pCode)
                {
                    lCount++;
                }
            }
            return lCount;
        }

        /// <summary>
        /// Both NewBuilding overloads must hand out the kernel's own AdditionalInterfaces instance,
        /// compared by reference, so method parameters held by the kernel are seen by every
        /// building it creates.
        /// </summary>
        [Fact]
        public void NewBuildingIsEmptyAndBoundToTheKernel()
        {
            var lKernel = new KernelNavigator();

            DIN18599Building lBuilding = lKernel.NewBuilding("B1", "Haus");

            Assert.Equal("B1", lBuilding.strObjectID);
            Assert.Equal("Haus", lBuilding.strName);
            Assert.Empty(lBuilding.Zones.Values.Cast<P0Zone>());
            Assert.Same(lKernel.GetAdditionalInterfaces(), lBuilding.AdditionalInterfaces);
            Assert.Same(lKernel.GetAdditionalInterfaces(), lKernel.NewBuilding().AdditionalInterfaces);
        }

        [Fact]
        public void CalculationOfTheSampleGivesNetFinalAndPrimaryEnergy()
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBuilding = Sample(lKernel);

            // A short result code. The tests treat any value of 0 or more as success, and the
            // null-building test shows that -1 signals failure.
            short lResult = lKernel.StartCalculationAccordingDINV18599(lBuilding);

            Assert.True(lResult >= 0);
            Assert.Equal(0, lKernel.GetEventHandling().sNumErrors);
            // hot water of residential use: 12 kWh/(m² a) on 150 m²
            Assert.Equal(1800f, lBuilding.NetEnergy.Q_w_b.fValue, 0.5f);
            Assert.True(lBuilding.NetEnergy.Q_h_b.fValue > 5000f);
            // Gas final energy must exceed the sum of heating and hot-water net demand, because
            // losses of emission, distribution, storage and generation are added on top of the
            // demand.
            float lGas = lBuilding.FinalEnergy.FinalEnergyByEnergySource["id_NaturalGas"].Q_f.fValue;
            Assert.True(lGas > lBuilding.NetEnergy.Q_h_b.fValue + lBuilding.NetEnergy.Q_w_b.fValue);
            Assert.True(lBuilding.PrimaryEnergy.Q_p.fValue > 0);
            // the zones add up to the building
            float lZones = lBuilding.Zones.Values.Cast<P0Zone>().Sum(z => z.NetEnergy.Q_h_b.fValue);
            Assert.Equal(lBuilding.NetEnergy.Q_h_b.fValue, lZones, 1f);
        }

        [Fact]
        public void WorseUValueRaisesTheHeatingDemand()
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBase = Sample(lKernel);
            lKernel.StartCalculationAccordingDINV18599(lBase);
            float lQ_h_base = lBase.NetEnergy.Q_h_b.fValue;

            // The same kernel is reused, but this is a freshly parsed building, so lBase keeps its
            // first results. Only the line holding exactly this south-wall text changes its
            // U-value from 0.28 to 0.80.
            DIN18599Building lWorse = Sample(lKernel, l => l.Replace("orientation=S area=45 U=0.28", "orientation=S area=45 U=0.80"));
            lKernel.StartCalculationAccordingDINV18599(lWorse);

            // Requires an increase of more than 100 kWh, not just any rise, so a rounding change
            // alone cannot pass.
            Assert.True(lWorse.NetEnergy.Q_h_b.fValue > lQ_h_base + 100f);
        }

        [Fact]
        public void NonResidentialZonesWithoutAirSystemAreHeatedStatically()
        {
            var lKernel = new KernelNavigator();
            // Every zone line with residential use becomes office use. The sample defines no
            // air-handling system, so the zones must fall back to static heating.
            DIN18599Building lBuilding = Sample(lKernel, l => l.Replace("use=residential", "use=office"));

            short lResult = lKernel.StartCalculationAccordingDINV18599(lBuilding);

            Assert.True(lResult >= 0);
            Assert.Equal(0, lKernel.GetEventHandling().sNumErrors);
            P0Zone lZone = (P0Zone)lBuilding.Zones["EG"];
            Assert.True(lZone.ResultsParameterZone.bIsNonResidentialZone);
            Assert.True(lZone.ResultsParameterZone.IsHeatedByStaticSystem);
            Assert.False(lZone.ResultsParameterZone.IsVentilated);
            Assert.True(lBuilding.NetEnergy.Q_h_b.fValue > 0);
        }

        [Fact]
        public void MissingBuildingGivesError21AndMinusOne()
        {
            var lKernel = new KernelNavigator();

            // A null building returns -1 and adds one error with code 21. The ground-transfer
            // method then adds a second one to the same kernel, so events build up across calls
            // and are not reset per call.
            Assert.Equal(-1, lKernel.StartCalculationAccordingDINV18599(null));
            Assert.Equal(1, Errors(lKernel, 21));
            Assert.Equal(-1, lKernel.CalculateHeatTransferToGroundDIN13370(null));
            Assert.Equal(2, Errors(lKernel, 21));
        }

        [Fact]
        public void PrimaryEnergyAndCO2FactorsOfTheDatabaseAndOfBiogenicShares()
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBuilding = lKernel.NewBuilding("B", "B");
            // Natural gas is taken from the kernel's method-parameter database, not defined here,
            // so its factors are the database values.
            P1EnergySource lGas = lKernel.GetAdditionalInterfaces().theP1MethodParameters.GetEnergySource("id_NaturalGas");
            var lBio = new P1EnergySource("BIO", "Biogas", CategoryEnergySource.FuelBased, TypeOfEnergySource.In, 0.5f, 0.5f, 1.11f) { fCO2 = 100f };
            // The eighth constructor argument, 0.25, is the biogenic share used in the expected
            // mixed factors. The first three factor arguments of 1.1 and the CO2 value of 240
            // describe the fossil part.
            var lMix = new P1EnergySource("MIX", "Erdgas/Biogas", CategoryEnergySource.FuelBased, TypeOfEnergySource.non_renewable, 1.1f, 1.1f, 1.11f, 0.25f) { fCO2 = 240f };
            // The biogenic part is linked only by ID. Both sources are added to the building,
            // because the lookup that blends the factors goes through the building.
            lMix.strIDofEnergySourceforBiogenicComponent = "BIO";
            lBuilding.AddEnergySource(lBio);
            lBuilding.AddEnergySource(lMix);

            Assert.Equal(1.1f, lKernel.GetPrimaryEnergyFactor(lBuilding, lGas), 3);
            Assert.Equal(lGas.fCO2, lKernel.GetCO2EmissionFactor(lBuilding, lGas), 3);
            // a quarter biogenic: 0.75 * 1.1 + 0.25 * 0.5, 0.75 * 240 + 0.25 * 100
            Assert.Equal(0.95f, lKernel.GetPrimaryEnergyFactor(lBuilding, lMix), 3);
            Assert.Equal(205f, lKernel.GetCO2EmissionFactor(lBuilding, lMix), 3);
            // without building the source's own factors, without source 0
            Assert.Equal(1.1f, lKernel.GetPrimaryEnergyFactor(null, lMix), 3);
            // A null energy source yields 0 rather than an exception, even though the building is
            // valid.
            Assert.Equal(0f, lKernel.GetCO2EmissionFactor(lBuilding, null));
        }

        [Fact]
        public void HeatTransferToGroundAfterEnIso13370()
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBuilding = lKernel.NewBuilding("B", "B");
            var lZone = new P0Zone { strObjectID = "Z", strName = "Z" };
            lBuilding.Zones["Z"] = lZone;
            // A 100 m² floor on ground with U 0.35, a 40 m perimeter and a wall thickness w of 0.3
            // m. These are the inputs of the characteristic dimension B' and the equivalent
            // thickness d_t.
            var lFloor = new P0ConstructionElement { strObjectID = "F", fA = 100f, fU_design = 0.35f, enumAdjacentTo = (short)P2Enums.AdjacentTo.Ground };
            lFloor.DIN13370Ground.fP = 40f;
            lFloor.DIN13370Ground.fw = 0.3f;
            lZone.ConstructionElements["F"] = lFloor;
            // A wall to the outside air is added beside it, so the returned count of 1 shows that
            // only ground elements are processed.
            lZone.ConstructionElements["W"] = new P0ConstructionElement { strObjectID = "W", fA = 50f, fU_design = 0.3f, enumAdjacentTo = (short)P2Enums.AdjacentTo.Outside };

            short lCount = lKernel.CalculateHeatTransferToGroundDIN13370(lBuilding);

            // B' = 100 / 20 = 5 m, d_t = 0.3 + 2 / 0.35 = 6.01 m >= B': U' = 2 / (0.457 B' + d_t)
            Assert.Equal(1, lCount);
            // Worked: 0.457 * 5 = 2.285 and d_t = 0.3 + 5.714 = 6.014, so U' = 2 / 8.299 ≈ 0.241
            // and L_s = 100 m² * 0.241 ≈ 24.1 W/K, checked to two decimals.
            Assert.Equal(100f * 2f / (0.457f * 5f + 0.3f + 2f / 0.35f), lFloor.HeatTransferToGroundProperty.fL_s, 2);
            Assert.Equal(0f, lZone.ConstructionElements["W"].HeatTransferToGroundProperty.fL_s);
        }

        [Fact]
        public void ElementsOfTheBuildingAreDistributedToTheZonesByFloorArea()
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBuilding = lKernel.NewBuilding("B", "B");
            // Net floor areas of 60 and 40 m² give shares of 0.6 and 0.4, which scale the wall and
            // window areas of the copies.
            lBuilding.Zones["A"] = new P0Zone { strObjectID = "A", Geometry = new P0Geometry { fA_NGF = 60f } };
            lBuilding.Zones["B"] = new P0Zone { strObjectID = "B", Geometry = new P0Geometry { fA_NGF = 40f } };
            var lWall = new P0ConstructionElement { strObjectID = "AW", fA = 100f, fU_design = 0.3f };
            lWall.FenestrationSystems.Add(new P0FenestrationSystem { strObjectID = "FE", fA = 10f });
            // The wall is placed on the building's simplified geometry, not in a zone.
            // Distribution is what creates the per-zone copies.
            lBuilding.SimplifiedGeometryAssigningFromBuilding.ConstructionElements["AW"] = lWall;

            lKernel.DistributeConstructionElementsFromBuildingToZones(lBuilding);

            // Each copy is keyed by the element ID, an underscore and the zone ID, e.g. AW_A and
            // AW_B.
            P0ConstructionElement lA = ((P0Zone)lBuilding.Zones["A"]).ConstructionElements["AW_A"];
            P0ConstructionElement lB = ((P0Zone)lBuilding.Zones["B"]).ConstructionElements["AW_B"];
            Assert.Equal(60f, lA.fA, 3);
            Assert.Equal(40f, lB.fA, 3);
            Assert.Equal("A", lA.strAdjacentZoneID1);
            // The window is scaled with its wall: 10 m² * 0.4 = 4 m². Its ContainedIn points to
            // zone B's copy, not to the building element, and the copy keeps the wall's U-value.
            Assert.Equal(4f, lB.FenestrationSystems[0].fA, 3);
            Assert.Equal("B", lB.FenestrationSystems[0].ContainedIn.strAdjacentZoneID1);
            Assert.Equal(0.3f, lB.fU_design);
            // a second run replaces the copies
            lKernel.DistributeConstructionElementsFromBuildingToZones(lBuilding);
            // After the second distribution, zone A still holds exactly one element, so the
            // earlier AW_A was replaced and not joined by a second copy.
            Assert.Single(((P0Zone)lBuilding.Zones["A"]).ConstructionElements.Values.Cast<P0ConstructionElement>());
        }

        [Fact]
        public void EmissionEfficiencyCombinesItsPartialEfficiencies()
        {
            // DIN V 18599-5: eta_h,ce = 1 / (4 - (eta_L + eta_C + eta_B))
            Assert.Equal(1f / (4f - (0.93f + 0.93f + 0.95f)), P58CalculatorEmission.Eta_h_ce(0.93f, 0.93f, 0.95f), 5);
            Assert.Equal(1f, P58CalculatorEmission.Eta_h_ce(1f, 1f, 1f), 5);
        }

        [Fact]
        public void ExpenditureFactorIsTheEnergyTakenInOverTheEnergyDelivered()
        {
            var lNumbers = new ExpenditureNumbers();
            // SetAndCalc takes the energy taken in and the energy delivered: 11000 / 10000 = 1.1.
            // With both at zero, fe comes out as 1, not as a division by zero.
            lNumbers.e_d.SetAndCalc(11000f, 10000f);
            lNumbers.e_s.SetAndCalc(0f, 0f);

            Assert.Equal(1.1f, lNumbers.e_d.fe, 4);
            Assert.Equal(1f, lNumbers.e_s.fe);

            // a lighting domain's factor is the product of its partial factors
            var lLighting = new DIN18599DataModel.P4Lighting.ResultsParameterLightingDomainE_l();
            // e_l_KL is 0.9 / 0.75 = 1.2 and _e_l_Prae_Kon is 1 / 1 = 1. The other two partial
            // factors are set directly. The partial fe values are computed first because the
            // domain's factor is taken from them.
            lLighting.e_l_KL.fInput = 0.9f;
            lLighting.e_l_KL.fOutput = 0.75f;
            lLighting.e_l_KL.GetExpenditureFactor();
            lLighting._e_l_Prae_Kon.fInput = 1f;
            lLighting._e_l_Prae_Kon.fOutput = 1f;
            lLighting._e_l_Prae_Kon.GetExpenditureFactor();
            lLighting.e_l_TL_Kon.fe = 1f;
            lLighting.e_l_K.fe = 0.5f;
            lLighting.GetExpenditureFactor();
            // Product: 1.2 * 1 * 1 * 0.5 = 0.6.
            Assert.Equal(1.2f * 0.5f, lLighting.fe, 4);
        }

        [Fact]
        public void VentilationDomainsAndHotWaterDemandsAreFoundByTheirID()
        {
            var lVentilation = new P0ZoneVentilation();
            // The add method returns the domain it creates. The lookup by ID must return that same
            // instance, and an unknown ID gives null rather than an exception.
            var lDomain = lVentilation.AddDomainForMechanicalVentilationForResidentialZone("RV1", "Wohnungslüftung");
            Assert.Same(lDomain, lVentilation.GetDomainForMechanicalVentilationForResidentialZone("RV1"));
            Assert.Null(lVentilation.GetDomainForMechanicalVentilationForResidentialZone("RV2"));

            var lCondition = new DIN18599DataModel.P10BoundaryConditions.P10BoundaryCondition();
            var lDemand = new DIN18599DataModel.P10BoundaryConditions.P10DHWDemand { strObjectID = "W1" };
            // The demand goes straight into alDHWDemand, and GetDHWDemand finds it there by
            // strObjectID.
            lCondition.alDHWDemand.Add(lDemand);
            Assert.Same(lDemand, lCondition.GetDHWDemand("W1"));
            Assert.Null(lCondition.GetDHWDemand("W2"));
        }

        [Fact]
        public void HotWaterDemandOfResidentialUseFollowsTheOperatingDays()
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBuilding = Sample(lKernel);
            lKernel.StartCalculationAccordingDINV18599(lBuilding);

            P0Zone lZone = (P0Zone)lBuilding.Zones["EG"];
            // 12 kWh/(m² a) on 75 m² spread over 365 days: January 31 days
            Assert.Equal(12f * 75f / 365f, lZone.ResultsParameterZone.fQ_w_b_d, 3);
            Assert.Equal(12f * 75f / 365f * 31f, lZone.ResultsParameterZone.fQ_w_b[0], 2);
        }

        [Fact]
        public void HeatingDemandOfTheGenerationUnitIsDemandPlusLossesOfItsCircuits()
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBuilding = Sample(lKernel);
            lKernel.StartCalculationAccordingDINV18599(lBuilding);

            // The keys Heating and Heating_Circuit are the names the sample gives its generation
            // unit and circuit.
            P5HeatGenerationUnit lUnit = (P5HeatGenerationUnit)lBuilding.UnitHeating["Heating"];
            P58ResultsEnergy lAnnual = lUnit.ResultsEnergy.Annual.fQ_h;
            P5HeatWaterCircuit lCircuit = (P5HeatWaterCircuit)lBuilding.CircuitHeatWater["Heating_Circuit"];
            // The unit's b term is the building's heating net demand. Its ce and d terms are the
            // emission and distribution losses of its circuit, each within 1 kWh.
            Assert.Equal(lBuilding.NetEnergy.Q_h_b.fValue, lAnnual.b, 1f);
            Assert.Equal(lCircuit.ResultsEnergy.Annual.fQ_h.ce, lAnnual.ce, 1f);
            Assert.Equal(lCircuit.ResultsEnergy.Annual.fQ_h.d, lAnnual.d, 1f);
            Assert.True(lAnnual.ce > 0 && lAnnual.d > 0);
        }

        [Fact]
        public void YearlyNetEnergyOfAZoneIsTheSumOfItsMonths()
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBuilding = Sample(lKernel);
            lKernel.StartCalculationAccordingDINV18599(lBuilding);

            P0Zone lZone = (P0Zone)lBuilding.Zones["EG"];
            Assert.True(lZone.P2Results.Q_h_b_a.fValue > 1000f);
            // The yearly value must equal the sum of the monthly values and also the zone's
            // NetEnergy value, within 1 kWh each.
            Assert.Equal(lZone.P2Results.Q_h_b_a.Q_b_mth.Sum(m => m.fValue), lZone.P2Results.Q_h_b_a.fValue, 1f);
            Assert.Equal(lZone.NetEnergy.Q_h_b.fValue, lZone.P2Results.Q_h_b_a.fValue, 1f);
        }

        [Fact]
        public void HotWaterBoilerLosesAtLeastItsFullLoadLoss()
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBuilding = Sample(lKernel);
            lKernel.StartCalculationAccordingDINV18599(lBuilding);

            // DIN V 18599-8: at full load the boiler loses (f_Hs/Hi - eta_100) / eta_100 of the
            // heat it gives for hot water, standby losses come on top
            P58HeatGeneratorBoilerComponent lBoiler = (P58HeatGeneratorBoilerComponent)((P5HeatGenerationUnit)lBuilding.UnitHeating["Heating"]).Generators[0];
            P8DHWGenerationUnit lDHW = (P8DHWGenerationUnit)lBuilding.UnitDHW["DHW"];
            // lOut is the heat the generator gives for hot water over all months.
            float lOut = lDHW.OperatingData.Monthly.Sum(m => m.fQ_w_outg);
            // The full-load loss is (f_Hs/Hi - eta) / eta times the output, i.e. the fuel above
            // the delivered heat at full load.
            float lFullLoad = (lBoiler.ff_HsHi - lBoiler.feta_k_Pn) / lBoiler.feta_k_Pn * lOut;
            Assert.True(lFullLoad > 100f);
            // The generation loss must lie between the full-load loss and that loss plus 10 % of
            // the output, which leaves room for standby losses.
            Assert.InRange(lDHW.ResultsEnergy.Annual.fQ_w.g, lFullLoad, lFullLoad + 0.1f * lOut);
        }

        /// <summary>
        /// A hot-water unit with two boilers of its own: the zones' hot-water final energy holds
        /// each boiler's energy and losses once (before, the first boiler's were booked again
        /// beside the second).
        /// </summary>
        [Fact]
        public void FinalEnergy_EachBoilerOfAHotWaterUnitIsBookedOnce()
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBuilding = Sample(lKernel);
            P8DHWGenerationUnit lDHW = (P8DHWGenerationUnit)lBuilding.UnitDHW["DHW"];
            // The new boilers reuse the generator type of the heating boiler, so they refer to a
            // type the building already holds.
            string lType = ((P5HeatGenerationUnit)lBuilding.UnitHeating["Heating"]).Generators[0].strGeneratorID;
            // Clearing first leaves exactly the two boilers below as the unit's generators.
            lDHW.Generators.Clear();
            foreach (string lID in new[] { "B1", "B2" })
            {
                var lBoiler = new P58HeatGeneratorBoilerComponent { strObjectID = lID, strName = lID, strGeneratorID = lType, strEnergySource = "id_NaturalGas" };
                // The boilers get no ratings of their own. Every _Standard flag listed here is
                // switched on.
                lBoiler.bQdot_N_Standard = lBoiler.beta_k_Pn_Standard = lBoiler.beta_k_Pint_Standard = lBoiler.bq_B70_Standard = true;
                lBoiler.bP_aux_Pn_Standard = lBoiler.bP_aux_pint_Standard = lBoiler.bP_aux_P0_Standard = lBoiler.bbeta_k_pl_Standard = true;
                lDHW.Generators.Add(lBoiler);
            }
            lKernel.StartCalculationAccordingDINV18599(lBuilding);

            // For each boiler: losses (fQ_x) plus delivered heat (fQ_outg_g), summed over the
            // months. This is the fuel it needs.
            float lBoilers = lDHW.Generators.Sum(g => g.ResultsEnergy.fQ_x.fValues.Sum() + g.fQ_outg_g.fValues.Sum());
            float lBooked = lBuilding.Zones.Values.Cast<P0Zone>().Sum(z => z.FinalEnergy.FinalEnergyByEnergySource["id_NaturalGas"].DHW.fValues.Sum());
            Assert.True(lBoilers > 1000f);
            // The zones' natural-gas hot-water entries must add up to the boilers' total within
            // 0.1 %, so neither boiler is counted twice or left out.
            Assert.Equal(lBoilers, lBooked, 0.001f * lBoilers);
        }

        [Fact]
        public void FansOfResidentialVentilationAreElectricityOfItsZones()
        {
            // an exhaust system for the two zones
            var lKernel = new KernelNavigator();
            // The line starting with "enev " is replaced by an exhaust-only system with an exhaust
            // air change rate of 0.4. Every other line stays as it is.
            DIN18599Building lBuilding = Sample(lKernel, l => l.StartsWith("enev ") ? "ventilation system=exhaust n_exhaust=0.4" : l);
            lKernel.StartCalculationAccordingDINV18599(lBuilding);

            // Assert.Single both checks that exactly one residential ventilation unit exists and
            // returns it.
            P6RVSystemUnit lUnit = Assert.Single(lBuilding.UnitRV.Values.Cast<P6RVSystemUnit>());
            // Fan electricity is the sum of three monthly series: ventilation, the fQ_Reg_aux
            // series and the fQ_Vorw_aux series.
            float lFans = lUnit.fQ_Vent_aux.fValues.Sum() + lUnit.fQ_Reg_aux.fValues.Sum() + lUnit.fQ_Vorw_aux.fValues.Sum();
            Assert.True(lFans > 100f);
            Assert.Equal(lFans, lUnit.ResultsEnergy.Annual.fQ_rv_aux.fValue, 0.5f);
            // each zone its share by floor area, as electricity
            P0Zone lZone = (P0Zone)lBuilding.Zones["EG"];
            // The two zones have equal floor areas, so each gets half. The same half shows up in
            // the zone's heating results and under electricity in its final energy.
            Assert.Equal(lFans / 2f, lZone.P5ResultsHeating.Annual.fQ_rv_aux.fValue, 0.5f);
            Assert.Equal(lFans / 2f, lZone.FinalEnergy.FinalEnergyByEnergySource["id_Electrical"].Aux.Heating.rv.fValue, 0.5f);
        }

        /// <summary>
        /// An air-handling unit given by its specific fan power alone (efficiencies 0) in one
        /// part-load case, running on non-usage days too: 1000 m³/h supply air on usage and
        /// non-usage days, exhaust air on usage days only.
        /// </summary>
        [Fact]
        public void AirTransport_APartLoadCaseTakesTheSpecificFanPowerOnNonUsageDaysToo()
        {
            var lUnit = new P7ACSystemUnit { fP_sfp_ZUL = 1.8f, fP_sfp_ABL = 1.8f };
            var lCase = new P3PartLoadVolumeFlow();
            // Only month 0 is filled: supply air on usage and non-usage days, exhaust air on usage
            // days only. Exhaust on non-usage days stays 0.
            lCase.Vdot_ZUL_nutz[0] = lCase.Vdot_ZUL_we[0] = lCase.Vdot_ABL_nutz[0] = 1000f;
            lCase.t_v_mech_j_m_nutz[0] = 200f;
            lCase.t_v_mech_j_m_we[0] = 50f;
            lUnit.P3ResultsForUnit.PartLoadCases.Add(lCase);
            // The zone's supply and exhaust flows equal the unit's 1000 m³/h. The zone reaches the
            // unit only through its mechanical ventilation's LinkedUnit.
            var lZone = new P0Zone { P3Results = new P3ResultsZone { fVdot_ac_ZUL = 1000f, fVdot_ac_ABL = 1000f } };
            lZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation =
                new P3ResultsParameterMechanicalVentilationNonResidential { LinkedUnit = lUnit };

            // An empty building is enough here: the unit and the part-load case are reached
            // through the zone.
            new P3CalculatorFinalEnergyAirTransportation().Calculate_FinalEnergy_AirTransport_PartLoad(new DIN18599Building(), lZone);

            // 1.8 / 3.6 W per m³/h: 500 W for 200 h on usage days, for 50 h on non-usage days
            Assert.Equal(100f, lZone.P3Results.ResultsAC_nutz[0].fQ_v_E_ZUL_m, 0.01f);
            Assert.Equal(100f, lZone.P3Results.ResultsAC_nutz[0].fQ_v_E_ABL_m, 0.01f);
            Assert.Equal(25f, lZone.P3Results.ResultsAC_we[0].fQ_v_E_ZUL_m, 0.01f);
            Assert.Equal(0f, lZone.P3Results.ResultsAC_we[0].fQ_v_E_ABL_m);
            // Total: 100 + 100 + 25 + 0 = 225 kWh for the month.
            Assert.Equal(225f, lZone.P3Results.fQ_V_E_m.fValue, 0.01f);
        }

        /// <summary>
        /// A heated zone whose unit conditions the supply air to 18 °C after the extended method:
        /// the monthly and design supply temperatures are the unit's setpoint through Table 3
        /// once (July, 12 h: 21 °C), the same as the monthly unit method gives.
        /// </summary>
        [Fact]
        public void SupplyAir_TheExtendedClassPassesTheSetpointThroughTable3Once()
        {
            var lUnit = new P7ACSystemUnit();
            lUnit.P3ResultsForUnit.enAirConditioning = P2Enums.AirConditioning.ClassExtended;
            // Sets an 18 °C supply setpoint for every month.
            lUnit.theta_ZUL_setpoint.SetConstantValues(18f);
            var lZone = new P0Zone { P3Results = new P3ResultsZone() };
            // A 12 h daily operating time selects the Table 3 value. Index 6 of the monthly arrays
            // is July.
            lZone.ResultsParameterZone = new P0ZoneResultsParameter { IsHeated = true, IsVentilated = true, ft_v_op_d = 12f };
            lZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning = P2Enums.AirConditioning.ClassExtended;
            lZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation =
                new P3ResultsParameterMechanicalVentilationNonResidential { LinkedUnit = lUnit };
            var lTemperature = new P3CalculatorTemperature(new KernelNavigator().GetAdditionalInterfaces());

            // The monthly method runs first and writes both theta_V_mech and the balance input of
            // the zone's ventilation heat sink. The max-power method then sets the design value,
            // which stays at the bare setpoint of 18 °C.
            lTemperature.Calculate_SupplyAirTemperatureInUnit_Monthly(new DIN18599Building(), lZone);
            lTemperature.Calculate_SupplyAirTemperature_MaxPowerAndGetParameters(new DIN18599Building(), lZone);

            Assert.Equal(21f, lZone.P3Results.theta_V_mech[6], 3);
            Assert.Equal(21f, lZone.P2Results.Q_h_b_a[6].Q_b_nutz.H_V.ftheta_V_mech, 3);
            Assert.Equal(18f, lZone.P2Results.Qdot_h_max.ftheta_V_mech_MaxHeatingPower, 3);
        }

        [Fact]
        public void StandardUserProfilesAreTakenAnewFromTheDatabaseOfTheCalculation()
        {
            // Uses the 2018 kernel and its CalculateForDIN18599Ver2018 entry point, not
            // StartCalculationAccordingDINV18599.
            var lKernel = new KernelNavigator2018();
            DIN18599Building lBuilding = lKernel.NewBuilding("B", "B");
            P10UserProfile lStored = lKernel.GetAdditionalInterfaces().theP10MethodParameters.GetStandardUserProfile("w01_ResidentialBuilding_EFH");
            // The stored profile is the database object itself, marked with a reference count of 2
            // before it is added to the building.
            lStored.iReferenceCount = 2;
            lBuilding.AddUserProfile(lStored);

            lKernel.CalculateForDIN18599Ver2018(lBuilding);

            P10UserProfile lNew = lBuilding.GetUserProfile("w01_ResidentialBuilding_EFH");
            Assert.NotNull(lNew);
            // After calculating, the building holds a different instance under the same ID, still
            // flagged standard and with the reference count carried over.
            Assert.NotSame(lStored, lNew);
            Assert.True(lNew.bIsStandardProfile);
            Assert.Equal(2, lNew.iReferenceCount);
        }

        [Fact]
        public void DistrictHeatingIsCalculated()
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBuilding = Sample(lKernel);
            P5HeatGenerationUnit lUnit = (P5HeatGenerationUnit)lBuilding.UnitHeating["Heating"];
            P58HeatGeneratorComponent lBoiler = lUnit.Generators[0];
            var lType = new P58HeatGeneratorDistrict { strObjectID = "DistrictType", strName = "Fernwärme" };
            lBuilding.HeatGenerators[lType.strObjectID] = lType;
            // The district-heating station takes the boiler's object ID and points to the new
            // district generator type, with 55 °C flow and 45 °C return. It then replaces the
            // boiler as the unit's only generator.
            var lStation = new P58HeatGeneratorDistrictComponent { strObjectID = lBoiler.strObjectID, strName = "Station", strGeneratorID = lType.strObjectID, strEnergySource = "id_CoGen_Fossil", ftheta_VA = 55, ftheta_RA = 45, bQdot_N_Standard = true };
            lUnit.Generators.Clear();
            lUnit.Generators.Add(lStation);

            short lResult = lKernel.StartCalculationAccordingDINV18599(lBuilding);

            Assert.True(lResult >= 0);
            Assert.Equal(0, lKernel.GetEventHandling().sNumErrors);
            float lDistrict = lBuilding.FinalEnergy.FinalEnergyByEnergySource["id_CoGen_Fossil"].Q_f.fValue;
            // District heat must exceed heating plus hot-water net demand, and the station must
            // show losses, so the station's losses are included.
            Assert.True(lDistrict > lBuilding.NetEnergy.Q_h_b.fValue + lBuilding.NetEnergy.Q_w_b.fValue);
            Assert.True(lStation.ResultsEnergy.fQ_x.fValues.Sum() > 0);
        }

        [Fact]
        public void HeatPumpHeatsAndMakesHotWaterFromElectricityAndEnvironmentalHeat()
        {
            var lKernel = new KernelNavigator();
            // The line starting with "heating " is replaced by an air-source heat pump, which the
            // kernel also uses for hot water.
            DIN18599Building lBuilding = Sample(lKernel, l => l.StartsWith("heating ") ? "heating generator=heat-pump source=air" : l);

            short lResult = lKernel.StartCalculationAccordingDINV18599(lBuilding);

            Assert.True(lResult >= 0);
            Assert.Equal(0, lKernel.GetEventHandling().sNumErrors);
            P5HeatGenerationUnit lUnit = (P5HeatGenerationUnit)lBuilding.UnitHeating["Heating"];
            P58HeatGeneratorHeatPumpComponent lHeatPump = Assert.IsType<P58HeatGeneratorHeatPumpComponent>(lUnit.Generators[0]);
            Assert.InRange(lHeatPump.fSPF_h.fValue, 2.5f, 5f);
            Assert.InRange(lHeatPump.fSPF_w.fValue, 2f, 5f);
            // the heat of heating and hot water is electricity plus environmental heat
            float lHeat = lUnit.OperatingData.Monthly.Sum(m => m.fQ_x_outg) + ((P8DHWGenerationUnit)lBuilding.UnitDHW["DHW"]).OperatingData.Monthly.Sum(m => m.fQ_w_outg);
            float lElectricity = lHeatPump.fQ_h_f.Sum() + lHeatPump.fQ_w_f.Sum();
            float lEnvironment = lHeatPump.fQ_h_in.fValues.Sum() + lHeatPump.fQ_w_in.fValues.Sum();
            // Energy balance: delivered heat = electricity + environmental heat + backup heat, for
            // both uses, within 0.5 %.
            Assert.Equal(lHeat, lElectricity + lEnvironment + lHeatPump.fQ_h_outg_bu.fValues.Sum() + lHeatPump.fQ_w_outg_bu.fValues.Sum(), 0.005f * lHeat);
            // Environmental heat is booked as final energy of its own source, equal to the heat
            // pump's intake within 1 kWh.
            Assert.Equal(lEnvironment, lBuilding.FinalEnergy.FinalEnergyByEnergySource["id_Prod_Environmental_Heat"].Q_f.fValue, 1f);
            // The building's electricity must be strictly larger than the heat pump's, so other
            // electric uses are booked beside it.
            Assert.True(lBuilding.FinalEnergy.FinalEnergyByEnergySource["id_Electrical"].Q_f.fValue > lElectricity);
        }

        [Fact]
        public void CalculatingABuildingAgainGivesTheSameResults()
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBuilding = Sample(lKernel);
            lKernel.StartCalculationAccordingDINV18599(lBuilding);
            float lFirst = lBuilding.PrimaryEnergy.Q_p.fValue;
            float lElectricity = lBuilding.FinalEnergy.FinalEnergyByEnergySource["id_Electrical"].Q_f.fValue;

            // The same building object is calculated again on the same kernel. Results must be
            // overwritten, not accumulated, within 0.5 kWh.
            lKernel.StartCalculationAccordingDINV18599(lBuilding);

            Assert.Equal(lFirst, lBuilding.PrimaryEnergy.Q_p.fValue, 0.5f);
            Assert.Equal(lElectricity, lBuilding.FinalEnergy.FinalEnergyByEnergySource["id_Electrical"].Q_f.fValue, 0.5f);
        }

        /// <summary>
        /// A CHP unit covering 60 % of the heat in front of the sample's boiler: the boiler
        /// delivers the rest with its losses on that rest, and the natural gas holds the CHP's
        /// fuel beside the boiler's (before, the boiler delivered the whole heat beside the CHP).
        /// </summary>
        [Fact]
        public void Generation_ACHPBeforeTheBoilerLeavesTheBoilerTheRest()
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBuilding = Sample(lKernel);
            // Single requires exactly one heating unit. The CHP is inserted at index 0 so it comes
            // before the boiler and takes a share of 0.6 (fbeta) of the heat.
            P5HeatGenerationUnit lUnit = lBuilding.UnitHeating.Values.Single();
            P58HeatGeneratorComponent lBoiler = lUnit.Generators[0];
            var lCHP = new P9CombinedHeatPowerGeneration { strObjectID = "CHP", strName = "BHKW", strEnergySource = "id_NaturalGas", strGeneratorID = lBoiler.strGeneratorID };
            lCHP.fbeta = 0.6f;
            lCHP.fC = 0.5f;
            lCHP.feta_CHP = 0.85f;
            lUnit.Generators.Insert(0, lCHP);
            lKernel.StartCalculationAccordingDINV18599(lBuilding);

            float lHeat = lUnit.ResultsEnergy.Annual.fQ_h.outg;
            // The boiler delivers the remaining 0.4 of the unit's output, within 0.1 %.
            Assert.Equal(0.4f * lHeat, lBoiler.fQ_outg_h_g.fValues.Sum(), 0.001f * lHeat);
            // The unit's generation loss is the boiler's alone, so the CHP adds no generation loss
            // of its own here.
            Assert.Equal(lUnit.ResultsEnergy.Annual.fQ_h.g, lBoiler.ResultsEnergy.fQ_x.fValues.Sum(), 1f);
            float lBoilerFuel = lBoiler.fQ_outg_g.fValues.Sum() + lBoiler.ResultsEnergy.fQ_x.fValues.Sum();
            // Natural gas minus the CHP's fuel must lie between the boiler's fuel (delivered heat
            // plus losses) and that fuel plus 10 % of the heat.
            Assert.InRange(lBuilding.FinalEnergy.FinalEnergyByEnergySource["id_NaturalGas"].Q_f.fValue - lCHP.fQ_h_f.Sum(), lBoilerFuel, lBoilerFuel + 0.1f * lHeat);
        }

        /// <summary>
        /// The sample's hot water circulates all the time: its pipes take the standard lengths of
        /// DIN V 18599-8 for a network with circulation, the same as with intermittent circulation.
        /// </summary>
        [Fact]
        public void Distribution_APermanentCirculationTakesThePipeLengthsOfACirculation()
        {
            // Each call builds a fresh kernel and sample, so the two runs share no state, and
            // returns the pipe lengths after the calculation.
            float[] Lengths(short pCirculation)
            {
                var lKernel = new KernelNavigator();
                DIN18599Building lBuilding = Sample(lKernel);
                var lDistribution = (P8DHWDistribution)lBuilding.GetCircuitDHW("DHW_Circuit").Distributions[0];
                lDistribution.enumCirculation = pCirculation;
                lKernel.StartCalculationAccordingDINV18599(lBuilding);
                return lDistribution.Pipes.Select(p => p.fL).ToArray();
            }

            // Assert.Equal on the arrays compares their lengths and each element in order.
            Assert.Equal(Lengths(P8DHWdistributionCirculation.IntermittentCirculation), Lengths(P8DHWdistributionCirculation.PermanentCirculation));
        }

        /// <summary>
        /// The sample's radiators take the curve of a two-pipe network, a single-pipe network not
        /// renewed the curve of single-pipe systems.
        /// </summary>
        [Fact]
        public void Emission_ARadiatorTakesTheSinglePipeCurveOnlyInASinglePipeNetwork()
        {
            // Each call uses a fresh kernel and sample, and returns feta_L, which the calculation
            // writes on the radiator type.
            float Eta_L(bool pSinglePipe)
            {
                var lKernel = new KernelNavigator();
                DIN18599Building lBuilding = Sample(lKernel);
                var lRadiator = (P5HeatEmissionWaterRadiator)lBuilding.HeatEmissions["Heating_RadiatorType"];
                lRadiator.bSinglePipeIsNotRenewed = pSinglePipe;
                lKernel.StartCalculationAccordingDINV18599(lBuilding);
                return lRadiator.feta_L;
            }

            // The radiator that is not in a single-pipe network must get the strictly higher
            // efficiency.
            Assert.True(Eta_L(false) > Eta_L(true));
        }

        /// <summary>
        /// The sample's windows (EnEV type 6, 26 m² at U 1.3) count as windows in the building's
        /// mean U-values, not as rooflights.
        /// </summary>
        [Fact]
        public void MeanUValues_AWindowCountsAsAWindow()
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBuilding = Sample(lKernel);
            lKernel.StartCalculationAccordingDINV18599(lBuilding);

            var lMeanU = lBuilding.ResultsParameterBuilding.MeanUValueNormalTemperature;
            // All glazed area is one window type at U 1.3, so the area-weighted mean is exactly
            // 1.3, and the rooflight area stays 0.
            Assert.Equal(1.3f, lMeanU.TransparentFenestrationSystems.MeanUValue, 0.001f);
            Assert.Equal(0f, lMeanU.Rooflights.fSumA);
        }

        /// <summary>
        /// An unheated zone on a ground floor with high losses takes the floor's monthly ground
        /// heat flow once into its balance, not once more for the maximum heating power summed
        /// before it (seen in a second calculation, when the flow of the first is known).
        /// </summary>
        [Fact]
        public void UnheatedZone_TheGroundHeatFlowCountsOnceInASecondCalculation()
        {
            var lKernel = new KernelNavigator();
            // " heated=no" is appended to the zone line starting with "zone id=EG", turning EG
            // into an unheated zone.
            DIN18599Building lBuilding = Sample(lKernel, l => l.StartsWith("zone id=EG") ? l + " heated=no" : l);
            P0Zone lZone = lBuilding.GetZone("EG");
            P0ConstructionElement lFloor = (P0ConstructionElement)lZone.ConstructionElements["BO"];
            // High losses are set before the ground calculation, which runs once ahead of the
            // first calculation so that the floor has its ground properties.
            lFloor.DIN13370Ground.bHasHighLosses = true;
            lKernel.CalculateHeatTransferToGroundDIN13370(lBuilding);
            lKernel.StartCalculationAccordingDINV18599(lBuilding);
            // January's monthly ground heat flow from the first calculation is the known input for
            // the second one.
            float lPhi_m = lFloor.HeatTransferToGroundProperty.Phi_m_heating[0];

            lKernel.StartCalculationAccordingDINV18599(lBuilding);

            Assert.NotEqual(0f, lPhi_m);
            // In the second calculation, the zone's January ground flow must equal the floor's
            // flow, taken once.
            Assert.Equal(lPhi_m, lZone.P2Results.Theta_u_h.theta_u_h[0].Phi_U.fPhi_m, 0.01f);
        }
    }
}
