/*
 * Runs the KernelEnEV13 jobs on the sample house and checks the results they write onto the
 * building and onto the reference building they return. House reads sample.building, passes every
 * line through an optional edit, appends extra lines, builds the model onto a building the kernel
 * created, then distributes the building's elements to the zones and sets the heat transfer to the
 * ground, so each job starts from a prepared house. Each test makes its own kernel, so Errors
 * counts only the events of that test. Small helpers isolate single rules, such as the U-value
 * limits, the lighting illuminance check and the supplement 2 measure rating.
 */
using System;
using System.IO;
using System.Linq;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.EnEV;
using DIN18599DataModel.EnEV.Supplement2;
using DIN18599DataModel.EnEV.Supplement2.Measures;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P4Lighting;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using Example;
using FenraRio.CalculationEnEV13;
using VelvaFen;
using Xunit;

namespace Kernel.Tests
{
    /// <summary>
    /// The jobs of KernelEnEV13 (EnEV 2013/2016 and KfW with the reference building, supplement
    /// 2, part 001) on the example's sample house, and rules they rest on.
    /// </summary>
    public class Part001Tests
    {
        /// <summary>
        /// The example's sample house (detached, two zones, gas condensing boiler) with lines
        /// replaced, built as a host builds it: elements of the whole building distributed to the
        /// zones, the heat transfer to the ground set.
        /// </summary>
        private static DIN18599Building House(KernelEnEV13 pKernel, Func<string, string> pEdit = null, params string[] pMore)
        {
            // Every line goes through pEdit, so a Replace edit hits each line holding the text:
            // "existing=no" becomes "existing=yes" wherever it occurs. Lines in pMore are appended
            // after the edit and are not edited.
            var lLines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "sample.building")).Select(l => pEdit == null ? l : pEdit(l)).Concat(pMore);
            // The empty building comes from the kernel, so it shares the kernel's
            // AdditionalInterfaces, as NewBuildingIsBoundToTheKernel checks.
            DIN18599Building lBuilding = new BuildingBuilder(BuildingFile.Parse(lLines), pKernel.NewBuilding()).Build();
            // The elements are distributed to the zones first, so the ground heat transfer that
            // follows finds the floor in its zone.
            pKernel.DistributeConstructionElementsFromBuildingToZones(lBuilding);
            pKernel.CalculateHeatTransferToGroundDIN13370(lBuilding);
            return lBuilding;
        }

        /// <summary>
        /// Counts the error events of the kernel, only those with code pCode, or all error events
        /// when pCode is negative (the default -1).
        /// </summary>
        private static short Errors(KernelEnEV13 pKernel, int pCode = -1)
        {
            EventHandling lEvents = pKernel.GetEventHandling();
            short lCount = 0;
            // The events are read by index up to the sum of errors and warnings, because warnings
            // sit in the same list. The bIsError check then leaves the warnings out.
            for (short i = 0; i < lEvents.sNumErrors + lEvents.sNumWarnings; i++)
            {
                // After two jobs that each miss their building and log code 21, Errors(lKernel,
                // 21) gives 2, while Errors(lKernel) would also count errors of any other code.
                if (lEvents.GetEvent(i).bIsError && (pCode < 0 || lEvents.GetEvent(i).iCode == pCode))
                {
                    lCount++;
                }
            }
            return lCount;
        }

        #region Jobs

        [Fact]
        public void EnEV2013GivesTheBuildingAndItsReferenceBuildingWithTheRequirements()
        {
            var lKernel = new KernelEnEV13();
            DIN18599Building lBuilding = House(lKernel);

            // The job writes the building's results into lBuilding and returns the reference
            // building as a separate object.
            DIN18599Building lReference = lKernel.CalculateForEnEV13(lBuilding);

            Assert.NotNull(lReference);
            Assert.Equal(0, Errors(lKernel));
            Assert.True(lReference.IsReferenceBuilding);
            // The calculation mark is the plain string "EnEV13". The EnEV 2016 jobs set "EnEV16",
            // which later calls such as GetPrimaryEnergyFactor read.
            Assert.Equal("EnEV13", lBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo);
            ResultsEnev09BuildingResidential lResults = lBuilding.ResultsEnEV13.Residential;
            // A_N = 0.32 V_e of the two zones (2 x 280 m³)
            Assert.Equal(179.2f, lResults.fA_N, 0.1f);
            // The existing value is the building's own primary energy, as calculated by this job.
            Assert.Equal(lBuilding.PrimaryEnergy.Q_p.fValue, lResults.fQ_p_exist, 1f);
            // EnEV 2013: the requirement is the reference building's primary energy
            Assert.Equal(lReference.PrimaryEnergy.Q_p.fValue, lResults.fQ_p_max, 1f);
            // The reference building carries the same requirement as the building it was derived
            // from.
            Assert.Equal(lResults.fQ_p_max, lReference.ResultsEnEV13.Residential.fQ_p_max, 0.01f);
            // a detached house up to 350 m² A_N: H_T' at most 0.40 W/(m²K)
            Assert.Equal(0.4f, lResults.fH_T_max, 0.0001f);
            // The KfW reference transmission lies below the house's own H_T' but stays above 0.3.
            Assert.True(lResults.fH_T_exist > lResults.fH_T_Ref_KfW && lResults.fH_T_Ref_KfW > 0.3f);
            // The total final energy includes losses and hot water, so it must exceed the net
            // heating demand alone.
            Assert.True(lResults.Qf_tot.fValue > lBuilding.NetEnergy.Q_h_b.fValue);
        }

        [Fact]
        public void EnEV2016TightensTheReferenceByAQuarterAndTakesElectricityAt18()
        {
            var lKernel = new KernelEnEV13();
            DIN18599Building lBuilding = House(lKernel);

            DIN18599Building lReference = lKernel.CalculateForEnEV16(lBuilding);

            Assert.NotNull(lReference);
            // The 2016 requirement is three quarters of the reference primary energy. With a
            // reference Q_p of 100, fQ_p_max is 75.
            Assert.Equal(0.75f * lReference.PrimaryEnergy.Q_p.fValue, lBuilding.ResultsEnEV13.Residential.fQ_p_max, 1f);
            // The factor depends on the edition mark that the EnEV 2016 job set, not on the energy
            // source alone.
            Assert.Equal(1.8f, lKernel.GetPrimaryEnergyFactor(lBuilding, lBuilding.GetEnergySource("id_Electrical")), 0.0001f);
        }

        [Fact]
        public void KfW2013TakesTheReferenceOfANewBuildingForAnExistingOne()
        {
            var lKernel = new KernelEnEV13();
            // Two separate buildings from the same file are needed, because each job writes its
            // results onto the building it gets.
            DIN18599Building lEnEV = House(lKernel, l => l.Replace("existing=no", "existing=yes"));
            DIN18599Building lEnEVReference = lKernel.CalculateForEnEV13(lEnEV);
            DIN18599Building lKfW = House(lKernel, l => l.Replace("existing=no", "existing=yes"));

            DIN18599Building lKfWReference = lKernel.CalculateForKfW13(lKfW);

            Assert.NotNull(lKfWReference);
            // an existing building may exceed the reference by 40 % under EnEV, not under KfW
            Assert.Equal(1.4f * lEnEVReference.PrimaryEnergy.Q_p.fValue, lEnEV.ResultsEnEV13.Residential.fQ_p_max, 1f);
            // Under KfW the existing building gets no 1.4 allowance: the requirement is the
            // reference's primary energy itself.
            Assert.Equal(lKfWReference.PrimaryEnergy.Q_p.fValue, lKfW.ResultsEnEV13.Residential.fQ_p_max, 1f);
        }

        [Fact]
        public void KfW2016KeepsTheUntightenedReference()
        {
            var lKernel = new KernelEnEV13();
            DIN18599Building lBuilding = House(lKernel);

            DIN18599Building lReference = lKernel.CalculateForKfW16(lBuilding);

            Assert.NotNull(lReference);
            // The KfW 2016 job also marks the building as "EnEV16", yet the next check shows that
            // it skips the 0.75 tightening.
            Assert.Equal("EnEV16", lBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo);
            Assert.Equal(lReference.PrimaryEnergy.Q_p.fValue, lBuilding.ResultsEnEV13.Residential.fQ_p_max, 1f);
        }

        [Fact]
        public void Supplement2EnEV2013RatesTheUndercutOfTheRequirements()
        {
            var lKernel = new KernelEnEV13();
            // a better envelope, so that the building undercuts the EnEV 2013 requirements
            DIN18599Building lBuilding = House(lKernel, l => l.Replace("U=0.28", "U=0.18").Replace("U=1.3", "U=0.9").Replace("storeys=1 gross_volume=280", "storeys=1 gross_volume=280 thermal_bridges=0.05"));

            // Supplement 2 runs the EnEV 2013 calculation itself and returns true when it
            // succeeds, so no CalculateForEnEV13 call comes first.
            Assert.True(lKernel.CalculateSupplement2EnEV13(lBuilding));

            Supplement2Result lResult = lBuilding.ResultsEnEV13.Residential.Supplement2;
            // Assert.Single requires exactly one EnEV measure among all the measures of the
            // result.
            Supplement2MeasureEnEV lMeasure = Assert.Single(lResult.Measures.Cast<Supplement2Measure>().OfType<Supplement2MeasureEnEV>());
            // fQ_outg is expected to lie above the net heating demand.
            Assert.True(lResult.fQ_outg > lBuilding.NetEnergy.Q_h_b.fValue);
            Assert.Equal(lBuilding.ResultsEnEV13.Residential.fQ_p_max, lMeasure.fQP_Ref, 1f);
            Assert.True(lMeasure.fDG_QP > 0 && lMeasure.fDG_HT > 0);
            // Each share is measured against the required 15 %. With DG_QP 0.2 and DG_HT 0.25,
            // fEG_EnEV is min(1.333, 1.667) = 1.333.
            Assert.Equal(Math.Min(lMeasure.fDG_QP / 0.15f, lMeasure.fDG_HT / 0.15f), lResult.fEG_EnEV, 0.001f);
            // The supplement counts as fulfilled exactly when the total degree reaches 1.
            Assert.Equal(lResult.fEG_total >= 1f, lResult.bSupplement2Fulfilled);
        }

        [Fact]
        public void Supplement2EnEV2016RatesAgainstThe2016Requirement()
        {
            var lKernel = new KernelEnEV13();
            DIN18599Building lBuilding = House(lKernel);

            Assert.True(lKernel.CalculateSupplement2EnEV16(lBuilding));

            Assert.Equal("EnEV16", lBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo);
            Supplement2MeasureEnEV lMeasure = lBuilding.ResultsEnEV13.Residential.Supplement2.Measures.Cast<Supplement2Measure>().OfType<Supplement2MeasureEnEV>().Single();
            Assert.Equal(lBuilding.ResultsEnEV13.Residential.fQ_p_max, lMeasure.fQP_Ref, 1f);
            // the sample exceeds the 2016 requirement: no share
            Assert.True(lMeasure.fDG_QP < 0);
            Assert.Equal(0f, lMeasure.fDG);
            Assert.False(lBuilding.ResultsEnEV13.Residential.Supplement2.bSupplement2Fulfilled);
        }

        [Fact]
        public void Supplement2OfAMixedBuildingEndsWithFalse()
        {
            var lKernel = new KernelEnEV13();
            // Only the upper zone gets the office profile that the appended line defines, so the
            // house mixes a residential and a non-residential zone.
            DIN18599Building lBuilding = House(lKernel, l => l.Replace("id=OG name=\"Obergeschoss\" profile=Residential_EFH", "id=OG name=\"Obergeschoss\" profile=Office"),
                "profile id=Office name=Buero use=office hours=11 days=250 theta_h=20 q_I=45 q_w=0 n=0.5 heating_hours=11 setback=4");

            // On such a mixed building the supplement 2 job returns false instead of a rating.
            Assert.False(lKernel.CalculateSupplement2EnEV16(lBuilding));
        }

        [Fact]
        public void HeatTransferToGroundSetsTheBuildingsAndTheReferenceCoupling()
        {
            var lKernel = new KernelEnEV13();
            // Only the floor on the ground has U=0.35 in the sample, so only its U-value drops to
            // 0.25.
            DIN18599Building lBuilding = House(lKernel, l => l.Replace("U=0.35", "U=0.25"));

            // House already ran this once. A second run on the same building is expected to count
            // 1 for the sample's single floor on the ground.
            short lCount = lKernel.CalculateHeatTransferToGroundDIN13370(lBuilding);

            Assert.Equal(1, lCount);
            // The zone's copy of the floor is keyed "BO", and the ground coupling is stored on
            // that copy.
            P0ConstructionElement lFloor = (P0ConstructionElement)((P0Zone)lBuilding.Zones["EG"]).ConstructionElements["BO"];
            Assert.True(lFloor.HeatTransferToGroundProperty.fL_s > 0);
            // the reference couples with the reference U-value of its EnEV type (0.35), more than
            // the building's 0.25
            Assert.True(lFloor.HeatTransferToGroundProperty_ReferenceBuilding.fL_s > lFloor.HeatTransferToGroundProperty.fL_s);
        }

        [Fact]
        public void ElementsOfTheBuildingGoToTheZonesByFloorArea()
        {
            var lKernel = new KernelEnEV13();
            // BuildingFile.Read and BuildingBuilder are used directly instead of House, so the
            // distribution below is the first and only one.
            DIN18599Building lBuilding = new BuildingBuilder(BuildingFile.Read(Path.Combine(AppContext.BaseDirectory, "sample.building")), lKernel.NewBuilding()).Build();

            lKernel.DistributeConstructionElementsFromBuildingToZones(lBuilding);

            // two zones of 75 m² each take half of the 45 m² south wall (33 m² opaque) and of its
            // 12 m² window
            P0ConstructionElement lWall = (P0ConstructionElement)((P0Zone)lBuilding.Zones["OG"]).ConstructionElements["AW_S_OG"];
            // Zone elements carry the zone's suffix, here "_OG". The wall is 45 m² with 12 m²
            // window, so 33 m² opaque, and each of the two equal zones takes half: 16.5 m².
            Assert.Equal(16.5f, lWall.fA, 0.01f);
            Assert.Equal(6f, ((P0FenestrationSystem)lWall.FenestrationSystems[0]).fA, 0.01f);
        }

        [Fact]
        public void NewBuildingIsBoundToTheKernel()
        {
            var lKernel = new KernelEnEV13();

            DIN18599Building lBuilding = lKernel.NewBuilding("B1", "Haus");

            Assert.Equal("B1", lBuilding.strObjectID);
            Assert.Equal("Haus", lBuilding.strName);
            // Assert.Same checks that it is the same instance, not an equal copy, both with and
            // without an ID and a name.
            Assert.Same(lKernel.GetAdditionalInterfaces(), lBuilding.AdditionalInterfaces);
            Assert.Same(lKernel.GetAdditionalInterfaces(), lKernel.NewBuilding().AdditionalInterfaces);
        }

        [Fact]
        public void PrimaryEnergyFactorOfElectricityFollowsTheEnEVEdition()
        {
            var lKernel = new KernelEnEV13();
            DIN18599Building lBuilding = House(lKernel);
            lKernel.CalculateForEnEV13(lBuilding);
            var lElectricity = lBuilding.GetEnergySource("id_Electrical");

            // DIN V 18599:2011 / EnEV 2013: 2.4 non-renewable; a source without building keeps
            // its own, none gives 0
            Assert.Equal(2.4f, lKernel.GetPrimaryEnergyFactor(lBuilding, lElectricity), 0.0001f);
            // Natural gas keeps 1.1 in both editions, so only electricity is checked again after
            // the switch.
            Assert.Equal(1.1f, lKernel.GetPrimaryEnergyFactor(lBuilding, lBuilding.GetEnergySource("id_NaturalGas")), 0.0001f);
            // Changing only the mark, without recalculating, changes the factor, because the
            // factor is chosen from this string.
            lBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo = "EnEV16";
            Assert.Equal(1.8f, lKernel.GetPrimaryEnergyFactor(lBuilding, lElectricity), 0.0001f);
            // Without a building no edition can be read, so the source's own ff_p comes back
            // unchanged.
            Assert.Equal(lElectricity.ff_p, lKernel.GetPrimaryEnergyFactor(null, lElectricity));
            Assert.Equal(0f, lKernel.GetPrimaryEnergyFactor(lBuilding, null));
        }

        [Fact]
        public void CO2FactorComesFromTheEnergySource()
        {
            var lKernel = new KernelEnEV13();
            DIN18599Building lBuilding = House(lKernel);
            lKernel.CalculateForEnEV13(lBuilding);

            // The gas factor is read for the building, the electricity factor without one. Both
            // give the source's value, and a missing source gives 0.
            Assert.Equal(240f, lKernel.GetCO2EmissionFactor(lBuilding, lBuilding.GetEnergySource("id_NaturalGas")), 0.01f);
            Assert.Equal(560f, lKernel.GetCO2EmissionFactor(null, lBuilding.GetEnergySource("id_Electrical")), 0.01f);
            Assert.Equal(0f, lKernel.GetCO2EmissionFactor(lBuilding, null));
        }

        [Fact]
        public void MissingBuildingIsReportedByEveryJob()
        {
            var lKernel = new KernelEnEV13();

            // Each job given null returns its failure value and logs error code 21. The count is
            // cumulative on this kernel: 2 after the two jobs, 3 after the ground transfer.
            Assert.Null(lKernel.CalculateForEnEV13(null));
            Assert.Null(lKernel.CalculateForKfW16(null));
            Assert.Equal(2, Errors(lKernel, 21));
            Assert.Equal(-1, lKernel.CalculateHeatTransferToGroundDIN13370(null));
            Assert.Equal(3, Errors(lKernel, 21));
            // Supplement 2 logs its missing building under code 42 instead of 21.
            Assert.False(lKernel.CalculateSupplement2EnEV13(null));
            Assert.Equal(1, Errors(lKernel, 42));
            // The distribution has no return value. The test passes only if it handles null
            // without throwing.
            lKernel.DistributeConstructionElementsFromBuildingToZones(null);
        }

        /// <summary>
        /// A CHP unit in front of the boiler whose electricity is not counted in part 1: its fuel
        /// (the credit for its electricity taken off) is booked on its own source, whose primary
        /// energy factor is that of the fuel.
        /// </summary>
        [Fact]
        public void ACHPsFuelCarriesThePrimaryEnergyFactorOfItsFuel()
        {
            var lKernel = new KernelEnEV13();
            DIN18599Building lBuilding = House(lKernel);
            P5HeatGenerationUnit lUnit = lBuilding.UnitHeating.Values.Single();
            // The CHP unit takes the boiler's generator ID, and Insert at index 0 puts it in front
            // of the boiler in the unit's list.
            var lCHP = new P9CombinedHeatPowerGeneration { strObjectID = "CHP", strName = "BHKW", strEnergySource = "id_NaturalGas", strGeneratorID = lUnit.Generators[0].strGeneratorID };
            lCHP.fbeta = 0.6f;
            lCHP.fC = 0.5f;
            lCHP.feta_CHP = 0.85f;
            lUnit.Generators.Insert(0, lCHP);
            lKernel.CalculateForEnEV13(lBuilding);

            // The fuel is booked under "CoGen_" plus the CHP's object ID, apart from the plain
            // natural gas entry.
            var lCHPFuel = lBuilding.FinalEnergy.FinalEnergyByEnergySource["CoGen_CHP"];
            // The building's final energy for that entry equals the sum of the CHP's monthly
            // heating fuel values.
            Assert.Equal(lCHP.fQ_h_f.Sum(), lCHPFuel.Q_f.fValue, 1f);
            Assert.True(lCHPFuel.Q_f.fValue > 0);
            // The conversion factor of the CHP entry is the natural gas primary energy factor, as
            // the CHP burns natural gas.
            Assert.Equal(lBuilding.GetEnergySource("id_NaturalGas").ff_p, lCHPFuel.fConversionFactor, 0.001f);
        }

        #endregion

        #region Reference building

        [Fact]
        public void ReferenceBuildingHasTheEnEVEnvelopeAndSystems()
        {
            var lKernel = new KernelEnEV13();
            // A worse envelope than the reference values, so that the checks below show the
            // reference replacing it and not copying it.
            DIN18599Building lBuilding = House(lKernel, l => l.Replace("U=0.28", "U=0.5").Replace("U=1.3", "U=2.8"));

            DIN18599Building lReference = lKernel.CalculateForEnEV13(lBuilding);

            // EnEV Anlage 1 Tab. 1: outer wall 0.28, floor on the ground 0.35, roof 0.20, windows
            // 1.3 and g 0.6, thermal bridges 0.05 W/(m²K) - whatever the building has
            P0Zone lEG = (P0Zone)lReference.Zones["EG"];
            P0ConstructionElement lWall = (P0ConstructionElement)lEG.ConstructionElements["AW_S_EG"];
            Assert.Equal(0.28f, lWall.ResultsParameter.fU, 0.0001f);
            Assert.Equal(0.35f, ((P0ConstructionElement)lEG.ConstructionElements["BO"]).ResultsParameter.fU, 0.0001f);
            Assert.Equal(0.2f, ((P0ConstructionElement)((P0Zone)lReference.Zones["OG"]).ConstructionElements["DA"]).ResultsParameter.fU, 0.0001f);
            P0FenestrationSystem lWindow = (P0FenestrationSystem)lWall.FenestrationSystems[0];
            Assert.Equal(1.3f, lWindow.ResultsParameter.fU, 0.0001f);
            Assert.Equal(0.6f, lWindow.ResultsParameter.fg, 0.0001f);
            // The thermal bridge term of the zone's wall is 0.05 W/(m²K) times the wall area. A
            // 22.5 m² wall gives 1.125 W/K.
            Assert.Equal(0.05f * lWall.fA, lWall.GetResultsForCe("EG").fH_T_wb, 0.001f);
            // an oil condensing boiler for heating and hot water with a solar system, and a
            // central exhaust system with an air change of 0.4 1/h
            P5HeatGenerationUnit lHeating = Assert.Single(lReference.UnitHeating.Values.Cast<P5HeatGenerationUnit>());
            // The reference has exactly one heating unit with exactly one generator, and that
            // generator is a boiler.
            P58HeatGeneratorBoilerComponent lBoiler = Assert.IsType<P58HeatGeneratorBoilerComponent>(Assert.Single(lHeating.Generators.Cast<P58HeatGeneratorComponent>()));
            Assert.Equal("id_FuelOil", lBoiler.strEnergySource);
            Assert.Equal(P58Enums.HeatGeneratorBoilerType.Condensing, ((P58HeatGeneratorBoiler)lBoiler.Generator).enumBoilerType);
            P8DHWGenerationUnit lDHW = Assert.Single(lReference.UnitDHW.Values.Cast<P8DHWGenerationUnit>());
            Assert.Contains(lDHW.Generators.Cast<P58HeatGeneratorComponent>(), g => g is P58HeatGeneratorSolarComponent);
            // The ventilation setting appears twice: as the domain's design value and in the
            // zone's monthly results.
            P6RVDomain lDomain = (P6RVDomain)lEG.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones[0];
            Assert.Equal(0.4f, lDomain.fn_mech_ABL_design, 0.0001f);
            Assert.Equal(0.4f, lEG.P2Results.H_V_mech_nutz[0].fn_mech_ABL, 0.0001f);
            // the building's own envelope stays: its H_T' exceeds the limit, the reference's not
            Assert.Equal(0.5f, ((P0ConstructionElement)((P0Zone)lBuilding.Zones["EG"]).ConstructionElements["AW_S_EG"]).ResultsParameter.fU, 0.0001f);
            // H_T' above its limit for the building while the KfW reference value stays below it
            // shows that the building's own U-values were left alone.
            Assert.True(lBuilding.ResultsEnEV13.Residential.fH_T_exist > lBuilding.ResultsEnEV13.Residential.fH_T_max);
            Assert.True(lBuilding.ResultsEnEV13.Residential.fH_T_Ref_KfW < lBuilding.ResultsEnEV13.Residential.fH_T_max);
        }

        /// <summary>
        /// The existing detached house gets 1.4 times the new limit: 0.40 x 1.4 = 0.56.
        /// </summary>
        [Theory]
        [InlineData("detached", "no", 0.40f)]
        [InlineData("terraced", "no", 0.45f)]
        [InlineData("apartments", "no", 0.65f)]
        [InlineData("detached", "yes", 0.56f)]
        public void TransmissionLimitFollowsTheKindOfBuilding(string pType, string pExisting, float pH_T_max)
        {
            var lKernel = new KernelEnEV13();
            DIN18599Building lBuilding = House(lKernel, l => l.Replace("type=detached existing=no", "type=" + pType + " existing=" + pExisting));

            lKernel.CalculateForEnEV13(lBuilding);

            Assert.Equal(pH_T_max, lBuilding.ResultsEnEV13.Residential.fH_T_max, 0.0001f);
        }

        [Fact]
        public void MeanUValueLimitsOfNonResidentialBuildings()
        {
            // The limits need no building, so the calculator is made without one and called with
            // flags only.
            var lCalculator = new EnEVResultsCalculator(null);

            // EnEV 2013 Anlage 2 Tab. 2: opaque, transparent, curtain walls, rooflights
            ResultsEnEV09MeanUandA l2013 = lCalculator.CreateMaxMeanUValueLimits(true, false, false, false, false, false);
            // The first flag chooses between the zones at normal temperature and those from 12 to
            // 19 °C. The arrays list opaque, transparent, curtain wall and rooflight limits.
            Assert.Equal(new[] { 0.35f, 1.9f, 1.9f, 3.1f }, Limits(l2013));
            // zones from 12 to 19 °C
            Assert.Equal(new[] { 0.5f, 2.8f, 3.0f, 3.1f }, Limits(lCalculator.CreateMaxMeanUValueLimits(false, false, false, false, false, false)));
            // EnEV 2016 for new buildings; existing buildings and extensions keep 2013's
            Assert.Equal(new[] { 0.28f, 1.5f, 1.5f, 2.5f }, Limits(lCalculator.CreateMaxMeanUValueLimits(true, true, false, false, false, false)));
            // With the fourth flag set, the 2016 call gives the 2013 values again, as for existing
            // buildings and extensions.
            Assert.Equal(new[] { 0.35f, 1.9f, 1.9f, 3.1f }, Limits(lCalculator.CreateMaxMeanUValueLimits(true, true, false, true, false, false)));
            // existing buildings 40 % more, not for KfW
            Assert.Equal(new[] { 0.49f, 2.66f, 2.66f, 4.34f }, Limits(lCalculator.CreateMaxMeanUValueLimits(true, false, true, false, false, false)));
            // The third flag raises each limit by 40 %: 0.35 x 1.4 = 0.49, 1.9 x 1.4 = 2.66, 3.1 x
            // 1.4 = 4.34. The last flag takes that allowance away again.
            Assert.Equal(new[] { 0.35f, 1.9f, 1.9f, 3.1f }, Limits(lCalculator.CreateMaxMeanUValueLimits(true, false, true, false, false, true)));
        }

        private static float[] Limits(ResultsEnEV09MeanUandA pLimits)
        {
            // The values are rounded to two decimals, so that exact array equality works despite
            // float products such as 0.35f x 1.4f.
            return new[] { pLimits.OpaqueCEsToOutside.MaxMeanUValue, pLimits.TransparentFenestrationSystems.MaxMeanUValue, pLimits.CurtainWalls.MaxMeanUValue, pLimits.Rooflights.MaxMeanUValue }
                .Select(v => (float)Math.Round(v, 2)).ToArray();
        }

        [Fact]
        public void NonResidentialBuildingIsMeasuredByItsMeanUValues()
        {
            var lKernel = new KernelEnEV13();
            DIN18599Building lBuilding = House(lKernel, l => l.Replace("use=residential", "use=office"));

            DIN18599Building lReference = lKernel.CalculateForEnEV13(lBuilding);

            Assert.NotNull(lReference);
            Assert.Equal(0, Errors(lKernel));
            ResultsEnev09BuildingNonResidential lResults = lBuilding.ResultsEnEV13.NonResidential;
            // The reference area is the net floor area of both zones: 2 x 75 m² = 150 m².
            Assert.Equal(150f, lResults.fA_NGF, 0.01f);
            Assert.Equal(lReference.PrimaryEnergy.Q_p.fValue, lResults.fQ_p_max, 1f);
            // windows 1.3 against 1.9; the opaque elements, the floor on the ground at half
            ResultsEnEV09MeanUandA lMeanU = lResults.MeanUValueNormalTemperature;
            Assert.Equal(1.3f, lMeanU.TransparentFenestrationSystems.MeanUValue, 0.001f);
            // (160 x 0.28 + 95 x 0.2 + 80 x 0.35 x 0.5) / 335 = (44.8 + 19 + 14) / 335, about
            // 0.232 W/(m²K).
            float lOpaque = (160f * 0.28f + 95f * 0.2f + 80f * 0.35f * 0.5f) / (160f + 95f + 80f);
            Assert.Equal(lOpaque, lMeanU.OpaqueCEsToOutside.MeanUValue, 0.006f);
            Assert.True(lResults.bIsMaxMeanUValueNotExceeded);
            // The mean U-values are compared exactly. The reference reports the same opaque mean
            // as the building, not its own envelope's.
            Assert.Equal(lMeanU.OpaqueCEsToOutside.MeanUValue, lReference.ResultsEnEV13.NonResidential.MeanUValueNormalTemperature.OpaqueCEsToOutside.MeanUValue);
        }

        [Fact]
        public void RelativeTransmissionOfTheBuildingIsTheAreaWeightedMeanOfItsZones()
        {
            var lKernel = new KernelEnEV13();
            DIN18599Building lBuilding = House(lKernel);

            lKernel.CalculateForEnEV13(lBuilding);

            float lSum = 0, lArea = 0;
            foreach (P0Zone lZone in lBuilding.Zones.Values)
            {
                float lZoneArea = 0;
                foreach (P0ConstructionElement lCE in lZone.ConstructionElements.Values)
                {
                    // A zone's area is the sum of its opaque elements plus the windows they hold.
                    // That sum is the weight of the zone's H_T_rel.
                    lZoneArea += lCE.fA + lCE.FenestrationSystems.Cast<P0FenestrationSystem>().Sum(f => f.fA);
                }
                lSum += lZone.ResultsParameterZone.fH_T_rel_18599 * lZoneArea;
                lArea += lZoneArea;
            }
            // With zone values 0.4 on 100 m² and 0.6 on 300 m², the building value would be (40 +
            // 180) / 400 = 0.55.
            Assert.Equal(lSum / lArea, lBuilding.ResultsParameterBuilding.fH_T_rel_18599, 0.0005f);
            float lEG = ((P0Zone)lBuilding.Zones["EG"]).ResultsParameterZone.fH_T_rel_18599;
            float lOG = ((P0Zone)lBuilding.Zones["OG"]).ResultsParameterZone.fH_T_rel_18599;
            Assert.True(lEG > 0.2f && lEG < 0.8f && lOG > 0.2f && lOG < 0.8f);
        }

        [Fact]
        public void CoolingOfAZoneThatDoesNotConsiderItIsNotCounted()
        {
            // an office used 2 h a day: EnEV considers its heating but not its cooling
            var lKernel = new KernelEnEV13();
            // The appended cooling line gives the office zones a cooling system. hours=2 makes the
            // use too short for EnEV to count its cooling.
            DIN18599Building lBuilding = House(lKernel, l => l.Replace("use=residential", "use=office hours=2"), "cooling id=K");

            lKernel.CalculateForEnEV13(lBuilding);

            P0Zone lEG = (P0Zone)lBuilding.Zones["EG"];
            Assert.False(lEG.ResultsEnEV13.bConsiderCooling);
            // The zone still has cooling primary energy, yet the EnEV sums for the zone and for
            // the building take none of it.
            Assert.True(lEG.PrimaryEnergy.GetTotalJustCooling() > 0);
            Assert.Equal(0f, lEG.ResultsEnEV13.Q_p_zone.fCooling);
            Assert.Equal(0f, lBuilding.ResultsEnEV13.Q_p_exist.fCooling);
        }

        #endregion

        #region Lighting

        /// <summary>
        /// The EnEV lighting's maintained illuminance of a domain without a profile of its own in
        /// a zone of the given database profile.
        /// </summary>
        private static float Illuminance(string pZoneProfile, float pDesign)
        {
            var lKernel = new KernelEnEV13();
            DIN18599Building lBuilding = House(lKernel);
            P0Zone lZone = (P0Zone)lBuilding.Zones["EG"];
            // The zone's profile is replaced by a standard profile of the method parameters. It is
            // also added to the building, so the check can look it up there.
            lZone.BoundaryCondition.UserProfile = lKernel.GetAdditionalInterfaces().theP10MethodParameters.GetStandardUserProfile(pZoneProfile);
            lBuilding.AddUserProfile(lZone.BoundaryCondition.UserProfile);
            // The domain has only a design illuminance. A value of 0 leaves it to the zone's
            // profile.
            var lDomain = new P4LightingDomain { fE_m_design = pDesign };
            // The check fills in the domain's result parameters, from which the maintained
            // illuminance is read.
            new VelvaFen.P4CalculatorEnEV13.LightingConsistencyCheck(lKernel.GetAdditionalInterfaces()).CheckLightingDomainAndGetParameters(lBuilding, lZone, lDomain);
            return lDomain.ResultsParameterLightingDomain.fE_m;
        }

        [Fact]
        public void DesignIlluminanceOfARetailStoreWithCoolingIsCappedAt1000lx()
        {
            // A design of 1200 lx above the cap comes back as 1000 lx.
            Assert.Equal(1000f, Illuminance("u07_retail_store_with_cooling", 1200f));
        }

        [Fact]
        public void LightingDomainWithoutProfileTakesTheZonesIlluminance()
        {
            // the single office's 500 lx, not the 300 lx of a domain without any profile
            Assert.Equal(500f, Illuminance("u01_Single_Office", 0f));
        }

        #endregion

        #region Supplement 2

        [Theory]
        [InlineData(false, 0.2f / 0.15f)]
        [InlineData(true, (1f - 0.3f / 0.35f) / 0.15f)]
        public void EnergySavingMeasureOfAResidentialBuilding(bool p2016, float pEG_EnEV)
        {
            var lKernel = new KernelEnEV13();
            // The calculation is set up by hand, without a building. The flags select residential
            // rules and the edition, and CalculateMeasureEnEV works only on the given measure and
            // result.
            var lCalculation = new Supplement2CalculationEnEV13(lKernel.GetAdditionalInterfaces(), lKernel);
            lCalculation.m_Input = new Supplement2Input();
            lCalculation.m_bResidential = true;
            lCalculation.m_b2016 = p2016;
            // DG_QP = 1 - 80/100 = 0.2. Under 2013, DG_HT = 1 - 0.3/0.4 = 0.25, so EG = 0.2/0.15,
            // about 1.333. Under 2016, the limit is min(0.4, 0.35) = 0.35, DG_HT = 1 - 0.3/0.35,
            // about 0.143, so EG is about 0.952.
            var lMeasure = new Supplement2MeasureEnEV(false, false) { fQP_Ist = 80f, fQP_Ref = 100f, fHT_Ist = 0.3f, fHT_Max = 0.4f, fHT_Ref = 0.35f };
            var lResult = new Supplement2Result();

            lCalculation.CalculateMeasureEnEV(lMeasure, lResult);

            // 20 % below the primary energy limit, against the required 15 %; from 2016 the
            // transmission limit is the lower of the maximum and the reference building's value
            Assert.Equal(0.2f, lMeasure.fDG_QP, 0.0001f);
            Assert.Equal(pEG_EnEV, lResult.fEG_EnEV, 0.001f);
            // The measure's combined share is the smaller of its two shares, in either edition.
            Assert.Equal(Math.Min(lMeasure.fDG_QP, lMeasure.fDG_HT), lMeasure.fDG, 0.0001f);
        }

        #endregion

        /// <summary>
        /// A brine heat pump instead of the boiler: its supply temperature changes the EnEV result
        /// (the 2011 operating data took it for a solar collector and set its temperatures to 0).
        /// </summary>
        [Fact]
        public void HeatPumpsSupplyTemperatureChangesTheEnEVResult()
        {
            // Each call builds its own kernel and house, so the two results share no state.
            float PrimaryEnergy(string pTemperatures)
            {
                var lKernel = new KernelEnEV13();
                // The whole heating line is replaced, so the temperatures passed in are the only
                // difference between the two houses.
                DIN18599Building lBuilding = House(lKernel, l => l.StartsWith("heating") ? "heating generator=heat-pump source=brine " + pTemperatures : l);
                lKernel.CalculateForEnEV16(lBuilding);
                return lBuilding.PrimaryEnergy.Q_p.fValue;
            }

            // The higher supply temperature must raise the primary energy by more than 1 %, not
            // just by a rounding difference.
            Assert.True(PrimaryEnergy("supply=50 return=40") > 1.01f * PrimaryEnergy("supply=35 return=28"));
        }

        /// <summary>
        /// A CHP unit in front of the boiler that also heats the hot water: the 2011 balance books
        /// its hot-water fuel on its source.
        /// </summary>
        [Fact]
        public void ACHPsHotWaterFuelIsBooked()
        {
            var lKernel = new KernelEnEV13();
            DIN18599Building lBuilding = House(lKernel);
            P5HeatGenerationUnit lUnit = lBuilding.UnitHeating.Values.Single();
            // strLinkedDHWUnitID links the CHP to the sample's hot water unit, so it heats the hot
            // water as well.
            var lCHP = new P9CombinedHeatPowerGeneration { strObjectID = "CHP", strName = "BHKW", strEnergySource = "id_NaturalGas", strGeneratorID = lUnit.Generators[0].strGeneratorID, strLinkedDHWUnitID = "DHW" };
            lCHP.fbeta = 0.6f;
            lCHP.fC = 0.5f;
            lCHP.feta_CHP = 0.85f;
            lUnit.Generators.Insert(0, lCHP);
            lKernel.CalculateForEnEV13(lBuilding);

            // The indexer expects a "CoGen_CHP" entry in every zone, and sums its monthly hot
            // water values over all zones.
            float lBooked = lBuilding.Zones.Values.Sum(z => z.FinalEnergy.FinalEnergyByEnergySource["CoGen_CHP"].DHW.fValues.Sum());
            Assert.True(lCHP.fQ_w_f.Sum() > 0);
            // The hot water fuel booked in the zones must match the CHP's own monthly sums within
            // 1 kWh.
            Assert.Equal(lCHP.fQ_w_f.Sum(), lBooked, 1f);
        }

        /// <summary>
        /// The sample as an office with rooms 6 m high: the EnEV reference building heats them by
        /// its decentral hall heating (warm air, natural gas) without error.
        /// </summary>
        [Fact]
        public void ReferenceBuildingHeatsRoomsAbove4mByDecentralHallHeating()
        {
            var lKernel = new KernelEnEV13();
            // Both zone lines become 6 m high at the same floor area (450 = 75 x 6), which
            // switches the reference to hall heating.
            DIN18599Building lBuilding = House(lKernel, l => l.Replace("use=residential", "use=office").Replace("volume=187.5 height=2.5", "volume=450 height=6"));

            DIN18599Building lReference = lKernel.CalculateForEnEV13(lBuilding);

            Assert.Equal(0, Errors(lKernel));
            P5HeatGenerationUnit lUnit = Assert.Single(lReference.UnitHeating.Values.Cast<P5HeatGenerationUnit>());
            // The single generator of the single unit must be the hall heating component, with a
            // generation efficiency between 0.5 and 1.
            var lHall = Assert.IsType<P58HeatGeneratorHallHeatingComponent>(Assert.Single(lUnit.Generators.Cast<P58HeatGeneratorComponent>()));
            Assert.InRange(lHall.Eta_h_gen.fValue, 0.5f, 1f);
            // the heating's primary energy: the hot water's (central, with circulation) comes on top
            float lHeating = lReference.Zones.Values.Sum(z => z.PrimaryEnergy.Heating.fValue + z.PrimaryEnergy.Aux.Heating.fValue);
            // Heating primary energy plus its auxiliary energy must lie between the net heating
            // demand and twice that.
            Assert.InRange(lHeating, lReference.NetEnergy.Q_h_b.fValue, 2f * lReference.NetEnergy.Q_h_b.fValue);
        }
    }
}
