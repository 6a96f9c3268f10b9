/*
 * Runs the jobs of KernelNavigator2018 on a sample building and checks both the jobs and the 2018
 * calculation rules against known numbers and events. Sample reads sample.building, edits its
 * lines as text and appends extra lines, then has BuildingBuilder build the result into a building
 * created by the kernel. CalculatedSample then distributes construction elements to zones,
 * calculates ground coupling and runs the full calculation, in that order. Many tests change
 * fields of the built objects between building and calculating, and HasEvent checks the event list
 * the kernel collects. Most tests create a fresh kernel, so events from one calculation do not
 * leak into another; where a test reuses one kernel, the order of its checks matters.
 */
using System;
using System.IO;
using System.Linq;
using BeldeRen;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using Example;
using Xunit;

namespace Kernel.Tests
{
    /// <summary>
    /// The jobs of KernelNavigator2018 (DIN V 18599:2018, part 007) on the example's sample
    /// building, and the 2018 rules they rest on.
    /// </summary>
    public class Part007Tests
    {
        // residential ventilation with heat recovery of the standard efficiency
        private const string Ventilation = "ventilation heat_recovery=yes n_supply=0.4 n_exhaust=0.45";

        /// <summary>
        /// The sample building of the example, with lines replaced and lines added.
        /// </summary>
        private static DIN18599Building Sample(KernelNavigator2018 pKernel, Func<string, string> pEdit = null, params string[] pAdd)
        {
            // The file is read from the test output directory, so sample.building must be copied
            // there. The edit is applied to every line, and the added lines are appended
            // afterwards without being edited. The sequence is lazy and is only read when
            // BuildingFile.Parse enumerates it.
            var lLines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "sample.building"))
                .Select(l => pEdit == null ? l : pEdit(l)).Concat(pAdd);
            // The empty building comes from the kernel, so the result shares the kernel's
            // AdditionalInterfaces and database; NewBuilding_IsBoundToTheKernel shows this
            // binding.
            return new BuildingBuilder(BuildingFile.Parse(lLines), pKernel.NewBuilding()).Build();
        }

        private static DIN18599Building CalculatedSample(KernelNavigator2018 pKernel, Func<string, string> pEdit = null, params string[] pAdd)
        {
            // Zones receive their share of the building's construction elements before the ground
            // coupling is set on them, and both steps come before the calculation that reads them.
            DIN18599Building lBuilding = Sample(pKernel, pEdit, pAdd);
            pKernel.DistributeConstructionElementsFromBuildingToZones(lBuilding);
            pKernel.CalculateHeatTransferToGroundDIN13370(lBuilding);
            // A negative return means the calculation failed; a null building, for example, gives
            // -1. This check stops any later assertion from reading half-filled results.
            Assert.True(pKernel.CalculateForDIN18599Ver2018(lBuilding) >= 0);
            return lBuilding;
        }

        private static P0ConstructionElement AddElement(P0Zone z, string pID, float pA, P0Enums.Orientations pOrientation, P2Enums.AdjacentTo pAdjacent)
        {
            // The U-value of 0.5 is entered directly, so the element does not depend on any
            // construction lookup in the database.
            P0ConstructionElement ce = new P0ConstructionElement { strObjectID = pID, strName = pID, fA = pA, fU_design = 0.5f };
            ce.enumUseWhichHeatTransferCoefficient = (short)P2Enums.UseWhichHeatTransferCoefficient.UWertDirekteingabe;
            ce.strAdjacentZoneID1 = z.strObjectID;
            ce.enumAdjacentTo = (short)pAdjacent;
            ce.enumOrientation = (short)pOrientation;
            ce.fIncline = 90;
            ce.enumIncline = 4;
            // The element is keyed by its ID, so a second call with the same ID replaces the
            // earlier element instead of adding another.
            z.ConstructionElements[ce.strObjectID] = ce;
            return ce;
        }

        private static bool HasEvent(EventHandling pEvents, string pResourceID, int pCode)
        {
            // Errors and warnings are read through one index running from 0 to their combined
            // count. The search returns at the first event whose resource ID and code both match;
            // an empty list gives false.
            for (short i = 0; i < pEvents.sNumErrors + pEvents.sNumWarnings; i++)
            {
                DIN18599Event e = pEvents.GetEvent(i);
                if (e.strResourceID == pResourceID && e.iCode == pCode)
                {
                    return true;
                }
            }
            return false;
        }

        private static float Gas(DIN18599Building pBuilding)
        {
            // The tests rely on the sample heating with natural gas, so this entry exists once the
            // building is calculated.
            return pBuilding.FinalEnergy.FinalEnergyByEnergySource["id_NaturalGas"].Q_f.fValue;
        }

        #region Jobs

        [Fact]
        public void CalculateForDIN18599Ver2018_CalculatesTheSampleFromItsInput()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = CalculatedSample(k);

            Assert.Equal(0, k.GetEventHandling().sNumErrors);
            Assert.Equal("DINV18599Ver2018", b.ResultsParameterBuilding.enumCalculationDoneAccordingTo);
            // hot water of residential use: 12 kWh/(m² a) on 150 m²
            Assert.Equal(1800f, b.NetEnergy.Q_w_b.fValue, 0.5f);
            Assert.True(b.NetEnergy.Q_h_b.fValue > 5000f);
            // Gas has to cover more than the net need for heating and hot water together, because
            // system losses come on top of that need.
            Assert.True(Gas(b) > b.NetEnergy.Q_h_b.fValue + b.NetEnergy.Q_w_b.fValue);
            Assert.True(b.PrimaryEnergy.Q_p.fValue > Gas(b));

            // A fresh kernel calculates the variant, so its events and settings stay apart from
            // the first run. Every line that contains U=0.28 gets U=1.2.
            DIN18599Building lPoor = CalculatedSample(new KernelNavigator2018(), l => l.Replace("U=0.28", "U=1.2"));
            Assert.True(lPoor.NetEnergy.Q_h_b.fValue > b.NetEnergy.Q_h_b.fValue + 3000f);
            Assert.True(Gas(lPoor) > Gas(b) + 3000f);
        }

        [Fact]
        public void CalculationAndGround_WithoutBuilding_ReturnMinusOneAndRaiseError21()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            Assert.Equal(-1, k.CalculateForDIN18599Ver2018(null));
            Assert.True(HasEvent(k.GetEventHandling(), "P1_Navigator_Error_0001", 21));

            // A new kernel is used so that the error left by the first null call cannot satisfy
            // the second check.
            k = new KernelNavigator2018();
            Assert.Equal(-1, k.CalculateHeatTransferToGroundDIN13370(null));
            Assert.True(HasEvent(k.GetEventHandling(), "P1_Navigator_Error_0001", 21));
        }

        [Fact]
        public void TransferVentilationFromVersion4_TakesTheCalculatedVentilationIntoTheInputs()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            // The appended ventilation line gives the sample its single residential ventilation
            // unit.
            DIN18599Building b = Sample(k, null, Ventilation);
            k.DistributeConstructionElementsFromBuildingToZones(b);
            P6RVSystemUnit lUnit = (P6RVSystemUnit)b.UnitRV.Values.Cast<P6RVSystemUnit>().Single();
            // Before the transfer, the unit has no heat recovery efficiency as input.
            Assert.Equal(0f, lUnit.feta_WRG);

            Assert.True(k.TransferVentilationFromVersion4(b));

            Assert.Equal(0, k.GetEventHandling().sNumErrors);
            foreach (P0Zone z in b.Zones.Values)
            {
                P6RVDomain lDomain = z.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones[0];
                // After the transfer, the design inputs of the first domain in each zone equal
                // what the previous calculation produced.
                Assert.Equal(lDomain.ResultsParameterRVDomain.fn_mech_ZUL, lDomain.fn_mech_ZUL_design);
                Assert.Equal(lDomain.ResultsParameterRVDomain.fn_mech_ABL, lDomain.fn_mech_ABL_design);
                Assert.Equal(z.ZoneVentilation.fShareHeatingByRV, z.ZoneVentilation.fShareHeatingByRV_design);
            }
            // the unit's heat recovery efficiency was not given; the calculation's standard value
            // is now the unit's input
            Assert.Equal(0.6f, lUnit.feta_WRG, 3);
            // The monthly heat transfer efficiency is filled as well; January is checked as its
            // first entry.
            Assert.Equal(0.6f, lUnit.feta_WUET_mth[0], 3);
        }

        [Fact]
        public void SetMaxNumberIterations_LimitsTheIterationsOfTheNextCalculation()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = CalculatedSample(k);
            // The array holds one heating need per iteration. A value above zero at index 1 proves
            // that the unlimited run went through at least a second iteration.
            float[] lSteps = b.ResultsParameterBuilding.StatusOfCalculation.fQ_h_b_stepwise;
            Assert.True(lSteps[1] > 0f);

            // The limit is stored on the kernel and stays in force for the calculations that
            // follow on that same kernel.
            k.SetMaxNumberIterations(1);
            DIN18599Building lOnce = CalculatedSample(k);
            float[] lOnceSteps = lOnce.ResultsParameterBuilding.StatusOfCalculation.fQ_h_b_stepwise;
            Assert.Equal(lSteps[0], lOnceSteps[0]);
            // With one iteration allowed, the first step matches the unlimited run and the second
            // step stays at its initial zero.
            Assert.Equal(0f, lOnceSteps[1]);
        }

        [Fact]
        public void CalculateHeatTransferToGroundDIN13370_SetsTheCouplingOfTheFloorOnTheGround()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = Sample(k);
            P0ConstructionElement lFloor = b.GetZone("EG").ConstructionElements["BO"];

            // A return of 1 marks success here, just as -1 marks a missing building.
            Assert.Equal(1, k.CalculateHeatTransferToGroundDIN13370(b));
            float lL_s = lFloor.HeatTransferToGroundProperty.fL_s;
            // The floor's ground coupling must be positive and smaller than the direct U times A
            // coupling of the same floor.
            Assert.True(lL_s > 0f && lL_s < lFloor.fA * lFloor.fU_design);
            // The roof does not touch the ground, so its coupling stays at zero.
            Assert.Equal(0f, b.GetZone("OG").ConstructionElements["DA"].HeatTransferToGroundProperty.fL_s);

            // The same kernel is reused. A smaller perimeter must give a smaller coupling than the
            // 36 m perimeter gave.
            DIN18599Building lSmall = Sample(k, l => l.Replace("perimeter=36", "perimeter=20"));
            k.CalculateHeatTransferToGroundDIN13370(lSmall);
            Assert.True(lSmall.GetZone("EG").ConstructionElements["BO"].HeatTransferToGroundProperty.fL_s < lL_s);
        }

        [Fact]
        public void DistributeConstructionElementsFromBuildingToZones_GivesEveryZoneItsShare()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            // The upper floor shrinks from 75 to 25 m², so the two zones have 75 and 25 m² out of
            // 100 m² in total.
            DIN18599Building b = Sample(k, l => l.Replace("zone id=OG name=\"Obergeschoss\" profile=Residential_EFH area=75", "zone id=OG name=\"Obergeschoss\" profile=Residential_EFH area=25"));

            k.DistributeConstructionElementsFromBuildingToZones(b);

            P0ConstructionElement lWallEG = b.GetZone("EG").ConstructionElements["AW_S_EG"];
            P0ConstructionElement lWallOG = b.GetZone("OG").ConstructionElements["AW_S_OG"];
            // the 45 m² south wall is 33 m² opaque beside its 12 m² window
            Assert.Equal(33f * 75f / 100f, lWallEG.fA, 3);
            Assert.Equal(33f * 25f / 100f, lWallOG.fA, 3);
            Assert.Equal("OG", lWallOG.strAdjacentZoneID1);
            // The window is split in the same way, 12 × 25 / 100 = 3 m² in OG, and it stays
            // attached to its wall's share.
            Assert.Equal(12f * 25f / 100f, ((P0FenestrationSystem)lWallOG.FenestrationSystems[0]).fA, 3);
            Assert.Equal(0, k.GetEventHandling().sNumErrors);
        }

        [Fact]
        public void UpdateReferencesUserProfiles_ConnectsAZoneWithTheOldIDOfTheHallForFineWorkToItsReplacement()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            // Every zone line with the residential profile gets the older hall profile ID before
            // the calculation runs.
            DIN18599Building b = CalculatedSample(k, l => l.Replace("profile=Residential_EFH area", "profile=u22_2_CommercialAndIndustrialHall_FineWork area"));

            foreach (P0Zone z in b.Zones.Values)
            {
                // Both the stored ID and the resolved profile object must now carry the replacing
                // ID.
                Assert.Equal("u22_3_CommercialAndIndustrialHall_FineWork", z.BoundaryCondition.strUserProfileID);
                Assert.Equal("u22_3_CommercialAndIndustrialHall_FineWork", z.BoundaryCondition.UserProfile.strObjectID);
            }
        }

        [Fact]
        public void NewBuilding_IsBoundToTheKernel()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = k.NewBuilding("B1", "Haus");
            Assert.Equal("B1", b.strObjectID);
            Assert.Equal("Haus", b.strName);
            // Assert.Same checks for the same instance, so buildings from either overload share
            // the kernel's interfaces and are not given copies.
            Assert.Same(k.GetAdditionalInterfaces(), b.AdditionalInterfaces);
            Assert.Same(k.GetAdditionalInterfaces(), k.NewBuilding().AdditionalInterfaces);
        }

        [Fact]
        public void UpdateDataBaseAndReferences_BindsABuildingOfAnotherKernelToThe2018Database()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            // A building of the base KernelNavigator starts bound to that kernel's interfaces, not
            // to the 2018 ones.
            DIN18599Building b = new KernelNavigator().NewBuilding("B1", "Haus");
            Assert.NotSame(k.GetAdditionalInterfaces(), b.AdditionalInterfaces);

            k.UpdateDataBaseAndReferences(b);

            Assert.Same(k.GetAdditionalInterfaces(), b.AdditionalInterfaces);
            // The building now also reads from the same database as the 2018 kernel.
            Assert.Equal(k.GetMethodParameters().CurrentlySelectedDataTablesAndStructures.strDatabaseID,
                b.AdditionalInterfaces.theMethodParameters.CurrentlySelectedDataTablesAndStructures.strDatabaseID);
        }

        #endregion

        #region 2018 rules

        [Fact]
        public void Emission_LossesFollowTheTemperatureDifferenceOfTheEmitter()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = CalculatedSample(k);
            // The sample has exactly one heating water circuit, and its first emission component
            // is the one checked.
            P5HeatEmissionComponent lRadiators = (P5HeatEmissionComponent)b.CircuitHeatWater.Values.Cast<P5HeatWaterCircuit>().Single().Emissions[0];
            P5OperatingData lOP = (P5OperatingData)lRadiators.OperatingData;

            // DIN V 18599-5:2018: Q_h,ce = Q_h,b * delta theta_ce / (theta_i - theta_e)
            Assert.True(lRadiators.fDeltaTheta.fValue > 0f);
            // The expected January loss is recomputed from the circuit's own operating data. Both
            // the temperature spread and the loss must be positive, so the comparison cannot pass
            // with zeros.
            float lExpected = lOP.Monthly[0].fQ_h_b * lRadiators.fDeltaTheta.fValue / (lOP.Monthly[0].ftheta_i - lOP.Monthly[0].ftheta_e);
            Assert.True(lExpected > 0f);
            // The values are compared after rounding to one decimal place.
            Assert.Equal(lExpected, lRadiators.ResultsEnergy.fQ_x[0], 1);
        }

        [Fact]
        public void Generation_NoStandardClassesForAnAbsorptionHeatPump()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            // The generation calculator is built directly on the kernel's interfaces, so its
            // events land in the kernel's event list.
            var lGeneration = new DIN18599P58Calculator.GenerationCalculator(k.GetAdditionalInterfaces());

            // drive 2 (absorption) has no standard sink temperatures: the error, and no class
            Assert.Empty(lGeneration.Standard_DataPerBinHeating(2, 0, 0, 2010, "hp", "Wärmepumpe"));
            Assert.True(HasEvent(k.GetEventHandling(), "P58_Calculator_Error_0014", 31));
        }

        [Theory]
        [InlineData(1990, 0.020f)]
        [InlineData(2010, 0.015f)]
        public void Generation_StandbyAuxiliaryPowerOfAnOldCondensingBoilerIs20W(int pYear, float pP_aux_P0)
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            // The construction year is inserted on the generator line right after its carrier.
            DIN18599Building b = Sample(k, l => l.Replace("carrier=id_NaturalGas", "carrier=id_NaturalGas year=" + pYear));
            foreach (P58HeatGeneratorBoiler lType in b.HeatGenerators.Values.OfType<P58HeatGeneratorBoiler>())
            {
                // Electric boiler control is switched on for every boiler type before the
                // calculation. This test skips the ground coupling step.
                lType.bElectricBoilerControl = true;
            }
            k.DistributeConstructionElementsFromBuildingToZones(b);
            Assert.True(k.CalculateForDIN18599Ver2018(b) >= 0);

            P58HeatGeneratorBoilerComponent lBoiler = b.UnitHeating.Values.SelectMany(u => u.Generators).OfType<P58HeatGeneratorBoilerComponent>().Single();
            // The expected standby auxiliary power depends on the year, 0.020 for 1990 and 0.015
            // for 2010, and is checked to four decimals.
            Assert.Equal(pP_aux_P0, lBoiler.fP_aux_P0, 4);
        }

        [Theory]
        [InlineData("constant-temperature-boiler", 60f, 90f)]
        [InlineData("condensing-boiler", 20f, 40f)]
        public void Generation_AConstantTemperatureBoilerKeepsItsCircuitAtTheBoilerTemperature(string pGenerator, float pMin, float pMax)
        {
            DIN18599Building b = CalculatedSample(new KernelNavigator2018(), l => l.Replace("generator=condensing-boiler", "generator=" + pGenerator));
            P5OperatingData lOP = (P5OperatingData)b.CircuitHeatWater.Values.Cast<P5HeatWaterCircuit>().Single().OperatingData;
            // January's circuit temperature must lie between 60 and 90 for the
            // constant-temperature boiler and between 20 and 40 for the condensing boiler.
            Assert.InRange(lOP.Monthly[0].ftheta_HK, pMin, pMax);
        }

        [Fact]
        public void ConstructionElementCheck_AnInternalElementWithoutItsNeighbourZoneCountsAsExterior()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = Sample(k);
            P0ConstructionElement lWall = AddElement(b.GetZone("EG"), "IW", 20, P0Enums.Orientations.eastern, P2Enums.AdjacentTo.AnotherZone);
            // The sample has no zone with this ID, so the wall points to a neighbour that does not
            // exist.
            lWall.strAdjacentZoneID2 = "Z9";

            // The return value is not checked here; the test looks only at the warning and the
            // element's results.
            k.CalculateForDIN18599Ver2018(b);

            Assert.True(HasEvent(k.GetEventHandling(), "P2_Calculator_Warning_0024", P2Enums.DIN18599EventSeverity.PRIOR_WARNING));
            // Without the neighbour, the wall is treated as bordering the outside in the heating
            // case and receives solar gains.
            Assert.Equal(P2Enums.AdjacentTo.Outside, lWall.GetResultsForCe("EG").enAdjacentToCaseHeating);
            Assert.True(lWall.ResultsParameter.bHasSolarGains);
        }

        [Fact]
        public void ConstructionElementCheck_TheFxTypeDecidesTheHeatExchangeCase()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = Sample(k);
            P0Zone z = b.GetZone("EG");
            P0ConstructionElement lToNeighbour = AddElement(z, "AW_NB", 20, P0Enums.Orientations.eastern, P2Enums.AdjacentTo.Outside);
            // The Fx type, not enumAdjacentTo, then decides the case in which heat is exchanged.
            lToNeighbour.Fx.bCalculateCaseHeatingWithFx = true;
            lToNeighbour.Fx.enumConstructionElementType = (short)enumBBEnum.WandzuNebengebaeude;
            P0ConstructionElement lCellarWall = AddElement(z, "KW", 20, P0Enums.Orientations.western, P2Enums.AdjacentTo.Ground);
            lCellarWall.DIN13370Ground.fP = 10;
            lCellarWall.Fx.bCalculateCaseHeatingWithFx = true;
            lCellarWall.Fx.enumConstructionElementType = (short)enumBBEnum.KellerwandGegenErdreich;

            k.CalculateForDIN18599Ver2018(b);

            // a wall to an annex borders an unconditioned space that the sun reaches
            Assert.Equal(P2Enums.AdjacentTo.Unconditioned, lToNeighbour.GetResultsForCe("EG").enAdjacentToCaseHeating);
            Assert.True(lToNeighbour.ResultsParameter.bHasSolarGains);
            // a cellar wall on the ground is calculated with U and A, not with the ground coupling
            Assert.Equal(P2Enums.AdjacentTo.Ground, lCellarWall.GetResultsForCe("EG").enAdjacentToCaseHeating);
            // The ground calculation is not used for this wall even though ground data is set on
            // it.
            Assert.False(lCellarWall.GetResultsForCe("EG").bUseValueOfDIN13370);
            // the database reads the same types: a wall to unheated rooms 0.5, the wall of a heated
            // basement 0.6 (R above 1 m²K/W)
            Assert.Equal(0.5f, lToNeighbour.ResultsParameter.fFx);
            Assert.Equal(0.6f, lCellarWall.ResultsParameter.fFx);
        }

        [Theory]
        [InlineData("residential", 1.1f, 1.1f)]
        [InlineData("office", 1.1f, 1.3f)]
        public void FenestrationCheck_WithEnEVValuesTheTypeDecidesBetweenOwnAndReferenceU(string pUse, float pCurtainWall, float pWindow)
        {
            // the south window entered as a curtain wall (1), the others as windows (6); every
            // window takes its U-value as EnEV has it, its own being 1.1
            KernelNavigator2018 k = new KernelNavigator2018();
            // The replacements are chained, so the use and the south window's curtain wall type
            // change together.
            DIN18599Building b = Sample(k, l => l.Replace("use=residential", "use=" + pUse).Replace("id=FE_S", "id=FE_S enev_type=1"));
            k.DistributeConstructionElementsFromBuildingToZones(b);
            var lWindows = b.Zones.Values.SelectMany(z => z.ConstructionElements.Values).SelectMany(ce => ce.FenestrationSystems).ToList();
            foreach (P0FenestrationSystem fs in lWindows)
            {
                fs.enumUseWhichHeatTransferCoefficient = (short)P2Enums.UseWhichHeatTransferCoefficient.AutomatischYNachEnEV;
                // Each window gets the same own U of 1.1, so any other result can only come from
                // the reference value.
                fs.Window = new P0Window { fU = 1.1f };
            }

            Assert.True(k.CalculateForDIN18599Ver2018(b) >= 0);

            // curtain walls keep their own U; windows too in residential zones, the reference U
            // in the others
            Assert.All(lWindows.Where(fs => fs.enumEnEV09FenestrationSystemType == 1), fs => Assert.Equal(pCurtainWall, fs.ResultsParameter.fU));
            Assert.All(lWindows.Where(fs => fs.enumEnEV09FenestrationSystemType == 6), fs => Assert.Equal(pWindow, fs.ResultsParameter.fU));
            // Assert.All also passes on an empty set. This count makes sure the windows fall into
            // two types, so the two checks above are not empty.
            Assert.Equal(2, lWindows.Select(fs => fs.enumEnEV09FenestrationSystemType).Distinct().Count());
        }

        [Fact]
        public void Ventilation_DesignAirTightnessOfASmallBuildingNeedsTheEnteredN50()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            // airtightness=0 is appended to the line that holds the gross volume.
            DIN18599Building b = Sample(k, l => l.Replace("gross_volume=280", "gross_volume=280 airtightness=0"));
            foreach (P0Zone z in b.Zones.Values)
            {
                // The design n50 is entered on every zone, so no zone is left without a value.
                z.ZoneVentilation.fn_50_design = 1.5f;
            }
            k.CalculateForDIN18599Ver2018(b);
            Assert.Equal(1.5f, b.GetZone("EG").ResultsParameterZone.fn_50);
            // The check for the missing error comes before the second calculation on the same
            // kernel, because events collect on the kernel and the next run adds error 25.
            Assert.False(HasEvent(k.GetEventHandling(), "P2_Calculator_Error_0010", 25));

            // The same building is built again without the entered n50, and this time the error
            // must appear.
            k.CalculateForDIN18599Ver2018(Sample(k, l => l.Replace("gross_volume=280", "gross_volume=280 airtightness=0")));
            Assert.True(HasEvent(k.GetEventHandling(), "P2_Calculator_Error_0010", 25));
        }

        [Fact]
        public void Ventilation_BalancedVentilationLeavesTheInfiltrationOfACooledZoneUncorrected()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            // The office use, the cooling line and the ventilation line together give a cooled
            // zone with balanced mechanical ventilation.
            DIN18599Building b = CalculatedSample(k, l => l.Replace("use=residential", "use=office"), "cooling EER=3", Ventilation);
            P0Zone z = b.GetZone("EG");
            Assert.True(z.ResultsParameterZone.IsCooled);
            for (int m = 0; m < 12; m++)
            {
                // f_V_mech = 1: n_inf = n_inf,0 · (1 + (f_V_mech - 1) · t), as in the heating case
                Assert.Equal(1f, z.P2Results.Q_c_b_a.Q_b_mth[m].Q_b_nutz.H_V.H_V_inf.ff_V_mech);
                // The cooling-case infiltration must equal the heating-case value in every month,
                // to four digits.
                Assert.Equal(z.P2Results.Q_h_b_a.Q_b_mth[m].Q_b_nutz.H_V.H_V_inf.fn_inf, z.P2Results.Q_c_b_a.Q_b_mth[m].Q_b_nutz.H_V.H_V_inf.fn_inf, 4);
            }
        }

        [Fact]
        public void Generation_ACHPBeforeTheBoilerCoversItsShareOfTheWholeHeatOnce()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = Sample(k);
            P5HeatGenerationUnit lUnit = b.UnitHeating.Values.Single();
            // a CHP unit with its share of the heat given (60 %) before the boiler
            var lCHP = new P9CombinedHeatPowerGeneration { strObjectID = "CHP", strName = "BHKW", strEnergySource = "id_NaturalGas" };
            // The CHP unit takes the boiler's generator ID, so both belong to the same generation
            // unit.
            lCHP.strGeneratorID = lUnit.Generators[0].strGeneratorID;
            lCHP.enumCHPType = GeneralEnums.CHPType.Stirlingmotor_EG;
            lCHP.fbeta = 0.6f;
            lCHP.fC = 0.5f;
            lCHP.feta_CHP = 0.85f;
            lCHP.feta_HN_design = 1f;
            // Inserting the CHP unit at index 0 places it ahead of the boiler.
            lUnit.Generators.Insert(0, lCHP);
            k.DistributeConstructionElementsFromBuildingToZones(b);
            Assert.True(k.CalculateForDIN18599Ver2018(b) >= 0);

            float lHeat = lUnit.ResultsEnergy.Annual.fQ_h.outg;
            // With a share of 0.6, the CHP unit supplies 60 % of the unit's annual heat output and
            // the boiler the remaining 40 %. The tolerance is 0.1 % of that output.
            Assert.Equal(0.6f * lHeat, lCHP.fQ_h_outg_CHP_a, 0.001f * lHeat);
            Assert.Equal(0.4f * lHeat, lCHP.fQ_h_outg_HP_a, 0.001f * lHeat);
            // its heat is booked with its own primary energy factor (fuel and electricity credit)
            var lCHPHeat = b.FinalEnergy.FinalEnergyByEnergySource["CoGen_CHP"];
            Assert.Equal(lCHP.fQ_h_outg_CHP_a, lCHPHeat.Q_f.fValue, 0.001f * lHeat);
            // Its final energy appears under its own energy source entry, with its own conversion
            // factor.
            Assert.Equal(lCHP.ff_p, lCHPHeat.fConversionFactor, 0.001f);
        }

        [Fact]
        public void Generation_AHeatPumpWithItsBivalentPointAtTheSetpointIsCalculated()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            // The whole heating line is replaced by one for an air-source heat pump.
            DIN18599Building b = Sample(k, l => l.StartsWith("heating ") ? "heating generator=heat-pump source=air" : l);
            P58HeatGeneratorHeatPumpComponent lHeatPump = b.UnitHeating.Values.SelectMany(u => u.Generators).OfType<P58HeatGeneratorHeatPumpComponent>().Single();
            lHeatPump.bBivalentOperationHeating = true;
            // The standard bivalent point is switched off, so the entered 20 °C is used.
            lHeatPump.btheta_bp_standard = false;
            lHeatPump.ftheta_bp = 20f;
            k.DistributeConstructionElementsFromBuildingToZones(b);

            // Only a successful calculation is required; no result values are checked.
            Assert.True(k.CalculateForDIN18599Ver2018(b) >= 0);
        }

        #endregion

        /// <summary>
        /// The sample's hot-water storage loses less without circulation than with it (its mean
        /// temperature follows the distribution's circulation).
        /// </summary>
        [Fact]
        public void Storage_WithoutCirculationTheHotWaterStorageLosesLess()
        {
            // A fresh kernel is used for each variant, and the losses of the first storage are
            // summed over all months.
            float StorageLoss(string pCirculation)
            {
                DIN18599Building b = CalculatedSample(new KernelNavigator2018(), l => l.Replace("circulation=yes", "circulation=" + pCirculation));
                return ((P8DHWGenerationUnit)b.UnitDHW["DHW"]).Storage[0].ResultsEnergy.fQ_x.fValues.Sum();
            }

            // Without circulation, the losses must fall below 95 % of the losses with circulation.
            Assert.True(StorageLoss("no") < 0.95f * StorageLoss("yes"));
        }

        /// <summary>
        /// Without an event sink, the check of a heating solar generator without its hot-water unit
        /// and of a hot-water station without its heating circuit reports nothing and goes on.
        /// </summary>
        [Fact]
        public void ConsistencyCheck_WithoutEventSinkAGeneratorWithoutItsLinkIsChecked()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = Sample(k);
            // The event sink is removed from the kernel's interfaces before the check is built on
            // them.
            k.GetAdditionalInterfaces().theEvents = null;
            var lCheck = new SyraTia.P58Calculator2018.HeatingSystemConsistencyCheck(k.GetAdditionalInterfaces());
            var lSolar = new P58HeatGeneratorSolarComponent { strObjectID = "SOL", strName = "Solar" };
            var lStation = new P8DHWGeneratorStationComponent { strObjectID = "WST", strName = "Station" };

            // Record.Exception returns null when the call throws nothing, so each assertion
            // requires the check to run through without an event sink.
            Assert.Null(Record.Exception(() => lCheck.CheckConsistencyGenerator(lSolar, b, false)));
            Assert.Null(Record.Exception(() => lCheck.CheckConsistencyGeneratorDHW(lStation, b.UnitDHW["DHW"], b)));
        }
    }
}
