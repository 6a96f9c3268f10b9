/*
 * Runs building energy calculations on one shared set of objects. The constructor builds a single
 * AdditionalInterfaces (events, IO, method parameters read from an embedded resource) and hands
 * it, with the CalculatorsInterfaces container, to the P1 to P9 calculators and helpers. The GEG20
 * and BEG21 entry points run CalculateMain. It prepares and checks the actual building, switches
 * the method parameters and calculates the building. It then clones it into a reference building,
 * reworks and calculates that clone, restores the parameters and derives primary energy and mean
 * U-values from both buildings. Failures go to theEvents when it is set and end in null or false,
 * and the other members hand out the shared objects or look up factors.
 */
using System;

namespace GalriMex
{
    /// <summary>
    /// Hier wird die Berechnungsengine nach GEG20 beschrieben.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)] 
    [System.Runtime.InteropServices.ComVisible(true)]
    public class KernelGEG20 : IGalriMex, BeldeRen.IBeldeRenBase
    {
        #region private members

        /// <summary>
        /// Klasse für die Parameter
        /// </summary>
        internal AuxiliaryInterfaces ReferenceBuildingSetup;

        /// <summary>
        /// Klasse für die Anlagentechnik des Referenzgebäudes
        /// </summary>
        internal VelvaFen.ReferenceBuildingGenerator ReferenceResultsCopier;

        /// <summary>
        /// Klasse für die Ergebnisse des Energieausweises
        /// </summary>
        internal GalriMex.Geg20ResultsCalculator EnEVHelper;

        /// <summary>
        /// Klasse für die Schnittstelle zu den einzelnen Rechenmodulen
        /// </summary>
        internal BeldeRen.CalculatorsInterfaces theCalculatorsInterfaces = new BeldeRen.CalculatorsInterfaces();

        /// <summary>
        /// Klasse für die Nutzung erneuerbarer Energien
        /// </summary>
        internal UseOfRenewableEnergies.RenewableEnergyEvaluator RenewableEnergyUse;

        /// <summary>
        /// Klasse für die Kälteplanung des Referenzgebäudes
        /// </summary>
        internal ReferenceCoolingPlanner ResultsFinalizer = new ReferenceCoolingPlanner();

        /// <summary>
        /// Klasse für die Berechnung nach DIN V 13370
        /// </summary>
        internal DIN13370ForSOLRETEC18599Kernel.DIN13370ForKernel theDIN13370 = new DIN13370ForSOLRETEC18599Kernel.DIN13370ForKernel();

        /// <summary>
        /// Klasse für die P1-Steuerung
        /// </summary>
        internal BeldeRen.P1NavigatorCalulationControl theP1NavigatorCalulationControl = new BeldeRen.P1NavigatorCalulationControl();

        /// <summary>
        /// Klasse für die zusätzlichen Schnittstellen
        /// </summary>
        internal BeldeRen.AdditionalInterfaces theAdditionalInterfaces = new BeldeRen.AdditionalInterfaces();
        #endregion private members

        #region Kostruktoren

