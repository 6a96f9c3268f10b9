/*
 * Prepares a building's heating, hot-water and residential ventilation data for calculation. It
 * turns ID references into object links, fills in missing default objects and reports problems
 * through the event sink held in theAdditionalInterfaces. CheckConsistency works in a fixed order.
 * It first resets the reference counts of heating generators and binds hot-water generators that
 * draw on heating, which writes link fields back into those heating generators. It then checks
 * heating units, hot-water units and finally every circuit. CheckConsistencyP6 is a separate entry
 * for ventilation, and every check goes on after reporting an error or warning.
 */
using System;
using BeldeRen;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;

namespace DIN18599P58Calculator
{
    /// <summary>
    /// Consistency checks of the heating, hot-water and residential ventilation systems before the
    /// calculation: every component is bound to the type it names by ID (generator, storage,
    /// emitter, pipe, pump) and to the units it is linked with; missing types and links and
    /// values out of range are reported as errors or warnings. The 2011 and 2018 editions add
    /// their checks in the overridable steps.
    /// </summary>
    public class P58CheckConsistency
    {
        /// <summary>
        /// Shared services: theEvents receives reports and may be null. theP1MethodParameters
        /// supplies energy sources; CheckConsistencyGenerator uses it without a null check whenever
        /// a generator names an energy source the building lacks.
        /// </summary>
        protected internal AdditionalInterfaces theAdditionalInterfaces;

        /// <summary>
        /// Only stores the interfaces; all state used by the checks comes from the building passed
        /// to each call.
        /// </summary>
        protected internal P58CheckConsistency(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }

        /// <summary>
        /// Checks all units and circuits of heating and hot water.
        /// </summary>
        protected internal virtual void CheckConsistency(DIN18599Building pBuilding)
        {
            // The links of hot-water units to heating generators are counted anew.
            foreach (P5HeatGenerationUnit lUnit in pBuilding.UnitHeating.Values)
            {
                // Each check starts from zero, because LinkToHeatingGenerator increments this
                // count. Without the reset, repeated checks would keep adding: a boiler used by
                // one hot-water generator would read 2 after a second run.
                foreach (P58HeatGeneratorComponent lGenerator in lUnit.Generators)
                {
                    lGenerator.iReferenceCount = 0;
                }
            }
            // This pass must come before the heating loop. LinkToHeatingGenerator writes
            // strLinkedDHWUnitID into heating generators, and CheckConsistencyGenerator reads that
            // field when the heating units are checked below.
            foreach (P8DHWGenerationUnit lUnit in pBuilding.UnitDHW.Values)
            {
                foreach (P58HeatGeneratorComponent lGenerator in lUnit.Generators)
                {
                    if (lGenerator is P8DHWGeneratorLinkedToHeating)
                    {
                        LinkToHeatingGenerator((P8DHWGeneratorLinkedToHeating)lGenerator, lUnit, pBuilding);
                    }
                }
            }
            foreach (P5HeatGenerationUnit lUnit in pBuilding.UnitHeating.Values)
            {
                // The unit comes first so that OperatingData and its Configuration exist before
                // the generators and storages of the unit are examined.
                CheckConsistencyGenerationUnit(lUnit, pBuilding);
                foreach (P58HeatGeneratorComponent lGenerator in lUnit.Generators)
                {
                    CheckConsistencyGenerator(lGenerator, pBuilding, false);
                    // CHP components get their share check on top of the common generator checks.
                    if (lGenerator is P9CombinedHeatPowerGeneration)
                    {
                        CheckConsistencyCHP((P9CombinedHeatPowerGeneration)lGenerator, pBuilding);
                    }
                }
                // Storages and their distributions are bound only after all generators of the
                // unit.
                CheckConsistencyStorageAndDistribution(lUnit, pBuilding);
            }
            foreach (P8DHWGenerationUnit lUnit in pBuilding.UnitDHW.Values)
            {
                CheckConsistencyGenerationUnitDHW(lUnit, pBuilding);
                foreach (P58HeatGeneratorComponent lGenerator in lUnit.Generators)
                {
                    // A solar generator of a hot-water unit serves that unit (and its storage).
                    if (lGenerator is P58HeatGeneratorSolarComponent && string.IsNullOrEmpty(lGenerator.strLinkedDHWUnitID))
                    {
                        // This must happen before CheckConsistencyGenerator. That method resolves
                        // LinkedDHWUnit from this ID and only then looks up the solar generator's
                        // linked storage through it. Without the default, a solar generator with
                        // no explicit link would get no storage.
                        lGenerator.strLinkedDHWUnitID = lUnit.strObjectID;
                    }
                    CheckConsistencyGenerator(lGenerator, pBuilding, true);
                    // Runs after the common checks; the LinkedGenerator it tests was set in the
                    // first pass of this method.
                    CheckConsistencyGeneratorDHW(lGenerator, lUnit, pBuilding);
                    if (lGenerator is P9CombinedHeatPowerGeneration)
                    {
                        CheckConsistencyCHP((P9CombinedHeatPowerGeneration)lGenerator, pBuilding);
                    }
                }
                CheckConsistencyStorageAndDistribution(lUnit, pBuilding);
            }
            // Circuits of both heating and hot water are checked last, after all units and their
            // generators are bound.
            foreach (P58Circuit lCircuit in P58Calculator.AllCircuits(pBuilding))
            {
                CheckConsistencyCircuit(lCircuit, pBuilding);
            }
        }

