/*
 * Builds a BEG/KfW confirmation data object from a calculated DIN 18599 building model.
 * InitDatenObject first fills the object with fixed defaults and zero-initialised sub-objects,
 * then calls AddResidentialData to overwrite or add to those fields from the building's GEG 2020
 * residential results. AddResidentialData uses SumupAreas, CheckForSolarGenerator and
 * GetHeatingCircuitTemperature to collect per-zone, per-unit and per-circuit values. Several
 * target fields are built with += and rely on the zeros set during initialisation, so the object
 * should be re-initialised before the residential data is added again.
 */
using System;
using System.Linq;

using BEG_KfW_antragsbestaetigung;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.EnEV;
using static DIN18599DataModel.DIN18599Enumerations.P2Enums;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.EnEV.Supplement2.Measures;
using static DIN18599DataModel.DIN18599Enumerations.EnEVEnums;
using DIN18599DataModel.P9Renewable;


namespace TorlaFen.Utilities
{
	/// <summary>
	/// Static helpers with no state of their own; every value is read from the passed building and
	/// written into the passed confirmation object.
	/// </summary>
	public static class TranferBuildingDataBEG
	{
		/// <summary>
		/// Inits the datenobjekt.
		/// </summary>
		/// <param name="oantragsbestaetigung">The antragsbestaetigung.</param>
		/// <param name="pBuilding">The building.</param>
		/// <returns></returns>
		public static bool InitDatenObject(ref BEG_KfW_antragsbestaetigung.antragsbestaetigung oantragsbestaetigung, DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
		{
			// The confirmation object itself must already exist, because only its sub-objects are
			// created here; if it is null, the first assignment throws and the method returns
			// false.
			try
			{
				// Effizienzhaus-Level
				oantragsbestaetigung.effizienzhausniveau = BEG_KfW_antragsbestaetigung.EffizienzhausniveauTyp.EH_100;

				// Objekte initialisieren
				oantragsbestaetigung.basisangaben = new BEG_KfW_antragsbestaetigung.basisAngabenType();
				oantragsbestaetigung.energieeffizienzangaben = new BEG_KfW_antragsbestaetigung.energieeffizienzAngabenType();
				oantragsbestaetigung.antragstellerangaben = new BEG_KfW_antragsbestaetigung.antragstellerAngabenType();

				// Construction type and building type are fixed defaults, and no later step in
				// this class changes them.
				oantragsbestaetigung.basisangaben.bauart = BEG_KfW_antragsbestaetigung.BauartType.LEICHT;
				oantragsbestaetigung.basisangaben.gebauedetyp = BEG_KfW_antragsbestaetigung.GebaudetypType.ANDERSGEBAUT;
				// A fixed identifier string for the calculating software; it is not taken from the
				// building.
				oantragsbestaetigung.basisangaben.softwareprodukt = "solretec18599kernel";
				// These five base values stay at 0 unless AddResidentialData finds GEG results and
				// a heated residential zone; window and door areas are later increased by
				// SumupAreas.
				oantragsbestaetigung.basisangaben.gebaeudevolumen = 0;
				oantragsbestaetigung.basisangaben.gebaeudenutzflaeche = 0;
				oantragsbestaetigung.basisangaben.umfassungsflaeche = 0;
				oantragsbestaetigung.basisangaben.fensterflaeche = 0;
				oantragsbestaetigung.basisangaben.aussentuerflaeche = 0;

				oantragsbestaetigung.energieeffizienzangaben.jahresprimaerenergiebedarf = new JahresPrimaerenergieBedarfType();
				oantragsbestaetigung.energieeffizienzangaben.jahresprimaerenergiebedarf.berechnungsobjekt = 0;
				oantragsbestaetigung.energieeffizienzangaben.jahresprimaerenergiebedarf.referenzgebaeude = 0;

				oantragsbestaetigung.energieeffizienzangaben.transmissionswaermeverlust = new TransmissionsWaermeverlustType();
				oantragsbestaetigung.energieeffizienzangaben.transmissionswaermeverlust.berechnungsobjekt = 0;
				oantragsbestaetigung.energieeffizienzangaben.transmissionswaermeverlust.referenzgebaeude = 0;

				oantragsbestaetigung.energieeffizienzangaben.waermebrueckenansatz = new WaermebrueckenansatzType();
				// This value stays 0 if the building's thermal bridge mode matches none of the
				// cases in AddResidentialData's switch.
				oantragsbestaetigung.energieeffizienzangaben.waermebrueckenansatz.Item = 0;

				// Standardwerte für Solarthermie
				oantragsbestaetigung.energieeffizienzangaben.solarthermischeanlage = new SolarthermischeAnlageType();
				oantragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung = new AnlagenStromerzeugungType();
				oantragsbestaetigung.energieeffizienzangaben.solarthermischeanlage.trinkwasserbereitung = new TrinkwasserbereitungType();
				oantragsbestaetigung.energieeffizienzangaben.solarthermischeanlage.heizungsunterstuetzung = new HeizungsunterstuetzungsType();
				oantragsbestaetigung.energieeffizienzangaben.solarthermischeanlage.kollektoren = new KollektorenType();
				oantragsbestaetigung.energieeffizienzangaben.solarthermischeanlage.trinkwasserbereitung.deckungsanteil = 0;
				oantragsbestaetigung.energieeffizienzangaben.solarthermischeanlage.heizungsunterstuetzung.simulation = false;
				oantragsbestaetigung.energieeffizienzangaben.solarthermischeanlage.heizungsunterstuetzung.deckungsanteil = 0;
				oantragsbestaetigung.energieeffizienzangaben.solarthermischeanlage.kollektoren.kollektorenart = BEG_KfW_antragsbestaetigung.KollektorenArtType.FLACHKOLLEKTOREN;
				oantragsbestaetigung.energieeffizienzangaben.solarthermischeanlage.kollektoren.kollektorengroesse = 0;
				// The solar heat output starts at 0 and CheckForSolarGenerator adds onto it.
				oantragsbestaetigung.energieeffizienzangaben.solarthermischeanlage.waermeabgabe = 0;
				// This default is replaced by GetHeatingCircuitTemperature whenever the
				// residential data is added.
				oantragsbestaetigung.energieeffizienzangaben.solarthermischeanlage.heizkreistemperatur = HeizkreistemperaturType.FUSSBODEN_WAND_35_28;

				oantragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.photovoltaikanlage = new PhotovoltaikanlageType();
				oantragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.photovoltaikanlage.simulation = false;
				oantragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.photovoltaikanlage.jahresertrag = 0;
				oantragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.photovoltaikanlage.flaeche = 0;
				oantragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.photovoltaikanlage.peakleistung = 0;

				oantragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.windkraftanlage = new WindkraftanlageType();
				oantragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.windkraftanlage.jahresertrag = 0;

				oantragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.kwkanlage = new KWKAnlageType();
				oantragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.kwkanlage.jahresertrag = 0;
				oantragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.stromspeicherkapazitaet = 0;

				//	Antragsteller
				//	Anrede englisch = HERR
				oantragsbestaetigung.antragstellerangaben.anrede = BEG_KfW_antragsbestaetigung.Anrede.HERR;
				// Person names are left as empty strings, and nothing in this class fills them.
				oantragsbestaetigung.antragstellerangaben.personendaten = new PersonenDatenType();
				oantragsbestaetigung.antragstellerangaben.statistischedaten = new StatistischeAntragstellerDaten();
				oantragsbestaetigung.antragstellerangaben.personendaten.vorname = "";
				oantragsbestaetigung.antragstellerangaben.personendaten.name = "";

				// Standardwerte für Investitionsobjekt
				oantragsbestaetigung.investitionsobjekt = new InvestitionsobjektType();
				// This runs last, so every default above is in place before results overwrite or
				// add to it. If it returns early, the method still returns true and the defaults
				// remain.
				AddResidentialData(ref oantragsbestaetigung, pBuilding);
			}

			catch (Exception e)
			{
				// Any exception, including one rethrown from AddResidentialData, ends here, and
				// the object may be partly filled.
				return false;
			}

			// True only means that no exception occurred; it does not show that result data was
			// found.
			return true;
		}

		/// <summary>
		/// Adds the residential result data.
		/// </summary>
		/// <param name="pAntragsbestaetigung">The antragsbestaetigung.</param>
		/// <param name="pBuilding">The building.</param>
		public static void AddResidentialData(ref BEG_KfW_antragsbestaetigung.antragsbestaetigung pAntragsbestaetigung, DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
		{
			// The calculation type is set before the early returns, so it is present even when no
			// results exist.
			pAntragsbestaetigung.basisangaben.berechnungsart = BEG_KfW_antragsbestaetigung.BerechnungsArtType.DIN18599;           // Standardwert

			// Without GEG 2020 results there is nothing to transfer, and the zero defaults remain.
			if (pBuilding.ResultsGEG20 == null)
				return;

			// Search for first heated zone to get area
			P0Zone zone = null;
			// The loop does not break, so the zone kept is the last heated residential zone in
			// enumeration order; its thermal bridge mode and ΔU_WB are used by the switch below.
			foreach (P0Zone tzone in pBuilding.Zones.Values)
			{
				if (tzone.ResultsParameterZone.bIsNonResidentialZone == false && tzone.ResultsParameterZone.IsHeated == true)
				{
					zone = tzone;
				}
			}
			// Buildings with no heated residential zone get no result data at all.
			if (zone == null)
				return;

			// Everything from here on reads from the residential part of the GEG results; a null
			// sub-object there throws, is logged and is rethrown.
			ResultsGEG20BuildingResidential residential = pBuilding.ResultsGEG20.Residential;
			try
			{
				// basisAngaben
				pAntragsbestaetigung.basisangaben.gebaeudevolumen = Utilities.dec(residential.fV_e, 1);
				pAntragsbestaetigung.basisangaben.gebaeudenutzflaeche = Utilities.dec(residential.fA_N, 1);
				pAntragsbestaetigung.basisangaben.umfassungsflaeche = Utilities.dec(residential.fA, 1);
				// Both the window and the door areas are accumulated across every heated
				// residential zone, not only the zone chosen above.
				foreach (P0Zone tzone in pBuilding.Zones.Values)
				{
					if (tzone.ResultsParameterZone.bIsNonResidentialZone == false && tzone.ResultsParameterZone.IsHeated == true)
						SumupAreas(pAntragsbestaetigung.basisangaben, tzone);
				}

				// This holds 1/A_N, so the totals below become per-m² values. For example, A_N =
				// 200 and Q_p = 20000 give 20000 × 0.005 = 100. If A_N is 0 or less, the divisor
				// stays 1 and the unscaled total is written.
				float fdevider = 1.0f;
				if(residential.fA_N > 0)
					fdevider = 1.0f / residential.fA_N;

				// EEfficencyLevel
				pAntragsbestaetigung.energieeffizienzangaben.jahresprimaerenergiebedarf.berechnungsobjekt = Utilities.dec(residential.fQ_p_exist * fdevider, 1);
				pAntragsbestaetigung.energieeffizienzangaben.jahresprimaerenergiebedarf.referenzgebaeude = Utilities.dec(residential.fQ_p_ReferenceBuilding * fdevider, 1);

				// The transmission heat loss values are written without division by the area,
				// using the KfW reference value for the reference building.
				pAntragsbestaetigung.energieeffizienzangaben.transmissionswaermeverlust.berechnungsobjekt = Utilities.dec(residential.fH_T_exist, 3);
				pAntragsbestaetigung.energieeffizienzangaben.transmissionswaermeverlust.referenzgebaeude = Utilities.dec(residential.fH_T_Ref_KfW, 3);

				pAntragsbestaetigung.energieeffizienzangaben.einsparungen = new EinsparungType();
				// The final-energy saving is 75 % of the reference value minus the actual value.
				// For example, 10000 × 0.75 − 6000 = 1500. The result is negative when the
				// building needs more than 75 % of the reference.
				pAntragsbestaetigung.energieeffizienzangaben.einsparungen.endenergie = Utilities.dec((residential.Qf_tot_Reference.fValue * 0.75f) - residential.Qf_tot.fValue, 0);
				// The primary-energy saving is the maximum allowed for existing buildings minus
				// the building's own value, and it is not divided by the area.
				pAntragsbestaetigung.energieeffizienzangaben.einsparungen.primaerenergie = Utilities.dec(residential.fQ_p_max_ExistingBuildings - residential.fQ_p_exist, 0);
				pAntragsbestaetigung.energieeffizienzangaben.einsparungen.co2 = Utilities.dec(residential.CO2_tot_Reference.fValue * 0.75f - residential.CO2_tot.fValue, 0);

				// Each flat-rate mode sets a fixed ΔU_WB. The calculated mode passes on the zone's
				// own value, and any other mode leaves the defaults from initialisation.
				switch (zone.enModeThermalBridge)
				{
					case ConsiderationOfThermalBridges.DefaultAs180_10:
						pAntragsbestaetigung.energieeffizienzangaben.waermebrueckenansatz.ItemElementName = ItemChoiceType.pauschalerwert;
						pAntragsbestaetigung.energieeffizienzangaben.waermebrueckenansatz.Item = 0.10m;
						break;

					case ConsiderationOfThermalBridges.DefaultAs180_15:
						pAntragsbestaetigung.energieeffizienzangaben.waermebrueckenansatz.ItemElementName = ItemChoiceType.pauschalerwert;
						pAntragsbestaetigung.energieeffizienzangaben.waermebrueckenansatz.Item = 0.15m;
						break;

					case ConsiderationOfThermalBridges.DefaultAs180_05:
						pAntragsbestaetigung.energieeffizienzangaben.waermebrueckenansatz.ItemElementName = ItemChoiceType.pauschalerwert;
						pAntragsbestaetigung.energieeffizienzangaben.waermebrueckenansatz.Item = 0.05m;
						break;

					case ConsiderationOfThermalBridges.CalculatedAs700:
						pAntragsbestaetigung.energieeffizienzangaben.waermebrueckenansatz.ItemElementName = ItemChoiceType.differenzierterwert;
						pAntragsbestaetigung.energieeffizienzangaben.waermebrueckenansatz.Item = Utilities.dec(zone.ResultsParameterZone.fDelta_U_WB, 3);
						break;

					// The sound insulation variant of the flat-rate approach is written as 0.03.
					case ConsiderationOfThermalBridges.DefaultAs180_soundinsulation:
						pAntragsbestaetigung.energieeffizienzangaben.waermebrueckenansatz.ItemElementName = ItemChoiceType.pauschalerwert;
						pAntragsbestaetigung.energieeffizienzangaben.waermebrueckenansatz.Item = 0.03m;
						break;
				}

				// Check for solar generation				
				CheckForSolarGenerator(pBuilding, pAntragsbestaetigung.energieeffizienzangaben.solarthermischeanlage);
				// This overwrites the floor heating default from initialisation with the type
				// found in the first matching emission.
				pAntragsbestaetigung.energieeffizienzangaben.solarthermischeanlage.heizkreistemperatur = GetHeatingCircuitTemperature(pBuilding);

				// Check for heat generators
				float fProductionSum = 0;
				// This holds 1/total renewable output, so each measure's share is a fraction. For
				// example, 6000 of 10000 gives 0.6. If the total is 0 or less, every share written
				// below is 0.
				if (residential.UseOfRenewableEnergies.fQ_outg > 0)
					fProductionSum = 1.0f / residential.UseOfRenewableEnergies.fQ_outg;

				pAntragsbestaetigung.energieeffizienzangaben.eedeckungsanteile = new DeckungsanteileEeType();
				// The shares are summed per category, so several measures of the same kind add up.
				// Biomass boilers and biogas CHP both feed the gaseous biomass field, and measure
				// types not listed here are ignored.
				foreach (Supplement2Measure m in residential.UseOfRenewableEnergies.Measures)
				{
					if (m is Supplement2MeasureSolar)
					{
						pAntragsbestaetigung.energieeffizienzangaben.eedeckungsanteile.solarthermie += Utilities.dec((float)m.fQ_outg_renewable_BEG * fProductionSum, 2);
					}
					else if (m is Supplement2MeasureBiomassBoiler)
						pAntragsbestaetigung.energieeffizienzangaben.eedeckungsanteile.verfeuerunggasfoermigebiomasse += Utilities.dec((float)m.fQ_outg_renewable_BEG * fProductionSum, 2);
					else if (m is Supplement2MeasureCoGenBiogas)
						pAntragsbestaetigung.energieeffizienzangaben.eedeckungsanteile.verfeuerunggasfoermigebiomasse += Utilities.dec((float)m.fQ_outg_renewable_BEG * fProductionSum, 2);
					else if (m is Supplement2MeasureCoGenOther)
						pAntragsbestaetigung.energieeffizienzangaben.eedeckungsanteile.verfeuerungfesterbiomasse += Utilities.dec((float)m.fQ_outg_renewable_BEG * fProductionSum, 2);
					else if (m is Supplement2MeasureHeatPump)
						pAntragsbestaetigung.energieeffizienzangaben.eedeckungsanteile.umweltwaerme += Utilities.dec((float)m.fQ_outg_renewable_BEG * fProductionSum, 2);
					else if (m is Supplement2MeasureDistrictHeatingCooling)
						pAntragsbestaetigung.energieeffizienzangaben.eedeckungsanteile.fernwaerme += Utilities.dec((float)m.fQ_outg_renewable_BEG * fProductionSum, 2);
					else if (m is Supplement2MeasureElectricity)
						pAntragsbestaetigung.energieeffizienzangaben.eedeckungsanteile.eigenerzeugungstrom += Utilities.dec((float)m.fQ_outg_renewable_BEG * fProductionSum, 2);
				}

				// Anlagenstromerzeugung
				foreach (P9RenewableGenerator gen in pBuilding.UnitRenewable.Generators)
				{
					// Only PV generators are read; other renewable generator types do not
					// contribute to these fields.
					if (gen is P9RenewableGeneratorPV)
					{
						// Each PV generator overwrites this flag, so the last one decides it. The
						// flag is true only when a design yield exists and is above 0.1.
						pAntragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.photovoltaikanlage.simulation = ((gen as P9RenewableGeneratorPV).Q_f_prod_PV_design != null && (gen as P9RenewableGeneratorPV).Q_f_prod_PV_design.fValue > 0.1f);

						// Area and peak power are summed across all PV generators, starting from
						// the zeros set during initialisation.
						pAntragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.photovoltaikanlage.flaeche += Utilities.dec((float)(gen as P9RenewableGeneratorPV).fA, 3);
						pAntragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.photovoltaikanlage.peakleistung += Utilities.dec((float)(gen as P9RenewableGeneratorPV).fP_pk, 3);
					}
				}
				// Annual yields are assigned, not added, from the building's total final energy
				// production, separately for PV, wind and CHP.
				pAntragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.photovoltaikanlage.jahresertrag = Utilities.dec(pBuilding.FinalEnergy.TotalFinalEnergy.Q_f_prod.Q_f_prod_PV.fValue, 3);
				pAntragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.windkraftanlage.jahresertrag = Utilities.dec(pBuilding.FinalEnergy.TotalFinalEnergy.Q_f_prod.Q_f_prod_WEA.fValue, 3);
				pAntragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.kwkanlage.jahresertrag = Utilities.dec(pBuilding.FinalEnergy.TotalFinalEnergy.Q_f_prod.Q_f_prod_CHP.fValue, 3);

				// Battery
				if (pBuilding.UnitRenewable.Battery != null)
				{
					// The battery capacity is added to the initial 0, and without a battery it
					// stays 0.
					pAntragsbestaetigung.energieeffizienzangaben.anlagenstromerzeugung.stromspeicherkapazitaet += Utilities.dec((float)pBuilding.UnitRenewable.Battery.fC_eff, 2);
				}


				// Antragsteller
				pAntragsbestaetigung.antragstellerangaben.statistischedaten.anzahlwohnungen = pBuilding.BuildingGeometry.sn_we;

			}
			catch(Exception e)
			{
				// Any failure is written to the console and passed on, so InitDatenObject
				// returns false.
				System.Console.WriteLine(e.Message);
				// The bare throw keeps the original exception and stack trace for the caller.
				throw;
			}			
		}

		/// <summary>
		/// Sums up all relevant areas to calculate leakage number.
		/// </summary>
		/// <param name="pBasisAngaben">The basis angaben.</param>
		/// <param name="pZone">The zone.</param>
		public static void SumupAreas(BEG_KfW_antragsbestaetigung.basisAngabenType pBasisAngaben, DIN18599DataModel.P0GeneralModel.P0Zone pZone)
		{
			// These are per-zone totals that are added to the shared base data at the end, so
			// calling this for several zones accumulates their areas.
			float fAREA_aussentuer = 0;
			float fAREA_windowArea = 0;

			// Only elements of the given zone are counted; AddResidentialData calls this for each
			// heated residential zone.
			foreach (P0ConstructionElement element in pZone.ConstructionElements.Values)
			{
				// Only opaque doors count as exterior door area.
				if (element.enEnEV09ConstructionElementType == DIN18599DataModel.DIN18599Enumerations.EnEVEnums.EnEV09ConstructionElementType.OpaqueDoor)
				{
					fAREA_aussentuer += element.fA;
				}

				// The window areas of every fenestration system on every element are summed,
				// whatever the element type.
				foreach (var o in element.FenestrationSystems)
				{
					fAREA_windowArea += o.fA;
				}
			}

			// Store in middle results
			pBasisAngaben.aussentuerflaeche += Utilities.dec(fAREA_aussentuer, 1);
			// The fields are increased with += and not assigned, which depends on the zeros from
			// InitDatenObject.
			pBasisAngaben.fensterflaeche += Utilities.dec(fAREA_windowArea, 1);
		}

		/// <summary>
		/// Gets the heating circuit temperature from the first emission found.
		/// </summary>
		/// <param name="pBuilding">The building.</param>
		/// <returns></returns>
		private static HeizkreistemperaturType GetHeatingCircuitTemperature(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
		{
			// The first emission of a recognised type in enumeration order decides the result;
			// emissions of other types are skipped.
			foreach (P5HeatWaterCircuit circuit in pBuilding.CircuitHeatWater.Values)
			{
				foreach (P58EmissionComponent emission in circuit.Emissions)
				{
					// Panel heating and concrete core activation both map to the 35/28 floor/wall
					// class.
					if (emission.Emission is P5HeatEmissionWaterPanel)
						return HeizkreistemperaturType.FUSSBODEN_WAND_35_28;

					if (emission.Emission is P5HeatEmissionTABS)
						return HeizkreistemperaturType.FUSSBODEN_WAND_35_28;

					if (emission.Emission is P5HeatEmissionWaterRadiator)
					{
						// Radiators are split by flow temperature: 65 gives HEIZKOERPER_70 and 55
						// gives HEIZKOERPER_55. A value of exactly 62 still counts as 55.
						if (circuit.OperatingData.Configuration.ftheta_VA > 62f)
							return HeizkreistemperaturType.HEIZKOERPER_70;

						return HeizkreistemperaturType.HEIZKOERPER_55;
					}
				}
			}

			// With no circuits or no recognised emission, the floor/wall class is returned.
			return HeizkreistemperaturType.FUSSBODEN_WAND_35_28;
		}

		/// <summary>
		/// Collects the solar thermal data of DHW and heating generation units.
		/// </summary>
		/// <param name="pBuilding">The building.</param>
		/// <param name="pSolarAnlage">The solar thermal system.</param>
		private static void CheckForSolarGenerator(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding, BEG_KfW_antragsbestaetigung.SolarthermischeAnlageType pSolarAnlage)
		{
			// The two output totals and the two solar yields are summed over all solar components
			// and later give the coverage ratios.
			float fQ_outg_w = 0;
			float fQ_outg_h = 0;
			float fQ_w_sol = 0;
			float fQ_h_sol = 0;

			// Domestic hot water
			foreach (P8DHWGenerationUnit unit in pBuilding.UnitDHW.Values)
			{
				foreach (P58HeatGeneratorComponent component in unit.Generators)
				{
					// Only solar components count; every other generator in a unit is ignored.
					if (component is P58HeatGeneratorSolarComponent)
					{
						P58HeatGeneratorSolarComponent solarComponent = component as P58HeatGeneratorSolarComponent;
						P58HeatGeneratorSolar solarGenerator = component.Generator as P58HeatGeneratorSolar;

						// Hot water units contribute only their hot water solar yield to the heat
						// output.
						pSolarAnlage.waermeabgabe += Utilities.dec(solarComponent.fQ_w_sol.fValue, 0);

						// A collector type of 0 means flat plate and any other value means tubes.
						// Each solar component overwrites the type, so the last one found decides
						// it.
						if (solarGenerator.enumCollectorType == 0)
							pSolarAnlage.kollektoren.kollektorenart = KollektorenArtType.FLACHKOLLEKTOREN;
						else
							pSolarAnlage.kollektoren.kollektorenart = KollektorenArtType.ROEHRENKOLLEKTOREN;

						// Collector areas from all DHW and heating solar components add up to one
						// total.
						pSolarAnlage.kollektoren.kollektorengroesse += Utilities.dec(solarComponent.fA_c, 1);
						fQ_outg_w += solarComponent.fQ_outg_w_g.fValue;
						fQ_w_sol += solarComponent.fQ_w_sol.fValue;
					}
				}
			}

			// Heating
			foreach (P5HeatGenerationUnit unit in pBuilding.UnitHeating.Values)
			{
				foreach (P58HeatGeneratorComponent component in unit.Generators)
				{
					if (component is P58HeatGeneratorSolarComponent)
					{
						P58HeatGeneratorSolarComponent solarComponent = component as P58HeatGeneratorSolarComponent;
						P58HeatGeneratorSolar solarGenerator = component.Generator as P58HeatGeneratorSolar;

						// Heating units contribute both their heating and hot water solar yields
						// to the heat output.
						pSolarAnlage.waermeabgabe += Utilities.dec(solarComponent.fQ_h_sol.fValue + solarComponent.fQ_w_sol.fValue, 0);

						if (solarGenerator.enumCollectorType == 0)
							pSolarAnlage.kollektoren.kollektorenart = KollektorenArtType.FLACHKOLLEKTOREN;
						else
							pSolarAnlage.kollektoren.kollektorenart = KollektorenArtType.ROEHRENKOLLEKTOREN;

						// The last heating solar component decides whether heating support is
						// marked as simulated.
						pSolarAnlage.heizungsunterstuetzung.simulation = solarComponent.ExternalDataFromSimulation_Heating != null;
						pSolarAnlage.kollektoren.kollektorengroesse += Utilities.dec(solarComponent.fA_c, 1);
						fQ_outg_w += solarComponent.fQ_outg_w_g.fValue;
						fQ_outg_h += solarComponent.fQ_outg_h_g.fValue;
						fQ_w_sol += solarComponent.fQ_w_sol.fValue;
						fQ_h_sol += solarComponent.fQ_h_sol.fValue;
					}
				}
			}

			// The hot water coverage is the solar yield divided by the generator output, for
			// example 1500 / 4000 = 0.375. With no output, the 0 from initialisation remains.
			if (fQ_outg_w > 0)
				pSolarAnlage.trinkwasserbereitung.deckungsanteil = Utilities.dec(fQ_w_sol / fQ_outg_w, 2);

			// Heating coverage is only computed from solar components in heating units, because
			// only they add to the heating output total.
			if (fQ_outg_h > 0)
				pSolarAnlage.heizungsunterstuetzung.deckungsanteil = Utilities.dec(fQ_h_sol / fQ_outg_h, 2);
		}
	}
}