        /// <summary>
        /// Standard Konstruktor
        /// </summary>
        public KernelGEG20()
        {
            // These three are set on theAdditionalInterfaces first, because the database read
            // below goes through theIIO and theMethodParameters, and every calculator constructed
            // afterwards receives this same container.
            theAdditionalInterfaces.theEvents = new DIN18599DataModel.DIN18599EventHandling.EventHandling();

            theAdditionalInterfaces.theIIO = new DIN18599DataModel.DIN18599IO.IO(theAdditionalInterfaces);

            theAdditionalInterfaces.theMethodParameters = new DIN18599DataModel.DIN18599MethodParameters.MethodParametersGEG20(theAdditionalInterfaces);



            #region read parameterfiles into the class AdditionalInterfaces
            theAdditionalInterfaces.theDistributionOfCEsFromBuildingToZone = new DIN18599DataModel.SimplifiedDistribution.DistributeCEsFromBuildingToZone();
            // The method-parameter database is deserialized from an embedded resource through
            // theIIO. The `as` cast passes null to SetDataBaseobject if the stream holds another
            // type. The using block disposes the memory stream once the read returns.
            using (System.IO.Stream anIO = new System.IO.MemoryStream(SyraTia.Properties.Resources._2003))
                theAdditionalInterfaces.theMethodParameters.SetDataBaseobject(theAdditionalInterfaces.theIIO.ReadObjectFromStream(anIO, true) as DIN18599DataModel.DIN18599MethodParameters.DataTablesAndStructures);
            #endregion read parameterfiles into the class AdditionalInterfaces

            // P1 and P2 receive theCalculatorsInterfaces itself, the container being filled here,
            // so slots assigned after them are still unset while their constructors run.
            theCalculatorsInterfaces.CalculatorP1 = new P1CalculatorGEG20.CoreP1Calculator(theAdditionalInterfaces, theCalculatorsInterfaces);
            theCalculatorsInterfaces.CalculatorP2 = new DIN18599P2CalculatorGEG20.P2CalcGEG20(theAdditionalInterfaces, theCalculatorsInterfaces);
            theCalculatorsInterfaces.CalculatorP3 = new SyraTia.P3Calculator2018.P3Calc2018(theAdditionalInterfaces);
            theCalculatorsInterfaces.CalculatorP4 = new P4CalculatorGEG20.P4CalcGEG20(theAdditionalInterfaces);
            theCalculatorsInterfaces.CalculatorP58 = new SyraTia.P58Calculator2018.P58Calc2018(theAdditionalInterfaces);
            theCalculatorsInterfaces.CalculatorP7 = new SyraTia.P7Calculator2018.P7Calc2018(theAdditionalInterfaces);
            // The chained assignment stores one P9 instance both in the container and in P58's
            // m_CalculatorP9, so both references point to the same object.
            theCalculatorsInterfaces.CalculatorP9 = theCalculatorsInterfaces.CalculatorP58.m_CalculatorP9 = new SyraTia.P9Calculator2018.P9Calc2018(theAdditionalInterfaces);

            // This replaces the parameterless instance from the field initializer with one bound
            // to both containers. It runs after all calculator slots are filled.
            theP1NavigatorCalulationControl = new BeldeRen.P1NavigatorCalulationControl(theAdditionalInterfaces, theCalculatorsInterfaces);

            theDIN13370.AdviseMethodParameters(theAdditionalInterfaces, theCalculatorsInterfaces);

            // The evaluator receives this kernel instance rather than the containers.
            RenewableEnergyUse = new UseOfRenewableEnergies.RenewableEnergyEvaluator(this);

            EnEVHelper = new Geg20ResultsCalculator(theAdditionalInterfaces);

            // ReferenceBuildingSetup and ReferenceResultsCopier are the helpers CalculateMain uses
            // to switch parameters and to rework the cloned reference building.
            ReferenceBuildingSetup = new AuxiliaryInterfaces(theAdditionalInterfaces);
            ReferenceResultsCopier = new VelvaFen.ReferenceBuildingGenerator(theCalculatorsInterfaces, theAdditionalInterfaces);
        }
        #endregion Konstruktoren

        #region override

        /// <summary>
        /// Ermittelt die Rechenergebnisse nach GEG20
        /// </summary>
        public DIN18599DataModel.P0GeneralModel.DIN18599Building CalculateForGEG20(DIN18599DataModel.P0GeneralModel.DIN18599Building pOriginalBuilding)
        {
            // Passes no overruling and the type text "GEG20". The result is the reference building
            // clone from CalculateMain, or null on failure.
            return CalculateMain(pOriginalBuilding, false, "GEG20");
        }

        /// <summary>
        /// Ermittelt die Rechenergebnisse nach GEG20
        /// unter Verwendung erneuerbarer Energien
        /// </summary>
        public DIN18599DataModel.P0GeneralModel.DIN18599Building CalculateForGEG20AndUseOfRenewables(DIN18599DataModel.P0GeneralModel.DIN18599Building pOriginalBuilding)
        {
            // df is the reference building from CalculateMain. The renewable evaluation runs on
            // the original building and only when df is not null.
            DIN18599DataModel.P0GeneralModel.DIN18599Building df = CalculateMain(pOriginalBuilding, false, "GEG20");
            try
            {
                if (df != null)
                {
                    // Any exception from the evaluation is swallowed and df is still returned, so
                    // the return value does not show whether the renewable results were produced.
                    RenewableEnergyUse.Calculate(pOriginalBuilding);
                }
            }
            catch { return df; }
            return df;
        }

        /// <summary>
        /// Ermittelt die Rechenergebnisse für die BEG21
        /// unter Verwendung erneuerbarer Energien
        /// </summary>
        public DIN18599DataModel.P0GeneralModel.DIN18599Building CalculateForBEG21(DIN18599DataModel.P0GeneralModel.DIN18599Building pOriginalBuilding)
        {
            // True for pWithOverrulingForKfW reaches SetNewMethodParameters, the reference zone
            // and lighting steps and both full calculations. It also becomes
            // pSubtractReferenceBuilding in the primary-energy step.
            DIN18599DataModel.P0GeneralModel.DIN18599Building df = CalculateMain(pOriginalBuilding, true, "BEG21");
            try
            {
                if (df != null)
                {
                    RenewableEnergyUse.Calculate(pOriginalBuilding);
                }
            }
            catch { return df; }
            return df;
        }

