/*
 * Tests the certificate jobs for GEG 2020, EnEV, the BEG confirmation and the renovation roadmap,
 * and the text report. Most tests use a hand-built building that already holds fixed results; the
 * rest calculate the example's sample with a kernel and write it through CertificateWriter. A
 * typical test creates the data object, writes it to a unique temp file and expects "" from schema
 * validation. It then reads single elements back by local name. Two lazy fixtures, a BEG21
 * heat-pump house and a GEG20 office, are each calculated once and shared by several tests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.EnEV;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.P2HeatingCooling;
using DIN18599DataModel.P58HeatingDHWSystems;
using TorlaFen;
using Xunit;
using GEG = Kontrollsystem_GEG_2020;
using EnEV = TorlaFen.DataModel.EnEV;
using SFP = TorlaFen.DataModel.Sanierungsfahrplan;

namespace Kernel.Tests
{
    public class Part002CertificateTests
    {
        // A building as a calculation leaves it: one heated zone with its envelope, a gas boiler
        // for heating and hot water, and the results of the balance and of GEG 2020 and EnEV 2016.
        private static DIN18599Building CalculatedBuilding(bool pNonResidential)
        {
            // The result objects are reset before the lines below write into the building's
            // FinalEnergy, NetEnergy and ResultsParameterBuilding.
            var building = new DIN18599Building("B1", "Testgebäude", null);
            building.ResetBuildingResultObjects();
            building.BuildingGeometry.sn_we = 2;
            building.BuildingGeometry.sn_G = 2;
            // The boiler component and the per-carrier results refer to this source by
            // "id_NaturalGas". The certificate names it by its name, and the residential GEG test
            // expects Energietraeger=Erdgas.
            building.NewEnergySource("id_NaturalGas", "Erdgas", P1Enums.CategoryEnergySource.NaturalGas, P1Enums.TypeOfEnergySource.In, 1.1f, 1.1f, 1.11f);

            // pNonResidential picks the name and the profile. The office profile u02_office_small
            // is what the GEG test expects as the Nutzung enum value and the EnEV test as
            // Nutzung=2.
            var zone = new P0Zone { strObjectID = "Z1", strName = pNonResidential ? "Büro" : "Wohnen", Building = building };
            // 150 m² is the area the expected figures are divided by. For example, 15000 kWh/a of
            // residential primary energy over 150 m² gives PrimaerenergiebedarfAN=100.
            zone.ResultsParameterZone = new P0ZoneResultsParameter { IsHeated = true, bIsNonResidentialZone = pNonResidential, fA_NGF = 150f, fn_50 = 3f };
            zone.ResultsParameterZone.A.fValue = 320f;
            // Thirty usage days in each month. The text report's QS multiplies the monthly solar
            // gains by these days.
            zone.ResultsParameterZone.d_nutz.SetConstantValues(30f);
            zone.Geometry.fh_G = 2.6f;
            zone.Geometry.sn_we = 2;
            // The BEG test expects this mode to give the flat thermal-bridge surcharge of 0.10
            // W/(m²K), and the GEG test expects Waermebrueckenzuschlag=0.1.
            zone.enumModeThermalBridge = (short)P2Enums.ThermalBridgeMethodChoice.Simplified_Detailed;
            zone.BoundaryCondition.strUserProfileID = pNonResidential ? "u02_office_small" : "r01_residential";
            zone.BoundaryCondition.UserProfile = new P10UserProfile { strObjectID = zone.BoundaryCondition.strUserProfileID, strName = zone.strName, fd_nutz_a = 250f };
            for (int iMonth = 0; iMonth < 12; iMonth++)
            {
                P2ResultsSinksAndSources theBalance = zone.P2Results.Q_h_b_a.Q_b_mth[iMonth].Q_b_nutz;
                theBalance.Q_sink.Q_T.fValue = 100f;
                theBalance.Q_sink.Q_V.fValue = 40f;
                // 30 kWh of solar gains a day in each month, times 30 days, times 12 months, is
                // the 10800 the text report test expects as QS.
                theBalance.Q_source.Q_S.fValue = 30f;
                theBalance.Q_source.Q_I_source.fValue = 20f;
            }
            // The zone's annual heat demand of 12000 is the Qh = 12000.000 that the text report
            // test expects.
            zone.P2Results.Q_h_b_a.fValue = 12000f;
            zone.P5ResultsHeating = new P5ResultsEnergyHeat();
            zone.P8ResultsDHW = new P8ResultsEnergyDHW();
            zone.P7ResultsCooling = new DIN18599DataModel.P7Cooling.P7ResultsEnergyCold();
            zone.P7ResultsAC = new DIN18599DataModel.P7Cooling.P7ResultsEnergyAC();
            zone.NetEnergy = new P1NetEnergy();
            zone.NetEnergy.Q_h_b.SetConstantValues(1000f);
            zone.FinalEnergy = new P1FinalEnergy(building) { TotalFinalEnergy = new P1EnergySummary() };
            zone.FinalEnergy.TotalFinalEnergy.Heating.fValue = 11000f;
            zone.FinalEnergy.TotalFinalEnergy.DHW.fValue = 2500f;

            var wall = new P0ConstructionElement { strObjectID = "W1", strName = "Außenwand Süd", fA = 120f, strAdjacentZoneID1 = "Z1", enumOrientation = (short)P0Enums.Orientations.South };
            wall.Fx.enumConstructionElementType = (short)P2Enums.ConstructionElementType.FloorToOutsideAir;
            wall.ResultsParameter = new P2ResultsParameterConstructionElement { fU = 0.28f };
            wall.ResultsCe_Zone1 = new P2ResultsTransmissionAndSolar { strZoneID = "Z1", enAdjacentToCaseHeating = P2Enums.AdjacentTo.Ambient };
            var window = new P0FenestrationSystem { strObjectID = "F1", strName = "Fenster Süd", fA = 20f };
            window.ResultsParameter = new P2ResultsParameterFenestrationSystem { fU = 1.3f, fg = 0.6f };
            wall.FenestrationSystems.Add(window);
            var roof = new P0ConstructionElement { strObjectID = "R1", strName = "Dach", fA = 90f, strAdjacentZoneID1 = "Z1" };
            roof.Fx.enumConstructionElementType = (short)P2Enums.ConstructionElementType.Roof;
            roof.ResultsParameter = new P2ResultsParameterConstructionElement { fU = 0.2f };
            roof.ResultsCe_Zone1 = new P2ResultsTransmissionAndSolar { strZoneID = "Z1", enAdjacentToCaseHeating = P2Enums.AdjacentTo.Ambient };
            zone.ConstructionElements.Add(wall.strObjectID, wall);
            zone.ConstructionElements.Add(roof.strObjectID, roof);
            building.Zones.Add(zone.strObjectID, zone);

            // Unit H1 with an 18 kW condensing boiler of 2012. The roadmap tests expect this unit
            // to describe the heating, with power 18 and year 2012.
            P5HeatGenerationUnit unit = building.NewUnitHeating("H1", "Heizung");
            var boiler = new P58HeatGeneratorBoiler { strObjectID = "G1", strName = "Gaskessel", sGeneratorAge = 2012, enumBoilerType = (short)P58Enums.HgBoilerType.Condensing_boiler };
            var boilerComponent = new P58HeatGeneratorBoilerComponent { strObjectID = "GC1", strName = "Kessel", strGeneratorID = "G1", Generator = boiler, strEnergySource = "id_NaturalGas", fQdot_N = 18f, AmbientTemperature = new P0AmbientTemperature() };
            // 1000 kWh of output a month. The roadmap test adds a second component with 100 a
            // month, and this one still wins.
            boilerComponent.fQ_outg_g.SetConstantValues(1000f);
            // 150 kWh a month of this boiler's output goes to hot water. The hot-water test sets
            // it to 0 so that a separate flow heater supplies the hot water.
            boilerComponent.fQ_outg_w_g.SetConstantValues(150f);
            unit.Generators.Add(boilerComponent);
            unit.ResultsEnergy.Annual.fValue = 12000f;
            unit.OperatingData = new P5OperatingData { fQdot_N = 18f };

            // The null tests set this final energy, and the net energy below, to 0 or near 0 so
            // that the building counts as not calculated.
            building.FinalEnergy.TotalFinalEnergy.Q_f_in.fValue = 14000f;
            building.NetEnergy.fValue = 12000f;
            building.ResultsParameterBuilding.StatusOfCalculation.sNumberOfIterations = 3;
            building.ResultsParameterBuilding.StatusOfCalculation.fDeltaQ_h_b_stepwise = new float[] { 0.2f, 0.01f, 0.001f };
            // The roadmap requires an EnEV calculation. RenovationRoadmapNeedsAnEnEVCalculation
            // changes this value to "GEG20" and expects NotSupportedException.
            building.ResultsParameterBuilding.enumCalculationDoneAccordingTo = "EnEV16";

            // GEG 2020 results: the same heat demand, per residential A_N or non-residential A_NGF of 150 m².
            building.ResultsGEG20 = new ResultsGEG20Building();
            ResultsGEG20BuildingResidential residential = building.ResultsGEG20.Residential;
            residential.fA_N = 150f; residential.fA = 320f; residential.fV_e = 480f;
            residential.fH_T_exist = 0.45f; residential.fH_T_max = 0.5f; residential.fH_T_Ref_KfW = 0.4f;
            residential.fQ_p_exist = 15000f; residential.fQ_p_max_ExistingBuildings = 20000f;
            // The reference building's 16000 kWh/a over 150 m² is about 106.67, which the BEG test
            // expects rounded to referenzgebaeude=106.7.
            residential.fQ_p_max_NewBuildings = 14000f; residential.fQ_p_ReferenceBuilding = 16000f;
            // 14000 kWh/a of total final energy over 150 m² is about 93.33, which appears in the
            // certificate as EndenergiebedarfGesamt=93.3.
            residential.Qf_tot.fValue = 14000f; residential.Qf_tot.fHeating = 11000f; residential.Qf_tot.fDHW = 2500f;
            residential.Qf_tot.fAux_Heating = 300f; residential.Qf_tot.fAux_DHW = 200f;
            residential.Qf_tot_Reference.fValue = 15000f; residential.CO2_tot.fValue = 3000f; residential.CO2_tot_Reference.fValue = 3500f;
            var gasMonthly = new ResultsEnEVFinalEnergyMonthly { strEnergySourceID = "id_NaturalGas" };
            gasMonthly.fValue = 13500f; gasMonthly.Heating.fValue = 11000f; gasMonthly.DHW.fValue = 2500f;
            // The gas results per carrier for the residential GEG certificate, keyed by the energy
            // source ID.
            residential.htQfByEnergySource.Add("id_NaturalGas", gasMonthly);

            ResultsGEG20BuildingNonResidential nonResidential = building.ResultsGEG20.NonResidential;
            // 30000 kWh/a over the 150 m² of A_NGF is the PrimaerenergiebedarfNGF=200 of both
            // non-residential certificates.
            nonResidential.fA_NGF = 150f; nonResidential.fV_e = 480f; nonResidential.fQ_p_exist = 30000f;
            nonResidential.fQ_p_max_ExistingBuildings = 40000f; nonResidential.fQ_p_max_NewBuildings = 33000f;
            // 12000 kWh/a of heating net energy over 150 m² gives
            // NutzenergiebedarfHeizungDiagramm=80. The zone's demand is also 12000, so either
            // source gives the same figure.
            nonResidential.NetEnergy_Exist.fHeating = 12000f; nonResidential.FinalEnergy_Exist.fHeating = 13500f;
            nonResidential.FinalEnergy_Reference.fValue = 15000f;
            nonResidential.CO2_Reference = new ResultsEnEVEnergySummary { fValue = 4500f };
            nonResidential.Q_p_exist.fValue = 30000f; nonResidential.Q_p_exist.fHeating = 30000f;
            // This summary object is also added to the EnEV non-residential results below, so both
            // certificates read the same instance.
            var gasSummary = new ResultsEnEVEnergySummaryFinalEnergy { strObjectID = "id_NaturalGas", strEnergySourceID = "id_NaturalGas", fValue = 13500f };
            gasSummary.Heating.fValue = 13500f;
            nonResidential.htFinalEnergyByEnergySource_Exist.Add("id_NaturalGas", gasSummary);

            // EnEV 2016 results, which the EnEV certificate and the renovation roadmap read.
            ResultsEnEV09Building enev = building.ResultsEnEV13 = new ResultsEnEV09Building();
            enev.Residential.fA_N = 150f; enev.Residential.fA = 320f; enev.Residential.fV_e = 480f;
            enev.Residential.fH_T_exist = 0.45f; enev.Residential.fH_T_max = 0.5f; enev.Residential.fH_T_Ref_KfW = 0.4f;
            // The EnEV residential primary energy is also 15000 over 150 m², which the EnEV test
            // expects as PrimaerenergiebedarfAN=100.
            enev.Residential.fQ_p_exist = 15000f; enev.Residential.fQ_p_max = 20000f; enev.Residential.fQ_p_max_neu = 14000f;
            enev.Residential.Qf_tot.fValue = 14000f; enev.Residential.Qf_tot.fHeating = 11000f; enev.Residential.Qf_tot.fDHW = 2500f;
            enev.NonResidential.fA_NGF = 150f; enev.NonResidential.fV_e = 480f; enev.NonResidential.fQ_p_exist = 30000f;
            enev.NonResidential.fQ_p_max = 40000f; enev.NonResidential.fQ_p_max_neu = 33000f;
            // The same gasSummary instance as in the GEG non-residential results. A change to one
            // is seen by both.
            enev.NonResidential.htFinalEnergyByEnergySource_Exist.Add("id_NaturalGas", gasSummary);
            return building;
        }

        private static string TempFile(string pName)
        {
            // A new GUID in each name keeps tests from sharing a file, even when they pass the
            // same pName.
            return Path.Combine(Path.GetTempPath(), "Part002_" + Guid.NewGuid().ToString("N") + "_" + pName);
        }

        // Writes a record through the job and checks that the file validates against its schema.
        private static string WrittenAndValid(string pName, Func<string, bool> pWrite, Func<string, string> pValidate)
        {
            string file = TempFile(pName);
            // The write job's bool must be true. The validator's "" means the file matches its
            // schema, the same reading CertificateWriter.Result gives it.
            Assert.True(pWrite(file));
            Assert.Equal("", pValidate(file));
            return file;
        }

        // Each pair is "element=value": the first element of that name in the file has that value.
        private static void AssertValues(string pFile, params string[] pElementValues)
        {
            foreach (string theElementValue in pElementValues)
            {
                string[] theParts = theElementValue.Split('=');
                // Only the first element with that local name is compared, so each pair must name
                // an element whose first occurrence holds the expected text.
                Assert.Equal(theParts[1], Value(pFile, theParts[0]));
            }
        }

        private static string Value(string pFile, string pElement)
        {
            // Elements are walked in document order and compared by local name only, so the
            // namespace of the format does not matter. The result is null when no element has the
            // name.
            foreach (XElement theElement in XDocument.Load(pFile).Descendants())
            {
                if (theElement.Name.LocalName == pElement)
                {
                    return theElement.Value;
                }
            }
            return null;
        }

        [Fact]
        public void GEGResidentialCertificateCarriesTheResultsAndValidates()
        {
            var creator = new CreateCertificateGEG();

            // From the fixture's residential results: 150 m², 15000/150 = 100 and 14000/150 ≈
            // 93.3.
            GEG.GEGDaten data = creator.CreateCertificateDataObjectFromBuildingResidential(CalculatedBuilding(false));

            string file = WrittenAndValid("geg.xml", f => creator.WriteCertificateXML(data, f), creator.ValidateCertificateXml);
            AssertValues(file, "Gebaeudenutzflaeche=150", "PrimaerenergiebedarfAN=100", "EndenergiebedarfGesamt=93.3",
                "Energieeffizienzklasse=C", "Waermebrueckenzuschlag=0.1", "Energietraeger=Erdgas");
        }

        [Fact]
        public void GEGNonResidentialCertificateDescribesTheZonesAndValidates()
        {
            var creator = new CreateCertificateGEG();

            GEG.GEGDaten data = creator.CreateCertificateDataObjectFromBuildingNonResidential(CalculatedBuilding(true));

            string file = WrittenAndValid("geg_nwg.xml", f => creator.WriteCertificateXML(data, f), creator.ValidateCertificateXml);
            // The non-residential figures follow from the fixture: NGF 150 and 30000/150 = 200 for
            // primary energy.
            AssertValues(file, "Nettogrundflaeche=150", "PrimaerenergiebedarfNGF=200",
                "Nutzung=Item2GruppenbuerozweibissechsArbeitsplaetze", "EndenergiebedarfHeizung=11000",
                "NutzenergiebedarfHeizungDiagramm=80");
        }

        [Fact]
        public void GEGConsumptionSkeletonsHoldTheBuildingKindAndValidate()
        {
            var creator = new CreateCertificateGEG();

            // The consumption skeletons are built without a building. Their only check is that the
            // empty record still validates and names the right kind of building.
            GEG.GEGDaten residential = creator.CreateCertificateDataObjectForConsumptionResidential();
            GEG.GEGDaten nonResidential = creator.CreateCertificateDataObjectForConsumptionNonResidential();

            string residentialFile = WrittenAndValid("geg_v_wg.xml", f => creator.WriteCertificateXML(residential, f), creator.ValidateCertificateXml);
            string nonResidentialFile = WrittenAndValid("geg_v_nwg.xml", f => creator.WriteCertificateXML(nonResidential, f), creator.ValidateCertificateXml);
            // Value returns the element's text, which may be empty. NotNull only proves that the
            // element exists.
            Assert.NotNull(Value(residentialFile, "WohngebaeudeDaten"));
            Assert.NotNull(Value(nonResidentialFile, "NichtwohngebaeudeDaten"));
        }

        [Fact]
        public void GEGCertificateIsNullWithoutBuildingOrResults()
        {
            var creator = new CreateCertificateGEG();
            // Three ways to get no certificate: no building, no GEG results, or final and net
            // energy of 0, which counts as not calculated.
            DIN18599Building noGEGResults = CalculatedBuilding(false);
            noGEGResults.ResultsGEG20 = null;
            DIN18599Building notCalculated = CalculatedBuilding(false);
            notCalculated.FinalEnergy.TotalFinalEnergy.Q_f_in.fValue = 0f;
            notCalculated.NetEnergy.fValue = 0f;

            Assert.Null(creator.CreateCertificateDataObjectFromBuildingResidential(null));
            Assert.Null(creator.CreateCertificateDataObjectFromBuildingNonResidential(null));
            Assert.Null(creator.CreateCertificateDataObjectFromBuildingResidential(noGEGResults));
            Assert.Null(creator.CreateCertificateDataObjectFromBuildingNonResidential(noGEGResults));
            Assert.Null(creator.CreateCertificateDataObjectFromBuildingResidential(notCalculated));
            Assert.Null(creator.CreateCertificateDataObjectFromBuildingNonResidential(notCalculated));
        }

        [Fact]
        public void EnEVCertificatesFollowTheKindOfBuildingAndValidate()
        {
            var creator = new CreateCertificateEnEV();

            EnEV.EnEVDaten residential = creator.CreateCertificateDataObjectFromBuildingResidential(CalculatedBuilding(false));
            // The fixture differs only in pNonResidential, yet the kind of data object comes from
            // the method called. The residential call is expected to yield WohngebaeudeDaten.
            EnEV.EnEVDaten nonResidential = creator.CreateCertificateDataObjectFromBuildingNonResidential(CalculatedBuilding(true));

            Assert.IsType<EnEV.WohngebaeudeDaten>(residential.EnergieausweisDaten.Item);
            string residentialFile = WrittenAndValid("enev_wg.xml", f => creator.WriteCertificateXML(residential, f), creator.ValidateCertificateXml);
            string nonResidentialFile = WrittenAndValid("enev_nwg.xml", f => creator.WriteCertificateXML(nonResidential, f), creator.ValidateCertificateXml);
            Assert.Equal("100", Value(residentialFile, "PrimaerenergiebedarfAN"));
            // The same office profile becomes Nutzung=2 in the EnEV format, while the GEG format
            // uses an enum name.
            AssertValues(nonResidentialFile, "PrimaerenergiebedarfNGF=200", "Nutzung=2");
        }

        [Fact]
        public void EnEVConsumptionSkeletonsCarryConsumptionDataAndValidate()
        {
            var creator = new CreateCertificateEnEV();

            EnEV.EnEVDaten residential = creator.CreateCertificateDataObjectForConsumptionResidential();
            EnEV.EnEVDaten nonResidential = creator.CreateCertificateDataObjectForConsumptionNonResidential();

            // The consumption skeletons hold consumption data in the building item's own Item, not
            // demand data.
            Assert.IsType<EnEV.WohngebaeudeVerbrauchsDaten>(residential.EnergieausweisDaten.ItemWohngebaeudeDaten.Item);
            Assert.IsType<EnEV.NichtwohngebaeudeVerbrauchsDaten>(nonResidential.EnergieausweisDaten.ItemNichtwohngebaeudeDaten.Item);
            WrittenAndValid("enev_v_wg.xml", f => creator.WriteCertificateXML(residential, f), creator.ValidateCertificateXml);
            WrittenAndValid("enev_v_nwg.xml", f => creator.WriteCertificateXML(nonResidential, f), creator.ValidateCertificateXml);
        }

        [Fact]
        public void EnEVCertificateIsNullWithoutBuildingOrResults()
        {
            var creator = new CreateCertificateEnEV();
            DIN18599Building notCalculated = CalculatedBuilding(false);
            // Only the final energy is zeroed here. For EnEV that alone is expected to make both
            // creators return null.
            notCalculated.FinalEnergy.TotalFinalEnergy.Q_f_in.fValue = 0f;

            Assert.Null(creator.CreateCertificateDataObjectFromBuildingResidential(null));
            Assert.Null(creator.CreateCertificateDataObjectFromBuildingNonResidential(null));
            Assert.Null(creator.CreateCertificateDataObjectFromBuildingResidential(notCalculated));
            Assert.Null(creator.CreateCertificateDataObjectFromBuildingNonResidential(notCalculated));
        }

        [Fact]
        public void BEGConfirmationCarriesTheResultsAndValidates()
        {
            var creator = new CreateCertificateBEG();

            BEG_KfW_antragsbestaetigung.antragsbestaetigung data = creator.CreateCertificateDataObjectFromBuilding(CalculatedBuilding(false));

            // gebaeudenutzflaeche 150 and fensterflaeche 20 come from the zone area and the one
            // window. referenzgebaeude is 16000/150 rounded to one decimal.
            string file = WrittenAndValid("beg.xml", f => creator.WriteCertificateXML(data, f), creator.ValidateCertificateXml);
            // the zone's flat thermal-bridge surcharge of 0.10 W/(m²K) (Simplified_Detailed)
            AssertValues(file, "gebaeudenutzflaeche=150", "fensterflaeche=20", "referenzgebaeude=106.7", "primaerenergie=5000", "pauschalerwert=0.10");
        }

        [Fact]
        public void BEGConfirmationIsNullWhenFillingItFails()
        {
            DIN18599Building building = CalculatedBuilding(false);
            // Without the renewable unit the filling fails. The job is expected to return null
            // instead of throwing.
            building.UnitRenewable = null;

            Assert.Null(new CreateCertificateBEG().CreateCertificateDataObjectFromBuilding(building));
        }

        [Fact]
        public void BEGConfirmationIsNullWithoutBuildingOrResults()
        {
            var creator = new CreateCertificateBEG();
            DIN18599Building notCalculated = CalculatedBuilding(false);
            // 0.05 kWh of final energy is still expected to count as not calculated, so the check
            // is not a test for exactly zero.
            notCalculated.FinalEnergy.TotalFinalEnergy.Q_f_in.fValue = 0.05f;
            DIN18599Building noFinalEnergy = CalculatedBuilding(false);
            noFinalEnergy.FinalEnergy = null;

            Assert.Null(creator.CreateCertificateDataObjectFromBuilding(null));
            Assert.Null(creator.CreateCertificateDataObjectFromBuilding(notCalculated));
            Assert.Null(creator.CreateCertificateDataObjectFromBuilding(noFinalEnergy));
        }

        [Fact]
        public void RenovationRoadmapCarriesTheResultsAndItsPackagesAndValidates()
        {
            var creator = new CreateCertificateSFP();
            DIN18599Building building = CalculatedBuilding(false);
            var package = new SFP.TMassnahmenpaket();

            SFP.TiSFPProjekt data = creator.CreateCertificateDataObjectFromBuildingResidential(building);
            // AddModernisation is expected to append the package to data.massnahmenpakete and to
            // fill its balance from the building, including AN = 150.
            creator.AddModernisation(data, package, building);

            Assert.Same(package, Assert.Single(data.massnahmenpakete));
            Assert.Equal(150, package.bilanz.allgemein.AN);
            string file = WrittenAndValid("isfp.xml", f => creator.WriteCertificateXML(data, f), creator.ValidateCertificateXml);
            // Qp_spez=100 is the EnEV residential 15000 kWh/a over 150 m².
            AssertValues(file, "U_wand=0.21000001", "Qp_spez=100", "energietraegerName=Erdgas");
        }

        [Fact]
        public void RenovationRoadmapNeedsAnEnEVCalculation()
        {
            DIN18599Building building = CalculatedBuilding(false);
            // Only the calculation standard changes. Both roadmap methods are expected to throw on
            // it, even though the EnEV results are still set.
            building.ResultsParameterBuilding.enumCalculationDoneAccordingTo = "GEG20";

            Assert.Throws<NotSupportedException>(() => new CreateCertificateSFP().CreateCertificateDataObjectFromBuildingResidential(building));
            Assert.Throws<NotSupportedException>(() => new CreateCertificateSFP().AddModernisation(new SFP.TiSFPProjekt(), new SFP.TMassnahmenpaket(), building));
        }

        [Theory]
        [InlineData("GEG")]
        [InlineData("EnEV")]
        [InlineData("BEG")]
        [InlineData("SFP")]
        public void FileWithAMissingOrWrongElementDoesNotValidate(string pKind)
        {
            DIN18599Building building = CalculatedBuilding(false);
            string file = TempFile(pKind + ".xml");
            Func<string, string> validate;
            Func<string> details;
            string element;
            // Each kind writes the fixture's residential record and names an element the schema
            // requires, which is then removed.
            switch (pKind)
            {
                case "GEG":
                    var geg = new CreateCertificateGEG();
                    geg.WriteCertificateXML(geg.CreateCertificateDataObjectFromBuildingResidential(building), file);
                    validate = geg.ValidateCertificateXml; details = geg.GetDetailErrors; element = "Bruttovolumen";
                    break;
                case "EnEV":
                    var enev = new CreateCertificateEnEV();
                    enev.WriteCertificateXML(enev.CreateCertificateDataObjectFromBuildingResidential(building), file);
                    validate = enev.ValidateCertificateXml; details = enev.GetDetailErrors; element = "Bruttovolumen";
                    break;
                case "BEG":
                    var beg = new CreateCertificateBEG();
                    beg.WriteCertificateXML(beg.CreateCertificateDataObjectFromBuilding(building), file);
                    validate = beg.ValidateCertificateXml; details = beg.GetDetailErrors; element = "gebaeudevolumen";
                    break;
                default:
                    var sfp = new CreateCertificateSFP();
                    sfp.WriteCertificateXML(sfp.CreateCertificateDataObjectFromBuildingResidential(building), file);
                    validate = sfp.ValidateCertificateXml; details = sfp.GetDetailErrors; element = "AN";
                    break;
            }
            // The untouched file must validate first; otherwise the failures below would not show
            // that the edit caused them.
            Assert.Equal("", validate(file));

            XDocument missing = XDocument.Load(file);
            foreach (XElement theElement in missing.Descendants())
            {
                // The loop stops at the first match, so only one occurrence is removed and the
                // live tree is not walked further after the change.
                if (theElement.Name.LocalName == element) { theElement.Remove(); break; }
            }
            missing.Save(file);
            Assert.NotEqual("", validate(file));
            // details is called after validate, in the same order as CertificateWriter.Result, and
            // must name the removed element.
            Assert.Contains(element, details());

            XDocument wrong = XDocument.Load(file);
            // The unknown element takes the root's namespace, so the schema meets an element it
            // does not define within its own namespace.
            wrong.Root.Add(new XElement(wrong.Root.Name.Namespace + "Unbekannt", "1"));
            wrong.Save(file);
            Assert.NotEqual("", validate(file));
        }

        [Fact]
        public void TextReportListsTheBuildingAndZoneResults()
        {
            string report = new CreateOutputGG().CreateOutputForGuetegemeinschaft(CalculatedBuilding(false), "Software", "Hersteller", "Bearbeiter");

            // CertificateWriter treats a report that starts with "[encoding]" as written without
            // error.
            Assert.StartsWith("[encoding]", report);
            Assert.Contains("Software = Software", report);
            Assert.Contains("AN = 150.000", report);
            // QS is 30 kWh × 30 days × 12 months, and Qh is the zone's 12000, both printed with
            // three decimals.
            Assert.Contains("QS = 10800.000", report);
            Assert.Contains("Qh = 12000.000", report);
            Assert.Contains("[Gebäudezone]", report);
            Assert.Contains("Zonenbezeichnung = Wohnen", report);
        }

        [Fact]
        public void ExampleWritesAValidGEGFileFromTheCalculatedSample()
        {
            var kernel = new GalriMex.KernelGEG20();
            DIN18599Building building = new Example.BuildingBuilder(Example.BuildingFile.Read(Path.Combine(AppContext.BaseDirectory, "sample.building")), kernel.NewBuilding()).Build();
            kernel.DistributeConstructionElementsFromBuildingToZones(building);
            kernel.CalculateHeatTransferToGroundDIN13370(building);
            // CalculateForGEG20 returns the reference building. null would mean the calculation
            // failed.
            Assert.NotNull(kernel.CalculateForGEG20(building));

            // The sample was calculated with GEG 2020, so Write produces only the GEG file and the
            // text report, with the GEG file first.
            var files = Example.CertificateWriter.Write(building, TempFile("certificates"));

            // the GEG file and the text report; the GEG file validates
            Assert.Equal(2, files.Count);
            Assert.EndsWith("_GEG.xml", files[0].Key);
            Assert.Equal("", files[0].Value);
            ResultsGEG20BuildingResidential results = building.ResultsGEG20.Residential;
            // Rounding to one decimal away from zero with the invariant culture yields the same
            // text the certificate holds for primary energy per A_N.
            Assert.Equal(Math.Round(results.fQ_p_exist / results.fA_N, 1, MidpointRounding.AwayFromZero).ToString(System.Globalization.CultureInfo.InvariantCulture), Value(files[0].Key, "PrimaerenergiebedarfAN"));
            // the floor on the ground is an opaque element of the certificate
            Assert.Contains(XDocument.Load(files[0].Key).Descendants(), e => e.Name.LocalName == "Flaechenbezeichnung" && e.Value == "BO");
        }

        [Fact]
        public void TextReportNeedsABuildingAndItsBalance()
        {
            DIN18599Building notCalculated = CalculatedBuilding(false);
            P0Zone zone = notCalculated.Zones[0];
            zone.P2Results = null;

            // FormatOutput gives "INVALID_BUILDING" without a building. A zone without its balance
            // makes the job return "Berechnung nicht ausgeführt", which CertificateWriter would
            // list as the report's error, since it does not start with "[encoding]".
            Assert.Equal("INVALID_BUILDING", Worker_OutputGG.FormatOutput(null, null, "Software", "Hersteller", "Bearbeiter"));
            Assert.Equal("Berechnung nicht ausgeführt", new CreateOutputGG().CreateOutputForGuetegemeinschaft(notCalculated, "Software", "Hersteller", "Bearbeiter"));
        }

        // The example's sample, calculated by a kernel and written to certificate files as the
        // example does, with its lines changed by pLine and pAdded added.
        private static (DIN18599Building Building, Dictionary<string, string> Files) ExampleCertificates(Example.IExampleKernel pKernel, Func<string, string> pLine, params string[] pAdded)
        {
            // The lines are parsed from memory rather than read from the file, so pLine can change
            // them and pAdded can extend them.
            IEnumerable<string> lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "sample.building")).Select(pLine).Concat(pAdded);
            DIN18599Building building = new Example.BuildingBuilder(Example.BuildingFile.Parse(lines), pKernel.NewBuilding()).Build();
            pKernel.DistributeElementsToZones(building);
            pKernel.CalculateHeatTransferToGround(building);
            Assert.True(pKernel.Calculate(building) >= 0);
            // every file validates; each by the end of its name (_GEG.xml, _BEG.xml, _EnEV.xml, _report.txt)
            List<KeyValuePair<string, string>> files = Example.CertificateWriter.Write(building, TempFile("certificates"));
            // Every file must carry "", including the text report, whose value is "" only when it
            // starts with "[encoding]".
            Assert.All(files, f => Assert.Equal("", f.Value));
            // Each file is keyed by its name from the last underscore on. For example, a path
            // ending in "_GEG20_GEG.xml" is keyed "_GEG.xml", whatever the object ID contains.
            return (building, files.ToDictionary(f => f.Key.Substring(f.Key.LastIndexOf('_')), f => f.Key));
        }

        // The sample as a house with a better envelope, an electric brine heat pump inside the
        // envelope for heating and hot water (storage without circulation), ventilation with heat
        // recovery and the owner's declaration that the heat pump meets the requirements (BEG 2021).
        private static readonly Lazy<(DIN18599Building Building, Dictionary<string, string> Files)> HeatPumpHouseBEG21 = new Lazy<(DIN18599Building, Dictionary<string, string>)>(() =>
            ExampleCertificates(new Example.GEGKernel("BEG21", new GalriMex.KernelGEG20(), (k, b) => k.CalculateForBEG21(b), true),
                l => l.StartsWith("heating ") ? "heating generator=heat-pump source=brine carrier=id_Electrical location=inside"
                    : l.StartsWith("enev ") ? l + " s2_heatpump=yes"
                    : l.Replace("U=0.28", "U=0.18").Replace("U=1.3 ", "U=0.9 ").Replace("U=0.35", "U=0.25").Replace("U=0.20", "U=0.14").Replace("circulation=yes", "circulation=no"),
                "ventilation heat_recovery=yes n_supply=0.4 n_exhaust=0.45"));

        // The sample as an office with a low-temperature gas boiler, cooling and lighting.
        private static Func<string, string> Office => l => l.Replace("use=residential", "use=office").Replace("condensing-boiler", "low-temperature-boiler");

        /// <summary>
        /// Lazy calculates and writes the office only when a test first reads it. Tests that share
        /// it see the same building and files.
        /// </summary>
        private static readonly Lazy<(DIN18599Building Building, Dictionary<string, string> Files)> OfficeGEG20 = new Lazy<(DIN18599Building, Dictionary<string, string>)>(() =>
            ExampleCertificates(new Example.GEGKernel("GEG20", new GalriMex.KernelGEG20(), (k, b) => k.CalculateForGEG20(b), false), Office, "cooling EER=3", "lighting power=10"));

        private static float Number(string pFile, string pElement)
        {
            // float.Parse throws when Value returns null, so a missing element fails the test
            // instead of reading as 0.
            return float.Parse(Value(pFile, pElement), CultureInfo.InvariantCulture);
        }

        // The value of a "name = value" line of the text report.
        private static float ReportValue(string pReport, string pName)
        {
            // First throws when no line starts with "name = ". The number is the text after the
            // name and the three characters " = ".
            string line = File.ReadAllLines(pReport).First(l => l.StartsWith(pName + " = "));
            return float.Parse(line.Substring(pName.Length + 3), CultureInfo.InvariantCulture);
        }

        [Fact]
        public void GEGCertificateNamesTheCalculatedGeneratorsAndEnvelope()
        {
            string house = HeatPumpHouseBEG21.Value.Files["_GEG.xml"];
            string office = OfficeGEG20.Value.Files["_GEG.xml"];

            // the electric brine heat pump for heating and hot water, inside the envelope; the
            // example's air tightness category index 1 (n50 4/h) is category II
            AssertValues(house, "HeizwaermeerzeugerTyp18599=ElektrischangetriebeneSoleWasserHeizungswaermepumpe",
                "TrinkwarmwassererzeugerTyp18599=ElektrischangetriebeneSoleWasserWaermepumpe", "HeizsysteminnerhalbHuelle=true",
                "Luftdichtheit=GebaeudekategorieII");
            // a final energy from 30 to 50 kWh/(m²a) is class A of the format (A+ below 30)
            Assert.InRange(Number(house, "EndenergiebedarfGesamt"), 30f, 49.9f);
            // The house's final energy lies in the 30 to 50 kWh/(m²a) band of class A.
            Assert.Equal("A", Value(house, "Energieeffizienzklasse"));
            // the office's electricity for cooling and lighting
            Assert.True(Number(office, "EndenergiebedarfStromNGF") > 0);
            // Only the start of the generator type is checked, since the enum name goes on beyond
            // "NiedertemperaturHeizkessel".
            Assert.StartsWith("NiedertemperaturHeizkessel", Value(office, "HeizwaermeerzeugerTyp18599"));
            // the example's constant-temperature and condensing boiler (burner type not set)
            P58HeatGeneratorComponent generator = OfficeGEG20.Value.Building.UnitHeating.Values.Single().Generators.Single();
            var boiler = (P58HeatGeneratorBoiler)generator.Generator;
            // The shared office's boiler type is changed to probe GetHeatGeneratorType. The saved
            // type is written back at the end for the other tests that read this building.
            short lowTemperature = boiler.enumBoilerType;
            boiler.enumBoilerType = P58Enums.HeatGeneratorBoilerType.ConstantTemperatureBoiler;
            Assert.Equal(GEG.HeizwaermeerzeugerTyp18599enum.StandardHeizkesselalsGasSpezialHeizkessel, TorlaFen.Utilities.TransferBuildingDataGEG.GetHeatGeneratorType(generator));
            boiler.enumBoilerType = P58Enums.HeatGeneratorBoilerType.Condensing;
            Assert.Equal(GEG.HeizwaermeerzeugerTyp18599enum.BrennwertkesselOelGas, TorlaFen.Utilities.TransferBuildingDataGEG.GetHeatGeneratorType(generator));
            boiler.enumBoilerType = lowTemperature;
        }

        [Fact]
        public void BEGConfirmationCreditsTheHeatPumpsEnvironmentalHeat()
        {
            string beg = HeatPumpHouseBEG21.Value.Files["_BEG.xml"];

            // The BEG confirmation is expected to credit some environmental heat, with a bounded
            // range rather than a fixed number.
            Assert.InRange(Number(beg, "umweltwaerme"), 0.01f, 1f);
        }

        [Fact]
        public void BEGConfirmationSumsTheWindowsOfBothStoreysAndNoSolarHeat()
        {
            // the sample's 26 m² of windows, shared by floor area between its two zones
            AssertValues(HeatPumpHouseBEG21.Value.Files["_BEG.xml"], "fensterflaeche=26", "waermeabgabe=0");
        }

        [Fact]
        public void CertificatesNameTheElectricityOfTheOfficesChiller()
        {
            (DIN18599Building building, Dictionary<string, string> files) = ExampleCertificates(new Example.EnEVKernel(true, false, false), Office, "cooling EER=3", "lighting power=10");

            // The GEG format names the chiller's electricity carrier "Stromnetzbezogen". The EnEV
            // file of the same office, calculated by the EnEV kernel, names it
            // "allgemeinerStrommix".
            Assert.Equal("Stromnetzbezogen", ChillerCarrier(OfficeGEG20.Value.Files["_GEG.xml"]));
            Assert.Equal("allgemeinerStrommix", ChillerCarrier(files["_EnEV.xml"]));
        }

        private static string ChillerCarrier(string pFile)
        {
            // The first Kaelteanlage in the file, then its first direct child named
            // Energietraeger, so carriers nested deeper are not read.
            return XDocument.Load(pFile).Descendants().First(e => e.Name.LocalName == "Kaelteanlage").Elements().First(e => e.Name.LocalName == "Energietraeger").Value;
        }

        [Fact]
        public void EnEVNonResidentialCertificateCarriesTheOfficesEnergies()
        {
            (DIN18599Building building, Dictionary<string, string> files) = ExampleCertificates(new Example.EnEVKernel(true, false, false), Office, "cooling EER=3", "lighting power=10");
            string enev = files["_EnEV.xml"];

            ResultsEnev09BuildingNonResidential results = building.ResultsEnEV13.NonResidential;
            // The office's EnEV file is expected to hold exactly two EnergietraegerListe elements.
            Assert.Equal(2, XDocument.Load(enev).Descendants().Count(e => e.Name.LocalName == "EnergietraegerListe"));
            Assert.True(Number(enev, "EndenergiebedarfWaermeNGF") > 0);
            Assert.True(Number(enev, "EndenergiebedarfStromNGF") > 0);
            // Math.Round without a mode rounds halves to even, unlike the away-from-zero rounding
            // used for the GEG file. The 0.01 tolerance covers the gap between float and double.
            Assert.Equal(Math.Round(results.fQ_p_exist / results.fA_NGF, 1), Number(enev, "PrimaerenergiebedarfNGF"), 0.01);
            Assert.Equal(Math.Round(results.fQ_p_max / results.fA_NGF, 1), Number(enev, "PrimaerenergiebedarfHoechstwertNeubau"), 0.01);
        }

        [Fact]
        public void TextReportCarriesTheSystemsLossesAndCO2()
        {
            string house = HeatPumpHouseBEG21.Value.Files["_report.txt"];
            string office = OfficeGEG20.Value.Files["_report.txt"];

            // the losses of the pipes and the storage inside the envelope (2018 calculation), the
            // office boiler's losses; the transmission to the outside and the ground
            Assert.True(ReportValue(house, "Ql,h,d,Jan") > 0);
            Assert.True(ReportValue(house, "Ql,w,d,Jan") > 0);
            Assert.True(ReportValue(house, "Ql,w,s,Jan") > 0);
            Assert.True(ReportValue(house, "QI,w,s") > 0);
            Assert.True(ReportValue(office, "Ql,h,g,Jan") > 0);
            Assert.True(ReportValue(office, "QI,h,g") > 0);
            Assert.True(ReportValue(house, "HT,d") > 0);
            Assert.True(ReportValue(house, "HT,s") > 0);
            // the CO2 of the carriers, as the GEG results have it, per m² A_N
            ResultsGEG20BuildingResidential results = HeatPumpHouseBEG21.Value.Building.ResultsGEG20.Residential;
            // The report's CO2 is the GEG residential CO2 total divided by A_N.
            Assert.Equal(results.CO2_tot.fValue / results.fA_N, ReportValue(house, "CO2"), 0.01f);
        }

        [Fact]
        public void BEGConfirmationCountsTheSolarCollectorAreaOnce()
        {
            // 8 m² of solar collectors for hot water; the GEG 2020 use of renewable energies with a
            // solar keymark records the system by its generator and by the total collector area
            DIN18599Building building = CalculatedBuilding(false);
            // An 8 m² collector in a new hot-water unit, linked to its solar generator by ID and
            // by reference.
            P58HeatGeneratorSolar solarType = building.NewHeatGeneratorSolar("S1", "Solar");
            P58HeatGeneratorSolarComponent solar = building.NewUnitDHW("D1", "Trinkwarmwasser").NewGeneratorSolar("SC1", "Solar");
            solar.strGeneratorID = solarType.strObjectID;
            solar.Generator = solarType;
            solar.fA_c = 8f;
            var measures = building.ResultsGEG20.Residential.UseOfRenewableEnergies.Measures;
            measures.Add(new DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureSolar { strGeneratorID = "SC1" });
            // The same system is recorded twice among the measures, once by its generator ID and
            // once by the total area. The confirmation must give 8 m², not 16.
            measures.Add(new DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureSolar { fA_c_total = 8f });

            BEG_KfW_antragsbestaetigung.antragsbestaetigung data = new CreateCertificateBEG().CreateCertificateDataObjectFromBuilding(building);

            Assert.Equal(8m, data.energieeffizienzangaben.solarthermischeanlage.kollektoren.kollektorengroesse);
        }

        [Fact]
        public void RenovationRoadmapCountsAGlazedElementAsGlazingNotAsFloor()
        {
            // a glazed element of its own (Fx type window, 12 m² at U 1.1) facing the outside air
            DIN18599Building building = CalculatedBuilding(false);
            var glazing = new P0ConstructionElement { strObjectID = "T1", strName = "Glasfläche", fA = 12f, strAdjacentZoneID1 = "Z1" };
            // An element of window type, on its own rather than set in a wall, is expected to
            // count as glazing (A_DFF 12, U_DFF 1.1) and to add nothing to A_boden.
            glazing.Fx.enumConstructionElementType = (short)P2Enums.ConstructionElementType.oTypeWindow;
            glazing.ResultsParameter = new P2ResultsParameterConstructionElement { fU = 1.1f };
            glazing.ResultsCe_Zone1 = new P2ResultsTransmissionAndSolar { strZoneID = "Z1", enAdjacentToCaseHeating = P2Enums.AdjacentTo.Ambient };
            building.Zones[0].ConstructionElements.Add(glazing.strObjectID, glazing);

            SFP.TBilanzKennwerteBauteile elements = new CreateCertificateSFP().CreateCertificateDataObjectFromBuildingResidential(building).bilanz.bauteile;

            Assert.Equal(0f, elements.A_boden);
            Assert.Equal(12f, elements.A_DFF);
            Assert.Equal(1.1f, elements.U_DFF, 0.001f);
        }

        [Fact]
        public void RenovationRoadmapDescribesTheHeatingByItsLargestUnitAndComponent()
        {
            // beside the 18 kW boiler of 2012 (12000 kWh/a, 12000 kWh of output) a smaller
            // component of 1995 in its unit and a smaller unit, a 6 kW boiler of 2020 (3000 kWh/a)
            DIN18599Building building = CalculatedBuilding(false);
            // The existing unit keeps its 18 kW and 12000 kWh/a. The 1995 component, at 100 kWh a
            // month, is smaller than the 2012 boiler's 1000.
            P5HeatGenerationUnit unit = building.UnitHeating.Values.Single();
            var oldBoiler = new P58HeatGeneratorBoiler { strObjectID = "G2", strName = "Altkessel", sGeneratorAge = 1995 };
            var oldComponent = new P58HeatGeneratorBoilerComponent { strObjectID = "GC2", strName = "Altkessel", strGeneratorID = "G2", Generator = oldBoiler, strEnergySource = "id_NaturalGas", AmbientTemperature = new P0AmbientTemperature() };
            oldComponent.fQ_outg_g.SetConstantValues(100f);
            unit.Generators.Add(oldComponent);
            // A second unit of 6 kW and 3000 kWh/a. It is expected in weitere as ", Zusatzheizung"
            // and not to replace the larger unit's power or year.
            P5HeatGenerationUnit small = building.NewUnitHeating("H2", "Zusatzheizung");
            var newBoiler = new P58HeatGeneratorBoiler { strObjectID = "G3", strName = "Neukessel", sGeneratorAge = 2020 };
            var newComponent = new P58HeatGeneratorBoilerComponent { strObjectID = "GC3", strName = "Neukessel", strGeneratorID = "G3", Generator = newBoiler, strEnergySource = "id_NaturalGas", AmbientTemperature = new P0AmbientTemperature() };
            newComponent.fQ_outg_g.SetConstantValues(250f);
            small.Generators.Add(newComponent);
            small.ResultsEnergy.Annual.fValue = 3000f;
            small.OperatingData = new P5OperatingData { fQdot_N = 6f };

            SFP.TBilanzKennwerteAnlageHzIst heating = new CreateCertificateSFP().CreateCertificateDataObjectFromBuildingResidential(building).bilanz.heizung;

            Assert.Equal(18f, heating.leistung);
            Assert.Equal("2012", heating.baujahr);
            Assert.Equal(", Zusatzheizung", heating.weitere);
        }

        [Fact]
        public void RenovationRoadmapDescribesTheHotWaterByTheUnitWithTheLargestEnergy()
        {
            // two gas flow heaters of 2005 (20 kW, 20000 kWh/a) and 2018 (10 kW, 15000 kWh/a),
            // each a unit of its own, beside the boiler of 2012 (12000 kWh/a, with hot water)
            DIN18599Building building = CalculatedBuilding(false);
            // Flow heaters of 20000 and 15000 kWh/a beside the boiler's 12000. The largest energy,
            // 20000, makes the 20 kW heater of 2005 the one described.
            AddGasFlowHeater(building, "D1", 2005, 20f, 20000f);
            AddGasFlowHeater(building, "D2", 2018, 10f, 15000f);

            SFP.TBilanzKennwerteAnlageTWIst hotWater = new CreateCertificateSFP().CreateCertificateDataObjectFromBuildingResidential(building).bilanz.tww;

            Assert.Equal(20f, hotWater.leistung);
            Assert.Equal("2005", hotWater.baujahr);
        }

        [Fact]
        public void RenovationRoadmapTakesTheHotWaterOutputFromTheUnitThatSuppliesIt()
        {
            // a 4 kW gas flow heater of 2018 (2000 kWh/a) makes the hot water; the larger boiler heats only
            DIN18599Building building = CalculatedBuilding(false);
            // With the boiler's monthly hot-water output set to 0, the 4 kW heater is chosen even
            // though its 2000 kWh/a is below the boiler's 12000.
            building.UnitHeating.Values.Single().Generators[0].fQ_outg_w_g.SetConstantValues(0f);
            AddGasFlowHeater(building, "D1", 2018, 4f, 2000f);

            SFP.TBilanzKennwerteAnlageTWIst hotWater = new CreateCertificateSFP().CreateCertificateDataObjectFromBuildingResidential(building).bilanz.tww;

            Assert.Equal(4f, hotWater.leistung);
            Assert.Equal("2018", hotWater.baujahr);
        }

        // a hot-water unit of its own: one gas flow heater of the given year, rated power (kW) and annual energy (kWh)
        private static void AddGasFlowHeater(DIN18599Building pBuilding, string pID, short pYear, float pPower, float pEnergy)
        {
            P8DHWGenerationUnit unit = pBuilding.NewUnitDHW(pID, "Durchlauferhitzer " + pID);
            var heater = new P8DHWGeneratorGasFlowHeaterComponent { strObjectID = pID + "C", strName = pID, Generator = new P8DHWGeneratorGasFlowHeater { strObjectID = pID + "G", sGeneratorAge = pYear }, strEnergySource = "id_NaturalGas" };
            // The annual energy is spread evenly over the months. For example, 20000 kWh/a gives
            // about 1666.7 kWh a month.
            heater.fQ_outg_g.SetConstantValues(pEnergy / 12f);
            unit.Generators.Add(heater);
            unit.ResultsEnergy.Annual.fValue = pEnergy;
            unit.OperatingData.fQdot_N = pPower;
        }

        [Fact]
        public void NonResidentialCertificatesCreditThePVElectricity()
        {
            // an office whose electricity, in the non-residential results of GEG and EnEV only, has
            // 1200 kWh/a from PV
            DIN18599Building building = CalculatedBuilding(true);
            building.NewEnergySource("id_Electrical", "Strom", P1Enums.CategoryEnergySource.ElectricPower, P1Enums.TypeOfEnergySource.In, 1.8f, 1.8f, 1f);
            var lighting = new P1FinalEnergyValues { strEnergySourceID = "id_Electrical" };
            // 600 kWh/a of lighting electricity in the building's final energy, beside the PV
            // credit set only in the GEG and EnEV results.
            lighting.Q_f.fValue = lighting.Q_f_in.fValue = 600f;
            building.FinalEnergy.FinalEnergyByEnergySource.Add("id_Electrical", lighting);
            var electricity = new ResultsEnEVEnergySummaryFinalEnergy { strObjectID = "id_Electrical", strEnergySourceID = "id_Electrical" };
            // 100 kWh of production in each of the 12 months. After AddUp these sum to the 1200
            // kWh/a that both certificates must credit as local renewable electricity.
            electricity.fQ_prod_x.SetConstantValues(100f);
            electricity.AddUp();
            building.ResultsGEG20.NonResidential.htFinalEnergyByEnergySource_Exist.Add("id_Electrical", electricity);
            building.ResultsEnEV13.NonResidential.htFinalEnergyByEnergySource_Exist.Add("id_Electrical", electricity);

            var geg = new CreateCertificateGEG();
            var enev = new CreateCertificateEnEV();
            GEG.GEGDaten gegData = geg.CreateCertificateDataObjectFromBuildingNonResidential(building);
            EnEV.EnEVDaten enevData = enev.CreateCertificateDataObjectFromBuildingNonResidential(building);

            AssertValues(WrittenAndValid("geg_pv.xml", f => geg.WriteCertificateXML(gegData, f), geg.ValidateCertificateXml), "angerechneterlokalererneuerbarerStrom=1200");
            AssertValues(WrittenAndValid("enev_pv.xml", f => enev.WriteCertificateXML(enevData, f), enev.ValidateCertificateXml), "angerechneterlokalererneuerbarerStrom=1200");
        }

        [Fact]
        public void GEGCertificateGivesTheWarmerBandForAWaterChillerWithA7DegreeFlow()
        {
            // the example's chiller is water-cooled; its flow of 7 °C is above 6/12
            string geg = ExampleCertificates(new Example.GEGKernel("GEG20", new GalriMex.KernelGEG20(), (k, b) => k.CalculateForGEG20(b), false), Office, "cooling EER=3 supply=7 return=12").Files["_GEG.xml"];

            // A flow of 7 °C is warmer than the 6/12 band, so the primary circuit is expected as
            // ueber612.
            AssertValues(geg, "KaelteverteilungPrimaerkreisTemperatur=ueber612");
        }

        [Fact]
        public void GEGAgeClassesStartIn2003And2010()
        {
            // 2005 falls in the class starting in 2003, and 2012 in the class starting in 2010.
            Assert.Equal(GEG.Altersklasseenum.Item20032009, TorlaFen.Utilities.TransferBuildingDataGEG.GetAltersklasseFromAge(2005));
            Assert.Equal(GEG.Altersklasseenum.Item20102016, TorlaFen.Utilities.TransferBuildingDataGEG.GetAltersklasseFromAge(2012));
        }
    }
}
