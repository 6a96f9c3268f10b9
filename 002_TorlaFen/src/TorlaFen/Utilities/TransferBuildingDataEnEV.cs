/*
 * Converts a calculated DIN 18599 building model and its EnEV result set into an EnEVDaten
 * energy-certificate record, in either a non-residential or a residential form. The two Set entry
 * points check the calculation mode, pick the EnEV13 results and create the building-level and
 * certificate objects. They then hand off to AddNonResidentialData or AddResidentialData, which
 * fill a demand-data object by calling the Get and Add helpers below. Those helpers read zones,
 * construction elements, generation units, circuits and result tables from the building, and map
 * the model's enumeration codes onto the certificate's enumerations. They round floats to int or
 * to a decimal with a fixed number of places. All members are static and share no state, so the
 * only order the code needs is that the building already carries its calculated results when a Set
 * method is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.P2HeatingCooling;
using TorlaFen.DataModel.EnEV;
using DIN18599DataModel.EnEV;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using TorlaFen.DataModel;
using DIN18599DataModel.P7Cooling;
using DIN18599DataModel.P4Lighting;

namespace TorlaFen.Utilities
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public static class TransferBuildingDataEnEV
    {
        /// <summary>
        /// Fills pDataObject as a non-residential certificate. Only the calculation modes "EnEV13"
        /// and "EnEV16" are accepted, and any other value throws before pDataObject is touched.
        /// GebaeudebezogeneDaten and EnergieausweisDaten are replaced with new objects, so anything
        /// they held before is dropped. The non-residential detail object is created here and
        /// filled by AddNonResidentialData from the same result set.
        /// </summary>
        public static void SetEnEVDataObjectFromDIN1899Building_NonResidential(EnEVDaten pDataObject, DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
        {
            ResultsEnEV09Building pEnEVResults = null;

            // The mode is kept as a string, so the test is an exact, case-sensitive comparison:
            // "enev16" or a value with a trailing space lands in the exception branch.
            string strUsedEnEVVersion = pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo;
            if (strUsedEnEVVersion == "EnEV13"
                || strUsedEnEVVersion == "EnEV16")
            {
                // Both accepted modes read the same ResultsEnEV13 object; nothing here
                // distinguishes EnEV16 results from EnEV13 results.
                pEnEVResults = pBuilding.ResultsEnEV13;
            }
            else
            {
                // This throw sits before the try block, so an unsupported mode is not written to
                // the console the way errors raised while filling the record are.
                throw new NotImplementedException();
            }

            // Exceptions raised while filling the record are written to the console and
            // rethrown.
            try
            {
                pDataObject.GebaeudebezogeneDaten = new GebaeudebezDaten();
                // Every diagram value is a result divided by NonResidential.fA_NGF, so a zero net
                // floor area reaches Utilities.dec as an infinite or NaN float.
                pDataObject.GebaeudebezogeneDaten.NWGDiagrammDaten = GetNWGDiagrammDaten(pBuilding, pEnEVResults);

                pDataObject.EnergieausweisDaten = new anonymeEnEVDaten();

                // Only two issue reasons are ever produced: existing buildings count as
                // modernisation or extension, and every other building counts as new construction.
                if (pBuilding.InputEnEV.bIsExistingBuilding)
                    pDataObject.EnergieausweisDaten.Ausstellungsanlass = Anlassenum.ModernisierungErweiterung;
                else
                    pDataObject.EnergieausweisDaten.Ausstellungsanlass = Anlassenum.Neubau;

                // DatenerhebungAussteller is always reported as false by this converter, whatever
                // the building holds.
                pDataObject.EnergieausweisDaten.DatenerhebungAussteller = false;

                NichtwohngebaeudeDaten pNichtwohngebaeudeDaten = new NichtwohngebaeudeDaten();
                // Item is assigned before the detail object is filled, so if AddNonResidentialData
                // throws partway, the record already points at a partly filled object when the
                // exception leaves this method.
                pDataObject.EnergieausweisDaten.Item = pNichtwohngebaeudeDaten;
                AddNonResidentialData(pNichtwohngebaeudeDaten, pBuilding, pEnEVResults);
                
            }
            catch(Exception eEx)
            {
                // Only the message is printed. The bare throw that follows rethrows the same
                // exception object, so callers still see the original stack trace.
                Console.WriteLine(eEx.Message);
                throw;
            }
        }

        /// <summary>
        /// Residential counterpart of the non-residential entry point, with the same mode check and
        /// the same replacement of both top-level objects. It differs in two ways: it produces no
        /// diagram data, and it fills the residential detail from just one zone, the first zone not
        /// flagged as non-residential.
        /// </summary>
        public static void SetEnEVDataObjectFromDIN1899Building_Residential(EnEVDaten pDataObject, DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
        {
            ResultsEnEV09Building pEnEVResults = null;

            string strUsedEnEVVersion = pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo;
            if (strUsedEnEVVersion == "EnEV13"
                || strUsedEnEVVersion == "EnEV16")
            {
                pEnEVResults = pBuilding.ResultsEnEV13;
            }
            else
            {
                throw new NotImplementedException();
            }

            try
            {
                // The building-level object is created empty here; none of its members are set for
                // a residential certificate.
                pDataObject.GebaeudebezogeneDaten = new GebaeudebezDaten();
                //NWGDiagramm Daten are not required in case of a residential building

                pDataObject.EnergieausweisDaten = new anonymeEnEVDaten();

                if (pBuilding.InputEnEV.bIsExistingBuilding)
                    pDataObject.EnergieausweisDaten.Ausstellungsanlass = Anlassenum.ModernisierungErweiterung;
                else
                    pDataObject.EnergieausweisDaten.Ausstellungsanlass = Anlassenum.Neubau;

                pDataObject.EnergieausweisDaten.DatenerhebungAussteller = false;

                // A WohngebaeudeDaten item replaces whatever EnergieausweisDaten.Item held, in the
                // same slot the non-residential path fills with NichtwohngebaeudeDaten.
                WohngebaeudeDaten pWohngebaeudeDaten = new WohngebaeudeDaten();
                pDataObject.EnergieausweisDaten.Item = pWohngebaeudeDaten;
                // Returns null when no residential zone exists. AddResidentialData then fails on
                // pZone, and the error is logged and rethrown below.
                P0Zone pZone = GetFirstResidentialZone(pBuilding);
                AddResidentialData(pWohngebaeudeDaten, pBuilding, pZone, pEnEVResults);

            }
            catch (Exception eEx)
            {
                Console.WriteLine(eEx.Message);
                throw;
            }
        }

        /// <summary>
        /// Fills the non-residential certificate detail in blocks: envelope, heating, hot water,
        /// cooling and air handling, automation, energy carriers, totals, and renewable-heat data.
        /// Envelope lists and sink totals use every zone of the building, residential zones
        /// included, while the zone table keeps only non-residential zones. Per-area values divide
        /// by NonResidential.fA_NGF.
        /// </summary>
        public static void AddNonResidentialData(NichtwohngebaeudeDaten oNichtwohngebaeudeDaten, DIN18599Building pBuilding, ResultsEnEV09Building pEnEVResults)
        {
            // The main use category is always the fixed code "A"; no building value feeds it.
            oNichtwohngebaeudeDaten.HauptnutzungGebaeudekategorie = "A";
            // Math.Round with zero digits uses banker's rounding, so 1234.5 m² becomes 1234 and
            // 1235.5 m² becomes 1236 before the cast to int.
            oNichtwohngebaeudeDaten.Nettogrundflaeche = (int)Math.Round(pEnEVResults.NonResidential.fA_NGF, 0);

            NichtwohngebaeudeBedarfsDaten pBedarfsDaten = new NichtwohngebaeudeBedarfsDaten();
            oNichtwohngebaeudeDaten.Item = pBedarfsDaten;
            pBedarfsDaten.Bruttovolumen = (int)Math.Round(pEnEVResults.NonResidential.fV_e, 0);

            // The zones are copied in the order the Zones collection enumerates its values. That
            // order decides which zone is arrZones[0] for the air-tightness lookup below.
            P0Zone[] arrZones = new P0Zone[pBuilding.Zones.Count];
            pBuilding.Zones.Values.CopyTo(arrZones, 0);

            pBedarfsDaten.BauteilOpak = AddBauteileOpak(arrZones);
            pBedarfsDaten.BauteilTransparent = AddBauteileTransparent(arrZones);
            pBedarfsDaten.BauteilDach = AddBauteileRoof(arrZones);
            // Passing null as the zone makes GetHeatBridgeSurcharge return the area-weighted mean
            // surcharge over all zones rather than a single zone's value.
            pBedarfsDaten.Waermebrueckenzuschlag = GetHeatBridgeSurcharge(pBuilding, null);
            pBedarfsDaten.mittlereWaermedurchgangskoeffizienten = pEnEVResults.NonResidential.bIsMaxMeanUValueNotExceeded;
            // sType 0 selects transmission heat sinks, summed over all zones for the twelve months
            // and weighted by usage days.
            pBedarfsDaten.Transmissionswaermesenken = GetSinksOrSources(arrZones, 0);
            // Air tightness comes from the first zone only, whatever the other zones hold. A
            // building with no zones makes this index throw IndexOutOfRangeException.
            pBedarfsDaten.Luftdichtheit = GetAirTightnessCategory(arrZones[0]);
            // The zone table is ordered by net floor area, largest first, and contains only
            // non-residential zones.
            pBedarfsDaten.Zone = GetZonenDaten(pBuilding, arrZones, pEnEVResults);

            pBedarfsDaten.Heizsystem = AddHeatingSystem(pBuilding);
            // Heating buffer storage, design flow temperature and location inside the thermal
            // envelope are computed over all heating units of the building, not per zone.
            pBedarfsDaten.PufferspeicherNenninhalt = GetTotalHeatingStorageVolume(pBuilding);
            pBedarfsDaten.Auslegungstemperatur = GetHeatCircuitMaxTemperature(pBuilding);
            pBedarfsDaten.HeizsysteminnerhalbHuelle = GetHeatingSystemInsideThermalHull(pBuilding);

            pBedarfsDaten.Warmwasserbereitungssystem = AddDHWSystem(pBuilding);
            pBedarfsDaten.TrinkwarmwasserspeicherNenninhalt = GetTotalDHWStorageVolume(pBuilding);
            pBedarfsDaten.TrinkwarmwasserverteilungZirkulation = GetIsDHWCirculation(pBuilding);

            pBedarfsDaten.Kaelteanlage = AddCoolingSystem(pBuilding);
            // Both cooling coverage shares are fixed at 1 and do not come from the building model.
            pBedarfsDaten.DeckungsanteilRLTKuehlung = 1;
            pBedarfsDaten.DeckungsanteilDirekteRaumkuehlung = 1;
            pBedarfsDaten.RLTSystem = AddACSystem(pBuilding);

            pBedarfsDaten.Automatisierungsgrad = GetAutomatisierungsgrad(pBuilding);
            pBedarfsDaten.AutomatisierungsgradTechnischesGebaeudemanagement = GetAutomatisierungsgradTGM(pBuilding);
            // false selects the non-residential final-energy table when looking up the locally
            // produced electricity credited to the building.
            pBedarfsDaten.angerechneterlokalererneuerbarerStrom = GetNutzStromNGF(pEnEVResults, false);
            pBedarfsDaten.EnergietraegerListe = GetEnergietraegerDaten(pBuilding, pEnEVResults);

            decimal dEnergieWaerme, dEnergieStrom;
            // Splits the carriers' final energy into a heat part and an electricity part per
            // square metre. Electrical carriers are divided by the share of their use that goes to
            // thermal services.
            GetNWGEndenergieUndPV(pEnEVResults, pBuilding, out dEnergieWaerme, out dEnergieStrom);
            pBedarfsDaten.EndenergiebedarfWaermeNGF = dEnergieWaerme;
            pBedarfsDaten.EndenergiebedarfStromNGF = dEnergieStrom;

            // Primary energy per square metre, with one decimal: for example, 150000 kWh over 1000
            // m² gives 150.0. The two limit values that follow use the same divisor.
            pBedarfsDaten.PrimaerenergiebedarfNGF = Utilities.dec(pEnEVResults.NonResidential.fQ_p_exist / pEnEVResults.NonResidential.fA_NGF, 1);
            pBedarfsDaten.PrimaerenergiebedarfHoechstwertNeubau = Utilities.dec(pEnEVResults.NonResidential.fQ_p_max_neu / pEnEVResults.NonResidential.fA_NGF, 1);
            pBedarfsDaten.PrimaerenergiebedarfHoechstwertBestand = Utilities.dec(pEnEVResults.NonResidential.fQ_p_max / pEnEVResults.NonResidential.fA_NGF, 1);

            // The single-zone flag copies the result set's simplified-calculation flag. The two
            // simplification flags after it are always false.
            pBedarfsDaten.EinZonenModell = pEnEVResults.bSimplifiedCalculationForNRBuildingsIsApplied;
            pBedarfsDaten.VereinfachteDatenaufnahme = false;
            pBedarfsDaten.Vereinfachungen185991D = false;

            // Unlike the residential path, this runs whether or not the renewable-heat requirement
            // is marked as fulfilled, so the sharpened-limit fields are always written here.
            AddNichtwohngebaeudeEEWG(pEnEVResults.NonResidential.Supplement2, pBedarfsDaten, pEnEVResults);
            // The summer heat protection flag is fixed at true for non-residential buildings and
            // at false in the residential path.
            pBedarfsDaten.SommerlicherWaermeschutz = true;
        }

        /// <summary>
        /// Fills the residential certificate detail from a single zone and the building's plant
        /// data. Building type, unit count and attachment degree are fixed values: detached
        /// single-family house, one unit, attached on one side. Per-area values divide by
        /// Residential.fA_N. The envelope lists and the four heat balance totals use only pZone, so
        /// other residential zones are not reported.
        /// </summary>
        public static void AddResidentialData(WohngebaeudeDaten oWohngebaeudeDaten, DIN18599Building pBuilding, P0Zone pZone, ResultsEnEV09Building pEnEVResults)
        {
            oWohngebaeudeDaten.Gebaeudetyp = Gebaeudetypenum.Einfamilienhaus;
            // Math.Round without digits rounds halves to even, so an A_N of 142.5 m² is reported
            // as 142.
            oWohngebaeudeDaten.Gebaeudenutzflaeche = (int)Math.Round(pEnEVResults.Residential.fA_N);
            oWohngebaeudeDaten.AnzahlWohneinheiten = 1;

            WohngebaeudeBedarfsDaten18599 pBedarfsDaten = new WohngebaeudeBedarfsDaten18599();
            oWohngebaeudeDaten.Item = pBedarfsDaten;
            pBedarfsDaten.WohngebaeudeAnbaugrad = WohngebaeudeAnbaugradenum.einseitigangebaut;
            pBedarfsDaten.Bruttovolumen = (int)Math.Round(pEnEVResults.Residential.fV_e);
            // Storey height comes from the passed zone's geometry with two decimals. This is the
            // first place the method reads pZone.
            pBedarfsDaten.durchschnittlicheGeschosshoehe = Utilities.dec(pZone.Geometry.fh_G, 2);

            // Wrapping the single zone in an array lets the same envelope and sink helpers serve
            // both certificate types.
            P0Zone[] arrZones = new P0Zone[] { pZone };
            pBedarfsDaten.BauteilOpak = AddBauteileOpak(arrZones);
            pBedarfsDaten.BauteilTransparent = AddBauteileTransparent(arrZones);
            pBedarfsDaten.BauteilDach = AddBauteileRoof(arrZones);
            // With a zone passed, GetHeatBridgeSurcharge returns that zone's own mode value
            // directly and does no area weighting.
            pBedarfsDaten.Waermebrueckenzuschlag = GetHeatBridgeSurcharge(pBuilding, pZone);
            pBedarfsDaten.Transmissionswaermesenken = GetSinksOrSources(arrZones, 0);
            pBedarfsDaten.Luftdichtheit = GetAirTightnessCategory(pZone);
            // The sType codes 1, 2 and 3 select ventilation sinks, solar gains and internal gains,
            // in the same twelve-month, day-weighted sum as code 0 for transmission.
            pBedarfsDaten.Lueftungswaermesenken = GetSinksOrSources(arrZones, 1);
            pBedarfsDaten.WaermequellendurchsolareEinstrahlung = GetSinksOrSources(arrZones, 2);
            pBedarfsDaten.InterneWaermequellen = GetSinksOrSources(arrZones, 3);

            pBedarfsDaten.Heizsystem = AddHeatingSystem(pBuilding);
            pBedarfsDaten.PufferspeicherNenninhalt = GetTotalHeatingStorageVolume(pBuilding);
            pBedarfsDaten.Auslegungstemperatur = GetHeatCircuitMaxTemperature(pBuilding);
            pBedarfsDaten.HeizsysteminnerhalbHuelle = GetHeatingSystemInsideThermalHull(pBuilding);

            pBedarfsDaten.Warmwasserbereitungssystem = AddDHWSystem(pBuilding);
            pBedarfsDaten.TrinkwarmwasserspeicherNenninhalt = GetTotalDHWStorageVolume(pBuilding);
            pBedarfsDaten.TrinkwarmwasserverteilungZirkulation = GetIsDHWCirculation(pBuilding);

            pBedarfsDaten.VereinfachteDatenaufnahme = false;
            // Actual and maximum specific transmission heat transfer coefficients are reported
            // with two decimals.
            pBedarfsDaten.spezifischerTransmissionswaermetransferkoeffizientIst = Utilities.dec(pEnEVResults.Residential.fH_T_exist, 2);
            pBedarfsDaten.spezifischerTransmissionswaermetransferkoeffizientHoe = Utilities.dec(pEnEVResults.Residential.fH_T_max, 2);
            pBedarfsDaten.angerechneterlokalererneuerbarerStrom = GetNutzStromNGF(pEnEVResults, true);

            // Heat-side final energy adds heating, hot water and cooling. Auxiliary energy for
            // cooling, hot water, heating and ventilation is summed on its own on the next line.
            // Both are divided by A_N with one decimal.
            pBedarfsDaten.EndenergiebedarfWaermeAN = Utilities.dec((pEnEVResults.Residential.Qf_tot.fHeating + pEnEVResults.Residential.Qf_tot.fDHW
                + pEnEVResults.Residential.Qf_tot.fCooling) / pEnEVResults.Residential.fA_N, 1);
            pBedarfsDaten.EndenergiebedarfHilfsenergieAN = Utilities.dec((pEnEVResults.Residential.Qf_tot.fAux_Cooling + pEnEVResults.Residential.Qf_tot.fAux_DHW
                + pEnEVResults.Residential.Qf_tot.fAux_Heating + pEnEVResults.Residential.Qf_tot.fAux_Ventilation) / pEnEVResults.Residential.fA_N, 1);
            pBedarfsDaten.PrimaerenergiebedarfAN = Utilities.dec(pEnEVResults.Residential.fQ_p_exist / pEnEVResults.Residential.fA_N, 1);
            pBedarfsDaten.PrimaerenergiebedarfHoechstwertNeubau = Utilities.dec(pEnEVResults.Residential.fQ_p_max_neu / pEnEVResults.Residential.fA_N, 1);
            pBedarfsDaten.PrimaerenergiebedarfHoechstwertBestand = Utilities.dec(pEnEVResults.Residential.fQ_p_max / pEnEVResults.Residential.fA_N, 1);
            // Only the existing-building limit gets an explicit Specified flag here, so the
            // serializer writes that optional value.
            pBedarfsDaten.PrimaerenergiebedarfHoechstwertBestandSpecified = true;
            // The class comes from total final energy per square metre: for example, Qf_tot 12000
            // kWh over 150 m² gives 80, which GetEnergieeffizienzklasse maps to C.
            pBedarfsDaten.Energieeffizienzklasse = GetEnergieeffizienzklasse(pEnEVResults.Residential.Qf_tot.fValue / pEnEVResults.Residential.fA_N);

            // The renewable-heat block runs only when the requirement is fulfilled. Otherwise its
            // fields keep the defaults of the new WohngebaeudeBedarfsDaten18599 object.
            if (pEnEVResults.Residential.Supplement2.bSupplement2Fulfilled)
                AddWohngebaeudeEEWG(pEnEVResults.Residential.Supplement2, pBedarfsDaten, pEnEVResults);

            pBedarfsDaten.SommerlicherWaermeschutz = false;
        }


        /// <summary>
        /// Builds one ZonenDaten entry for each zone flagged as non-residential and skips all other
        /// zones. Each entry gets the zone name, a usage profile number, area, room height, shading
        /// and lighting data, and rounded final energy per service. The list is then ordered by
        /// area, largest first.
        /// </summary>
        private static ZonenDaten[] GetZonenDaten(DIN18599Building pBuilding, P0Zone[] pZones, ResultsEnEV09Building pEnEVResults)
        {
            System.Collections.Generic.List<ZonenDaten> pListResults = new System.Collections.Generic.List<ZonenDaten>();
            foreach(P0Zone aZone in pZones)
            {
                if (aZone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    ZonenDaten pZoneData = new ZonenDaten();
                    // Names are cut to at most 40 characters: a 55-character name keeps its first
                    // 40, and a shorter name is kept whole.
                    pZoneData.Zonenbezeichnung = aZone.strName.Substring(0, Math.Min(aZone.strName.Length, 40));
                    decimal iUserProfile;
                    // The usage number is the text between the first character and the first
                    // underscore of the profile id. For example, "x17_abc" gives Substring(1, 2) =
                    // "17", which parses to 17.
                    if (aZone.BoundaryCondition.strUserProfileID.IndexOf('_') != -1
                        && decimal.TryParse(aZone.BoundaryCondition.strUserProfileID.Substring(1, aZone.BoundaryCondition.strUserProfileID.IndexOf('_') - 1), out iUserProfile))
                        pZoneData.Nutzung = iUserProfile;
                    else
                    {
                        // When the id has no underscore or that text is not a number, the zone
                        // gets the fallback value 99 and the raw profile id is kept in
                        // Zonenbesonderheiten.
                        pZoneData.Nutzung = 99;
                        pZoneData.Zonenbesonderheiten = aZone.BoundaryCondition.strUserProfileID;
                    }
                    pZoneData.NettogrundflaecheZone = (int)Math.Round(aZone.ResultsParameterZone.fA_NGF);
                    pZoneData.mittlerelichteRaumhoehe = Utilities.dec(aZone.Geometry.fh_G, 2);

                    pZoneData.SonnenschutzSystem = GetSonnenschutzSystem(aZone,pBuilding);
                    pZoneData.BeleuchtungsSystem = GetAktiveBeleuchtungsTypen(aZone, pBuilding);
                    pZoneData.BeleuchtungsVerteilung = GetLightingDistribution(aZone, pBuilding);
                    pZoneData.PraesenzkontrolleKunstlicht = GetIsPresenceControle(aZone, pBuilding);
                    pZoneData.TageslichtabhaengigeKontrollsysteme = GetIsTageslichtabhaengigeKontrollsysteme(aZone, pBuilding);

                    P1EnergySummary pES = aZone.FinalEnergy.TotalFinalEnergy;
                    pZoneData.EndenergiebedarfHeizung = (int)Math.Round(pES.Heating.fValue);
                    // Cooling is reported net of its st share, which is reported on the next line
                    // as humidification. For example, Cooling 500 with st 120 gives 380 for
                    // cooling and 120 for humidification.
                    pZoneData.EndenergiebedarfKuehlung = (int)Math.Round(pES.Cooling.fValue - pES.Cooling.st.fValue);
                    pZoneData.EndenergiebedarfBefeuchtung = (int)Math.Round(pES.Cooling.st.fValue);
                    pZoneData.EndenergiebedarfTrinkwarmwasser = (int)Math.Round(pES.DHW.fValue);
                    pZoneData.EndenergiebedarfBeleuchtung = (int)Math.Round(pES.Lighting.fValue);
                    // The ventilation part of auxiliary energy is moved from auxiliary energy to
                    // air transport. For example, Ventilation 400 and Aux 300, of which 200 is for
                    // ventilation, give 600 for air transport and 100 for auxiliary energy.
                    pZoneData.EndenergiebedarfLufttransport = (int)Math.Round(pES.Ventilation.fValue + pES.Aux.Ventilation.fValue);
                    pZoneData.EndenergiebedarfHilfsenergie = (int)Math.Round(pES.Aux.fValue - pES.Aux.Ventilation.fValue);

                    pListResults.Add(pZoneData);
                }
            }
            // The comparison subtracts x's area from y's, so larger zones come first: areas 200
            // and 500 end up as 500, 200. List.Sort is not stable, so zones with equal area may
            // appear in either order.
            pListResults.Sort((x, y) => y.NettogrundflaecheZone - x.NettogrundflaecheZone);
            return pListResults.ToArray();
        }

 
        /// <summary>
        /// Lists every generator of every heating unit as its own entry with a count of one.
        /// Generators are never merged even if they are identical. The energy carrier and the
        /// non-renewable primary energy factor (two decimals) come from the generator's energy
        /// source, looked up on the building by its id.
        /// </summary>
        public static HeizungsanlageDaten[] AddHeatingSystem(DIN18599Building pBuilding)
        {
            System.Collections.Generic.List<HeizungsanlageDaten> pList = new System.Collections.Generic.List<HeizungsanlageDaten>();
            foreach (P5HeatGenerationUnit pUnit in pBuilding.UnitHeating.Values)
            {
                foreach (P58HeatGeneratorComponent pGenerator in pUnit.Generators)
                {
		   HeizungsanlageDaten anlage = new HeizungsanlageDaten();
                    var pES = pBuilding.GetEnergySource(pGenerator.strEnergySource);
                    anlage.Anzahlbaugleiche = 1;
                    anlage.Energietraeger = GetEnergySource(pES);
                    anlage.Item = GetHeatGeneratorType(pGenerator);
                    anlage.Nennleistung = (int)Math.Round(pGenerator.fQdot_N);
                    anlage.Primaerenergiefaktor = Utilities.dec (pES.ff_p_notRenewable,2);
                    // The build year is read from the attached generator only when the generator
                    // id is neither empty nor null. Otherwise the fixed year string "2017" is
                    // reported.
                    if (pGenerator.strGeneratorID != "" && pGenerator.strGeneratorID != null)
                    {
                        anlage.WaermeerzeugerBaujahr = pGenerator.Generator.sGeneratorAge.ToString();
                    }
                    else  
                    {
                        anlage.WaermeerzeugerBaujahr = "2017"; //default Wert
                    }	
                    pList.Add(anlage);
                }
            }
            return pList.ToArray();
        }

        /// <summary>
        /// Collects hot-water generators in two passes. The first pass takes generators of the
        /// hot-water units, skipping those of type P8DHWGeneratorLinkedToHeating. The second pass
        /// adds heating-unit generators that deliver hot-water output. A shared generator is
        /// therefore reported through its heating unit rather than through its link entry.
        /// </summary>
        public static TrinkwarmwasseranlageDaten[] AddDHWSystem(DIN18599Building pBuilding)
        {
            System.Collections.Generic.List<TrinkwarmwasseranlageDaten> pList = new System.Collections.Generic.List<TrinkwarmwasseranlageDaten>();
            foreach (P8DHWGenerationUnit pUnit in pBuilding.UnitDHW.Values)
            {
                foreach (P58HeatGeneratorComponent pGenerator in pUnit.Generators)
                {
                    TrinkwarmwasseranlageDaten anlage = new TrinkwarmwasseranlageDaten();

                    anlage.Anzahlbaugleiche = 1;

                    // Linked generators are skipped entirely here, including the build year and
                    // the type. The heating unit they point to is covered by the second loop.
                    if (!(pGenerator is P8DHWGeneratorLinkedToHeating))
                    {
                        if (pGenerator.strGeneratorID != "" && pGenerator.strGeneratorID != null)
                        {
                            anlage.TrinkwarmwassererzeugerBaujahr = pGenerator.Generator.sGeneratorAge.ToString();
                        }
                        else
                        {
                            anlage.TrinkwarmwassererzeugerBaujahr = "2017"; //default Wert
                        }
                        anlage.Item = GetDHWGeneratorType(pGenerator);
                        pList.Add(anlage);
                    }

                }
            }

            //add linked heat generators
            foreach (P5HeatGenerationUnit pUnit in pBuilding.UnitHeating.Values)
            {
                foreach (P58HeatGeneratorComponent pGenerator in pUnit.Generators)
                {
                    // Only heating generators whose hot-water output is above 0.0001 are listed,
                    // so a generator with zero or negligible hot-water output does not appear.
                    if(pGenerator.fQ_outg_w_g.fValue > 0.0001f)
                    {
                        TrinkwarmwasseranlageDaten anlage = new TrinkwarmwasseranlageDaten();

                        anlage.Anzahlbaugleiche = 1;

                        anlage.Item = GetDHWGeneratorType(pGenerator);
                        if (pGenerator.strGeneratorID != "" && pGenerator.strGeneratorID != null)
                        {
                            anlage.TrinkwarmwassererzeugerBaujahr = pGenerator.Generator.sGeneratorAge.ToString();
                        }
                        else
                        {
                            anlage.TrinkwarmwassererzeugerBaujahr = "2017"; //default Wert
                        }
                        pList.Add(anlage);
                    }

                }
            }
            return pList.ToArray();
            
        }

        /// <summary>
        /// Produces one chiller entry for each cooling unit that has at least one generator, using
        /// only the first generator of the unit. Capacity comes from the unit's operating data,
        /// while the build year, energy carrier and primary energy factor come from that generator.
        /// </summary>
        private static KaelteanlageDaten[] AddCoolingSystem(DIN18599Building pBuilding)
        {
            System.Collections.Generic.List<KaelteanlageDaten> pList = new System.Collections.Generic.List<KaelteanlageDaten>();
            foreach (P7ColdGenerationUnit pUnit in pBuilding.UnitCooling.Values)
            {
                if (pUnit.Generators.Count > 0)
                {
                    P7ColdGeneratorComponent pGenerator = pUnit.Generators[0] as P7ColdGeneratorComponent;
                    KaelteanlageDaten anlage = new KaelteanlageDaten();
                    anlage.KaelteerzeugerBauweise = GetChillerConstructionType(pUnit, pGenerator);
                    anlage.KaelteerzeugerRegelung = GetChillerControlType(pUnit, pGenerator);
                    anlage.RueckkuehlungBauweise = GetChillerRecoolingType(pUnit, pGenerator);
                    anlage.KaelteverteilungPrimaerkreisTemperatur = GetChillerPrimaryCircuitTemperature(pUnit, pGenerator);
                    // Nominal cooling capacity is the unit's maximum cooling output from its
                    // operating data, rounded to int with banker's rounding.
                    anlage.Nennkaelteleistung = (int)Math.Round(pUnit.OperatingData.fQdot_c_x_max);
                    anlage.KaelteerzeugerBaujahr = pGenerator.Generator.sGeneratorAge.ToString();
                    anlage.Anzahlbaugleiche = 1;
                    // The carrier and the primary energy factor both come from the generator's
                    // own energy source.
                    DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource pES = pBuilding.GetEnergySource(pGenerator.strEnergySource);
                    anlage.Energietraeger = GetEnergySource(pES);
                    anlage.Primaerenergiefaktor = Utilities.dec(pES.ff_p_notRenewable,2);

                    pList.Add(anlage);
                }
            }
            return pList.ToArray();
        }

        /// <summary>
        /// One entry for each air-handling unit, with a count of one. Each flag and value is
        /// derived from the unit and from the zones it serves.
        /// </summary>
        private static RLTAnlagenDaten[] AddACSystem(DIN18599Building pBuilding)
        {
            System.Collections.Generic.List<RLTAnlagenDaten> pList = new System.Collections.Generic.List<RLTAnlagenDaten>();
            foreach (P7ACSystemUnit pUnit in pBuilding.UnitAC.Values)
            {
                RLTAnlagenDaten anlage = new RLTAnlagenDaten();
                anlage.FunktionZuluft = GetAirSupplyFunction(pBuilding, pUnit);
                anlage.FunktionAbluft = GetAirOutletFunction(pBuilding, pUnit);
                anlage.WRGRueckwaermzahl = GetACHeatRecoveryLoad(pBuilding, pUnit);
                anlage.FunktionHeizregister = GetACHeatingRegisterFunction(pBuilding, pUnit);
                anlage.FunktionDampfbefeuchter = GetACSteamHumidifierFunction(pBuilding, pUnit);
                anlage.FunktionWasserbefeuchter = GetACWaterHumidifierFunction(pBuilding, pUnit);
                anlage.EnergietraegerBefeuchtung = GetACHumidifierFunctionEnergySourceType(pBuilding, pUnit);
                anlage.Anzahlbaugleiche = 1;
                pList.Add(anlage);
            }
            return pList.ToArray();
        }


        /// <summary>
        /// Only the steam humidifier carries an energy source here. With no steam humidifier, or
        /// one whose source id is empty, the carrier is reported as Sonstiges.
        /// </summary>
        private static Energietraegerenum GetACHumidifierFunctionEnergySourceType(DIN18599Building pBuilding, P7ACSystemUnit pAC)
        {
            if(pAC.SteamMoistener == null)
            {
                return Energietraegerenum.Sonstiges;
            }
            if (pAC.SteamMoistener.strEnergySource == "")
            {
                return Energietraegerenum.Sonstiges;
            }
            return GetEnergySource(pBuilding.GetEnergySource(pAC.SteamMoistener.strEnergySource));
        }

        private static bool GetACWaterHumidifierFunction(DIN18599Building pBuilding, P7ACSystemUnit aAC)
        {
            return aAC.WaterMoistener != null;
        }

        /// <summary>
        /// The heating coil flag is true as soon as the unit has at least one air zone relation. No
        /// coil property of the unit is read.
        /// </summary>
        private static bool GetACHeatingRegisterFunction(DIN18599Building pBuilding, P7ACSystemUnit aAC)
        {
            return aAC.OperatingData.ZoneRelationAir.Count > 0;
        }

        private static bool GetACSteamHumidifierFunction(DIN18599Building pBuilding, P7ACSystemUnit aAC)
        {
            return aAC.SteamMoistener != null;
        }


      

        /// <summary>
        /// The recovery rate is scaled to percent and truncated: 0.756 gives 75.6, reported as 75.
        /// Units with no heat recovery equipment report 0 whatever their rate field holds.
        /// </summary>
        private static int GetACHeatRecoveryLoad(DIN18599Building pBuilding, P7ACSystemUnit aAC)
        {
            if (aAC.enumTypeHeatRecovery != (short)P2Enums.EquipmentType.no_heat_recovery_equipment)
                return (int)(aAC.fHeatRecoveryRate * 100.0f);
            else
                return 0;

        }

        /// <summary>
        /// Returns true on the first served zone that shows a supply function. A non-residential
        /// zone counts when its mechanical ventilation mode is Supply or SupplyAndOutlet. A
        /// residential zone counts when any of its ventilation domains uses one of the listed
        /// system classes. Zones are looked up by id through GetZone, and its result is used
        /// without a null check.
        /// </summary>
        private static bool GetAirSupplyFunction(DIN18599Building pBuilding, P7ACSystemUnit aAC)
        {
            foreach (P0ZoneRelation aRel in aAC.OperatingData.ZoneRelationAir)
            {
                P0Zone pZone = pBuilding.GetZone(aRel.strZoneID);
                if (pZone.ResultsParameterZone.bIsNonResidentialZone && pZone.ZoneVentilation.MechanicalVentilationForNonResZone != null)
                {
                    if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.enMechanicalVentilationInZone == P2Enums.MechanicalVentilationInZone.Supply ||
                        pZone.ZoneVentilation.MechanicalVentilationForNonResZone.enMechanicalVentilationInZone == P2Enums.MechanicalVentilationInZone.SupplyAndOutlet)
                        return true;
                }
                if (!pZone.ResultsParameterZone.bIsNonResidentialZone && pZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones != null)
                {
                    foreach (P6RVDomain aRV in pZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones)
                        // If the ventilation system belongs to one of the classes below, an air supply function exists.
                        switch (aRV.enRVSystem)
                        {
                            case P6Enums.RVSystem.CentralACById:
                            case P6Enums.RVSystem.CentralExtractAirById:
                            case P6Enums.RVSystem.DecentralFilteredInlet:
                                return true;
                        }
                }
            }
            return false;
        }

        /// <summary>
        /// Mirrors the supply check for exhaust. Non-residential zones count with mode Outlet or
        /// SupplyAndOutlet. For residential domains, DecentralIndu takes the place of
        /// DecentralFilteredInlet in the matching classes.
        /// </summary>
        private static bool GetAirOutletFunction(DIN18599Building pBuilding, P7ACSystemUnit aAC)
        {
            foreach (P0ZoneRelation aRel in aAC.OperatingData.ZoneRelationAir)
            {
                P0Zone pZone = pBuilding.GetZone(aRel.strZoneID);
                if (pZone.ResultsParameterZone.bIsNonResidentialZone && pZone.ZoneVentilation.MechanicalVentilationForNonResZone != null)
                {
                    if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.enMechanicalVentilationInZone == P2Enums.MechanicalVentilationInZone.Outlet||
                        pZone.ZoneVentilation.MechanicalVentilationForNonResZone.enMechanicalVentilationInZone == P2Enums.MechanicalVentilationInZone.SupplyAndOutlet)
                        return true;
                }
                if (!pZone.ResultsParameterZone.bIsNonResidentialZone && pZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones != null)
                {
                    foreach (P6RVDomain aRV in pZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones)
                        // If the ventilation system belongs to one of the classes below, an air outlet function exists.
                        switch (aRV.enRVSystem)
                        {
                            case P6Enums.RVSystem.CentralACById:
                            case P6Enums.RVSystem.CentralExtractAirById:
                            case P6Enums.RVSystem.DecentralIndu:
                                return true;
                        }
                }
            }
            return false;
        }

        /// <summary>
        /// Lists opaque elements of the given zones. Adjacency is read from the results for the
        /// current zone, because an element can belong to several zones. Elements next to the
        /// ground, outside air or another zone are kept, and every other adjacency is skipped.
        /// Floors on the ground are then dropped, while roofs stay in this list too.
        /// </summary>
        public static BauteilOpakDaten[] AddBauteileOpak(P0Zone[] arrZones)
        {
            System.Collections.Generic.List<BauteilOpakDaten> pList = new System.Collections.Generic.List<BauteilOpakDaten>();
            foreach(P0Zone pZone in arrZones)
                foreach(P0ConstructionElement pCE in pZone.ConstructionElements.Values)
                {
                    BauteilOpakDaten pBDaten = new BauteilOpakDaten();
                    // CE.GetResultsForCE()! CE.ResultsParameter ist immer von der Zone, wenn die CE mehrfach benutzt wird.
                  
                    switch (pCE.GetResultsForCe(pZone.strObjectID).enAdjacentToCaseHeating)
                    {
                        case P2Enums.AdjacentTo.Ground:
                            pBDaten.grenztAn = Mediumenum.Erdreich;
                            break;
                        case P2Enums.AdjacentTo.Outside:
                            pBDaten.grenztAn = Mediumenum.Aussenluft;
                            break;
                        case P2Enums.AdjacentTo.DifferentZone:
                            pBDaten.grenztAn = Mediumenum.Raumluft;
                            break;
                        default:
                            // continue leaves the switch and moves straight to the next
                            // construction element, so the half-built BauteilOpakDaten is
                            // discarded.
                            continue;  
                    }
                    // Both sides are compared as int because the element type is stored as a
                    // numeric code rather than as the enum itself.
                    if (((int)pCE.Fx.enumConstructionElementType) != (int)P2Enums.ConstructionElementType.FloorOnGround)
                    {
                        // The stored orientation code is cast to P0Enums.Orientations and mapped
                        // by GetOrientationEnum, where unknown values fall back to north.
                        pBDaten.Ausrichtung = GetOrientationEnum((P0Enums.Orientations)pCE.enumOrientation);
                        pBDaten.Flaeche = (int)Math.Round(pCE.fA);
                        pBDaten.Flaechenbezeichnung = pCE.strName;
                        pBDaten.UWert = Utilities.dec(pCE.ResultsParameter.fU, 3);
                        pList.Add(pBDaten);
                    }
                }
                    return pList.ToArray();
        }

        /// <summary>
        /// Roofs are elements of type Roof adjacent to outside air. Since the opaque list excludes
        /// only floors on the ground, each such roof appears both here and in the opaque list.
        /// </summary>
        public static BauteilDachDaten[] AddBauteileRoof(P0Zone[] arrZones)
        {
            System.Collections.Generic.List<BauteilDachDaten> pList = new System.Collections.Generic.List<BauteilDachDaten>();
            foreach(P0Zone pZone in arrZones)
                foreach (P0ConstructionElement pCE in pZone.ConstructionElements.Values)
                    if (pCE.GetResultsForCe(pZone.strObjectID).enAdjacentToCaseHeating == P2Enums.AdjacentTo.Outside
                        && pCE.Fx.enumConstructionElementType == (short)P2Enums.ConstructionElementType.Roof)
                    {
                        BauteilDachDaten pBDaten = new BauteilDachDaten();
                        pBDaten.Flaeche = (int)Math.Round(pCE.fA);
                        pBDaten.Flaechenbezeichnung = pCE.strName;
                        pBDaten.UWert = Utilities.dec(pCE.ResultsParameter.fU, 3);
                        pList.Add(pBDaten);
                    }

            return pList.ToArray();
        }


        /// <summary>
        /// Lists every fenestration system of every element in the given zones, with no adjacency
        /// filter. Orientation comes from the host element, and the U-value and g-value come from
        /// the window's own results with three and two decimals.
        /// </summary>
        public static BauteilTransparentDaten[] AddBauteileTransparent(P0Zone[] arrZones)
        {
            System.Collections.Generic.List<BauteilTransparentDaten> pList = new System.Collections.Generic.List<BauteilTransparentDaten>();
            foreach(P0Zone pZone in arrZones)
                foreach(P0ConstructionElement pCE in pZone.ConstructionElements.Values)
                    foreach(P0FenestrationSystem pFen in pCE.FenestrationSystems)
                    {
                        BauteilTransparentDaten pBDaten = new BauteilTransparentDaten ();
                        pBDaten.UWert = Utilities.dec(pFen.ResultsParameter.fU, 3); 
                        pBDaten.gWert = Utilities.dec(pFen.ResultsParameter.fg, 2);
                        pBDaten.Flaechenbezeichnung = pFen.strName;
                        pBDaten.Flaeche = (int)Math.Round(pFen.fA);
                        pBDaten.Ausrichtung = GetOrientationEnum((P0Enums.Orientations)pCE.enumOrientation);
                        pList.Add(pBDaten);
                    }
            return pList.ToArray();
        }

        /// <summary>
        /// Fills the certificate diagram with net, final and primary energy for heating, hot water,
        /// cooling, lighting and ventilation. Each value is divided by NonResidential.fA_NGF and
        /// given one decimal.
        /// </summary>
        private static NWGAushangDaten GetNWGDiagrammDaten(DIN18599Building pBuilding, ResultsEnEV09Building pEnEVResults)
        {
            NWGAushangDaten pDiag = new NWGAushangDaten();
            pDiag.NutzenergiebedarfHeizungDiagramm = Utilities.dec(pEnEVResults.NonResidential.NetEnergy_Exist.fHeating / pEnEVResults.NonResidential.fA_NGF, 1);
            pDiag.NutzenergiebedarfTrinkwarmwasserDiagramm = Utilities.dec(pEnEVResults.NonResidential.NetEnergy_Exist.fDHW / pEnEVResults.NonResidential.fA_NGF, 1);
            pDiag.NutzenergiebedarfKuehlungBefeuchtungDiagramm = Utilities.dec(pEnEVResults.NonResidential.NetEnergy_Exist.fCooling / pEnEVResults.NonResidential.fA_NGF, 1);
           
            pDiag.NutzenergiebedarfBeleuchtungDiagramm = Utilities.dec(pEnEVResults.NonResidential.NetEnergy_Exist.fLighting / pEnEVResults.NonResidential.fA_NGF, 1);
            pDiag.NutzenergiebedarfLueftungDiagramm = Utilities.dec(pEnEVResults.NonResidential.NetEnergy_Exist.fVentilation / pEnEVResults.NonResidential.fA_NGF, 1);
            pDiag.EndenergiebedarfHeizungDiagramm = Utilities.dec(pEnEVResults.NonResidential.FinalEnergy_Exist.fHeating / pEnEVResults.NonResidential.fA_NGF, 1);
            pDiag.EndenergiebedarfTrinkwarmwasserDiagramm = Utilities.dec(pEnEVResults.NonResidential.FinalEnergy_Exist.fDHW / pEnEVResults.NonResidential.fA_NGF, 1);
            pDiag.EndenergiebedarfKuehlungBefeuchtungDiagramm = Utilities.dec(pEnEVResults.NonResidential.FinalEnergy_Exist.fCooling / pEnEVResults.NonResidential.fA_NGF, 1);
            pDiag.EndenergiebedarfBeleuchtungDiagramm = Utilities.dec(pEnEVResults.NonResidential.FinalEnergy_Exist.fLighting / pEnEVResults.NonResidential.fA_NGF, 1);
            pDiag.EndenergiebedarfLueftungDiagramm = Utilities.dec(pEnEVResults.NonResidential.FinalEnergy_Exist.fVentilation / pEnEVResults.NonResidential.fA_NGF, 1);
            pDiag.PrimaerenergiebedarfHeizungDiagramm = Utilities.dec(pEnEVResults.NonResidential.Q_p_exist.fHeating / pEnEVResults.NonResidential.fA_NGF, 1);
            pDiag.PrimaerenergiebedarfTrinkwarmwasserDiagramm = Utilities.dec(pEnEVResults.NonResidential.Q_p_exist.fDHW / pEnEVResults.NonResidential.fA_NGF, 1);
            pDiag.PrimaerenergiebedarfKuehlungBefeuchtungDiagramm = Utilities.dec(pEnEVResults.NonResidential.Q_p_exist.fCooling / pEnEVResults.NonResidential.fA_NGF, 1);
            pDiag.PrimaerenergiebedarfBeleuchtungDiagramm = Utilities.dec(pEnEVResults.NonResidential.Q_p_exist.fLighting / pEnEVResults.NonResidential.fA_NGF, 1);
            pDiag.PrimaerenergiebedarfLueftungDiagramm = Utilities.dec(pEnEVResults.NonResidential.Q_p_exist.fVentilation / pEnEVResults.NonResidential.fA_NGF, 1);

            return pDiag;
        }
        /// <summary>
        /// Splits the non-residential final energy by carrier into a heat part and an electricity
        /// part, each per square metre of net floor area. Non-electrical carriers count fully as
        /// heat. An electrical carrier is divided by the share of the building's input for that
        /// carrier that goes to thermal services.
        /// </summary>
        private static void GetNWGEndenergieUndPV(ResultsEnEV09Building pBuildingResults, DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding, out decimal pEnergieWaerme, out decimal pEnergieStrom)
        {
            float fStrom = 0.0f;
            float fWaerme = 0;
            foreach(ResultsEnEVEnergySummaryFinalEnergy pValue in pBuildingResults.NonResidential.htFinalEnergyByEnergySource_Exist.Values)
            {
                DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource pES = pBuilding.GetEnergySource(pValue.strEnergySourceID);
                DIN18599DataModel.P1Navigator.P1EnergyIn pER = null;
                if (pES.enCategory == P1Enums.CategoryEnergySource.Electrical)
                {
                    // The carrier's building-level input is looked up by the same energy source id
                    // as the EnEV result entry, so the two tables must use matching keys.
                    DIN18599DataModel.P1Navigator.P1FinalEnergyValues pV = pBuilding.FinalEnergy.FinalEnergyByEnergySource[pValue.strEnergySourceID] as  DIN18599DataModel.P1Navigator.P1FinalEnergyValues;
                    pER = pV.Q_f_in;

                    // fEEWG is the thermal share of the electrical input: heating, AC heating,
                    // residential ventilation, hot water, cooling, AC cooling and one further
                    // service. For example, 2000 of 8000 kWh gives 0.25, so a carrier value of
                    // 10000 adds 2500 to heat and 7500 to electricity.
                    float fEEWG = (pER.Q_h_f_in.fValue + pER.Q_h_ac_f_in.fValue + pER.Q_rv_f_in.fValue + pER.Q_w_f_in.fValue +
                        pER.Q_c_f_in.fValue + pER.Q_c_ac_f_in.fValue + pER.Q_rc_f_in.fValue) / pV.Q_f_in.fValue;
                    fStrom += pValue.fValue * (1 - fEEWG);
                    fWaerme += pValue.fValue * fEEWG;

                }
                else
                {
                    fWaerme += pValue.fValue;
                }
            }
            // Negative sums are clamped to zero before the per-area division, so neither output
            // value is ever negative.
            fWaerme = Math.Max(0.0f, fWaerme);
            fStrom = Math.Max(0.0f, fStrom);
            pEnergieWaerme = Utilities.dec(fWaerme / pBuildingResults.NonResidential.fA_NGF, 1);
            pEnergieStrom = Utilities.dec(fStrom / pBuildingResults.NonResidential.fA_NGF, 1);

        }
        /// <summary>
        /// One entry per carrier in the non-residential final-energy table. Each entry has the
        /// mapped carrier name, its primary energy factor with two decimals, and its heating,
        /// cooling, hot-water, lighting, ventilation and total final energy per square metre with
        /// one decimal.
        /// </summary>
        private static EndenergieEnergietraegerDaten [] GetEnergietraegerDaten(DIN18599Building pBuilding, ResultsEnEV09Building pEnEVResults)
        {
            System.Collections.Generic.List<EndenergieEnergietraegerDaten> pReturn = new System.Collections.Generic.List<EndenergieEnergietraegerDaten>();
            foreach(ResultsEnEVEnergySummaryFinalEnergy pValue in pEnEVResults.NonResidential.htFinalEnergyByEnergySource_Exist.Values)
            {
                EndenergieEnergietraegerDaten pEndE = new EndenergieEnergietraegerDaten();
                DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource pES = pBuilding.GetEnergySource(pValue.strEnergySourceID);
                pEndE.Energietraegerbezeichnung = GetEnergySource(pES);
                pEndE.Primaerenergiefaktor = Utilities.dec( pES.ff_p_notRenewable, 2);
                pEndE.EndenergiebedarfHeizungspezifisch = Utilities.dec(pValue.Heating.fValue / pEnEVResults.NonResidential.fA_NGF, 1);
                pEndE.EndenergiebedarfKuehlungBefeuchtungspezifisch = Utilities.dec(pValue.Cooling.fValue / pEnEVResults.NonResidential.fA_NGF, 1);
                pEndE.EndenergiebedarfTrinkwarmwasserspezifisch = Utilities.dec(pValue.DHW.fValue / pEnEVResults.NonResidential.fA_NGF, 1);
                pEndE.EndenergiebedarfBeleuchtungspezifisch = Utilities.dec(pValue.Lighting.fValue / pEnEVResults.NonResidential.fA_NGF, 1);
                pEndE.EndenergiebedarfLueftungspezifisch = Utilities.dec(pValue.Ventilation.fValue / pEnEVResults.NonResidential.fA_NGF, 1);
                pEndE.EndenergiebedarfEnergietraegerGesamtgebaeudespezifisch = Utilities.dec(pValue.fValue / pEnEVResults.NonResidential.fA_NGF, 1);
                pReturn.Add(pEndE);
            }
            return pReturn.ToArray();
        }

        /// <summary>
        /// Writes the renewable-heat fields for a residential certificate. Ordinary measures are
        /// ranked by coverage share and the top three go into slots 1 to 3 as whole percentages.
        /// The EnEV-type measure, if present, decides how far the primary energy and transmission
        /// limits are sharpened, according to how much coverage the other measure shares leave
        /// open.
        /// </summary>
        public static void AddWohngebaeudeEEWG(DIN18599DataModel.EnEV.Supplement2.Supplement2Result pSupplement, WohngebaeudeBedarfsDaten18599 pDaten, ResultsEnEV09Building pBuildingResults)
        {
            System.Collections.Generic.List<DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2Measure> pList = new System.Collections.Generic.List<DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2Measure>();
            DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureEnEV pEnEV = null;
            foreach (DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2Measure aMeas in pSupplement.Measures)
            {
                // Only one EnEV measure is kept: if several exist, the last one in the list
                // replaces the earlier ones.
                if (!(aMeas is DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureEnEV))
                    pList.Add(aMeas);
                else
                    pEnEV = aMeas as DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureEnEV;
            }

            // The comparison runs p2 against p1, so the order is descending: shares 0.2, 0.5 and
            // 0.3 become 0.5, 0.3, 0.2 and are reported as 50, 30 and 20.
            pList.Sort(delegate (DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2Measure p1, DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2Measure p2) { return p2.fDG.CompareTo(p1.fDG); });
            if (pList.Count >= 1)
            {
                pDaten.EEWaermeGNutzung1 = GetEEWG ( pList[0]);
                pDaten.Deckungsanteil1 = (int)Math.Round(pList[0].fDG * 100);
                // Only slot 1 sets a Specified flag. Slots 2 and 3 are assigned without one, and
                // they stay unset when fewer measures exist.
                pDaten.Deckungsanteil1Specified = true;
            }
             if (pList.Count >= 2)
            { 
                pDaten.EEWaermeGNutzung2 = GetEEWG(pList[1]);
                pDaten.Deckungsanteil2 = (int)Math.Round(pList[1].fDG * 100);
            }
             if (pList.Count >= 3)
            { 
                pDaten.EEWaermeGNutzung3 = GetEEWG(pList[2]);
                pDaten.Deckungsanteil3 = (int)Math.Round(pList[2].fDG * 100);
            }
            // This is the part left open by the other measures, one minus the sum of the ten
            // measure shares: shares adding up to 0.4 leave 0.6.
            float fExtraMaxPrimEnAnforderung = 1.0f - (pSupplement.fEG_Bio_fest + pSupplement.fEG_regK + pSupplement.fEG_WP
                + pSupplement.fEG_Bio_oel + pSupplement.fEG_KWK + pSupplement.fEG_WRG + pSupplement.fEG_Solar + pSupplement.fEG_Bio_gasKWK
                + pSupplement.fEG_FK + pSupplement.fEG_NFW);
            // Without an EnEV measure, all sharpened values are reported as zero and the
            // requirement as not met.
            if (pEnEV == null  )
            {
                pDaten.verschaerftnachEEWaermeG712eingehalten = false;
                pDaten.verschaerftnachEEWaermeG8 = 0;
                pDaten.PrimaerenergiebedarfHoechstwertverschaerft = 0.0M;
                pDaten.spezifischerTransmissionswaermetransferkoeffizientverschaerft = 0.0M;
            }
            else if (fExtraMaxPrimEnAnforderung >= 1.0f && pSupplement.fEG_EnEV >= 1.0f)
            {
                // Reached when the other shares sum to zero or less and the EnEV share is at least
                // 1. The limits are cut by the full percentages: with fQ_p_max 20000, fPA 0.15 and
                // fA_N 200, the sharpened limit is 20000 × 0.85 / 200 = 85.00.
                pDaten.verschaerftnachEEWaermeG712eingehalten = true;
                pDaten.verschaerftnachEEWaermeG8 = 1;
                pDaten.PrimaerenergiebedarfHoechstwertverschaerft = Utilities.dec(pBuildingResults.Residential.fQ_p_max * (1.0f - pEnEV.fPA) / pBuildingResults.Residential.fA_N, 2);
                pDaten.spezifischerTransmissionswaermetransferkoeffizientverschaerft = Utilities.dec(pBuildingResults.Residential.fH_T_max * (1.0f - pEnEV.fPA_HT), 1);
            }
            else if (fExtraMaxPrimEnAnforderung > 0.0f && pSupplement.fEG_EnEV >= fExtraMaxPrimEnAnforderung)
            {
                // Partial case: the open part is positive and the EnEV share covers at least that
                // part, so the cut is scaled by it. With an open part of 0.6 and fPA 0.15, the
                // reported value is 9, and the limit becomes 20000 × (1 − 0.09) / 200 = 91.00.
                pDaten.verschaerftnachEEWaermeG712eingehalten = false;
                pDaten.verschaerftnachEEWaermeG8 = (int)Math.Round(fExtraMaxPrimEnAnforderung * pEnEV.fPA * 100);
                pDaten.PrimaerenergiebedarfHoechstwertverschaerft = Utilities.dec(pBuildingResults.Residential.fQ_p_max * (1.0f - fExtraMaxPrimEnAnforderung * pEnEV.fPA) / pBuildingResults.Residential.fA_N, 2);
                // The transmission limit is scaled with fPA_HT, as in the full-coverage branch.
                pDaten.spezifischerTransmissionswaermetransferkoeffizientverschaerft = Utilities.dec(pBuildingResults.Residential.fH_T_max * (1.0f - fExtraMaxPrimEnAnforderung * pEnEV.fPA_HT), 1);
            }
            else
            {
                // When the EnEV share is smaller than the open part, or the open part is zero or
                // negative without full EnEV coverage, all sharpened values are zero.
                pDaten.verschaerftnachEEWaermeG712eingehalten = false;
                pDaten.verschaerftnachEEWaermeG8 = 0;
                pDaten.PrimaerenergiebedarfHoechstwertverschaerft = 0.0M;
                pDaten.spezifischerTransmissionswaermetransferkoeffizientverschaerft = 0.0M;
            }


        }
        /// <summary>
        /// Non-residential counterpart of AddWohngebaeudeEEWG, with the same ranking of measures,
        /// the same open-part calculation and the same three branches. It divides by
        /// NonResidential.fA_NGF and writes no sharpened transmission coefficient.
        /// </summary>
        public static void AddNichtwohngebaeudeEEWG(DIN18599DataModel.EnEV.Supplement2.Supplement2Result pSupplement, NichtwohngebaeudeBedarfsDaten pDaten, ResultsEnEV09Building pBuildingResults)
        {
            System.Collections.Generic.List<DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2Measure> pList = new System.Collections.Generic.List<DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2Measure>();
            DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureEnEV pEnEV = null;
            foreach(DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2Measure aMeas in pSupplement.Measures)
            {
                if (!(aMeas is DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureEnEV))
                    pList.Add(aMeas);
                else
                    pEnEV = aMeas as DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureEnEV;
            }

            // Sorted by coverage share in descending order, so slot 1 always holds the largest
            // non-EnEV measure.
            pList.Sort(delegate(DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2Measure p1, DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2Measure p2) { return p2.fDG.CompareTo(p1.fDG); });
            if (pList.Count >= 1)
            {
                pDaten.EEWaermeGNutzung1 = GetEEWG(pList[0]);
                pDaten.Deckungsanteil1 = (int)Math.Round(pList[0].fDG * 100);
                pDaten.Deckungsanteil1Specified = true;
            }
            if (pList.Count >= 2)
            {
                pDaten.EEWaermeGNutzung2 = GetEEWG(pList[1]);
                pDaten.Deckungsanteil2 =(int) Math.Round( pList[1].fDG*100);
            }

            if(pList.Count >= 3)
            {
                pDaten.EEWaermeGNutzung3 = GetEEWG(pList[2]);
                pDaten.Deckungsanteil3 = (int)Math.Round(pList[2].fDG * 100);
            }

            float fExtraMaxPrimEnAnforderung = 1.0f - (pSupplement.fEG_Bio_fest + pSupplement.fEG_regK + pSupplement.fEG_WP
                + pSupplement.fEG_Bio_oel + pSupplement.fEG_KWK + pSupplement.fEG_WRG + pSupplement.fEG_Solar + pSupplement.fEG_Bio_gasKWK
                + pSupplement.fEG_FK + pSupplement.fEG_NFW);
            if (pEnEV == null )
            {
                pDaten.verschaerftnachEEWaermeG712eingehalten = false;
                pDaten.verschaerftnachEEWaermeG8 = 0;
                pDaten.PrimaerenergiebedarfHoechstwertverschaerft = 0.0M;
            }
            else if (fExtraMaxPrimEnAnforderung >= 1.0f && pSupplement.fEG_EnEV >=1.0f)
            {
                pDaten.verschaerftnachEEWaermeG712eingehalten = true;
                pDaten.verschaerftnachEEWaermeG8 = 1;
                pDaten.PrimaerenergiebedarfHoechstwertverschaerft = Utilities.dec(pBuildingResults.NonResidential.fQ_p_max * (1.0f - pEnEV.fPA) / pBuildingResults.NonResidential.fA_NGF, 2);
            }
            else if (fExtraMaxPrimEnAnforderung > 0.0f && pSupplement.fEG_EnEV >= fExtraMaxPrimEnAnforderung)
            {
                pDaten.verschaerftnachEEWaermeG712eingehalten = false;
                // Same scaling as in the residential case: an open part of 0.6 and fPA 0.2 give
                // round(12) = 12 percent.
                pDaten.verschaerftnachEEWaermeG8 = (int)Math.Round( fExtraMaxPrimEnAnforderung * pEnEV.fPA * 100);
                pDaten.PrimaerenergiebedarfHoechstwertverschaerft = Utilities.dec(pBuildingResults.NonResidential.fQ_p_max * (1.0f - fExtraMaxPrimEnAnforderung * pEnEV.fPA) / pBuildingResults.NonResidential.fA_NGF, 2);
            }
            else
            {
                pDaten.verschaerftnachEEWaermeG712eingehalten = false;
                pDaten.verschaerftnachEEWaermeG8 = 0;
                pDaten.PrimaerenergiebedarfHoechstwertverschaerft = 0.0M;
            }

        }

        /// <summary>
        /// Returns the produced-electricity value of the standard electrical carrier id
        /// "id_Electrical", rounded to int and not divided by any area. Residential and
        /// non-residential results keep this in different tables. Any other carrier id, or a
        /// missing entry, yields 0.
        /// </summary>
        private static int GetNutzStromNGF(ResultsEnEV09Building pBuildingResults, bool pIsResidential)
        {
            // The electrical carrier is looked up in the residential or the non-residential table.
            if (pIsResidential ? pBuildingResults.Residential.htQfByEnergySource.ContainsKey("id_Electrical") : pBuildingResults.NonResidential.htFinalEnergyByEnergySource_Exist.ContainsKey("id_Electrical"))
            {
                // Both tables are read through as-casts to their entry types before fQ_prod_x is
                // read.
                if (pIsResidential)
                    return (int)Math.Round( (pBuildingResults.Residential.htQfByEnergySource["id_Electrical"] as ResultsEnEVFinalEnergyMonthly).fQ_prod_x.fValue);
                else
                    return (int)Math.Round((pBuildingResults.NonResidential.htFinalEnergyByEnergySource_Exist["id_Electrical"] as ResultsEnEVEnergySummaryFinalEnergy).fQ_prod_x.fValue);
            }

            return 0;
        }

        /// <summary>
        /// True only while every heating generator has an ambient type of Inside or
        /// Inside_Theoretical. One generator elsewhere makes the result false, and a building
        /// without heating generators reports true.
        /// </summary>
        public static bool GetHeatingSystemInsideThermalHull(DIN18599Building pBuilding)
        {
            bool bInThermalZone = true;
            foreach (P5HeatGenerationUnit pUnit in pBuilding.UnitHeating.Values)
            {
                foreach (P58HeatGeneratorComponent pGenerator in pUnit.Generators)
                {
                    bInThermalZone = bInThermalZone && (pGenerator.AmbientTemperature.enumAmbientType == (short)P58Enums.P58AmbientTemperatureControlType.Inside
                        || pGenerator.AmbientTemperature.enumAmbientType == (short)P58Enums.P58AmbientTemperatureControlType.Inside_Theoretical);
                }
            }
            return bInThermalZone;
        }

        /// <summary>
        /// Sums the storage volumes of all heating units and truncates the total: 299.9 becomes
        /// 299. The hot-water version below works the same way over the hot-water units.
        /// </summary>
        public static int GetTotalHeatingStorageVolume(DIN18599Building pBuilding)
        {
            float fVolume = 0.0f;
            foreach (P5HeatGenerationUnit pUnit in pBuilding.UnitHeating.Values)
            {
                foreach (P58StorageComponent pStorage in pUnit.Storage)
                {
                    fVolume += pStorage.fV_s;
                }
            }
            return (int)fVolume;
        }

        public static int GetTotalDHWStorageVolume(DIN18599Building pBuilding)
        {
            float fVolume = 0.0f;
            foreach (P8DHWGenerationUnit pUnit in pBuilding.UnitDHW.Values)
            {
                foreach (P58StorageComponent pStorage in pUnit.Storage)
                {
                    fVolume += pStorage.fV_s;
                }
            }
            return (int)fVolume;
        }

        /// <summary>
        /// Reports circulation when any hot-water circuit's first distribution has a circulation
        /// setting other than No. Later distributions of a circuit are not checked, and circuits
        /// without distributions are ignored.
        /// </summary>
        public static bool GetIsDHWCirculation(DIN18599Building pBuilding)
        {
            bool bCirculation = false;
            foreach(P8DHWCircuit pCircuit in pBuilding.CircuitDHW.Values)
            {
                if(pCircuit.Distributions.Count > 0)
                {
                    // The as-cast assumes the first distribution is a P8DHWDistribution.
                    P8DHWDistribution pDist = pCircuit.Distributions[0] as P8DHWDistribution;
                    bCirculation = bCirculation || pDist.enumCirculation != (short)P8DHWdistributionCirculation.No;
                }
            }
            return bCirculation;
        }

        /// <summary>
        /// Takes the highest of three flow temperatures from each hot-water heating circuit, using
        /// month 0 for the monthly value, and maps it to a design class. For example, 60 gives
        /// Item7055 and exactly 70 also gives Item7055, because each cutoff is exceeded only above
        /// the bound plus 0.0001.
        /// </summary>
        public static Heizkreisauslegungstemperaturenum GetHeatCircuitMaxTemperature(DIN18599Building pBuilding)
        {
            // The start value of −1 stays when there are no water circuits, which sends the method
            // to the air-heating or single-room fallback.
            float fMaxHeatingLineTemp = -1.0f;
            foreach (P5Circuit pCircuit in pBuilding.CircuitHeatWater.Values)
            {
                fMaxHeatingLineTemp = Math.Max(fMaxHeatingLineTemp, pCircuit.ftheta_VA);
                fMaxHeatingLineTemp = Math.Max(fMaxHeatingLineTemp, pCircuit.OperatingData.ftheta_VL);
                fMaxHeatingLineTemp = Math.Max(fMaxHeatingLineTemp, pCircuit.OperatingData.Monthly[0].ftheta_VL);
            }

            if (fMaxHeatingLineTemp > 70.0001f)
                return Heizkreisauslegungstemperaturenum.Item9070;
            else if (fMaxHeatingLineTemp > 55.0001f)
                return Heizkreisauslegungstemperaturenum.Item7055;
            else if (fMaxHeatingLineTemp > 35.0001f)
                return Heizkreisauslegungstemperaturenum.Item5545;
            else if (fMaxHeatingLineTemp > 0.0001f)
                return Heizkreisauslegungstemperaturenum.Item3528;
            else
            {
                // With no positive flow temperature, the choice depends only on whether the
                // building has any air heating circuits.
                if (pBuilding.CircuitHeatAirRV.Count > 0)
                    return Heizkreisauslegungstemperaturenum.Warmluftheizung;
                else
                    return Heizkreisauslegungstemperaturenum.nurEinzelraumHeizgeraete;
            }
        }

        /// <summary>
        /// Sums one heat balance term over the twelve months of every given zone, each month
        /// weighted by that zone's usage days, and truncates the result to int. For example, Q_T
        /// 2.0 in every month with 30 days each gives 720. Zones without a Q_h_b_a result are
        /// skipped, and an sType outside 0 to 3 adds nothing.
        /// </summary>
        public static int GetSinksOrSources(P0Zone [] arrZones, short sType)
        {
            float fSum = 0.0f;
            foreach (P0Zone aZone in arrZones)
            {
                if (aZone.P2Results.Q_h_b_a != null)
                {
                    for (int iMonth = 0; iMonth < 12; iMonth++)
                    {
                        float fDays = aZone.ResultsParameterZone.d_nutz[iMonth];
                        switch (sType)
                        {
                            case 0: //total heat sinks
                                fSum += aZone.P2Results.Q_h_b_a.Q_b_mth[iMonth].Q_b_nutz.Q_sink.Q_T.fValue * fDays;
                                break;
                            case 1: // air conditioned ventilation
                                fSum += aZone.P2Results.Q_h_b_a.Q_b_mth[iMonth].Q_b_nutz.Q_sink.Q_V.fValue * fDays;
                                break;
                            case 2: // solar
                                fSum += aZone.P2Results.Q_h_b_a.Q_b_mth[iMonth].Q_b_nutz.Q_source.Q_S.fValue * fDays;
                                break;
                            case 3: //internal
                                fSum += aZone.P2Results.Q_h_b_a.Q_b_mth[iMonth].Q_b_nutz.Q_source.Q_I_source.fValue * fDays;
                                break;
                        }
                    }
                }
            }
            return (int) fSum;
        }




        /// <summary>
        /// Returns the earliest generator age over all heating generators, starting from the
        /// current calendar year. A building without heating generators therefore returns the
        /// current year.
        /// </summary>
        public static short GetAgeHeatGenerator(DIN18599Building pBuilding)
        {
            short sAge;
            DateTime pNow = DateTime.Now;
            sAge = (short)pNow.Year;

            foreach (P5HeatGenerationUnit pUnit in pBuilding.UnitHeating.Values)
            {
                foreach(P58HeatGeneratorComponent pGen in pUnit.Generators)
                {
                    sAge = Math.Min(sAge, pGen.Generator.sGeneratorAge);
                }
            }
            return sAge;
        }


        /// <summary>
        /// Returns the first zone not flagged as non-residential, in the order the Zones collection
        /// enumerates, or null if every zone is non-residential.
        /// </summary>
        public static P0Zone GetFirstResidentialZone(DIN18599Building pBuilding)
        {
            foreach (P0Zone aZone in pBuilding.Zones.Values)
                if (!aZone.ResultsParameterZone.bIsNonResidentialZone)
                    return aZone;
            return null;
        }





        /// <summary>
        /// Reads the lighting type of the zone's largest lighting domain. Zones without domains,
        /// and types other than direct, direct-indirect or indirect, get
        /// keineBeleuchtungvorhandenZoneWohnen.
        /// </summary>
        private static Beleuchtungsartenum GetLightingDistribution(P0Zone pZone, DIN18599Building pBuilding)
        {
            if (pZone.LightingDomains.Count == 0)
                return Beleuchtungsartenum.keineBeleuchtungvorhandenZoneWohnen;

            P4LightingDomain pDomain = GetLargestLightingDomain(pZone);
            if (pDomain.ArtificialLighting.enumLigthingType == (int)P4Enums.LightingType.Direct)
                return Beleuchtungsartenum.direkt;
            else if (pDomain.ArtificialLighting.enumLigthingType == (int)P4Enums.LightingType.DirectIndirect)
                return Beleuchtungsartenum.direktindirekt;
            else if (pDomain.ArtificialLighting.enumLigthingType == (int)P4Enums.LightingType.Indirect)
                return Beleuchtungsartenum.indirekt;

            return Beleuchtungsartenum.keineBeleuchtungvorhandenZoneWohnen;
        }


        /// <summary>
        /// Presence control counts as present when the largest domain's enumC_prae_kon equals the
        /// integer value of P1Enums.Orientation.Y. Zones without domains report false.
        /// </summary>
        private static bool GetIsPresenceControle(P0Zone pZone, DIN18599Building pBuilding)
        {
            if (pZone.LightingDomains.Count == 0)
                return false;

            P4LightingDomain pDomain = GetLargestLightingDomain(pZone);
            return pDomain.LightingControl.enumC_prae_kon == (int)P1Enums.Orientation.Y;
        }

        /// <summary>
        /// Any daylight-dependent control setting other than No counts as present, judged from the
        /// largest lighting domain only.
        /// </summary>
        private static bool GetIsTageslichtabhaengigeKontrollsysteme(P0Zone pZone, DIN18599Building pBuilding)
        {
            if (pZone.LightingDomains.Count == 0)
                return false;

            P4LightingDomain pDomain = GetLargestLightingDomain(pZone);
          
            return pDomain.LightingControl.enumDaylightDependingControl != (int)P4Enums.DaylightDependentRooms.No;
        }



        /// <summary>
        /// Collects the distinct shading classes of all windows in the zone, skipping windows
        /// without a shading system. If nothing is found, the list holds the single value
        /// nichtrelevant, so the array is never empty.
        /// </summary>
        private static Sonnenschutzenum[] GetSonnenschutzSystem(P0Zone pZone, DIN18599Building pBuilding)
        {
            System.Collections.Generic.List<Sonnenschutzenum> pList = new System.Collections.Generic.List<Sonnenschutzenum>();
            foreach(P0ConstructionElement pCE in pZone.ConstructionElements.Values)
                foreach (P0FenestrationSystem pFen in pCE.FenestrationSystems)
                    if (pFen.ShadingSystem != null)
                    {
                        Sonnenschutzenum pEnum = GetSonnenschutzSystem(pFen.ShadingSystem);
                        if (!pList.Contains(pEnum))
                            pList.Add(pEnum);
                    }
            if (pList.Count == 0)
                pList.Add(Sonnenschutzenum.nichtrelevant);
            return pList.ToArray();
        }


        /// <summary>
        /// Starts from the entry at index 0 and keeps any domain with a strictly larger area. A
        /// domain whose area only equals the current maximum does not replace it. Returns null for
        /// a zone with no domains, but the callers above check the count first.
        /// </summary>
        private static P4LightingDomain GetLargestLightingDomain(P0Zone pZone)
        {
            if (pZone.LightingDomains.Count == 0)
                return null;
            P4LightingDomain pDomain = pZone.LightingDomains[0] as P4LightingDomain;
            foreach (P4LightingDomain pLightingDomain in pZone.LightingDomains.Values)
                if (pLightingDomain.fA > pDomain.fA)
                    pDomain = pLightingDomain;
            return pDomain;
        }

        /// <summary>
        /// Area-weighted mean of the heating automation class over non-residential zones. For
        /// example, 100 m² at class 3 and 300 m² at class 1 give 600 / 400 = 1.5, which is not
        /// above 1.5 and so maps to C. Without non-residential zones the mean is 0/0 = NaN, every
        /// comparison fails and the result is D.
        /// </summary>
        private static Automatisierungsgradenum GetAutomatisierungsgrad(DIN18599Building pBuilding)
        {
            float fA_NGF = 0.0f;
            float fAAutomatClass = 0.0f;
            foreach (P0Zone pZone in pBuilding.Zones.Values)
                if (pZone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    fA_NGF += pZone.ResultsParameterZone.fA_NGF;
                    fAAutomatClass += pZone.ResultsParameterZone.fA_NGF * pZone.AutomationClassForZone.enumAutomationClassHeating;
                }
            fAAutomatClass /= fA_NGF;
            if (fAAutomatClass > 2.5f)
                return Automatisierungsgradenum.A;
            else if (fAAutomatClass > 1.5f)
                return Automatisierungsgradenum.B;
            else if (fAAutomatClass > 0.5f)
                return Automatisierungsgradenum.C;
            return Automatisierungsgradenum.D;
        }

        /// <summary>
        /// Same weighting as GetAutomatisierungsgrad but over the cooling automation class. This
        /// scale has only A, B and C, so means of 1.5 or less, and NaN, map to C.
        /// </summary>
        private static AutomatisierungsgradTechnischesGebaeudemanagementenum GetAutomatisierungsgradTGM(DIN18599Building pBuilding)
        {
            float fA_NGF = 0.0f;
            float fAAutomatClass = 0.0f;
            foreach (P0Zone pZone in pBuilding.Zones.Values)
                if (pZone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    fA_NGF += pZone.ResultsParameterZone.fA_NGF;
                    fAAutomatClass += pZone.ResultsParameterZone.fA_NGF * pZone.AutomationClassForZone.enumAutomationClassCooling;
                }
            fAAutomatClass /= fA_NGF;
            if (fAAutomatClass > 2.5f)
                return AutomatisierungsgradTechnischesGebaeudemanagementenum.A;
            else if (fAAutomatClass > 1.5f)
                return AutomatisierungsgradTechnischesGebaeudemanagementenum.B;
            return AutomatisierungsgradTechnischesGebaeudemanagementenum.C;
        }


        /// <summary>
        /// With a zone, returns a fixed surcharge for its thermal bridge mode, or the calculated
        /// value for add_point_Calc. Without a zone, it averages the zone values weighted by each
        /// zone's area A. For example, 100 m² at 0.1 and 300 m² at 0.05 give 25 / 400 = 0.0625
        /// before Utilities.dec rounds to three places.
        /// </summary>
        public static decimal GetHeatBridgeSurcharge(DIN18599Building pBuilding, P0Zone pZone = null)
        {
            if (pZone != null)
                switch (pZone.enumModeThermalBridge)
                {
                    case P0Zone._enumModeThermalBridge.custom_Bpol_Standard:
                        return 0.0M;
                    case P0Zone._enumModeThermalBridge.DIN:
                        return 0.1M;
                    case P0Zone._enumModeThermalBridge.NoBWRechecked:
                        return 0.15M;
                    case P0Zone._enumModeThermalBridge.BW1999:
                        return 0.05M;
                    case P0Zone._enumModeThermalBridge.KfW_NEH:
                        return 0.03M;
                    case P0Zone._enumModeThermalBridge.add_point_Calc:
                        // The calculated value is formatted with three decimals in the current
                        // culture and parsed back, so 0.0456 becomes 0.046.
                        float fV = pZone.fdelta_U_wb_calculated;
                        return decimal.Parse(fV.ToString("n3"));
                    case P0Zone._enumModeThermalBridge.noThermalBridge:
                        return 0.0M;
                    default:
                        return 0.0M;
              }
            // Each zone is passed back into this method with a non-null zone, so the recursion
            // goes only one level deep.
            float fSum = 0.0f;
            float fArea = 0.0f;
            foreach (P0Zone aZone in pBuilding.Zones.Values)
            {
                fSum += (float)GetHeatBridgeSurcharge(pBuilding, aZone) * aZone.ResultsParameterZone.A.fValue;
                fArea += aZone.ResultsParameterZone.A.fValue;
            }
            // With no zones, or a total area of zero or less, the surcharge is reported as 0.
            if (fArea > 0.0f)
                return Utilities.dec(fSum / fArea, 3);
            return 0.0M;
        }

        /// <summary>
        /// Standard energy sources are matched by exact object id and all others by category.
        /// Anything unmatched becomes Sonstiges. Several inputs share a target: every electrical id
        /// and category maps to allgemeinerStrommix, and several biomass ids map to Holz.
        /// </summary>
        public static Energietraegerenum GetEnergySource(DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource pES)
        {
            if (pES.bIsStandardEnergySource)
            {
                switch (pES.strObjectID)
                {
                    case "id_FuelOil":
                        return Energietraegerenum.HeizoelEL;
                    case "id_NaturalGas":
                        return Energietraegerenum.ErdgasH;
                    case "id_LiquidGas":
                        return Energietraegerenum.Fluessiggas;
                    case "id_MineralCoal":
                        return Energietraegerenum.Steinkohle;
                    case "Braunkohle":
                        return Energietraegerenum.Braunkohle;
                    case "id_Wood":
                        return Energietraegerenum.Holz;
                    case "id_CoGen_Fossil":
                        return Energietraegerenum.NahFernwaermeausKWKfossilerBrennstoff;
                    case "id_CoGen_Renewable":
                        return Energietraegerenum.NahFernwaermeausHeizwerkenerneuerbarerBrennstoff;
                    case "id_HeatPlant_Fossil":
                        return Energietraegerenum.NahFernwaermeausHeizwerkenfossilerBrennstoff;
                    case "id_HeatPlant_Renewable":
                        return Energietraegerenum.NahFernwaermeausHeizwerkenerneuerbarerBrennstoff;
                    case "id_Electrical":
                        return Energietraegerenum.allgemeinerStrommix;
                    case "id_Environmental":
                        return Energietraegerenum.Umgebungswaerme;
                    case "id_Biomass_Liquid":
                        return Energietraegerenum.Biooel;
                    case "id_Biomass_Gaseous":
                        return Energietraegerenum.Biogas;
                    case "id_Biomass_EEWG":
                        return Energietraegerenum.Holz;
                    case "id_Electrical_EnEV09":
                        return Energietraegerenum.allgemeinerStrommix;
                    case "id_Biomass":
                        return Energietraegerenum.Holz;
                    case "id_RenewableElectrical":
                        return Energietraegerenum.allgemeinerStrommix;
                    default:
                        return Energietraegerenum.Sonstiges;
                }
            }
            else
            {
                switch (pES.enCategory)
                {
                    case P1Enums.CategoryEnergySource.BiomassGaseous:
                        return Energietraegerenum.Biogas;
                    case P1Enums.CategoryEnergySource.BiomassPelletsWoodchip:
                        return Energietraegerenum.Biogas;
                    case P1Enums.CategoryEnergySource.BiomassLiquid:
                        return Energietraegerenum.Biooel;
                    case P1Enums.CategoryEnergySource.CoGenFossil:
                        return Energietraegerenum.NahFernwaermeausKWKfossilerBrennstoff;
                    case P1Enums.CategoryEnergySource.HeatPlantFossil:
                        return Energietraegerenum.NahFernwaermeausHeizwerkenfossilerBrennstoff;
                    case P1Enums.CategoryEnergySource.Electrical:
                        return Energietraegerenum.allgemeinerStrommix;
                    case P1Enums.CategoryEnergySource.Environmental:
                        return Energietraegerenum.Umgebungswaerme;
                    case P1Enums.CategoryEnergySource.FuelOil:
                        return Energietraegerenum.HeizoelEL;
                    case P1Enums.CategoryEnergySource.NaturalGas:
                        return Energietraegerenum.ErdgasH;
                    case P1Enums.CategoryEnergySource.LiquidGas:
                        return Energietraegerenum.HeizoelEL;
                    case P1Enums.CategoryEnergySource.RenewableElectrical:
                        return Energietraegerenum.allgemeinerStrommix;
                    case P1Enums.CategoryEnergySource.MineralCoal:
                        return Energietraegerenum.Steinkohle;
                    default:
                        return Energietraegerenum.Sonstiges;
                }
            }
            
        }

        /// <summary>
        /// Maps the eight compass directions and horizontal one to one. VERTICAL and any unlisted
        /// value are reported as north.
        /// </summary>
        public static Ausrichtungenum GetOrientationEnum(P0Enums.Orientations pOrientation)
        {
            switch (pOrientation)
            {
                case P0Enums.Orientations.EAST:
                    return Ausrichtungenum.O;
                case P0Enums.Orientations.HORIZONTAL:
                    return Ausrichtungenum.HOR;
                case P0Enums.Orientations.NORTH:
                    return Ausrichtungenum.N;
                case P0Enums.Orientations.NORTHEAST:
                    return Ausrichtungenum.NO;
                case P0Enums.Orientations.NORTHWEST:
                    return Ausrichtungenum.NW;
                case P0Enums.Orientations.SOUTH: 
                    return Ausrichtungenum.S;
                case P0Enums.Orientations.SOUTWEST:
                    return Ausrichtungenum.SW;
                case P0Enums.Orientations.SOUTHEAST:
                    return Ausrichtungenum.SO;
                case P0Enums.Orientations.WEST:
                    return Ausrichtungenum.W;
                case P0Enums.Orientations.VERTICAL:
                    return Ausrichtungenum.N;
                default:
                    return Ausrichtungenum.N;
            }

        }

        /// <summary>
        /// Maps a heat generator to the certificate's heat generator type. Type tests run in the
        /// order written and the first match wins. Boiler types not handled by the switch, unlisted
        /// decentral fuel types and unmatched generators all end at the final BrennwertkesselOelGas
        /// default. A null generator also reaches that default, since every test fails.
        /// </summary>
        public static HeizwaermeerzeugerTyp18599enum GetHeatGeneratorType(DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent pGen)
        {
            if (pGen is DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorBoilerComponent)
            {
                var pBoilerGenerator = pGen as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorBoilerComponent;
                // The boiler settings are read from the attached generator object, not from the
                // component.
                var pBoiler = pGen.Generator as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorBoiler ;
                switch ((P58Enums.HgBoilerType)pBoiler.enumBoilerType)
                {
                    // oil, gas under new designation with additional burner type
                     case P58Enums.HgBoilerType.GasOil:
                    case P58Enums.HgBoilerType.GasOilLowNOx:
                        // Gas and oil boilers are split by burner type: either oxygen-boost
                        // variant gives the improved condensing class, and any other burner gives
                        // plain condensing.
                        if (pBoiler.enumCondensingBurnerType == (short)P58Enums.HgCondensingBurnerType.oxygen_boost 
                            || pBoiler.enumCondensingBurnerType == (short)P58Enums.HgCondensingBurnerType.oxygen_boost_and_air_preheat)
                            return HeizwaermeerzeugerTyp18599enum.BrennwertkesselOelGasverbessert;
                        else
                            return HeizwaermeerzeugerTyp18599enum.BrennwertkesselOelGas;
                        
                    // wood, further differentation of boiler by different types of biomass fuels
                    case P58Enums.HgBoilerType.Wood:
                        // Wood boilers are split by biomass burner type: pellet and wood chip have
                        // their own classes, and other burners fall to the blower class for fossil
                        // and biogenic fuel.
                        if (pBoiler.enumBiomassBurnerType == (short)P58Enums.HgBiomassBurnerType.Pellet)
                            return HeizwaermeerzeugerTyp18599enum.StandardHeizkesselalsPelletkessel;
                        else if (pBoiler.enumBiomassBurnerType == (short)P58Enums.HgBiomassBurnerType.Wood_Chips)
                            return HeizwaermeerzeugerTyp18599enum.StandardHeizkesselalsHackschnitzelkessel;
                        return HeizwaermeerzeugerTyp18599enum.StandardHeizkesselalsGeblaesekesselfossilerundbiogenerBrennstoff;
                               
                    // under new designation with additional burner type
                    case P58Enums.HgBoilerType.ChangeOver:
                        return HeizwaermeerzeugerTyp18599enum.StandardHeizkesselalsUmstellWechselbrandkessel;
                       
                     // under new designation with additional burner type    
                     case P58Enums.HgBoilerType.SolidFuel:
                        return HeizwaermeerzeugerTyp18599enum.StandardHeizkesselalsFeststoffkesselfossilerundbiogenerBrennstoff;

                     // in German, wording is "Standardheizkessel" Typ = "Niedertemperaturkessel", Burnertype = "Gebläsekessel", AddInfo = "Kombikessel DL"    
                     case P58Enums.HgBoilerType.LowTemperatureUpdate:
				        if (pBoiler.enumBoilerTypeAdditional == (short)P58Enums.HgBoilerTypeAdd.Water_Heater)
                            return HeizwaermeerzeugerTyp18599enum.NiedertemperaturHeizkesselalsUmlaufwasserheizer;
                        else if (pBoiler.enumBoilerTypeAdditional == (short)P58Enums.HgBoilerTypeAdd.Combi_Boiler_DL)
                            return HeizwaermeerzeugerTyp18599enum.NiedertemperaturHeizkesselalsKombikesselDL;
                        return HeizwaermeerzeugerTyp18599enum.NiedertemperaturHeizkesselalsKombikesselKSp;

                     // in German, wording is "Standardheizkessel" Typ = "Gebläsekessel", AddInfo = "Standardkessel"  
                     case P58Enums.HgBoilerType.Blower:
                        if (pBoiler.enumBoilerTypeAdditional == (short)P58Enums.HgBoilerTypeAdd.Fan_Heater)
                            return HeizwaermeerzeugerTyp18599enum.NiedertemperaturHeizkesselalsGeblaesekessel;
                        else if (pBoiler.enumBoilerTypeAdditional == (short)P58Enums.HgBoilerTypeAdd.Fan_Heater_with_scavenge_air_tube)
                            return HeizwaermeerzeugerTyp18599enum.NiedertemperaturHeizkesselalsGeblaesekesselmitBrennertausch;
                        return HeizwaermeerzeugerTyp18599enum.NiedertemperaturHeizkesselalsGasSpezialHeizkessel;

                        // in German, wording is "Standardheizkessel" Typ = "Kondensationskessel", AddInfo = "Standardkessel"  
                     case P58Enums.HgBoilerType.Condensing:
                        if (pBoiler.enumBoilerTypeAdditional == (short)P58Enums.HgBoilerTypeAdd.Fan_Heater_with_scavenge_air_tube)
                            return HeizwaermeerzeugerTyp18599enum.StandardHeizkesselalsGeblaesekesselmitBrennertausch;
                        return HeizwaermeerzeugerTyp18599enum.StandardHeizkesselalsGasSpezialHeizkessel;
                }
            }
            else if (pGen is DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorDistrictComponent)
            {
                return HeizwaermeerzeugerTyp18599enum.FernNahwaerme;
            }
            else if (pGen is DIN18599DataModel.P58HeatingDHWSystems.P9CombinedHeatPowerGeneration)
            {
                return HeizwaermeerzeugerTyp18599enum.DezentraleKraftWaermeKopplungMikroKWKundKWK;

            }
            else if (pGen is DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHallHeatingComponent)
            {
                DIN18599DataModel.P58HeatingDHWSystems.P5HeatGeneratorHallHeatingDecentral aHall = pGen.Generator as DIN18599DataModel.P58HeatingDHWSystems.P5HeatGeneratorHallHeatingDecentral;
                // Decentral hall heaters are split by type: the gas dark heater and the forced
                // convection heater have their own classes, and every other type becomes a bright
                // radiant heater.
                if (aHall.enumHallDecentralType == (short)P58Enums.HgHallDecentralType.Gas_dark_heater)
                    return HeizwaermeerzeugerTyp18599enum.DezentraleHallenheizungdirekteAbgasabfuhrDunkelstrahler;
                else if(aHall.enumHallDecentralType == (short)P58Enums.HgHallDecentralType.Forced_convection_heater)
                    return HeizwaermeerzeugerTyp18599enum.DezentraleHallenheizungdirekteAbgasabfuhrWarmlufterzeuger;
                return HeizwaermeerzeugerTyp18599enum.DezentraleHallenheizungdirekteAbgasabfuhrHellstrahler;
            }
            else if (pGen is DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent)
            {
                return HeizwaermeerzeugerTyp18599enum.ElektrischangetriebeneAbluftWasserHeizungswaermepumpe;
            }
            else if (pGen is DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent)
            {
                DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent pHP = pGen as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent;
                DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPump pDev = pGen.Generator as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPump;
                // A gas-engine drive is checked before the pump type, so a gas-driven pump is
                // always reported as gas-driven whatever its source type.
                if (pDev.enumHeatPumpDrive == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatPumpDrive.Gasoline)
                    return HeizwaermeerzeugerTyp18599enum.GasmotorischangetriebeneLuftLuftHeizungswaermepumpe;

                if (pDev.enumHeatPumpType == (short)P58Enums.HeatPumpType.Air_only)
                    return HeizwaermeerzeugerTyp18599enum.ElektrischangetriebeneLuftLuftHeizungswaermepumpe;
                else if (pDev.enumHeatPumpType == (short)P58Enums.HeatPumpType.Air_Water)
                    return HeizwaermeerzeugerTyp18599enum.ElektrischangetriebeneLuftWasserHeizungswaermepumpe;
                else if (pDev.enumHeatPumpType == (short)P58Enums.HeatPumpType.Brine_Water)
                    return HeizwaermeerzeugerTyp18599enum.ElektrischangetriebeneSoleWasserHeizungswaermepumpe;
                else if (pDev.enumHeatPumpType == (short)P58Enums.HeatPumpType.Water_Water)
                    return HeizwaermeerzeugerTyp18599enum.ElektrischangetriebeneWasserWasserHeizungswaermepumpe;

                return HeizwaermeerzeugerTyp18599enum.ElektrischangetriebeneAbluftWasserHeizungswaermepumpe;


            }
            else if (pGen is DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSolarComponent)
            {
                return HeizwaermeerzeugerTyp18599enum.SolaranlagenzurTrinkwassererwaermungundHeizungsunterstuetzungSolareKombianlagen;
            }
            else if (pGen is DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSorptionHeatPumpComponent)
            {
                return HeizwaermeerzeugerTyp18599enum.SorptionsGaswaermepumpe;
            }
            else if (pGen != null)
            {
                // Generators that match no component type are classified by generation type.
                // Decentral fuel appliances are split further by appliance type, and decentral
                // electric ones get the central electric class.
                if (pGen.enumGenerationType == (short)P58Enums.GenerationType.Fuel_Decentral)
                {
                    var pLocalE = pGen.Generator as DIN18599DataModel.P58HeatingDHWSystems.P5HeatGeneratorFuelDecentral;
                    switch ((P13Enums.HgFuelDecentralType)pLocalE.enumFuelDecentralType)
                    {
                        case P13Enums.HgFuelDecentralType.Gas_dark_heater:
                            return HeizwaermeerzeugerTyp18599enum.Gasraumheizerschornsteingebunden;
                        case P13Enums.HgFuelDecentralType.Oil_Lamp_Heater_Vaporization:
                            return HeizwaermeerzeugerTyp18599enum.oelbefeuerterEinzelofenmitVerdampfungsbrenner;
                        case P13Enums.HgFuelDecentralType.Coal_Stove:
                            return HeizwaermeerzeugerTyp18599enum.KohlebefeuertereisenerOfen;
                        case P13Enums.HgFuelDecentralType.Tiled_Stove:
                            return HeizwaermeerzeugerTyp18599enum.Kachelofen;
                        case P13Enums.HgFuelDecentralType.Gas_Room_Heater:
                            return HeizwaermeerzeugerTyp18599enum.GasraumheizerAussenwandGeraet;
                    }
                }
                else if (pGen.enumGenerationType == (short)P58Enums.GenerationType.Electric_Decentral)
                {
                    return HeizwaermeerzeugerTyp18599enum.ZentralelektrischbeheizteWaermeerzeuger;
                }
            }

            return HeizwaermeerzeugerTyp18599enum.BrennwertkesselOelGas;
        }



        /// <summary>
        /// Maps final energy per square metre to a class using strict upper bounds. For example, 80
        /// gives C, and exactly 30 gives A rather than A+. Values of 250 or more give H.
        /// </summary>
        public static Energieeffizienzklasseenum GetEnergieeffizienzklasse(float fValue)
        {
            if (fValue < 30.0f)
                return Energieeffizienzklasseenum.APlus;
            else if (fValue < 50.0f)
                return Energieeffizienzklasseenum.A;
            else if (fValue < 75.0f)
                return Energieeffizienzklasseenum.B;
            else if (fValue < 100.0f)
                return Energieeffizienzklasseenum.C;
            else if (fValue < 130.0f)
                return Energieeffizienzklasseenum.D;
            else if (fValue < 160.0f)
                return Energieeffizienzklasseenum.E;
            else if (fValue < 200.0f)
                return Energieeffizienzklasseenum.F;
            else if (fValue < 250.0f)
                return Energieeffizienzklasseenum.G;
            return Energieeffizienzklasseenum.H;
        }

        /// <summary>
        /// Hot-water counterpart of GetHeatGeneratorType, with parallel boiler rules and the same
        /// first-match order. Solar components map to the hot-water-only solar class. Two extra
        /// tests recognise electric instantaneous heaters and electrically heated storage.
        /// Unmatched generators default to BrennwertkesselOelGas.
        /// </summary>
        public static TrinkwarmwassererzeugerTyp18599enum GetDHWGeneratorType(DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent pGen)
        {
            if (pGen is DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorBoilerComponent)
            {
                var pBoilerGenerator = pGen as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorBoilerComponent;
                var pBoiler = pGen.Generator as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorBoiler;
                switch ((P58Enums.HgBoilerType)pBoiler.enumBoilerType)
                {
                    // oil, gas under new designation with additional burner type
                    case P58Enums.HgBoilerType.GasOil:
                    case P58Enums.HgBoilerType.GasOilLowNOx:
                        if (pBoiler.enumCondensingBurnerType == (short)P58Enums.HgCondensingBurnerType.oxygen_boost
                            || pBoiler.enumCondensingBurnerType == (short)P58Enums.HgCondensingBurnerType.oxygen_boost_and_air_preheat)
                            return TrinkwarmwassererzeugerTyp18599enum.BrennwertkesselOelGasverbessert;
                        else
                            return TrinkwarmwassererzeugerTyp18599enum.BrennwertkesselOelGas;

                    // wood, further differentation of boiler by different types of biomass fuels
                    case P58Enums.HgBoilerType.Wood:
                        if (pBoiler.enumBiomassBurnerType == (short)P58Enums.HgBiomassBurnerType.Pellet)
                            return TrinkwarmwassererzeugerTyp18599enum.StandardHeizkesselalsPelletkessel;
                        else if (pBoiler.enumBiomassBurnerType == (short)P58Enums.HgBiomassBurnerType.Wood_Chips)
                            return TrinkwarmwassererzeugerTyp18599enum.StandardHeizkesselalsHackschnitzelkessel;
                        return TrinkwarmwassererzeugerTyp18599enum.StandardHeizkesselalsGeblaesekesselfossilerundbiogenerBrennstoff;

                    // under new designation with additional burner type
                    case P58Enums.HgBoilerType.ChangeOver:
                        return TrinkwarmwassererzeugerTyp18599enum.StandardHeizkesselalsUmstellWechselbrandkessel;

                    // under new designation with additional burner type    
                    case P58Enums.HgBoilerType.SolidFuel:
                        return TrinkwarmwassererzeugerTyp18599enum.StandardHeizkesselalsFeststoffkesselfossilerundbiogenerBrennstoff;

                    // in German, wording is "Standardheizkessel" Typ = "Niedertemperaturkessel", Burnertype = "Gebläsekessel", AddInfo = "Kombikessel DL"    
                    case P58Enums.HgBoilerType.LowTemperatureUpdate:
                        if (pBoiler.enumBoilerTypeAdditional == (short)P58Enums.HgBoilerTypeAdd.Water_Heater)
                            return TrinkwarmwassererzeugerTyp18599enum.NiedertemperaturHeizkesselalsUmlaufwasserheizer;
                        else if (pBoiler.enumBoilerTypeAdditional == (short)P58Enums.HgBoilerTypeAdd.Combi_Boiler_DL)
                            return TrinkwarmwassererzeugerTyp18599enum.NiedertemperaturHeizkesselalsKombikesselDL;
                        return TrinkwarmwassererzeugerTyp18599enum.NiedertemperaturHeizkesselalsKombikesselKSp;

                    // in German, wording is "Standardheizkessel" Typ = "Gebläsekessel", AddInfo = "Standardkessel"  
                    case P58Enums.HgBoilerType.Blower:
                        if (pBoiler.enumBoilerTypeAdditional == (short)P58Enums.HgBoilerTypeAdd.Fan_Heater)
                            return TrinkwarmwassererzeugerTyp18599enum.NiedertemperaturHeizkesselalsGeblaesekessel;
                        else if (pBoiler.enumBoilerTypeAdditional == (short)P58Enums.HgBoilerTypeAdd.Fan_Heater_with_scavenge_air_tube)
                            return TrinkwarmwassererzeugerTyp18599enum.NiedertemperaturHeizkesselalsGeblaesekesselmitBrennertausch;
                        return TrinkwarmwassererzeugerTyp18599enum.NiedertemperaturHeizkesselalsGasSpezialHeizkessel;

                    // in German, wording is "Standardheizkessel" Typ = "Kondensationskessel", AddInfo = "Standardkessel"  
                    case P58Enums.HgBoilerType.Condensing:
                        if (pBoiler.enumBoilerTypeAdditional == (short)P58Enums.HgBoilerTypeAdd.Fan_Heater_with_scavenge_air_tube)
                            return TrinkwarmwassererzeugerTyp18599enum.StandardHeizkesselalsGeblaesekesselmitBrennertausch;
                        return TrinkwarmwassererzeugerTyp18599enum.StandardHeizkesselalsGasSpezialHeizkessel;
                }
            }
            else if (pGen is DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorDistrictComponent)
            {
                return TrinkwarmwassererzeugerTyp18599enum.FernNahwaerme;
            }
            else if (pGen is DIN18599DataModel.P58HeatingDHWSystems.P9CombinedHeatPowerGeneration)
            {
                return TrinkwarmwassererzeugerTyp18599enum.DezentraleKraftWaermeKopplungMikroKWKundKWK;
            }
            else if (pGen is DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent)
            {
                return TrinkwarmwassererzeugerTyp18599enum.ElektrischangetriebeneAbluftWasserWaermepumpe;
            }
            else if (pGen is DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent)
            {
                DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent pHP = pGen as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent;
                DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPump pDev = pGen.Generator as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPump;
                if (pDev.enumHeatPumpDrive == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatPumpDrive.Gasoline)
                    return TrinkwarmwassererzeugerTyp18599enum.GasmotorischangetriebeneLuftWasserWaermepumpe;

                if (pDev.enumHeatPumpType == (short)P58Enums.HeatPumpType.Air_only)
                    return TrinkwarmwassererzeugerTyp18599enum.ElektrischangetriebeneAbluftWasserWaermepumpe; //sollte eigentlich nicht vorkommen
                else if (pDev.enumHeatPumpType == (short)P58Enums.HeatPumpType.Air_Water)
                    return TrinkwarmwassererzeugerTyp18599enum.ElektrischangetriebeneLuftWasserWaermepumpe;
                else if (pDev.enumHeatPumpType == (short)P58Enums.HeatPumpType.Brine_Water)
                    return TrinkwarmwassererzeugerTyp18599enum.ElektrischangetriebeneSoleWasserWaermepumpe;
                else if (pDev.enumHeatPumpType == (short)P58Enums.HeatPumpType.Water_Water)
                    return TrinkwarmwassererzeugerTyp18599enum.ElektrischangetriebeneWasserWasserWaermepumpe;

                return TrinkwarmwassererzeugerTyp18599enum.ElektrischangetriebeneAbluftWasserWaermepumpe;
            }
            else if (pGen is DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSolarComponent)
            {
                return TrinkwarmwassererzeugerTyp18599enum.SolaranlagenzurTrinkwassererwaermung;
            }
            else if (pGen is DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSorptionHeatPumpComponent)
            {
                return TrinkwarmwassererzeugerTyp18599enum.SorptionsGaswaermepumpe;
            }
            else if (pGen.Generator is DIN18599DataModel.P58HeatingDHWSystems.P8DHWGeneratorElectric)
            {
                return TrinkwarmwassererzeugerTyp18599enum.ElektroDurchlauferhitzer;
            }
            else if (pGen is DIN18599DataModel.P58HeatingDHWSystems.P8DHWGeneratorHeatedStorageComponent)
            {
                return TrinkwarmwassererzeugerTyp18599enum.ElektrischbeheizterTrinkwarmwasserspeicher;
            }

            return TrinkwarmwassererzeugerTyp18599enum.BrennwertkesselOelGas;
        }

        public static Luftdichtheit18599enum GetAirTightnessCategory(P0Zone pZone)
        {
            switch(pZone.ZoneVentilation.enumAirTightness)
            {
                case (short)P1Enums.AirTightness.Air_tightness_existing_limited_50:
                    return Luftdichtheit18599enum.GebaeudekategorieI;
                case (short)P1Enums.AirTightness.Air_tightness_new_buildings_limited_3:
                    return Luftdichtheit18599enum.GebaeudekategorieII;
                case (short)P1Enums.AirTightness.Air_tightness_existing_limited_3:
                    return Luftdichtheit18599enum.GebaeudekategorieIII;
                case (short)P1Enums.AirTightness.Air_tightness_existing:
                    return Luftdichtheit18599enum.GebaeudekategorieIV;

            }
            return Luftdichtheit18599enum.GebaeudekategorieIV;
        }

        /// <summary>
        /// Each class starts at an inclusive lower year: 2008 and 2015 both give Item20082015, 2016
        /// or later gives ab2016, and any year before 1919 gives bis1918.
        /// </summary>
        public static Altersklasseenum GetAltersklasseFromAge(short sAge)
        {
            if (sAge >= 2016)
                return Altersklasseenum.ab2016;
            else if (sAge >= 2008)
                return Altersklasseenum.Item20082015;
            else if (sAge >= 2003)
                return Altersklasseenum.Item20032007;
            else if (sAge >= 1995)
                return Altersklasseenum.Item19952002;
            else if (sAge >= 1983)
                return Altersklasseenum.Item19831994;
            else if (sAge >= 1979)
                return Altersklasseenum.Item19791982;
            else if (sAge >= 1969)
                return Altersklasseenum.Item19691978;
            else if (sAge >= 1958)
                return Altersklasseenum.Item19581968;
            else if (sAge >= 1949)
                return Altersklasseenum.Item19491957;
            else if (sAge >= 1919)
                return Altersklasseenum.Item19191948;
            else
                return Altersklasseenum.bis1918;
        }
 
        /// <summary>
        /// Returns the German label of a renewable-heat measure by its runtime type, tested in
        /// order. District measures are labelled as heating when their NFW share is positive and as
        /// cooling otherwise. Other measure types produce an empty label.
        /// </summary>
        private static string GetEEWG(DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2Measure pMaßnahme)
        {
            if (pMaßnahme is DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureBiomassBoiler)
                return "Biomassekessel";
            else if (pMaßnahme is DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureCoGenBiogas)
                return "Biogas-KWK";
            else if (pMaßnahme is DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureCoGenOther)
                return "KWK";
            else if (pMaßnahme is DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureHeatPump)
                return "Wärmepumpen";
            else if (pMaßnahme is DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureHeatRecovery)
                return "Wärmerückgewinnung";
            else if (pMaßnahme is DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureRegCooling)
                return "Reg. Kältegewinnung";
            else if (pMaßnahme is DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureSolar)
                return "Solarthermie";
            else if (pMaßnahme is DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureDistrictHeatingCooling)
                if ((pMaßnahme as DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureDistrictHeatingCooling).fDG_NFW > 0.0f)
                    return "Fernwärme";
                else
                    return "Fernkälte";
            return "";
        }



        /// <summary>
        /// Compression chillers are classified by compressor type, and absorption chillers by their
        /// type alone. Compression chillers with an unlisted compressor, and every other chiller,
        /// are reported as Sonstiges.
        /// </summary>
        private static KaelteerzeugerTypenum GetChillerConstructionType(P7ColdGenerationUnit pUnit, P7ColdGeneratorComponent pComponent)
        {
            if (pComponent is P7ColdGeneratorComponentCompressionChiller)
            {
                switch ((P7Enums.ChillerCompressor)pComponent.Generator.enumCompressor)
                {
                    case P7Enums.ChillerCompressor.PistonScrollCompressors:
                        return KaelteerzeugerTypenum.KolbenundScrollverdichteranlagen;
                    case P7Enums.ChillerCompressor.ScrewCompressor:
                        return KaelteerzeugerTypenum.Schraubenverdichteranlagen;
                    case P7Enums.ChillerCompressor.ScrewAndTurbineCompressors:
                        return KaelteerzeugerTypenum.SchraubenundTurboverdichteranlagen;
                }
            }
            else if (pComponent is P7ColdGeneratorComponentAbsorptionChiller)
            {
                return KaelteerzeugerTypenum.Absorptionskaeltemaschine;
            }
            return KaelteerzeugerTypenum.Sonstiges;
        }

        /// <summary>
        /// Recooling applies only to compression chillers. Water-cooled ones are split into dry and
        /// wet coolers. Any other chiller type is treated as air-cooled: compact or window units
        /// are compact, and everything else is split.
        /// </summary>
        private static Rueckkuehlungenum GetChillerRecoolingType(P7ColdGenerationUnit pUnit, P7ColdGeneratorComponent pComponent)
        {
            if (pComponent is P7ColdGeneratorComponentCompressionChiller)
            {
                if (pComponent.Generator.enumCompressionChiller == (short)P7Enums.ChillerType.Water)
                {
                    if (pComponent.Generator.enumRecooling == (short)P7Enums.RecoolingType.DryCooler)
                        return Rueckkuehlungenum.WassergekuehltTrockenkuehler;
                    return Rueckkuehlungenum.WassergekuehltNasskuehler;
                }
                else
                {
                    if (pComponent.Generator.enumRoomSystem == (short)P7Enums.AirACRoomSystemType.Compact ||
                        pComponent.Generator.enumRoomSystem == (short)P7Enums.AirACRoomSystemType.WindowMounted)
                        return Rueckkuehlungenum.LuftgekuehltKompaktbauweise;
                    return Rueckkuehlungenum.LuftgekuehltSplitbauweise;
                }
            }
            return Rueckkuehlungenum.Sonstiges;
        }

        /// <summary>
        /// Direct-expansion chillers are classified before the temperature is read. Otherwise the
        /// unit's flow temperature decides: 7 gives ueber612bis814, exactly 8 also gives
        /// ueber612bis814, and 6 or lower gives Item612oderkaelter.
        /// </summary>
        private static KaelteTemperaturniveauenum GetChillerPrimaryCircuitTemperature(P7ColdGenerationUnit pUnit, P7ColdGeneratorComponent pComponent)
        {
            if (pComponent.Generator.enumCompressionChiller == (short)P7Enums.ChillerType.DirectExpansion)
                return KaelteTemperaturniveauenum.direktverdampfend;

            if (pUnit.ftheta_VL > 8.0f)
                return KaelteTemperaturniveauenum.ueber814;
            else if (pUnit.ftheta_VL > 6.0f)
                return KaelteTemperaturniveauenum.ueber612bis814;
            else
                return KaelteTemperaturniveauenum.Item612oderkaelter;
        }


        /// <summary>
        /// The same configuration code is read through a different enum for water-cooled,
        /// air-cooled and room units. Codes without a mapping, and chillers that are not
        /// compression chillers, default to einaus.
        /// </summary>
        private static KaelteerzeugerRegelungenum GetChillerControlType(P7ColdGenerationUnit pUnit, P7ColdGeneratorComponent pComponent)
        {
            if (pComponent is DIN18599DataModel.P7Cooling.P7ColdGeneratorComponentCompressionChiller)
            {
                DIN18599DataModel.P7Cooling.P7ColdGeneratorComponentCompressionChiller pChiller = pComponent as DIN18599DataModel.P7Cooling.P7ColdGeneratorComponentCompressionChiller;
                if (pChiller.Generator.enumCompressionChiller == (short)P7Enums.ChillerType.Water)
                {
                    switch ((P7Enums.ChillerCompressorControlWaterCooled)pUnit.OperatingData.Configuration.enumControlReciprocatingCompressor)
                    {
                        case P7Enums.ChillerCompressorControlWaterCooled.InverterCompressor:
                            return KaelteerzeugerRegelungenum.invertergeregelt;
                        case P7Enums.ChillerCompressorControlWaterCooled.HotGasBypassOrSimilar:
                            return KaelteerzeugerRegelungenum.Heissgasbypassoderaehnliches;
                        case P7Enums.ChillerCompressorControlWaterCooled.MultistageSwitching:
                            return KaelteerzeugerRegelungenum.mehrstufigschaltend;
                        case P7Enums.ChillerCompressorControlWaterCooled.OnOff:
                            return KaelteerzeugerRegelungenum.einaus;
                    }
                }
                else if (pChiller.Generator.enumCompressionChiller == (short)P7Enums.ChillerType.Air)
                {
                    switch ((P7Enums.ChillerCompressorControlAirCooled)pUnit.OperatingData.Configuration.enumControlReciprocatingCompressor)
                    {
                        case P7Enums.ChillerCompressorControlAirCooled.MultistageSwitching:
                            return KaelteerzeugerRegelungenum.mehrstufigschaltend;
                        case P7Enums.ChillerCompressorControlAirCooled.OnOff:
                            return KaelteerzeugerRegelungenum.einaus;
                    }
                }
                else
                {
                    switch ((P7Enums.ChillerCompressorControlRoomACSystem)pUnit.OperatingData.Configuration.enumControlReciprocatingCompressor)
                    {
                        case P7Enums.ChillerCompressorControlRoomACSystem.OnOff:
                        case P7Enums.ChillerCompressorControlRoomACSystem.ThermalPump:
                            return KaelteerzeugerRegelungenum.einaus;
                        case P7Enums.ChillerCompressorControlRoomACSystem.InverterCompressor:
                        case P7Enums.ChillerCompressorControlRoomACSystem.RestartControl:
                            return KaelteerzeugerRegelungenum.invertergeregelt;
                    }
                }
            }
            return KaelteerzeugerRegelungenum.einaus;
        }

        /// <summary>
        /// Maps four shading control types to certificate classes. Any other control type is
        /// reported as nichtrelevant.
        /// </summary>
        private static Sonnenschutzenum GetSonnenschutzSystem(P0ShadingSystem pES)
        {
            switch((P4Enums.ShadingType)pES.enumControlShadingDevice)
            {
                case P4Enums.ShadingType.AutoInternal:
                    return Sonnenschutzenum.Automatischbetriebeninnenliegend;
                case P4Enums.ShadingType.GlareInternal:
                    return Sonnenschutzenum.NurBlendschutzlichtlenkendinnenliegend;
                case P4Enums.ShadingType.NoneGlareNoneSun:
                    return Sonnenschutzenum.KeinSonnenundoderBlendschutz;
                case P4Enums.ShadingType.GlareInternal_:
                    return Sonnenschutzenum.NurBlendschutzinnenliegend;
            }
            return Sonnenschutzenum.nichtrelevant;
        }

        /// <summary>
        /// Only incandescent lamps, type IC, are recognised, and each matching domain adds one
        /// entry, so two such domains give two Gluehlampen entries. If none match, the array holds
        /// Sonstiges alone.
        /// </summary>
        private static Lampenartenum[] GetAktiveBeleuchtungsTypen(P0Zone pZone, DIN18599Building pBuilding)
        {
            System.Collections.Generic.List<Lampenartenum> pList = new System.Collections.Generic.List<Lampenartenum>();
            foreach(P4LightingDomain pLight in pZone.LightingDomains.Values)
            {
                P4Enums.LampType eLamp = (P4Enums.LampType)pLight.ArtificialLighting.enumLamp;
                if (eLamp == P4Enums.LampType.IC)
                    pList.Add(Lampenartenum.Gluehlampen);

            }
            if (pList.Count == 0)
                pList.Add(Lampenartenum.Sonstiges);
            return pList.ToArray();
        }



    }
}