        /// <summary>
        /// Shared pipeline for the public entry points. The actual building is checked and
        /// calculated first, then a clone is turned into the reference building and calculated. Any
        /// failure returns null. The method parameters changed by SetNewMethodParameters must be
        /// restored on every exit after that call, so each later failure path calls
        /// ApplySimplifiedZoneUse before it returns.
        /// </summary>
        private DIN18599DataModel.P0GeneralModel.DIN18599Building CalculateMain(DIN18599DataModel.P0GeneralModel.DIN18599Building pOriginalBuilding, bool pWithOverrulingForKfW, string pCalculationType)
        {
            // A null building reports error 21 when a handler is set and returns before any shared
            // state is changed.
            if (pOriginalBuilding == null)
            {
                if (!(theAdditionalInterfaces.theEvents is null))
                {
                    theAdditionalInterfaces.theEvents.TriggerError(21, "P1_Navigator_Error_0001", false);
                }
                return null;
            }

            // Attaches the shared interfaces to the caller's building, replacing whatever it held,
            // before any check reads them.
            UpdateDataBaseAndReferences(pOriginalBuilding);

            try
            {
                // Preparation order: building preparation with 10, automation class, zones and
                // user-profile values, consistency and relations, the P6 check, and finally the
                // AC-unit links. An exception here returns null before the parameters are
                // switched, so no restore is needed.
                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationBuilding(pOriginalBuilding, 10);
                theCalculatorsInterfaces.CalculatorP1.DetermineAutomationClass(pOriginalBuilding);
                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationZonesAndGetValuesFromUserProfiles(pOriginalBuilding);
                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.CheckConsistencyAndCheckRelations(pOriginalBuilding);
                theCalculatorsInterfaces.CalculatorP58.CheckConsistencyP58.CheckConsistencyP6(pOriginalBuilding, true);
                theCalculatorsInterfaces.CalculatorP3.P3Consistency.CheckLinksToACSystemUnit(pOriginalBuilding);
            }
            catch (System.Exception e)
            {
                // A DIN18599InternalException is not passed to TriggerError. Any other exception
                // is reported with code 42, its source, message and stack trace. Both cases return
                // null.
                if (e is DIN18599DataModel.DIN18599EventHandling.DIN18599InternalException) { }
                else
                {
                    if (!(theAdditionalInterfaces.theEvents is null))
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(42, "general_error_0001", e.Source + ": " + e.Message + "\r\n" + e.StackTrace, false);
                    }
                }
                return null;
            }

            try
            {
                // This changes the method parameters shared by both buildings. From here on, every
                // exit from this method has to undo it with ApplySimplifiedZoneUse.
                ReferenceBuildingSetup.SetNewMethodParameters(pOriginalBuilding, pWithOverrulingForKfW);
            }
            catch (System.Exception e)
            {
                // The restore below runs even though SetNewMethodParameters may have thrown after
                // changing only part of the parameters.
                if (e is DIN18599DataModel.DIN18599EventHandling.DIN18599InternalException) { }
                else
                {
                    if (!(theAdditionalInterfaces.theEvents is null))
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(42, "general_error_0001", e.Source + ": " + e.Message + "\r\n" + e.StackTrace, false);
                    }
                }
                ReferenceBuildingSetup.ApplySimplifiedZoneUse(pOriginalBuilding);
                return null;
            }

            // A negative result counts as failure, and zero or positive continues. This run writes
            // the actual building's results using the switched parameters.
            if (theP1NavigatorCalulationControl.RunTheFullCalculation(pOriginalBuilding, true, pCalculationType, pWithOverrulingForKfW) < 0)
            {
                ReferenceBuildingSetup.ApplySimplifiedZoneUse(pOriginalBuilding);
                return null;
            }

            DIN18599DataModel.P0GeneralModel.DIN18599Building Building = null;

            // The settings flag chooses between the building's own copy and the IO layer's clone.
            // Either result is null-checked below.
            if (pOriginalBuilding.Settings.UseCopyConstructorForCloning)
            {
                Building = pOriginalBuilding.CloneThis();
            }
            else
            {
                Building = theAdditionalInterfaces.theIIO.CloneBuilding(pOriginalBuilding);
            }

            // A failed clone is reported with code 42 and a fixed text. The parameters are
            // restored before null is returned.
            if (Building == null)
            {
                if (!(theAdditionalInterfaces.theEvents is null))
                {
                    theAdditionalInterfaces.theEvents.TriggerError(42, "general_error_0001", "Fehler beim Klonen des Gebäudes aufgetreten", false);
                }
                ReferenceBuildingSetup.ApplySimplifiedZoneUse(pOriginalBuilding);
                return null;
            }

            // The clone is bound to the shared interfaces and its method-parameter references are
            // checked before any reference change touches it.
            UpdateDataBaseAndReferences(Building);
            theAdditionalInterfaces.theMethodParameters.CheckReferenceForMethodParametersAndGetObjectIfOnlyIDIsSet(Building);

            // The flag is set before any of the reference steps below run on the clone.
            Building.IsReferenceBuilding = true;