        /// <summary>
        /// Residential ventilation (DIN V 18599-6): every ventilation domain of a residential zone
        /// gets the data of the ventilation unit that supplies it (through the air circuits whose
        /// emitters are linked to the zone) and its air change rates; a residential zone with a
        /// domain counts as ventilated. For the EnEV the domains of the reference building are
        /// set up the same way.
        /// </summary>
        protected internal virtual void CheckConsistencyP6(DIN18599Building pBuilding, bool pForEnEV)
        {
            // the ventilation units find their circuits and zones through the building
            foreach (P6RVSystemUnit lRVUnit in pBuilding.UnitRV.Values)
            {
                lRVUnit.Building = pBuilding;
            }
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                // Zones without ventilation domains are skipped, so their domains keep no results
                // from this pass.
                if (lZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones.Count == 0)
                {
                    continue;
                }
                // The unit is looked up once per zone, and all domains of the zone share it; null
                // when no air circuit reaches the zone.
                P6RVSystemUnit lUnit = GetRVUnitOfZone(pBuilding, lZone);
                foreach (P6RVDomain lDomain in lZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones)
                {
                    // Each run replaces the results object, so nothing from an earlier check
                    // survives. The air change rates below are set even when no unit is found.
                    lDomain.ResultsParameterRVDomain = new P6RVDomainResultsParameter();
                    // Negative design rates are clamped: -5 becomes 0, while 120 stays 120.
                    lDomain.ResultsParameterRVDomain.fn_mech_ZUL = Math.Max(0, lDomain.fn_mech_ZUL_design);
                    lDomain.ResultsParameterRVDomain.fn_mech_ABL = Math.Max(0, lDomain.fn_mech_ABL_design);
                    if (lUnit == null)
                    {
                        // The warning is suppressed for the EnEV pass and when there is no event
                        // sink. The domain then keeps only its rates and no unit data.
                        if (!pForEnEV && theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, lZone.strObjectID, lZone.strName, 30, "P6_DataModel_Warning_0001",
                                "Kein Lüftungsgerät für den Lüftungsbereich der Zone gefunden.");
                        }
                        continue;
                    }
                    // The unit's data is copied into the linked-unit record of the fresh results,
                    // so later code reads the domain rather than the unit.
                    LinkedRVUnit lLinked = lDomain.ResultsParameterRVDomain.LinkedRVUnit;
                    lLinked.bRVHeatExchanger = lUnit.bRVHeatExchanger;
                    lLinked.enumRVOperatingMode = lUnit.enumRVOperatingMode;
                    lLinked.enumDefrostingOperation = (short)lUnit.enumDefrostingOperation;
                    lLinked.feta_WRG = lUnit.feta_WRG;
                    // A non-positive efficiency marks the standard value: feta_WRG 0 gives true,
                    // 0.8 gives false.
                    lLinked.beta_WRG_Standard = lUnit.feta_WRG <= 0;
                    // An age of 0 or less counts as not entered and gives false; 1995 gives true,
                    // 2005 gives false.
                    lLinked.bSystemAgeUpTo1999 = lUnit.sSystemAge > 0 && lUnit.sSystemAge <= 1999;
                    // The monthly values are imported only when the unit has them; otherwise the
                    // record's array is left as it is.
                    if (lUnit.feta_WUET_mth != null)
                    {
                        lLinked.feta_WUET_mth.ImportFloatArray(lUnit.feta_WUET_mth);
                    }
                    // The design supply air temperature overrides the record only when positive; 0
                    // leaves ftheta_ex_design unchanged.
                    if (lUnit.ftheta_Zuluft_Auslegung > 0)
                    {
                        lLinked.ftheta_ex_design = lUnit.ftheta_Zuluft_Auslegung;
                    }
                }
            }
        }

        /// <summary>
        /// The ventilation unit whose air circuit has an emitter linked to the zone.
        /// </summary>
        protected internal P6RVSystemUnit GetRVUnitOfZone(DIN18599Building pBuilding, P0Zone pZone)
        {
            // Scans every unit, every related air circuit and every emitter. When two units reach
            // the same zone, the order of UnitRV.Values decides which one is returned.
            foreach (P6RVSystemUnit lUnit in pBuilding.UnitRV.Values)
            {
                foreach (P6HeatAirCircuit lCircuit in pBuilding.UnitCircuitInterrelation.GetAllRelatedCircuitsHeatAirRV(lUnit.strObjectID))
                {
                    foreach (P58EmissionComponent lEmission in lCircuit.Emissions)
                    {
                        if (lEmission.strIDLink == pZone.strObjectID)
                        {
                            return lUnit;
                        }
                    }
                }
            }
            // No air circuit of any unit has an emitter whose link equals the zone's ID.
            return null;
        }

        /// <summary>
        /// A heating unit needs at least one generator and operating data; a generator linked to a
        /// hot-water unit is bound to it.
        /// </summary>
        protected internal virtual void CheckConsistencyGenerationUnit(P5HeatGenerationUnit pUnit, DIN18599Building pBuilding)
        {
            if (pUnit.OperatingData == null)
            {
                // A default is created so that the configuration flag below can always be written.
                pUnit.OperatingData = new P5OperatingData();
            }
            if (pUnit.Generators.Count == 0)
            {
                // Reported, but the method continues; with no generators, bMultiGeneratorPlant
                // ends false.
                Error(pBuilding, pUnit.strObjectID, pUnit.strName, "P58_DataModel_Error_0001", "Die Erzeugungseinheit hat keinen Erzeuger.");
            }
            // Only boiler components count: two boilers and a heat pump give 2, so the flag is
            // true; one boiler plus a solar generator gives false.
            int lBoilers = 0;
            foreach (P58HeatGeneratorComponent lGenerator in pUnit.Generators)
            {
                if (lGenerator is P58HeatGeneratorBoilerComponent)
                {
                    lBoilers++;
                }
            }
            // The flag is recomputed on every run and overwrites whatever the configuration held
            // before.
            pUnit.OperatingData.Configuration = pUnit.OperatingData.Configuration ?? new P5OperatingConfiguration();
            pUnit.OperatingData.Configuration.bMultiGeneratorPlant = lBoilers > 1;
        }

        /// <summary>
        /// A hot-water unit needs at least one generator.
        /// </summary>
        protected internal virtual void CheckConsistencyGenerationUnitDHW(P8DHWGenerationUnit pUnit, DIN18599Building pBuilding)
        {
            if (pUnit.OperatingData == null)
            {
                // Same default as for heating units. Hot-water units get no multi-generator flag.
                pUnit.OperatingData = new P8OperatingData();
            }
            if (pUnit.Generators.Count == 0)
            {
                Error(pBuilding, pUnit.strObjectID, pUnit.strName, "P58_DataModel_Error_0001", "Die Trinkwarmwasser-Erzeugungseinheit hat keinen Erzeuger.");
            }
        }

        /// <summary>
        /// Binds a generator to its type and its linked hot-water unit and checks its energy
        /// source; a generator without type, or with a type of another kind than the component,
        /// is an error.
        /// </summary>
        protected internal virtual void CheckConsistencyGenerator(P58HeatGeneratorComponent pGen, DIN18599Building pBuilding, bool pbDHW)
        {
            // The type is replaced only when an ID is present and the lookup yields an object.
            // Otherwise a Generator bound earlier stays, for example the one
            // LinkToHeatingGenerator copied from a heating generator.
            if (!string.IsNullOrEmpty(pGen.strGeneratorID))
            {
                P58HeatGenerator lType = pBuilding.HeatGenerators[pGen.strGeneratorID];
                if (lType != null)
                {
                    pGen.Generator = lType;
                }
            }
            // An error only when no type is bound at all. An unknown ID does not fail if a
            // Generator was already set.
            if (pGen.Generator == null)
            {
                Error(pBuilding, pGen.strObjectID, pGen.strName, "P58_DataModel_Error_0002", "Der Erzeugertyp " + pGen.strGeneratorID + " ist im Gebäude nicht vorhanden.");
            }
            if (pGen.AmbientTemperature == null)
            {
                // A default is supplied so later code can read the ambient temperature without a
                // null test.
                pGen.AmbientTemperature = new P0AmbientTemperature();
            }

            // The generic link wins. A boiler's own hot-water unit ID is the fallback, and
            // LinkToHeatingGenerator fills both for a linked boiler.
            string lDHWUnitID = pGen.strLinkedDHWUnitID;
            if (string.IsNullOrEmpty(lDHWUnitID) && pGen is P58HeatGeneratorBoilerComponent)
            {
                lDHWUnitID = ((P58HeatGeneratorBoilerComponent)pGen).strLinkedUnitDHWID;
            }
            // Without an ID the link is reset to null, so a link left from an earlier run is
            // cleared.
            pGen.LinkedDHWUnit = string.IsNullOrEmpty(lDHWUnitID) ? null : pBuilding.GetUnitDHW(lDHWUnitID);
            if (!string.IsNullOrEmpty(lDHWUnitID) && pGen.LinkedDHWUnit == null)
            {
                Warning(pBuilding, pGen.strObjectID, pGen.strName, "P58_DataModel_Warning_0004", "Die verknüpfte Trinkwarmwasser-Erzeugungseinheit " + lDHWUnitID + " ist nicht vorhanden.");
            }

            // an energy source the building lacks comes from the database, as in the P1 check (the
            // reference building gets its generators after that check)
            if (!string.IsNullOrEmpty(pGen.strEnergySource) && pBuilding.GetEnergySource(pGen.strEnergySource) == null && theAdditionalInterfaces.theP1MethodParameters.GetEnergySource(pGen.strEnergySource) != null)
            {
                // The energy source is copied into the building from the method parameters. The
                // test repeated below therefore fails only when neither source has it.
                pBuilding.AddEnergySource(theAdditionalInterfaces.theP1MethodParameters.GetEnergySource(pGen.strEnergySource));
            }
            if (!string.IsNullOrEmpty(pGen.strEnergySource) && pBuilding.GetEnergySource(pGen.strEnergySource) == null)
            {
                Error(pBuilding, pGen.strObjectID, pGen.strName, "P58_DataModel_Error_0014", "Der Energieträger " + pGen.strEnergySource + " ist nicht vorhanden.");
            }
            // Zero nominal power passes; only negative values are errors.
            if (pGen.Generator != null && pGen.Generator.fQdot_N < 0)
            {
                Error(pBuilding, pGen.strObjectID, pGen.strName, "P58_Calculator_Error_0002", "Qdot_N darf nicht negativ sein.");
            }
            if (pGen is P58HeatGeneratorSolarComponent)
            {
                P58HeatGeneratorSolarComponent lSolar = (P58HeatGeneratorSolarComponent)pGen;
                // Both the storage ID and a resolved hot-water unit are needed. A storage ID the
                // unit does not contain leaves LinkedStorageDHW null without a report.
                if (!string.IsNullOrEmpty(lSolar.strLinkedStorageDHWID) && lSolar.LinkedDHWUnit != null)
                {
                    lSolar.LinkedStorageDHW = lSolar.LinkedDHWUnit.GetStorage(lSolar.strLinkedStorageDHWID);
                }
            }
        }

        /// <summary>
        /// The generators of hot-water units (after the common checks): the links of the generator
        /// kinds that draw their heat from elsewhere (a heating generator, a heating circuit
        /// through a station, a storage heated by the unit).
        /// </summary>
        protected internal virtual void CheckConsistencyGeneratorDHW(P58HeatGeneratorComponent pGen, P8DHWGenerationUnit pUnit, DIN18599Building pBuilding)
        {
            // LinkedGenerator is null when no heating generator's object ID matched
            // strLinkedGeneratorID in the first pass.
            if (pGen is P8DHWGeneratorLinkedToHeating && ((P8DHWGeneratorLinkedToHeating)pGen).LinkedGenerator == null)
            {
                Error(pBuilding, pGen.strObjectID, pGen.strName, "P58_DataModel_Error_0003", "Der verknüpfte Heizungserzeuger " + ((P8DHWGeneratorLinkedToHeating)pGen).strLinkedGeneratorID + " ist nicht vorhanden.");
            }
            if (pGen is P8DHWGeneratorStationComponent)
            {
                P8DHWGeneratorStationComponent lStation = (P8DHWGeneratorStationComponent)pGen;
                // Both lookups run on every check and overwrite earlier links, including with
                // null.
                lStation.LinkedHeatingCircuit = pBuilding.GetCircuitHeatWater(lStation.strLinkedHeatingCircuitID);
                lStation.LinkedHeatingUnit = pBuilding.GetUnitHeating(lStation.strLinkedHeatingUnitID);
                // Fallback: the first heating unit the interrelation relates to the circuit. A
                // circuit fed by two units takes the first one returned.
                if (lStation.LinkedHeatingUnit == null && lStation.LinkedHeatingCircuit != null)
                {
                    P5HeatGenerationUnit[] lUnits = pBuilding.UnitCircuitInterrelation.GetAllRelatedHeatingUnits(lStation.LinkedHeatingCircuit.strObjectID);
                    lStation.LinkedHeatingUnit = lUnits.Length > 0 ? lUnits[0] : null;
                }
                if (lStation.LinkedHeatingUnit == null)
                {
                    // Reported only when neither route yields a heating unit; a missing circuit on
                    // its own is not reported.
                    Error(pBuilding, pGen.strObjectID, pGen.strName, "P58_DataModel_Error_0003", "Die Wohnungsstation ist mit keiner Heizungs-Erzeugungseinheit verknüpft.");
                }
            }
            if (pGen is P8DHWGeneratorHeatedStorageComponent)
            {
                P8DHWGeneratorHeatedStorageComponent lHeated = (P8DHWGeneratorHeatedStorageComponent)pGen;
                // The parent ID is rewritten on each run, so it always names the unit the
                // generator currently sits in.
                lHeated.strParentUnitID = pUnit.strObjectID;
                // An empty storage ID is accepted; only an ID the unit cannot resolve is an error.
                if (!string.IsNullOrEmpty(lHeated.strLinkedStorageID) && pUnit.GetStorage(lHeated.strLinkedStorageID) == null)
                {
                    Error(pBuilding, pGen.strObjectID, pGen.strName, "P58_DataModel_Error_0004", "Der verknüpfte Speicher " + lHeated.strLinkedStorageID + " ist nicht vorhanden.");
                }
            }
        }

        /// <summary>
        /// A hot-water generator that draws its heat from a generator of a heating unit: bound to
        /// that generator (which then serves the hot-water unit too, a boiler as combined boiler)
        /// and to its type.
        /// </summary>
        protected internal virtual void LinkToHeatingGenerator(P8DHWGeneratorLinkedToHeating pLinked, P8DHWGenerationUnit pUnit, DIN18599Building pBuilding)
        {
            // Links are cleared first, so an ID that matches nothing leaves both null.
            // CheckConsistencyGeneratorDHW then reports that case.
            pLinked.LinkedGenerator = null;
            pLinked.LinkedUnit = null;
            foreach (P5HeatGenerationUnit lHeatingUnit in pBuilding.UnitHeating.Values)
            {
                foreach (P58HeatGeneratorComponent lHeatingGenerator in lHeatingUnit.Generators)
                {
                    // The search does not stop at a match. If several heating generators share the
                    // ID, each is counted and linked, and the last one found remains in pLinked.
                    if (lHeatingGenerator.strObjectID != pLinked.strLinkedGeneratorID)
                    {
                        continue;
                    }
                    pLinked.LinkedGenerator = lHeatingGenerator;
                    pLinked.LinkedUnit = lHeatingUnit;
                    lHeatingGenerator.iReferenceCount++;
                    // These back links are what CheckConsistencyGenerator later resolves for the
                    // heating generator.
                    lHeatingGenerator.LinkedDHWUnit = pUnit;
                    lHeatingGenerator.strLinkedDHWUnitID = pUnit.strObjectID;
                    // The hot-water unit's OperatingData is used here, before
                    // CheckConsistencyGenerationUnitDHW creates a default. A unit reaching this
                    // line must already have it.
                    pUnit.OperatingData.strLinkingHeatUnitID = lHeatingUnit.strObjectID;
                    if (lHeatingGenerator is P58HeatGeneratorBoilerComponent)
                    {
                        ((P58HeatGeneratorBoilerComponent)lHeatingGenerator).strLinkedUnitDHWID = pUnit.strObjectID;
                        ((P58HeatGeneratorBoilerComponent)lHeatingGenerator).strLinkedGeneratorDHWID = pLinked.strObjectID;
                    }
                    // The type ID is copied only when the heating generator has one, so an ID the
                    // hot-water generator already holds is not overwritten by an empty value.
                    if (!string.IsNullOrEmpty(lHeatingGenerator.strGeneratorID))
                    {
                        pLinked.strGeneratorID = lHeatingGenerator.strGeneratorID;
                    }
                    // Heating generators are bound to their types only later, so on a first run
                    // the type is usually looked up by ID. The ?? "" keeps the key from being
                    // null.
                    pLinked.Generator = lHeatingGenerator.Generator ?? pBuilding.HeatGenerators[lHeatingGenerator.strGeneratorID ?? ""];
                    // The energy source is inherited only when the hot-water generator names none
                    // of its own.
                    if (string.IsNullOrEmpty(pLinked.strEnergySource))
                    {
                        pLinked.strEnergySource = lHeatingGenerator.strEnergySource;
                    }
                }
            }
        }

        /// <summary>
        /// Combined heat and power: the share of the heat it covers must lie between 0 and 1.
        /// </summary>
        protected internal virtual void CheckConsistencyCHP(P9CombinedHeatPowerGeneration pGen, DIN18599Building pBuilding)
        {
            // The share is checked only when it is entered rather than standard: 1.2 and -0.1 are
            // errors, while 0 and 1 pass.
            if (!pGen.bbeta_Standard && (pGen.fbeta < 0 || pGen.fbeta > 1))
            {
                Error(pBuilding, pGen.strObjectID, pGen.strName, "P58_Calculator_Error_0040", "Der Deckungsanteil der KWK muss zwischen 0 und 1 liegen.");
            }
        }

        /// <summary>
        /// Binds the storages to their types and the pipes and pumps of the distribution between
        /// generator and storage.
        /// </summary>
        protected internal virtual void CheckConsistencyStorageAndDistribution(P58GenerationUnit pUnit, DIN18599Building pBuilding)
        {
            foreach (P58StorageComponent lStorage in pUnit.Storage)
            {
                if (!string.IsNullOrEmpty(lStorage.strStorageID))
                {
                    // The same binding pattern as for generators: an existing Storage stays when
                    // the ID is empty or not found.
                    P58Storage lType = pBuilding.HeatStorages[lStorage.strStorageID];
                    if (lType != null)
                    {
                        lStorage.Storage = lType;
                    }
                }
                if (lStorage.Storage == null)
                {
                    Error(pBuilding, lStorage.strObjectID, lStorage.strName, "P58_DataModel_Error_0005", "Der Speichertyp " + lStorage.strStorageID + " ist im Gebäude nicht vorhanden.");
                }
                // Each storage takes the kind of its unit, so the same storage class serves
                // heating and hot water.
                lStorage.enUnitType = (short)pUnit.enUnitType;
            }
            foreach (P58Distribution lDistribution in pUnit.StorageDistribution)
            {
                // The distributions between generator and storage take the unit's kind before
                // their pipes and pumps are bound.
                lDistribution.enTypeOfDistribution = pUnit.enUnitType;
                CheckConsistencyPipesAndPumps(lDistribution, pBuilding);
            }
        }

        /// <summary>
        /// A circuit: its emitters bound to their types and zones, its distributions checked.
        /// </summary>
        protected internal virtual void CheckConsistencyCircuit(P58Circuit pCircuit, DIN18599Building pBuilding)
        {
            if (pCircuit.OperatingData == null)
            {
                // The default operating data matches the circuit kind: hot-water circuits get P8,
                // all others P5.
                pCircuit.OperatingData = pCircuit is P8DHWCircuit ? (P58OperatingData)new P8OperatingData() : new P5OperatingData();
            }
            foreach (P58EmissionComponent lEmission in pCircuit.Emissions)
            {
                // The parent ID is set on every emitter so it can be traced back to this circuit.
                lEmission.strParentID = pCircuit.strObjectID;
                if (!string.IsNullOrEmpty(lEmission.strEmissionID))
                {
                    // An unresolved emitter type is an error only for heating circuits; hot-water
                    // circuits accept it silently.
                    P58Emission lType = pBuilding.HeatEmissions[lEmission.strEmissionID];
                    if (lType != null)
                    {
                        lEmission.Emission = lType;
                    }
                    else if (!(pCircuit is P8DHWCircuit))
                    {
                        Error(pBuilding, lEmission.strObjectID, lEmission.strName, "P58_DataModel_Error_0006", "Der Übergabetyp " + lEmission.strEmissionID + " ist im Gebäude nicht vorhanden.");
                    }
                }
                // A missing or unknown zone is only a warning, and the share check is then
                // skipped. The share must lie in (0, 1.0001], which allows for rounding: 1.00005
                // passes, while 0 and 1.01 fail.
                if (string.IsNullOrEmpty(lEmission.strIDLink) || pBuilding.GetZone(lEmission.strIDLink) == null)
                {
                    Warning(pBuilding, lEmission.strObjectID, lEmission.strName, "P58_DataModel_Warning_0003", "Die Übergabe ist mit keiner Zone verknüpft.");
                }
                else if (lEmission.fContribution <= 0 || lEmission.fContribution > 1.0001f)
                {
                    Error(pBuilding, lEmission.strObjectID, lEmission.strName, "P58_DataModel_Error_0007", "Der Anteil der Zone muss größer 0 und höchstens 1 sein.");
                }
                // Called for every emitter, including those without a zone; the emission check
                // handles a null zone.
                CheckConsistencyEmission(lEmission, pBuilding);
            }
            foreach (P58Distribution lDistribution in pCircuit.Distributions)
            {
                // The kind follows the circuit, not the distribution class.
                lDistribution.enTypeOfDistribution = pCircuit is P8DHWCircuit ? P58Enums.HeatingDHW.DHW : P58Enums.HeatingDHW.HEATING;
                if (lDistribution is P8DHWDistribution)
                {
                    ((P8DHWDistribution)lDistribution).Building = pBuilding;
                }
                if (lDistribution is P5HeatDistribution)
                {
                    // Only heating distributions carry the radiator count checked here.
                    CheckConsistencyDistribution((P5HeatDistribution)lDistribution, pBuilding);
                }
                CheckConsistencyPipesAndPumps(lDistribution, pBuilding);
            }
        }

        /// <summary>
        /// An emitter: the room height of hall heating falls back to the height of its zone.
        /// </summary>
        protected internal virtual void CheckConsistencyEmission(P58EmissionComponent lEmission, DIN18599Building pBuilding)
        {
            // Only emitter types that are P5EmissionData have a room height; all others return at
            // once.
            P5EmissionData lData = lEmission.Emission as P5EmissionData;
            if (lData == null)
            {
                return;
            }
            P0Zone lZone = pBuilding.GetZone(lEmission.strIDLink);
            // A height below 0.0001 counts as not entered: 0 becomes the zone's fh_G, while 4.5 is
            // kept. Without a zone the value stays as it is.
            if (lData.fRoomHeight < 0.0001f && lZone != null)
            {
                lData.fRoomHeight = lZone.Geometry.fh_G;
            }
        }

        /// <summary>
        /// A heating distribution: the number of radiators for the hydraulic balance must not be
        /// negative.
        /// </summary>
        protected internal virtual void CheckConsistencyDistribution(P5HeatDistribution pDist, DIN18599Building pBuilding)
        {
            // Zero radiators are allowed; only negative counts are errors.
            if (pDist.sNumberOfRadiators < 0)
            {
                Error(pBuilding, pDist.strObjectID, pDist.strName, "P58_Calculator_Error_0040", "Die Anzahl der Heizkörper darf nicht negativ sein.");
            }
        }

        /// <summary>
        /// Binds pipes and pumps to their types; a pipe with entered length must not be negative.
        /// </summary>
        protected internal virtual void CheckConsistencyPipesAndPumps(P58Distribution pDistribution, DIN18599Building pBuilding)
        {
            foreach (P58CircuitPipeComponent lPipe in pDistribution.Pipes)
            {
                // Same binding pattern as for storages; an earlier Pipe stays when the ID is empty
                // or unknown.
                if (!string.IsNullOrEmpty(lPipe.strPipeID))
                {
                    P58CircuitPipe lType = pBuilding.P58CircuitPipes[lPipe.strPipeID];
                    if (lType != null)
                    {
                        lPipe.Pipe = lType;
                    }
                }
                if (lPipe.Pipe == null)
                {
                    Error(pBuilding, lPipe.strObjectID, lPipe.strName, "P58_DataModel_Error_0008", "Der Rohrtyp " + lPipe.strPipeID + " ist im Gebäude nicht vorhanden.");
                }
                // The length is checked only when entered; with the standard flag set, a negative
                // fL is not reported.
                if (!lPipe.bL_Standard && lPipe.fL < 0)
                {
                    Error(pBuilding, lPipe.strObjectID, lPipe.strName, "P58_DataModel_Error_0009", "Die Rohrlänge darf nicht negativ sein.");
                }
            }
            foreach (P58CircuitPumpComponent lPump in pDistribution.Pumps)
            {
                // Pumps are only bound to their types; their values are not checked here.
                if (!string.IsNullOrEmpty(lPump.strPumpID))
                {
                    P58CircuitPump lType = pBuilding.P58CircuitPumps[lPump.strPumpID];
                    if (lType != null)
                    {
                        lPump.Pump = lType;
                    }
                }
                if (lPump.Pump == null)
                {
                    Error(pBuilding, lPump.strObjectID, lPump.strName, "P58_DataModel_Error_0010", "Der Pumpentyp " + lPump.strPumpID + " ist im Gebäude nicht vorhanden.");
                }
            }
        }

        /// <summary>
        /// Reports under the building's ID together with the component's ID and name. Nothing is
        /// reported when no event sink is set.
        /// </summary>
        protected internal void Error(DIN18599Building pBuilding, string pID, string pName, string pCode, string pText)
        {
            if (theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pID, pName, 31, pCode, pText, true);
            }
        }

        /// <summary>
        /// The same as Error but raised as a warning; silent when no event sink is set.
        /// </summary>
        protected internal void Warning(DIN18599Building pBuilding, string pID, string pName, string pCode, string pText)
        {
            if (theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pID, pName, 30, pCode, pText);
            }
        }
    }
}
