/*
 * Tests run the GEG20 and GEG23 kernels on a sample building read from a text file next to the
 * test assembly. Before a BuildingBuilder turns that file into a building bound to the kernel, a
 * test can rewrite its lines by plain string replacement. Most tests call one calculation entry
 * point, which returns a reference building and writes results onto the building passed in. The
 * tests then compare those results with each other, with the other regulation's results, or with
 * numbers worked out from the sample's areas and U-values. Error checks count events recorded in
 * each kernel's own event handling.
 */
using System;
using System.IO;
using System.Linq;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.EnEV;
using DIN18599DataModel.EnEV.Supplement2.Measures;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.P9Renewable;
using Example;
using GalriMex;
using Xunit;

namespace Kernel.Tests
{
    /// <summary>
    /// The jobs of KernelGEG20 and KernelGEG23 (part 006) on the example's sample building, and
    /// the rules they rest on: the reference building, the GEG results and the use of renewable
    /// energies.
    /// </summary>
    public class Part006Tests
    {
        /// <summary>
        /// The example's sample building, with lines replaced, built for pKernel.
        /// </summary>
        private static DIN18599Building Sample(KernelGEG20 pKernel, Func<string, string> pEdit = null)
        {
            // The edit runs on each line through string.Replace, so it matches exact substrings
            // only. A replacement whose text does not occur leaves the file unchanged without any
            // error.
            var lLines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "sample.building")).Select(l => pEdit == null ? l : pEdit(l));
            DIN18599Building lBuilding = new BuildingBuilder(BuildingFile.Parse(lLines), pKernel.NewBuilding()).Build();
            // Distribution runs before the building is returned, so every caller gets zones that
            // already hold their share of the building's elements. The distribution test builds
            // without this helper so that it can call the step itself.
            pKernel.DistributeConstructionElementsFromBuildingToZones(lBuilding);
            return lBuilding;
        }

        private static short Errors(EventHandling pEvents, int pCode)
        {
            short lCount = 0;
            // The loop walks indices up to the sum of errors and warnings. The bIsError check then
            // drops warnings that carry the same code, so only errors are counted.
            for (short i = 0; i < pEvents.sNumErrors + pEvents.sNumWarnings; i++)
            {
                if (pEvents.GetEvent(i).bIsError && pEvents.GetEvent(i).iCode == pCode)
                {
                    lCount++;
                }
            }
            return lCount;
        }

        [Fact]
        public void CalculateForGEG20GivesTheReferenceBuildingAndTheResultsOfBoth()
        {
            var lKernel = new KernelGEG20();
            DIN18599Building lBuilding = Sample(lKernel);

            // The return value is the reference building. The results of both buildings land on
            // lBuilding.ResultsGEG20.
            DIN18599Building lReference = lKernel.CalculateForGEG20(lBuilding);

            Assert.NotNull(lReference);
            Assert.True(lReference.IsReferenceBuilding);
            Assert.False(lBuilding.IsReferenceBuilding);
            // the reference building has the reference systems instead of the building's own
            Assert.NotNull(lReference.GetUnitHeating("EnEV_HeatUnit_Res"));
            // The reference heating unit exists only on the reference building, so the building's
            // own systems stay untouched.
            Assert.Null(lBuilding.GetUnitHeating("EnEV_HeatUnit_Res"));
            Assert.Equal("GEG20", lBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo);
            ResultsGEG20Building lResults = lBuilding.ResultsGEG20;
            Assert.True(lResults.Residential.Q_p_exist.fValue > 0);
            // Tolerance is 1 in the units of Q_p, so the residential value and the building total
            // must agree almost exactly.
            Assert.Equal(lResults.Residential.Q_p_exist.fValue, lResults.fQ_p_exist, 1f);
            Assert.True(lResults.fQ_p_ReferenceBuilding > 0);
            // both buildings carry the other's totals
            Assert.Equal(lReference.ResultsGEG20.Q_p_max.fValue, lResults.Q_p_max.fValue);
            Assert.Equal(lResults.fQ_p_exist, lReference.ResultsGEG20.fQ_p_exist);
            // A_N = 0.32 V_e for storey heights of 2.5 to 3 m: 0.32 * (280 + 280) m³
            Assert.Equal(179.2f, lResults.Residential.fA_N, 0.01f);
            Assert.False(lResults.bIsForBEG21);
            // the reference systems run without errors (the bivalent solar storage gets its
            // standard volumes, the windows their glazing)
            Assert.Equal(0, lKernel.GetEventHandling().sNumErrors);
        }

        /// <summary>
        /// The reference building's solar system heats hot water all year: calculated once on the
        /// unit's whole heat (demand, circulation and the losses of its bivalent storage), its
        /// yield is taken once off the heat the boiler delivers, with the solar pump's
        /// electricity; a second calculation gives the same yield.
        /// </summary>
        [Fact]
        public void TheReferenceSolarSystemCoversPartOfTheHotWater()
        {
            var lKernel = new KernelGEG20();
            DIN18599Building lBuilding = Sample(lKernel);

            // Only the reference building has this central hot-water unit, so it is read from the
            // returned building.
            P8DHWGenerationUnit lUnit = lKernel.CalculateForGEG20(lBuilding).GetUnitDHW("EnEV_DHWUnit_Central_Res");

            // Single fails unless the unit has exactly one solar generator among its heat
            // generators.
            var lSolar = lUnit.Generators.Cast<P58HeatGeneratorComponent>().OfType<P58HeatGeneratorSolarComponent>().Single();
            float lYield = Enumerable.Range(0, 12).Sum(i => lSolar.fQ_w_sol[i]);
            // The boiler's monthly outputs, summed over the year, give the heat that is left after
            // the solar yield.
            float lLeft = Enumerable.Range(0, 12).Sum(i => lUnit.OperatingData.Monthly[i].fQ_w_outg);
            P58ResultsEnergy lDHW = lUnit.ResultsEnergy.Annual.fQ_w;
            Assert.True(lSolar.fQ_w_sol[6] > 0);
            Assert.True(lDHW.s > 0);
            // The solar fraction must lie between 40 % and 80 % of the delivered hot-water heat.
            Assert.InRange(lYield / lDHW.outg, 0.4f, 0.8f);
            // Delivered heat must equal the boiler's share plus the solar yield within 1. If the
            // yield were subtracted twice, this sum would fall short by one full yield.
            Assert.Equal(lDHW.outg, lLeft + lYield, 1f);
            Assert.Equal(lYield, lDHW.f_prod, 1f);
            // Pump electricity is 2.5 % of the yield. For example, a yield of 2000 gives 50,
            // within 0.1.
            Assert.Equal(0.025f * lYield, Enumerable.Range(0, 12).Sum(i => lSolar.ResultsEnergy.fQ_x_aux[i]), 0.1f);
            // The tolerance is 0.1, so a second run may not add to the first run's yield.
            Assert.Equal(lYield, lKernel.CalculateForGEG20(lBuilding).GetUnitDHW("EnEV_DHWUnit_Central_Res").ResultsEnergy.Annual.fQ_w.f_prod, 0.1f);
        }

        [Fact]
        public void TheReferenceEnvelopeTakesTheReferenceValuesOfItsEnEVTypesAndThermalBridges()
        {
            var lKernel = new KernelGEG20();
            // walls, floor and roof worse than the reference values
            DIN18599Building lBuilding = Sample(lKernel, l => l.Replace("U=0.28", "U=0.50").Replace("U=0.35", "U=0.60").Replace("U=0.20", "U=0.40"));

            DIN18599Building lReference = lKernel.CalculateForGEG20(lBuilding);

            // EnEV types 1 (outer wall), 2 (to the ground) and 3 (roof) take 0.28, 0.35 and 0.20
            P0Zone lEG = lReference.GetZone("EG"), lOG = lReference.GetZone("OG");
            // The reference zones' elements carry the reference U-values even though the input
            // U-values were raised.
            Assert.Equal(0.28f, ((P0ConstructionElement)lEG.ConstructionElements["AW_S_EG"]).ResultsParameter.fU, 0.001f);
            Assert.Equal(0.35f, ((P0ConstructionElement)lEG.ConstructionElements["BO"]).ResultsParameter.fU, 0.001f);
            Assert.Equal(0.20f, ((P0ConstructionElement)lOG.ConstructionElements["DA"]).ResultsParameter.fU, 0.001f);
            // The building's own wall keeps its edited 0.50, so the reference values go only to
            // the copy.
            Assert.Equal(0.50f, ((P0ConstructionElement)lBuilding.GetZone("EG").ConstructionElements["AW_S_EG"]).ResultsParameter.fU, 0.001f);
            // the floor couples to the ground by the reference U-value, the building's by its own
            P0ConstructionElement lFloor = (P0ConstructionElement)lEG.ConstructionElements["BO"];
            // The reference floor's ground coupling must be below 80 % of the building's. The
            // floor's input U is 0.60 and its reference value is 0.35.
            Assert.True(lFloor.HeatTransferToGroundProperty_ReferenceBuilding.fL_s < 0.8f * ((P0ConstructionElement)lBuilding.GetZone("EG").ConstructionElements["BO"]).HeatTransferToGroundProperty.fL_s);
            // thermal bridges: the building's zones 0.10, the reference building's 0.05 W/(m²K)
            // on the same area
            float lA_WB = lEG.ResultsParameterZone.fA_for_WBCalculation;
            Assert.True(lA_WB > 0);
            // The reference zone's thermal-bridge loss is 0.05 times the zone's area for thermal
            // bridges, within 0.01 W/K.
            Assert.Equal(0.05f * lA_WB, lEG.P2Results.H_T_h.fH_T_WB, 0.01f);
            Assert.Equal(0.10f * lBuilding.GetZone("EG").ResultsParameterZone.fA_for_WBCalculation, lBuilding.GetZone("EG").P2Results.H_T_h.fH_T_WB, 0.01f);
            // The worse envelope must push H_T' at least 0.1 above its maximum.
            Assert.True(lBuilding.ResultsGEG20.Residential.fH_T_exist > lBuilding.ResultsGEG20.Residential.fH_T_max + 0.1f);
        }

        [Fact]
        public void TheLimitIsTheReferenceBuildingTimesTheFactorOfTheRegulation()
        {
            var lGEG20 = new KernelGEG20();
            DIN18599Building lBuilding20 = Sample(lGEG20);
            lGEG20.CalculateForGEG20(lBuilding20);
            var lGEG23 = new KernelGEG23();
            DIN18599Building lBuilding23 = Sample(lGEG23);
            lGEG23.CalculateForGEG23(lBuilding23);
            // The BEG case reuses the GEG20 kernel on a freshly built sample, not on lBuilding20.
            DIN18599Building lBuildingBEG = Sample(lGEG20);
            lGEG20.CalculateForBEG21(lBuildingBEG);

            ResultsGEG20Building r20 = lBuilding20.ResultsGEG20, r23 = lBuilding23.ResultsGEG20, rBEG = lBuildingBEG.ResultsGEG20;
            // For a reference value of 100, the checks below expect new-building limits of 75
            // (GEG20), 55 (GEG23) and 100 (BEG).
            Assert.Equal(0.75f * r20.fQ_p_ReferenceBuilding, r20.fQ_p_max_NewBuildings, 0.5f);
            Assert.Equal(0.55f * r23.fQ_p_ReferenceBuilding, r23.fQ_p_max_NewBuildings, 0.5f);
            Assert.Equal(rBEG.fQ_p_ReferenceBuilding, rBEG.fQ_p_max_NewBuildings, 0.5f);
            // existing buildings may exceed the reference building by 40 %
            Assert.Equal(1.4f * r20.fQ_p_ReferenceBuilding, r20.fQ_p_max_ExistingBuildings, 0.5f);
            // the same building: the same reference building under both regulations
            Assert.Equal(r20.fQ_p_ReferenceBuilding, r23.fQ_p_ReferenceBuilding, 1f);
        }

        [Fact]
        public void AnExistingBuildingIsComparedWithTheRelaxedLimit()
        {
            var lKernel = new KernelGEG20();
            DIN18599Building lBuilding = Sample(lKernel);
            // The flag must be set before the calculation, because Q_p_max is chosen during it.
            lBuilding.InputEnEV.bIsExistingBuilding = true;

            lKernel.CalculateForGEG20(lBuilding);

            ResultsGEG20Building lResults = lBuilding.ResultsGEG20;
            // The effective limit must equal the existing-building limit, not the new-building
            // one.
            Assert.Equal(lResults.fQ_p_max_ExistingBuildings, lResults.Q_p_max.fValue, 1f);
        }

        [Fact]
        public void TheResultsFollowTheInputAndARepeatedCalculationStartsAfresh()
        {
            var lKernel = new KernelGEG20();
            DIN18599Building lBuilding = Sample(lKernel);
            lKernel.CalculateForGEG20(lBuilding);
            ResultsGEG20Building lFirst = lBuilding.ResultsGEG20;
            // These values are copied out first, because the second run replaces the ResultsGEG20
            // object.
            float lQ_p = lFirst.fQ_p_exist, lQ_p_Ref = lFirst.fQ_p_ReferenceBuilding, lH_T = lFirst.Residential.fH_T_exist;

            lKernel.CalculateForGEG20(lBuilding);

            // new results, equal to the first ones (nothing carried over, e.g. the hot-water
            // circulation's auxiliary energy)
            Assert.NotSame(lFirst, lBuilding.ResultsGEG20);
            Assert.Equal(lQ_p, lBuilding.ResultsGEG20.fQ_p_exist, 0.01f);
            Assert.Equal(lQ_p_Ref, lBuilding.ResultsGEG20.fQ_p_ReferenceBuilding, 0.01f);
            // The H_T' tolerance is much tighter than the energy tolerances, since a repeated run
            // on unchanged input should reproduce it.
            Assert.Equal(lH_T, lBuilding.ResultsGEG20.Residential.fH_T_exist, 0.0001f);

            // worse walls and higher thermal bridges raise the demand and H_T' of the building,
            // not those of its reference building
            DIN18599Building lWorse = Sample(lKernel, l => l.Replace("U=0.28", "U=0.60").Replace("gross_volume=280", "gross_volume=280 thermal_bridges=0.15"));
            lKernel.CalculateForGEG20(lWorse);
            Assert.True(lWorse.NetEnergy.Q_h_b.fValue > lBuilding.NetEnergy.Q_h_b.fValue + 100f);
            Assert.True(lWorse.ResultsGEG20.Residential.fH_T_exist > lH_T + 0.1f);
            // The reference value stays within 1 because the reference building takes reference
            // U-values and reference thermal bridges, whatever the input.
            Assert.Equal(lQ_p_Ref, lWorse.ResultsGEG20.fQ_p_ReferenceBuilding, 1f);
        }

        [Fact]
        public void CalculateForGEG20AndUseOfRenewablesEvaluatesTheSubstituteMeasures()
        {
            // the sample declares the envelope measure (s2_enev=yes); its H_T' lies above the
            // reference building's, a better envelope undercuts it by more than 15 %
            var lKernel = new KernelGEG20();
            DIN18599Building lBuilding = Sample(lKernel);
            // The trailing space in "U=1.3 " limits the match to that value when a space follows
            // it. The added thermal_bridges=0.03 goes onto each line that contains
            // gross_volume=280.
            DIN18599Building lBetter = Sample(lKernel, l => l.Replace("U=0.28", "U=0.15").Replace("U=1.3 ", "U=0.8 ").Replace("U=0.20", "U=0.12").Replace("U=0.35", "U=0.20").Replace("gross_volume=280", "gross_volume=280 thermal_bridges=0.03"));

            DIN18599Building lReference = lKernel.CalculateForGEG20AndUseOfRenewables(lBuilding);
            // Both buildings are evaluated by the same kernel. Only a non-null return is checked
            // for the better one.
            Assert.NotNull(lKernel.CalculateForGEG20AndUseOfRenewables(lBetter));

            Assert.NotNull(lReference);
            var lRenewables = lBuilding.ResultsGEG20.Residential.UseOfRenewableEnergies;
            Assert.True(lRenewables.fQ_outg > 0);
            Assert.Single(lRenewables.Measures.OfType<Supplement2MeasureEnEV>());
            // The sample's H_T' lies above the reference building's, so the envelope measure
            // counts for nothing. The total is therefore 0.
            Assert.False(lRenewables.bSupplement2Fulfilled);
            Assert.Equal(0f, lRenewables.fEG_total);
            var lBetterRenewables = lBetter.ResultsGEG20.Residential.UseOfRenewableEnergies;
            // The better envelope must stay below 85 % of the maximum H_T', which is the condition
            // its measure needs.
            Assert.True(lBetter.ResultsGEG20.Residential.fH_T_exist < 0.85f * lBetter.ResultsGEG20.Residential.fH_T_max);
            Assert.True(lBetterRenewables.bSupplement2Fulfilled);
            // A fulfilled measure must bring the total to at least 1.
            Assert.True(lBetterRenewables.fEG_total >= 1f);
        }

        [Fact]
        public void RenewablesWithHeatRecoveryLeaveTheBuildingsHeatRecoveryInPlace()
        {
            var lKernel = new KernelGEG20();
            DIN18599Building lBuilding = Sample(lKernel);
            // A ventilation unit with 80 % heat recovery is added to the sample, using standard
            // fan power and standard factor settings.
            P6RVSystemUnit lUnit = lBuilding.NewUnitRV("RV", "Lüftungsgerät");
            lUnit.bRVHeatExchanger = true;
            lUnit.feta_WRG = 0.8f;
            lUnit.bp_el_Vent_Standard = true;
            lUnit.bf_z_Standard = true;
            P6HeatAirCircuit lCircuit = lBuilding.NewCircuitHeatAirRV("RV_Circuit", "Lüftungskreis");
            // The unit must be related to the circuit, or the circuit would have no supplying
            // unit.
            lBuilding.UnitCircuitInterrelation.AddRelation("RV", "RV_Circuit");
            lCircuit.NewDistribution("RV_Distribution", "Verteilung");
            P6HeatAirEmission lType = lBuilding.NewEmissionHeatAirRV("RV_EmissionType", "Übergabe");
            foreach (P0Zone lZone in lBuilding.Zones.Values)
            {
                // Each zone gets its own mechanical ventilation domain, with design exhaust and
                // supply rates of 0.4.
                P6RVDomain lDomain = lZone.ZoneVentilation.AddDomainForMechanicalVentilationForResidentialZone("RV_" + lZone.strObjectID, "Lüftung");
                lDomain.fn_mech_ABL_design = 0.4f;
                lDomain.fn_mech_ZUL_design = 0.4f;
                P6HeatAirEmissionComponent lEmission = lCircuit.NewEmissionHeatAir("RV_Emission_" + lZone.strObjectID, "Übergabe");
                // Each emission component is linked to its zone, its emission type and its domain,
                // and all of them feed the one circuit.
                lEmission.LinkZone(lZone.strObjectID);
                lEmission.strEmissionID = lType.strObjectID;
                lEmission.strLinkedRVDomain = lDomain.strObjectID;
            }

            // the evaluation calculates a copy without heat recovery
            Assert.NotNull(lKernel.CalculateForGEG20AndUseOfRenewables(lBuilding));

            // After the evaluation, the unit still has its heat exchanger and its efficiency of
            // 0.8 on the caller's building.
            Assert.True(lUnit.bRVHeatExchanger);
            Assert.Equal(0.8f, lUnit.feta_WRG);
            Assert.True(lBuilding.ResultsGEG20.Residential.UseOfRenewableEnergies.fQ_outg > 0);
            // The caller's building must not come back marked as a reference building.
            Assert.False(lBuilding.IsReferenceBuilding);
        }

        [Fact]
        public void CalculateForBEG21MarksTheResultsAndGivesTheRenewableShare()
        {
            var lKernel = new KernelGEG20();
            DIN18599Building lBuilding = Sample(lKernel);

            DIN18599Building lReference = lKernel.CalculateForBEG21(lBuilding);

            Assert.NotNull(lReference);
            // The BEG run sets its own marker on the results and names BEG21 as the calculation
            // basis.
            Assert.True(lBuilding.ResultsGEG20.bIsForBEG21);
            Assert.Equal("BEG21", lBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo);
            var lRenewables = lBuilding.ResultsGEG20.Residential.UseOfRenewableEnergies;
            // for the BEG the electricity measure is always recorded; nothing is produced here
            Supplement2MeasureElectricity lPV = lRenewables.Measures.OfType<Supplement2MeasureElectricity>().Single();
            // The sample has no PV generator, so the recorded electricity measure produces 0 and
            // the renewable ratio is 0.
            Assert.Equal(0f, lPV.fQ_outg_PV);
            Assert.Equal(0f, lRenewables.fRatio_Renewable);
        }

        [Fact]
        public void ANonResidentialBuildingGetsItsMeanUValuesAgainstTheirLimits()
        {
            // the sample as an office with electric hot water
            var lKernel = new KernelGEG23();
            // The profile swap turns both zones into offices, and the hot-water line is replaced
            // by an electric generator.
            DIN18599Building lBuilding = Sample(lKernel, l => l.Replace("profile=Residential_EFH", "profile=u01_Single_Office").Replace("dhw generator=heating storage=200 circulation=yes", "dhw generator=electric"));

            Assert.NotNull(lKernel.CalculateForGEG23(lBuilding));

            ResultsGEG20BuildingNonResidential n = lBuilding.ResultsGEG20.NonResidential;
            // The net floor area is 150, which is two zones of 75.
            Assert.Equal(150f, n.fA_NGF, 0.01f);
            Assert.True(lBuilding.ResultsGEG20.fQ_p_exist > 0);
            // every window to the outside air counts in full: U 1.3
            Assert.Equal(1.3f, n.MeanUValueNormalTemperature.TransparentFenestrationSystems.MeanUValue, 0.001f);
            // The window limit is 1.5, against a mean U-value of 1.3.
            Assert.Equal(1.5f, n.MeanUValueNormalTemperature.TransparentFenestrationSystems.MaxMeanUValue, 0.001f);
            // walls and roof at Fx 1, the floor on the ground at 0.5: below the walls' 0.28
            float lOpaque = n.MeanUValueNormalTemperature.OpaqueCEsToOutside.MeanUValue;
            // Walls at 0.28 and a roof at 0.20, with the floor weighted by 0.5, give a mean above
            // 0.2 and below 0.28.
            Assert.InRange(lOpaque, 0.2f, 0.28f);
            Assert.True(n.bIsMaxMeanUValueNotExceeded);
        }

        [Fact]
        public void GetMaxMeanUGivesTheLimitsOfNewExistingAndBEGBuildings()
        {
            var lKernel = new KernelGEG20();

            // The first argument is true for the first three calls and false for the fourth. The
            // second and third arguments tell the new, existing and BEG cases apart.
            ResultsEnEV09MeanUandA lNew = lKernel.GetMaxMeanU(true, false, false);
            ResultsEnEV09MeanUandA lExisting = lKernel.GetMaxMeanU(true, true, false);
            ResultsEnEV09MeanUandA lBEG = lKernel.GetMaxMeanU(true, true, true);
            ResultsEnEV09MeanUandA lLow = lKernel.GetMaxMeanU(false, false, false);

            // The new-building limits are 0.28 for opaque elements, 1.5 for windows and curtain
            // walls, and 2.5 for rooflights.
            Assert.Equal(0.28f, lNew.OpaqueCEsToOutside.MaxMeanUValue);
            Assert.Equal(1.5f, lNew.TransparentFenestrationSystems.MaxMeanUValue);
            Assert.Equal(1.5f, lNew.CurtainWalls.MaxMeanUValue);
            Assert.Equal(2.5f, lNew.Rooflights.MaxMeanUValue);
            // The existing-building limit is 1.4 times 0.4, which is 0.56.
            Assert.Equal(0.4f * 1.4f, lExisting.OpaqueCEsToOutside.MaxMeanUValue, 0.001f);
            Assert.Equal(0.35f, lBEG.OpaqueCEsToOutside.MaxMeanUValue, 0.001f);
            // With the first argument false, the opaque limit becomes 0.5.
            Assert.Equal(0.5f, lLow.OpaqueCEsToOutside.MaxMeanUValue, 0.001f);
        }

        [Fact]
        public void CalculateHeatTransferCoefficientForExtensionOfBuildingCountsOnlyTheExtension()
        {
            var lKernel = new KernelGEG20();
            DIN18599Building lBuilding = Sample(lKernel);
            // Only the upper zone is marked as the extension.
            lBuilding.GetZone("OG").InputForEnEV.bIsExtensionAccordingEnEVArticle9Chapter5 = true;

            Assert.True(lKernel.CalculateHeatTransferCoefficientForExtensionOfBuilding(lBuilding, false));

            // the extension's net floor area and gross volume only
            Assert.Equal(75f, lBuilding.ResultsGEG20.Residential.fA_N, 0.01f);
            // The gross volume is 280, which is one zone's volume. The line-73 formula for both
            // zones uses 280 + 280.
            Assert.Equal(280f, lBuilding.ResultsGEG20.Residential.fV_e, 0.01f);
            // The extension is held to an opaque limit of 0.4.
            Assert.Equal(0.4f, lBuilding.ResultsGEG20.NonResidential.MeanUValueNormalTemperature.OpaqueCEsToOutside.MaxMeanUValue, 0.001f);
            Assert.True(lBuilding.PrimaryEnergy.Q_p.fValue > 0);
        }

        /// <summary>
        /// A one-zone school calculated by the simplified method for non-residential buildings
        /// (as an office): after the extension calculation the zone has its own profile again, so
        /// a later calculation without the simplified method gives a fresh kernel's result.
        /// </summary>
        [Fact]
        public void TheExtensionCalculationGivesTheZoneItsOwnProfileBack()
        {
            // The OG zone's declaration line is replaced, and every element assigned to OG is
            // moved to EG. This leaves a single classroom zone with electric hot water.
            Func<string, string> lSchool = l => l.StartsWith("zone id=OG") ? "" : l.Replace("zone=OG", "zone=EG").Replace("profile=Residential_EFH", "profile=u08_classroom_school").Replace("dhw generator=heating storage=200 circulation=yes", "dhw generator=electric");
            var lKernel = new KernelGEG20();
            DIN18599Building lBuilding = Sample(lKernel, lSchool);
            // The simplified method is switched on only for the extension calculation. It is
            // switched off again before the full GEG20 run.
            lBuilding.InputEnEV.bApplyIfPossibleSimplifiedCalculationForNRBuildings = true;
            lBuilding.GetZone("EG").InputForEnEV.bIsExtensionAccordingEnEVArticle9Chapter5 = true;
            Assert.True(lKernel.CalculateHeatTransferCoefficientForExtensionOfBuilding(lBuilding, false));
            lBuilding.InputEnEV.bApplyIfPossibleSimplifiedCalculationForNRBuildings = false;
            Assert.NotNull(lKernel.CalculateForGEG20(lBuilding));

            // A separate kernel and a separate building give a result that nothing from the
            // extension run can reach.
            var lFreshKernel = new KernelGEG20();
            DIN18599Building lFresh = Sample(lFreshKernel, lSchool);
            Assert.NotNull(lFreshKernel.CalculateForGEG20(lFresh));

            // Primary energy must agree within 0.01, so any leftover profile would show up here.
            Assert.Equal(lFresh.PrimaryEnergy.Q_p.fValue, lBuilding.PrimaryEnergy.Q_p.fValue, 0.01f);
        }

        [Fact]
        public void CalculateHeatTransferToGroundDIN13370SetsTheCouplingOfTheFloor()
        {
            var lKernel = new KernelGEG20();
            DIN18599Building lBuilding = Sample(lKernel);

            // The call reports 1 for the sample.
            Assert.Equal(1, lKernel.CalculateHeatTransferToGroundDIN13370(lBuilding));

            P0ConstructionElement lFloor = (P0ConstructionElement)lBuilding.GetZone("EG").ConstructionElements["BO"];
            Assert.True(lFloor.HeatTransferToGroundProperty.fL_s > 0);
            // Both the building's ground coupling and the reference ground coupling are filled in
            // by the one call.
            Assert.True(lFloor.HeatTransferToGroundProperty_ReferenceBuilding.fL_s > 0);
        }

        [Fact]
        public void DistributeConstructionElementsFromBuildingToZonesSharesByFloorArea()
        {
            var lKernel = new KernelGEG20();
            // Building without Sample skips the distribution, so the test can call it directly.
            DIN18599Building lBuilding = new BuildingBuilder(BuildingFile.Read(Path.Combine(AppContext.BaseDirectory, "sample.building")), lKernel.NewBuilding()).Build();

            lKernel.DistributeConstructionElementsFromBuildingToZones(lBuilding);

            // 45 m² of south wall, 33 m² of it opaque beside its 12 m² of windows, on two zones of 75 m² each
            foreach (P0Zone lZone in lBuilding.Zones.Values)
            {
                P0ConstructionElement lWall = (P0ConstructionElement)lZone.ConstructionElements["AW_S_" + lZone.strObjectID];
                // The opaque wall is 45 − 12 = 33 m². Its share is 33 × 75 / 150 = 16.5 m² per
                // zone.
                Assert.Equal(16.5f, lWall.fA, 0.01f);
            }
        }

        [Fact]
        public void NewBuildingIsBoundToTheKernel()
        {
            var lKernel = new KernelGEG23();

            DIN18599Building lBuilding = lKernel.NewBuilding("B1", "Haus");

            // The id passed in becomes the building's object id.
            Assert.Equal("B1", lBuilding.strObjectID);
            Assert.Same(lKernel.GetAdditionalInterfaces(), lBuilding.AdditionalInterfaces);
            // The named and unnamed overloads both hand out the kernel's own AdditionalInterfaces
            // instance.
            Assert.Same(lKernel.GetAdditionalInterfaces(), lKernel.NewBuilding().AdditionalInterfaces);
        }

        [Fact]
        public void CalculateForGEG23GivesTheReferenceBuildingAndTheResults()
        {
            var lKernel = new KernelGEG23();
            DIN18599Building lBuilding = Sample(lKernel);

            DIN18599Building lReference = lKernel.CalculateForGEG23(lBuilding);

            Assert.NotNull(lReference);
            Assert.True(lReference.IsReferenceBuilding);
            Assert.Equal("GEG23", lBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo);
            Assert.True(lBuilding.ResultsGEG20.fQ_p_exist > 0);
            // As under GEG20, the building and its reference building carry the same Q_p_max.
            Assert.Equal(lReference.ResultsGEG20.Q_p_max.fValue, lBuilding.ResultsGEG20.Q_p_max.fValue);
            // the kernel works with its own database
            Assert.Equal(lKernel.GetMethodParameters().CurrentlySelectedDataTablesAndStructures.strDatabaseID, lBuilding.BuildingParameters.strReferencesValidFor);
        }

        [Fact]
        public void CalculateForGEG23AndUseOfRenewablesEvaluatesTheSubstituteMeasures()
        {
            var lKernel = new KernelGEG23();
            DIN18599Building lBuilding = Sample(lKernel);
            // Even with the overfulfillment flag set, the sample's envelope measure stays
            // unfulfilled.
            lBuilding.InputEnEV.Supplement2.bBuildingFulfillsRequirementsForEnEVOverfulfillment = true;

            Assert.NotNull(lKernel.CalculateForGEG23AndUseOfRenewables(lBuilding));

            var lRenewables = lBuilding.ResultsGEG20.Residential.UseOfRenewableEnergies;
            Assert.True(lRenewables.fQ_outg > 0);
            Assert.Single(lRenewables.Measures.OfType<Supplement2MeasureEnEV>());
            Assert.False(lRenewables.bSupplement2Fulfilled);
        }

        [Fact]
        public void MissingBuildingGivesNullFalseAndError21()
        {
            var lGEG20 = new KernelGEG20();
            var lGEG23 = new KernelGEG23();

            // Each null call records one error with code 21 on its kernel. The GEG20 kernel's four
            // calls give 4.
            Assert.Null(lGEG20.CalculateForGEG20(null));
            Assert.Null(lGEG20.CalculateForGEG20AndUseOfRenewables(null));
            Assert.Null(lGEG20.CalculateForBEG21(null));
            Assert.False(lGEG20.CalculateHeatTransferCoefficientForExtensionOfBuilding(null, false));
            Assert.Equal(4, Errors(lGEG20.GetEventHandling(), 21));
            // The GEG23 kernel has its own event handling, so its two calls count 2, apart from
            // the GEG20 errors.
            Assert.Null(lGEG23.CalculateForGEG23(null));
            Assert.Null(lGEG23.CalculateForGEG23AndUseOfRenewables(null));
            Assert.Equal(2, Errors(lGEG23.GetEventHandling(), 21));
        }

        /// <summary>
        /// A PV generator (5 kWp, south) on the sample with a brine heat pump: the GEG's on-site
        /// step finds the zones' electricity and takes the PV yield it covers as self-use.
        /// </summary>
        [Fact]
        public void TheOnSiteStepFindsTheElectricityAPVGeneratorCovers()
        {
            var lKernel = new KernelGEG20();
            // The whole heating line is swapped for a brine heat pump, so the zones draw
            // electricity that the PV can cover.
            DIN18599Building lBuilding = Sample(lKernel, l => l.StartsWith("heating") ? "heating generator=heat-pump source=brine" : l);
            // The generator is 5 kWp, facing south at a 30° incline, with performance factor 0.75
            // and 0.8 degradation after 25 years.
            var lPV = new P9RenewableGeneratorPV { strObjectID = "PV", strName = "PV", fP_pk_design = 5, ff_perf_design = 0.75f, fDegradationAfter25Years_design = 0.8f, enumOrientation = (short)P0Enums.Orientations.south, fIncline = 30 };
            lBuilding.UnitRenewable.Generators.Add(lPV);

            lKernel.CalculateForGEG20(lBuilding);

            ResultsEnergy lOnSite = lBuilding.UnitRenewable.ResultsEnergy;
            // The building's monthly electricity, summed, must match the final energy of the
            // electrical source within 1.
            Assert.Equal(lBuilding.FinalEnergy.FinalEnergyByEnergySource["id_Electrical"].Q_f.fValue, lOnSite.TotalElectricityBuilding.fValues.Sum(), 1f);
            // Self-use must exceed half of the PV production.
            Assert.True(lOnSite.Q_selfuse_res.fValues.Sum() > 0.5f * lPV.Q_f_prod_PV.fValue);
        }
    }
}