            try
            {
                // The original building is passed only as the source, and the changes are applied
                // to Building.
                ReferenceBuildingSetup.ApplyReferenceZoneChanges(pOriginalBuilding, Building, pWithOverrulingForKfW);
                // wegen der HT' ist noch einmal ein CheckconcsitenceP1 irgendwann notwendig.
                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationBuilding(Building, 10);
                ReferenceBuildingSetup.UpdateZoneAirConditioning(Building);
                // jetzt muss ich noch die Zonen einlesen, da sonst die Fenster-SF keinen Bezug zur Nutzungsdauer der Buderlemente in den Räumen haben.
                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationZonesAndGetValuesFromUserProfiles(Building);
                // The extension zones are marked twice. The marking here comes after the zones are
                // read in. The marking after the consistency and AC-link checks carries over flags
                // those checks may have reset or recreated. Reordering these steps can change the
                // reference results.
                ReferenceBuildingSetup.MarkExtensionZones(pOriginalBuilding, Building);
                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.CheckConsistencyAndCheckRelations(Building);
                theCalculatorsInterfaces.CalculatorP3.P3Consistency.CheckLinksToACSystemUnit(Building);
                // This second marking must stay after CheckConsistencyAndCheckRelations and
                // CheckLinksToACSystemUnit, and before the system configuration is set.
                ReferenceBuildingSetup.MarkExtensionZones(pOriginalBuilding, Building);
                // Reference lighting is built after the second extension-zone marking. The DHW net
                // energy for the reference building is determined right after it.
                ReferenceBuildingSetup.BuildReferenceLighting(pOriginalBuilding, Building, pWithOverrulingForKfW);
                theCalculatorsInterfaces.CalculatorP1.DetermineNetEnergyForDHWForRefBuilding(Building);

                // Only zones flagged non-residential pass their mechanical-ventilation object and
                // its results to the AC collection. Residential zones are skipped.
                foreach (DIN18599DataModel.P0GeneralModel.P0Zone Zone in Building.Zones.Values)
                {
                    if (Zone.ResultsParameterZone.bIsNonResidentialZone)
                    {
                        theCalculatorsInterfaces.CalculatorP3.P3Consistency.CollectACInformationForUnitFromZones(Building, Zone, Zone.ZoneVentilation.MechanicalVentilationForNonResZone, Zone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation);
                    }
                }

                // Plan runs after AC information is collected for all non-residential zones.
                // CreateReferenceBuilding then gets the clone first and the original second, and
                // the P6 check runs last on the reworked clone.
                ResultsFinalizer.Plan(Building);
                ReferenceResultsCopier.CreateReferenceBuilding(Building, pOriginalBuilding);
                theCalculatorsInterfaces.CalculatorP58.CheckConsistencyP58.CheckConsistencyP6(Building, true);
            }
            catch (System.Exception e)
            {
                if (e is DIN18599DataModel.DIN18599EventHandling.DIN18599InternalException) { }
                else
                {
                    if (!(theAdditionalInterfaces.theEvents is null))
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(42, "general_error_0001", e.Source + ": " + e.Message + "\r\n" + e.StackTrace, false);
                    }
                }
                // Same filtering as above, then the parameters are restored because
                // SetNewMethodParameters has already run.
                ReferenceBuildingSetup.ApplySimplifiedZoneUse(pOriginalBuilding);
                return null;
            }

            // The parameters are restored before the reference calculation, so the clone is
            // calculated with the restored parameters and the failure exit just below needs no
            // restore of its own.
            ReferenceBuildingSetup.ApplySimplifiedZoneUse(pOriginalBuilding);

            // On failure null is returned, while the original building keeps the results of its
            // own earlier run.
            if (theP1NavigatorCalulationControl.RunTheFullCalculation(Building, true, pCalculationType, pWithOverrulingForKfW) < 0)
            {
                return null;
            }

            // ungenutzte Endenergien löschen
            theP1NavigatorCalulationControl.CleanUpUnusedFinalEnergyByEnergySources(pOriginalBuilding);
            // Both buildings are cleaned before the primary-energy step reads their results.
            theP1NavigatorCalulationControl.CleanUpUnusedFinalEnergyByEnergySources(Building);

            // The electrical energy source ID is read from the original building. The returned
            // object is the clone, while the original's results are written in place.
            CalculatePrimaryEnergyWhereImportAndExportIsConsidered(pOriginalBuilding, Building, pOriginalBuilding.BuildingParameters.strEnergySourceIDForElectricalEnergy, pWithOverrulingForKfW);
            return Building;
        }

        /// <summary>
        /// Berechnung des Erweiterungsbaus im Rahmen einer Sanierung. 
        /// </summary>
        /// <param name="pOriginalBuilding">Referenz auf das aktuelle Gebäude</param>
        /// <param name="pWithOverrulingForKfW">Überschreibung durch KfW-Anforderungen, falls true</param>
        /// <returns>erfolgreich: true; sonst false</returns>
        public bool CalculateHeatTransferCoefficientForExtensionOfBuilding(DIN18599DataModel.P0GeneralModel.DIN18599Building pOriginalBuilding, bool pWithOverrulingForKfW)
        {
            // A null building reports error 21 and returns false without changing shared state.
            if (pOriginalBuilding == null)
            {
                if (!(theAdditionalInterfaces.theEvents is null))
                {
                    theAdditionalInterfaces.theEvents.TriggerError(21, "P1_Navigator_Error_0001", false);
                }
                return false;
            }


            UpdateDataBaseAndReferences(pOriginalBuilding);

            try
            {
                // Same preparation as CalculateMain except that the automation class is not
                // determined. Failure here returns false before the parameters are switched.
                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationBuilding(pOriginalBuilding, 10);
                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationZonesAndGetValuesFromUserProfiles(pOriginalBuilding);
                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.CheckConsistencyAndCheckRelations(pOriginalBuilding);
                theCalculatorsInterfaces.CalculatorP58.CheckConsistencyP58.CheckConsistencyP6(pOriginalBuilding, true);
                theCalculatorsInterfaces.CalculatorP3.P3Consistency.CheckLinksToACSystemUnit(pOriginalBuilding);
            }
            catch (System.Exception e)
            {
                // DIN18599InternalException is not reported, and other exceptions are reported
                // with code 42. Both return false.
                if (e is DIN18599DataModel.DIN18599EventHandling.DIN18599InternalException) { }
                else
                {
                    if (!(theAdditionalInterfaces.theEvents is null))
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(42, "general_error_0001", e.Source + ": " + e.Message + "\r\n" + e.StackTrace, false);
                    }
                }
                return false;
            }

            try
            {
                ReferenceBuildingSetup.SetNewMethodParameters(pOriginalBuilding, pWithOverrulingForKfW);
            }
            catch (System.Exception e)
            {
                if (e is DIN18599DataModel.DIN18599EventHandling.DIN18599InternalException) { }
                else
                {
                    if (!(theAdditionalInterfaces.theEvents is null))
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(42, "general_error_0001", e.Source + ": " + e.Message + "\r\n" + e.StackTrace, false);
                    }
                }
                // The parameters are restored even if SetNewMethodParameters threw partway
                // through.
                ReferenceBuildingSetup.ApplySimplifiedZoneUse(pOriginalBuilding);
                return false;
            }

            // The calculation type is fixed to "GEG20" and false is passed for overruling here,
            // while pWithOverrulingForKfW still reaches SetNewMethodParameters above.
            if (theP1NavigatorCalulationControl.RunTheFullCalculation(pOriginalBuilding, true, "GEG20", false) < 0)
            {
                ReferenceBuildingSetup.ApplySimplifiedZoneUse(pOriginalBuilding);
                return false;
            }

            // Mean U-values for the extension come from the actual building's results, and no
            // reference building is cloned. The parameters are restored before true is returned.
            EnEVHelper.CalculateMeanUValuesForExtension(pOriginalBuilding);
            ReferenceBuildingSetup.ApplySimplifiedZoneUse(pOriginalBuilding);

            return true;
        }


        private void CalculatePrimaryEnergyWhereImportAndExportIsConsidered(DIN18599DataModel.P0GeneralModel.DIN18599Building pOriginalBuilding, DIN18599DataModel.P0GeneralModel.DIN18599Building pReferenceBuilding, string pEnergySourceID, bool pSubtractReferenceBuilding)
        {
            // The existing-building and simplified-calculation flags are both read from the
            // original building, and the reference building supplies only its results.
            EnEVHelper.GetPrimaryEnergyExistAndRef_EnEV(pOriginalBuilding, pReferenceBuilding, pOriginalBuilding.InputEnEV.bIsExistingBuilding, pOriginalBuilding.ResultsGEG20.bSimplifiedCalculationForNRBuildingsIsApplied, pEnergySourceID, pSubtractReferenceBuilding);

            // The mean U-values use the same pSubtractReferenceBuilding value as the
            // primary-energy step.
            EnEVHelper.CalculateMeanUValuesForEnEV(pOriginalBuilding, pReferenceBuilding, pSubtractReferenceBuilding);
        }

        private void CalculateEnergyDemandForNonResidentialBuilding(DIN18599DataModel.P0GeneralModel.DIN18599Building pOriginalBuilding, DIN18599DataModel.P0GeneralModel.DIN18599Building pReferenceBuilding)
        {
            DIN18599DataModel.P0GeneralModel.P0Zone ZoneForHandlingInOrgBuilding = null;
            DIN18599DataModel.P0GeneralModel.P0Zone ZoneForHandlingInRefBuilding = null;

            // Picks the first heated zone in index order and stops there. Only that zone decides
            // whether anything below is written.
            for (int i = 0; i < pOriginalBuilding.Zones.Count; i++)
            {
                if ((pOriginalBuilding.Zones[i] as DIN18599DataModel.P0GeneralModel.P0Zone).ResultsParameterZone.IsHeated == true)
                {
                    ZoneForHandlingInOrgBuilding = (pOriginalBuilding.Zones[i] as DIN18599DataModel.P0GeneralModel.P0Zone);
                    break;
                }
            }
            // No heated zone, or a first heated zone that is residential, leaves all results
            // untouched, even if later zones are non-residential.
            if (ZoneForHandlingInOrgBuilding == null) return;
            if (ZoneForHandlingInOrgBuilding.ResultsParameterZone.bIsNonResidentialZone == false) return;
            // The matching reference zone is looked up by the original zone's object ID. If it is
            // missing, nothing is written.
            ZoneForHandlingInRefBuilding = pReferenceBuilding.GetZone(ZoneForHandlingInOrgBuilding.strObjectID);
            if (ZoneForHandlingInRefBuilding == null) return;

            // Building totals and zone totals are fetched for both buildings, and each value below
            // is written to the building target and the zone target alike.
            DIN18599DataModel.EnEV.ResultsEnEVPrimaryEnergy pOrgEP = pOriginalBuilding.ResultsEnEV13.Q_p_exist;
            DIN18599DataModel.P1Navigator.P1EnergySummary pOrgEPZ = ZoneForHandlingInOrgBuilding.PrimaryEnergy;
            DIN18599DataModel.EnEV.ResultsEnEVPrimaryEnergy pOrgEPZone = ZoneForHandlingInOrgBuilding.ResultsEnEV13.Q_p_zone;
            DIN18599DataModel.EnEV.ResultsEnEVPrimaryEnergy pRefEP = pReferenceBuilding.ResultsEnEV13.Q_p_max;
            DIN18599DataModel.P1Navigator.P1EnergySummary pRefEPZ = ZoneForHandlingInRefBuilding.PrimaryEnergy;
            DIN18599DataModel.EnEV.ResultsEnEVPrimaryEnergy pRefEPZone = ZoneForHandlingInRefBuilding.ResultsEnEV13.Q_p_zone;

            #region abzurechnender Enegiebedarf nach EnEV09 Anlage 2 Tabelle 2
            // qfaktor scales the original building's values and mehrfach scales the reference
            // values. Both are 1.1 for a new building, and for an existing one mehrfach becomes
            // 1.1 × 1.4 = 1.54.
            float Value = 0.0f;
            float qfaktor = 1.1f; // aus Anlage 2
            float mehrfach = 1.1f;
            if (pOriginalBuilding.InputEnEV.bIsExistingBuilding)
            {
                mehrfach *= 1.4f; // Anlage 2 Tabelle 2
            }
            // Heating is written only when bConsiderHeating is set. Otherwise the heating targets
            // keep whatever they held.
            if (ZoneForHandlingInOrgBuilding.ResultsEnEV13.bConsiderHeating)
            {
                Value = pOrgEPZ.GetTotalHeating() * qfaktor;
                pOrgEP.fHeating = pOrgEPZone.fHeating = Value;
                Value = pRefEPZ.GetTotalHeating() * mehrfach;
                pRefEP.fHeating = pRefEPZone.fHeating = Value;
            }
            // Cooling is built from two input areas. Areas at or below 0.0001 count as zero.
            Value = 0.0f;
            if (pOriginalBuilding.InputEnEV.fAreaOfCooledServerRoom > 0.0001f) // Anlage 2
            {
                Value = pOriginalBuilding.InputEnEV.fAreaOfCooledServerRoom * 650.0f;
            }
            if (pOriginalBuilding.InputEnEV.fAreaOfCooledServiceArea > 0.0001f) // Anlage 2
            {
                // A service area above 450.01 triggers EnEV_Error_0006, but the area still enters
                // the value. Example: server room 10 and service area 100 give 6500 + 5000 =
                // 11500, so the original gets 12650 and the reference gets 17710 when existing or
                // 12650 when new.
                if (pOriginalBuilding.InputEnEV.fAreaOfCooledServiceArea > 450.01f)
                {
                    if (!(theAdditionalInterfaces.theEvents is null))
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(pOriginalBuilding.strObjectID, 44, "EnEV_Error_0006", "", true);
                    }
                }
                Value += pOriginalBuilding.InputEnEV.fAreaOfCooledServiceArea * 50.0f;
            }
            // Cooling is written regardless of the zone flags, and it is 0 when both areas are
            // zero.
            pOrgEP.fCooling = pOrgEPZone.fCooling = Value * qfaktor;
            pRefEP.fCooling = pRefEPZone.fCooling = Value * mehrfach;
            // DHW is written unconditionally from the zone totals.
            Value = pOrgEPZ.GetTotalDHW() * qfaktor;
            pOrgEP.fDHW = pOrgEPZone.fDHW = Value;
            Value = pRefEPZ.GetTotalDHW() * mehrfach;
            pRefEP.fDHW = pRefEPZone.fDHW = Value;

            // Lighting and, below, ventilation follow the same pattern as heating. They are
            // written only when their flag is set and otherwise keep earlier values.
            if (ZoneForHandlingInOrgBuilding.ResultsEnEV13.bConsiderLigthing)
            {
                Value = pOrgEPZ.GetTotalLighting() * qfaktor;
                pOrgEP.fLighting = pOrgEPZone.fLighting = Value;
                Value = pRefEPZ.GetTotalLighting() * mehrfach;
                pRefEP.fLighting = pRefEPZone.fLighting = Value;
            }
            if (ZoneForHandlingInOrgBuilding.ResultsEnEV13.bConsiderAuxVentilation)
            {
                Value = pOrgEPZ.GetTotalVentilation() * qfaktor;
                pOrgEP.fVentilation = pOrgEPZone.fVentilation = Value;
                Value = pRefEPZ.GetTotalVentilation() * mehrfach;
                pRefEP.fVentilation = pRefEPZone.fVentilation = Value;
            }

            // fProd is taken from each building's overall Q_x value rather than from the zone.
            pOrgEP.fProd = pOriginalBuilding.PrimaryEnergy.Q_p.Q_x.fValue * qfaktor;
            pRefEP.fProd = pReferenceBuilding.PrimaryEnergy.Q_p.Q_x.fValue * mehrfach;

            // AddUp runs on all four targets only after every field above is written, so the
            // totals include the new values.
            pOrgEP.AddUp();
            pOrgEPZone.AddUp();
            pRefEP.AddUp();
            pRefEPZone.AddUp();
            #endregion abzurechnender Enegiebedarf nach EnEV09 Anlage 2 Tabelle 2

        }

        /// <summary>
        /// gibt die EnEV-Werte zurück, die an die GUI übergeben werden.
        /// </summary>
        /// <param name="pAbove19Degrees">ist die Nutzung der Zone oberhalb 19°C, falls true</param>
        /// <param name="pIsExistingBuilding">ist das Gebäude bestehend, falls true</param>
        /// <param name="pWithOverrulingByKfW">Überschreibung durch KfW-Anforderungen, falls true</param>
        /// <returns>EnEV-Werte</returns>
        public DIN18599DataModel.EnEV.ResultsEnEV09MeanUandA GetMaxMeanU(bool pAbove19Degrees, bool pIsExistingBuilding, bool pWithOverrulingByKfW)
        {
            DIN18599DataModel.EnEV.ResultsEnEV09MeanUandA Result;
            // Passes the three flags through and false as the fourth argument.
            Result = EnEVHelper.CreateMaxMeanUValueLimits(pAbove19Degrees, pIsExistingBuilding, pWithOverrulingByKfW, false);
            return Result;
        }
        #endregion override

        #region interface implementation

        /// <summary>
        /// gibt das Eventhandling-Interface zurück
        /// </summary>
        /// <returns>Event-Interface</returns>
        public DIN18599DataModel.DIN18599EventHandling.EventHandling GetEventHandling()
        {
            // Returns theEvents, which is null when no handler is set.
            if (!(theAdditionalInterfaces.theEvents is null))
            {
                return theAdditionalInterfaces.theEvents;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Ersetzt Eventhandling-Interface
        /// </summary>
        public void ReplaceEventHandler(DIN18599DataModel.DIN18599EventHandling.IDIN18599EventHandling pEventHandling)
        {
            // The cast requires an EventHandling at runtime, and another implementation throws
            // InvalidCastException. Null is accepted and leaves theEvents null, after which the
            // null checks elsewhere skip error reporting.
            theAdditionalInterfaces.theEvents = (DIN18599DataModel.DIN18599EventHandling.EventHandling)pEventHandling;
        }

        /// <summary>
        /// gibt das MethodParameters-Interface zurück
        /// </summary>
        /// <returns>MethodParameters-Interface</returns>
        public DIN18599DataModel.DIN18599MethodParameters.MethodParameters GetMethodParameters()
        {
            // Returns the shared instance, so changes by the caller carry into later calculations
            // of this kernel.
            return theAdditionalInterfaces.theMethodParameters;
        }

        /// <summary>
        /// Liefert das umfassende IO Interface
        /// </summary>
        /// <returns>IOInterface</returns>
        public DIN18599DataModel.DIN18599IO.IO GetIO()
        {
            // Returns the same IO object used for cloning and for the database read in the
            // constructor.
            return theAdditionalInterfaces.theIIO;
        }

        /// <summary>
        /// Liefert die Versionsnummer in Textform
        /// </summary>
        /// <returns>Versionsnummer</returns>
        public string GetKernelVersion()
        {
            // Builds the text from the assembly version. If Version is null, `?.` yields null,
            // which the concatenation turns into empty text after "Version: ".
            string rLicence = "ibp18599kernel for DIN V 18599\r\nMusterhaus Forschung\r\nCopyright: 2006\r\nVersion: " + this.GetType().Assembly.GetName().Version?.ToString();
            return rLicence;
        }

        /// <summary>
        /// Beendet Engine
        /// </summary>
        public void ExitEngine()
        {
        }

        /// <summary>
        /// gibt die AdditionalInterfaces zurück
        /// </summary>
        /// <returns>AdditionalInterfaces</returns>
        public BeldeRen.AdditionalInterfaces GetAdditionalInterfaces()
        {
            return theAdditionalInterfaces;
        }

        /// <summary>
        /// gibt die CalculatorsInterfaces zurück
        /// </summary>
        /// <returns>CalculatorsInterfaces</returns>
        public object GetCalculatorsInterfaces()
        {
            // Returned as object, so callers must cast it to BeldeRen.CalculatorsInterfaces.
            return theCalculatorsInterfaces;
        }

        /// <summary>
        /// Berechnet den Wärmeübergang an das Erdreich nach DIN 13370
        /// </summary>
        /// <param name="pBuilding">Gebäude</param>
        /// <returns>Ergebnis der Berechnung</returns>
        public short CalculateHeatTransferToGroundDIN13370(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
        {
            // pBuilding must not be null. Unlike UpdateDataBaseAndReferences, an interface set
            // that is already attached is kept.
            if (pBuilding.AdditionalInterfaces is null)
            {
                pBuilding.AdditionalInterfaces = theAdditionalInterfaces;
            }
            return theDIN13370.CalculateHeatTransferToGroundDIN13370(pBuilding, true);
        }

        /// <summary>
        /// Erstellt ein neues Gebäude am Interface-Objekt
        /// </summary>
        /// <returns>neues Gebäudeobjekt</returns>
        public DIN18599DataModel.P0GeneralModel.DIN18599Building NewBuilding()
        {
            // The new building is bound to the shared interfaces, so it can be calculated without
            // a separate UpdateDataBaseAndReferences call.
            return new DIN18599DataModel.P0GeneralModel.DIN18599Building(theAdditionalInterfaces);
        }

        /// <summary>
        /// liefert die Primärenergiefaktoren aus der zentralen Datenbank zurück
        /// </summary>
        /// <param name="pBuilding">Gebäude</param>
        /// <param name="pESrc">Energieträger</param>
        /// <returns>PEV-Faktor</returns>
        public float GetPrimaryEnergyFactor(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding, DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource pESrc)
        {
            // A null source gives 0. A null building gives the source's own ff_p without the
            // calculator, and otherwise P1 computes the factor for the building.
            if (pESrc == null) return 0.0f;
            if (pBuilding == null)
            {
                return pESrc.ff_p;
            }
            return theCalculatorsInterfaces.CalculatorP1.GetPrimaryEnergyFactor(pBuilding, pESrc);
        }

        /// <summary>
        /// liefert die CO2-Emissionsfaktoren aus der zentralen Datenbank zurück
        /// </summary>
        /// <param name="pBuilding">Gebäude</param>
        /// <param name="pESrc">Energieträger</param>
        /// <returns>CO2-Emissionsfaktor</returns>
        public float GetCO2EmissionFactor(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding, DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource pESrc)
        {
            // Same rules as the primary-energy factor, with fCO2 as the fallback when no building
            // is given.
            if (pESrc == null) return 0.0f;
            if (pBuilding == null)
            {
                return pESrc.fCO2;
            }

            return theCalculatorsInterfaces.CalculatorP1.GetCO2EmissionFactor(pBuilding, pESrc);
        }

        /// <summary>
        /// Erstellt ein neues Gebäude am Interface-Objekt mit ID und Name
        /// </summary>
        /// <param name="pID">ID</param>
        /// <param name="pName">Name</param>
        /// <returns>neues Gebäudes</returns>
        public DIN18599DataModel.P0GeneralModel.DIN18599Building NewBuilding(string pID, string pName)
        {
            // Like the parameterless overload, but with ID and name passed to the building.
            return new DIN18599DataModel.P0GeneralModel.DIN18599Building(pID, pName, theAdditionalInterfaces);
        }

        /// <summary>
        /// Setzt die AdditionalInterfaces am Gebäude
        /// </summary>
        /// <param name="pBuilding">Referenz auf ein Gebäude </param>
        /// <returns>void</returns>
        public void UpdateDataBaseAndReferences(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
        {
            // Overwrites any interfaces already attached, and a null building throws
            // NullReferenceException. Both calculations call this on the original building and on
            // the clone.
            pBuilding.AdditionalInterfaces = theAdditionalInterfaces;
        }

        /// <summary>
        /// verteilt die Bauteile in Klassen der Zone
        /// </summary>
        /// <param name="pBuilding">Gebäude</param>
        /// <returns>void</returns>
        public void DistributeConstructionElementsFromBuildingToZones(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
        {
            // A null building is ignored. Exceptions are reported with code 42 but not rethrown,
            // and DIN18599InternalException is not filtered here, so the caller gets no return
            // value showing failure.
            if (pBuilding == null) return;
            try
            {
                theAdditionalInterfaces.theDistributionOfCEsFromBuildingToZone.Distribute(pBuilding);
            }
            catch (System.Exception e)
            {
                if (!(theAdditionalInterfaces.theEvents is null))
                {
                    theAdditionalInterfaces.theEvents.TriggerError(42, "general_error_0001", e.Source + ": " + e.Message + "\r\n" + e.StackTrace, false);
                }
            }
        }

        /// <summary>
        /// Lizenzstring für Kernelfunktionen
        /// </summary>
        /// <param name="pLicenceString">Lizenzstring</param>
        public void SetLicence(string pLicenceString)
        {
            return;
        }
        #endregion interface implementation
    }
}
