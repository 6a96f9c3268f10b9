using System;
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599IO;
using DIN18599DataModel.DIN18599MethodParameters;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using BeldeRen;
using SyraTia;
using System.Runtime.InteropServices;
using DIN18599DataModel.EnEV;
using DIN18599P2CalculatorGEG20;
using DIN18599DataModel.SimplifiedDistribution;
using System.IO;
using SyraTia.P3Calculator2018;
using SyraTia.P58Calculator2018;
using SyraTia.P7Calculator2018;
using SyraTia.P9Calculator2018;

namespace GalriMex
{
    /// <summary>
    /// AutoDual exposes the public members as a dual COM interface, so COM clients can bind either
    /// by name at run time or through the vtable.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class KernelGEG23 : KernelGEG20, IIBP18599kernelGEG23, IBeldeRenBase
    {
        #region Public methods
        /// <summary>
        /// Der Konstruktor setzt die Referenzen innerhalb des Kernels.
        /// Die von AdditionalKernelReferences werden an alle Klassen weergereicht.
        /// Innerhalb dieser Klassen laufen alle Berechnungen ab, bzw.
        /// sie bieten die Funktionen des Kerns an.
        /// 
        /// Innerhalb dieser Klasse wird die Liste der Kalkulationsschritte aufgebaut und
        /// sie verwaltet die Berechnungsparameter
        /// </summary>
        public KernelGEG23()
            : base()
        {
            // Erstelle ein Objekt zum Kommunizieren mit dem User
            theAdditionalInterfaces.theEvents = new EventHandling();

            // Erstelle ein IO-Objekt
            theAdditionalInterfaces.theIIO = new IO(theAdditionalInterfaces);

            // The method parameters must exist before the parameter database is loaded into them
            // below, and before any calculator is built, because every calculator receives this
            // same interfaces object.
            theAdditionalInterfaces.theMethodParameters = new MethodParametersGEG20(theAdditionalInterfaces); 

            theAdditionalInterfaces.theDistributionOfCEsFromBuildingToZone = new DistributeCEsFromBuildingToZone();

            // Setze alle Rechenparameter
            using (Stream aS = new MemoryStream(SyraTia.Properties.Resources.GEG23ParameterDateBase))
            {
                // The embedded GEG23 parameter database is deserialized from a memory stream; the
                // as cast yields null if the stream holds a different type, and SetDataBaseobject
                // then receives that null. The using block disposes the stream once the object has
                // been read.
                theAdditionalInterfaces.theMethodParameters.SetDataBaseobject(theAdditionalInterfaces.theIIO.ReadObjectFromStream(aS,
                                                                                                                       true) as
                                                                                                                       DataTablesAndStructures);
            }

            // P1 and P2 also receive the calculators container they are being stored in, so they
            // can reach the other calculators through it once all of them are assigned.
            theCalculatorsInterfaces.CalculatorP1 = new P1CalculatorGEG20.CoreP1Calculator(theAdditionalInterfaces, theCalculatorsInterfaces);
            theCalculatorsInterfaces.CalculatorP2 = new P2CalcGEG20(theAdditionalInterfaces, theCalculatorsInterfaces);
            theCalculatorsInterfaces.CalculatorP3 = new P3Calc2018(theAdditionalInterfaces);
            theCalculatorsInterfaces.CalculatorP4 = new P4CalculatorGEG20.P4CalcGEG20(theAdditionalInterfaces);
            theCalculatorsInterfaces.CalculatorP58 = new P58Calc2018(theAdditionalInterfaces);
            theCalculatorsInterfaces.CalculatorP7 = new P7Calc2018(theAdditionalInterfaces);
            // The chained assignment gives the kernel and the P58 calculator one shared P9
            // instance, so any P9 state set through either one is visible to the other.
            theCalculatorsInterfaces.CalculatorP9 = theCalculatorsInterfaces.CalculatorP58.m_CalculatorP9 = new P9Calc2018(theAdditionalInterfaces);


            // DIN18599 Control of Calculation is used to trigger the right calculation steps
            // in the right order
            theP1NavigatorCalulationControl = new P1NavigatorCalulationControl(theAdditionalInterfaces, theCalculatorsInterfaces);

            // This runs only after all calculators exist, because the ground heat-transfer helper
            // is handed the filled calculators container.
            theDIN13370.AdviseMethodParameters(theAdditionalInterfaces, theCalculatorsInterfaces);

            // The evaluator is given the kernel itself rather than the interfaces, so it can use
            // the kernel's public methods.
            RenewableEnergyUse = new UseOfRenewableEnergies.RenewableEnergyEvaluator(this);

            EnEVHelper = new PrimaryEnergyCalculatorGEG20(theAdditionalInterfaces);

            ReferenceBuildingSetup = new AuxiliaryInterfaces(theAdditionalInterfaces);

            ReferenceResultsCopier = new VelvaFen.ReferenceBuildingGenerator(theCalculatorsInterfaces, theAdditionalInterfaces);
        }

        #region GEG23 specific methods

        /// <summary>
        /// This method is used to calculate the GEG specific results
        /// like the primary energy demand and the mean heat transfer coefficients
        /// of the building and of its notional building
        /// </summary>
        /// <param name="pOriginalBuilding">building from which two building with different
        /// performance values have to calculated</param>
        /// <returns>the calculated notional building, or null if the calculation failed</returns>
        public DIN18599Building CalculateForGEG23(DIN18599Building pOriginalBuilding)
        {
            // Passing false means no IFC file is written; the "GEG23" string is passed unchanged
            // to both full calculation runs.
            return CalculationOfGEGValues(pOriginalBuilding, false, "GEG23");
        }

        /// <summary>
        /// Runs the GEG calculation and evaluates renewable energy use on the original building
        /// only when a notional building came back. An exception from that evaluation is swallowed
        /// and the notional building is still returned, so a null result signals only that the GEG
        /// part failed.
        /// </summary>
        public DIN18599Building CalculateForGEG23AndUseOfRenewables(DIN18599Building pOriginalBuilding)
        {
            DIN18599Building aRes = CalculationOfGEGValues(pOriginalBuilding, false, "GEG23");
            try
            {
                if (aRes != null)
                {
                    RenewableEnergyUse.Calculate(pOriginalBuilding);
                }
            }
            catch
            {
                return aRes;
            }
            return aRes;
        }

        #endregion

        #endregion

        #region Private methods


        /// <summary>
        /// Returns the calculated notional building, or null on any failure. Every failure after
        /// the GEG parameter setup calls ApplySimplifiedZoneUse on the original before returning.
        /// The last full run is the exception, because the restore has already happened by then.
        /// </summary>
        private DIN18599Building CalculationOfGEGValues(DIN18599Building pOriginalBuilding, Boolean bAlsoWriteIFCfile, String pESrcIDSafedBeforeRestore)
        {
            // A null building is reported with event code 21 and leads straight to null, before
            // anything is attached or changed.
            if (pOriginalBuilding == null)
            {
                if (theAdditionalInterfaces.theEvents != null)
                {

                    theAdditionalInterfaces.theEvents.TriggerError(21, "P1_Navigator_Error_0001", false);
                }
                return null;
            }

            // Attaches the kernel's shared interfaces to the building, so every later step
            // resolves parameters and events through this kernel.
            UpdateDataBaseAndReferences(pOriginalBuilding);

            // Hier wird nur das UI-Model geprüft, da noch nicht gerechnet wird
            try
            {
                // These preparation and consistency checks run on the input model before anything
                // is calculated; an exception from any of them aborts with null.
                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationBuilding(pOriginalBuilding, 10);
                theCalculatorsInterfaces.CalculatorP1.DetermineAutomationClass(pOriginalBuilding);
                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationZonesAndGetValuesFromUserProfiles(pOriginalBuilding);
                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.CheckConsistencyAndCheckRelations(pOriginalBuilding);
                theCalculatorsInterfaces.CalculatorP58.CheckConsistencyP58.CheckConsistencyP6(pOriginalBuilding, true);
                theCalculatorsInterfaces.CalculatorP3.P3Consistency.CheckLinksToACSystemUnit(pOriginalBuilding);
            }
            catch (Exception aRangeError)
            {
                // DIN18599InternalException is not passed to TriggerError here, while every other
                // exception is reported with its source, message and stack trace. Both cases
                // return null.
                if (aRangeError is DIN18599InternalException) { }
                else if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(42,
                                                                  "general_error_0001",
                                                                  aRangeError.Source + ": " +
                                                                  aRangeError.Message + "\r\n" +
                                                                  aRangeError.StackTrace,
                                                                  false);
                }
                return null;
            }

            // setze die GEG-Parameter für die reale EnEV-Berechnung
            try
            {
                // From this point on, every failure path restores the original building's
                // parameters before returning.
                ReferenceBuildingSetup.SetNewMethodParameters(pOriginalBuilding, bAlsoWriteIFCfile);
            }
            catch (Exception aRangeError)
            {
                if (aRangeError is DIN18599InternalException) { }
                else if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(42,
                                                                  "general_error_0001",
                                                                  aRangeError.Source + ": " +
                                                                  aRangeError.Message + "\r\n" +
                                                                  aRangeError.StackTrace,
                                                                  false);
                }
                // restore computation
                ReferenceBuildingSetup.ApplySimplifiedZoneUse(pOriginalBuilding);
                return null;
            }

            // A negative result from the full run counts as failure.
            if (theP1NavigatorCalulationControl.RunTheFullCalculation(pOriginalBuilding, true, pESrcIDSafedBeforeRestore, bAlsoWriteIFCfile) < 0)
            {
                // Versuche die Params. wieder herzustellen
                ReferenceBuildingSetup.ApplySimplifiedZoneUse(pOriginalBuilding);
                return null;
            }

            // The building is cloned either with its own copy constructor or through the IO clone,
            // depending on the settings flag. Either way can yield null, which the next check
            // handles.
            DIN18599Building aNotionalBuilding = null;

            // erstelle eine Kopie des Gebäudes
            if (pOriginalBuilding.Settings.UseCopyConstructorForCloning)
            {
                aNotionalBuilding = pOriginalBuilding.CloneThis();
            }
            else
            {
                aNotionalBuilding = theAdditionalInterfaces.theIIO.CloneBuilding(pOriginalBuilding);
            }
            if (aNotionalBuilding == null)
            {
                if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(42,
                                                                  "general_error_0001",
                                                                  "Fehler beim Klonen des Gebäudes aufgetreten",
                                                                  false);
                }
                // Versuche die Params. wieder herzustellen
                ReferenceBuildingSetup.ApplySimplifiedZoneUse(pOriginalBuilding);
                return null;
            }
            else
            {
                // The clone gets the shared interfaces attached, the same as the original.
                UpdateDataBaseAndReferences(aNotionalBuilding);
            }

            theAdditionalInterfaces.theMethodParameters.CheckReferenceForMethodParametersAndGetObjectIfOnlyIDIsSet(aNotionalBuilding);

            // The clone is flagged as the reference building before any of the reference-specific
            // changes below are applied to it.
            aNotionalBuilding.IsReferenceBuilding = true;

            // The reference changes are applied while the original still carries the GEG
            // parameters, because several of these steps take both buildings. Any exception
            // restores the original and returns null, using the same reporting as above.
            try
            {
                // Zwischen Schritt, es muss der GEG-Mindestwärmeschutz angesetzt werden
                ReferenceBuildingSetup.ApplyReferenceZoneChanges(pOriginalBuilding, aNotionalBuilding, bAlsoWriteIFCfile);


                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationBuilding(aNotionalBuilding, 10);
                // check if heat generator is defined
                ReferenceBuildingSetup.UpdateZoneAirConditioning(aNotionalBuilding);

                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationZonesAndGetValuesFromUserProfiles(aNotionalBuilding);

                ReferenceBuildingSetup.MarkExtensionZones(pOriginalBuilding, aNotionalBuilding);

                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.CheckConsistencyAndCheckRelations(aNotionalBuilding);

                theCalculatorsInterfaces.CalculatorP3.P3Consistency.CheckLinksToACSystemUnit(aNotionalBuilding);

                ReferenceBuildingSetup.MarkExtensionZones(pOriginalBuilding, aNotionalBuilding);

                ReferenceBuildingSetup.BuildReferenceLighting(pOriginalBuilding,
                                                                                                   aNotionalBuilding,
                                                                                                   bAlsoWriteIFCfile);

                theCalculatorsInterfaces.CalculatorP1.DetermineNetEnergyForDHWForRefBuilding(aNotionalBuilding);

                // Only non-residential zones have their mechanical ventilation collected into
                // air-conditioning units; residential zones are skipped.
                foreach (P0Zone aZone in aNotionalBuilding.Zones.Values)
                {
                    if (aZone.ResultsParameterZone.bIsNonResidentialZone)
                    {
                        theCalculatorsInterfaces.CalculatorP3.P3Consistency.CollectACInformationForUnitFromZones(aNotionalBuilding,
                                                                                                                aZone,
                                                                                                                aZone.ZoneVentilation.MechanicalVentilationForNonResZone,
                                                                                                                aZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation);
                    }
                }

                ResultsFinalizer.Plan(aNotionalBuilding);

                ReferenceResultsCopier.CreateReferenceBuilding(aNotionalBuilding, pOriginalBuilding);

                // The P6 consistency check runs last on the clone, after the reference building
                // has been created from the original.
                theCalculatorsInterfaces.CalculatorP58.CheckConsistencyP58.CheckConsistencyP6(aNotionalBuilding, true);
            }
            catch (Exception aRangeError)
            {
                if (aRangeError is DIN18599InternalException) { }
                else if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(42,
                                                                  "general_error_0001",
                                                                  aRangeError.Source + ": " +
                                                                  aRangeError.Message + "\r\n" +
                                                                  aRangeError.StackTrace,
                                                                  false);
                }

                // Versuche die Params. wieder herzustellen
                ReferenceBuildingSetup.ApplySimplifiedZoneUse(pOriginalBuilding);

                return null;
            }

            // restore computation
            ReferenceBuildingSetup.ApplySimplifiedZoneUse(pOriginalBuilding);

            // das Referenzgebäude muss nun so berechnet werden wie das reale
            if (theP1NavigatorCalulationControl.RunTheFullCalculation(aNotionalBuilding, true, pESrcIDSafedBeforeRestore, bAlsoWriteIFCfile) < 0)
            {
                // The original was already restored before this run, so a failure here returns
                // null without a second restore.
                return null;
            }


            // Unused final-energy entries are removed from both buildings before their GEG values
            // are computed.
            theP1NavigatorCalulationControl.CleanUpUnusedFinalEnergyByEnergySources(pOriginalBuilding);

            theP1NavigatorCalulationControl.CleanUpUnusedFinalEnergyByEnergySources(aNotionalBuilding);

            // The ID of the original building's electrical energy carrier is passed on to the
            // primary-energy step.
            CalculateGEGValuesForOriginalBuilding(pOriginalBuilding,
                                                  aNotionalBuilding,
                                                  pOriginalBuilding.BuildingParameters.strEnergySourceIDForElectricalEnergy,
                                                  bAlsoWriteIFCfile);

            return aNotionalBuilding;
        }


        /// <summary>
        /// Uses the same checks, GEG parameter setup and restore handling as
        /// CalculationOfGEGValues, but skips DetermineAutomationClass and builds no reference
        /// building. After one full run of the real building, it computes the mean U-values for an
        /// extension and restores the parameters. Returns true on success and false on any failure.
        /// </summary>
        public Boolean CalculateHeatTransferCoefficientForExtensionOfBuilding(DIN18599Building pOriginalBuilding, Boolean pWithOverrulingForKfW)
        {
            if (pOriginalBuilding == null)
            {
                if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(21, "P1_Navigator_Error_0001", false);
                }
                return false;
            }

            UpdateDataBaseAndReferences(pOriginalBuilding);

            // Hier wird nur das UI-Model geprüft, da noch nicht gerechnet wird
            try
            {
                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationBuilding(pOriginalBuilding, 10);
                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationZonesAndGetValuesFromUserProfiles(pOriginalBuilding);
                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.CheckConsistencyAndCheckRelations(pOriginalBuilding);
                theCalculatorsInterfaces.CalculatorP58.CheckConsistencyP58.CheckConsistencyP6(pOriginalBuilding, true);
                theCalculatorsInterfaces.CalculatorP3.P3Consistency.CheckLinksToACSystemUnit(pOriginalBuilding);
            }
            catch (Exception aRangeError)
            {
                if (aRangeError is DIN18599InternalException) { }
                else if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(42,
                                                                  "general_error_0001",
                                                                  aRangeError.Source + ": " +
                                                                  aRangeError.Message + "\r\n" +
                                                                  aRangeError.StackTrace,
                                                                  false);
                }
                return false;
            }

            // setze die GEG-Parameter für die reale EnEV-Berechnung
            try
            {
                ReferenceBuildingSetup.SetNewMethodParameters(pOriginalBuilding, pWithOverrulingForKfW);
            }
            catch (Exception aRangeError)
            {
                if (aRangeError is DIN18599InternalException) { }
                else if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(42,
                                                                  "general_error_0001",
                                                                  aRangeError.Source + ": " +
                                                                  aRangeError.Message + "\r\n" +
                                                                  aRangeError.StackTrace,
                                                                  false);
                }
                // restore computation
                ReferenceBuildingSetup.ApplySimplifiedZoneUse(pOriginalBuilding);
                return false;
            }

            // This run always uses the fixed string "GEG20" and never writes an IFC file.
            if (theP1NavigatorCalulationControl.RunTheFullCalculation(pOriginalBuilding, true, "GEG20", false) < 0)
            {
                // Versuche die Params. wieder herzustellen
                ReferenceBuildingSetup.ApplySimplifiedZoneUse(pOriginalBuilding);
                return false;
            }


            EnEVHelper.CalculateMeanUValuesForExtension(pOriginalBuilding);
            // The restore comes after CalculateMeanUValuesForExtension, so that step still sees
            // the building exactly as it was calculated.
            ReferenceBuildingSetup.ApplySimplifiedZoneUse(pOriginalBuilding);

            return true;
        }

        /// <summary>
        /// Computes primary energy for both buildings first and the mean U-values for both second.
        /// </summary>
        private void CalculateGEGValuesForOriginalBuilding(DIN18599Building pOriginalBuilding,
                                                           DIN18599Building pReferenceBuilding,
                                                           String pIDOfEnergyCarrierInOriginalBuilding,
                                                           Boolean bAlsoWriteIFCfile)
        {
            EnEVHelper.GetPrimaryEnergyExistAndRef_EnEV(pOriginalBuilding,
                                                        pReferenceBuilding,
                                                        pOriginalBuilding.InputEnEV.bIsExistingBuilding, pOriginalBuilding.ResultsGEG20.bSimplifiedCalculationForNRBuildingsIsApplied,
                                                        pIDOfEnergyCarrierInOriginalBuilding,
                                                        bAlsoWriteIFCfile);

            EnEVHelper.CalculateMeanUValuesForEnEV(pOriginalBuilding,
                                                   pReferenceBuilding,
                                                   bAlsoWriteIFCfile);
        }
        #endregion

        #region Navigator base methods

        public ResultsEnEV09MeanUandA GetMaxMeanU(Boolean pAbove19Degrees, Boolean pIsExistingBuilding, Boolean pWithOverrulingByKfW)
        {
            // The last flag passed to the helper is always false.
            return EnEVHelper.CreateMaxMeanUValueLimits(pAbove19Degrees, pIsExistingBuilding, pWithOverrulingByKfW, false);
        }

        public EventHandling GetEventHandling()
        {
            if (theAdditionalInterfaces.theEvents != null)
            {
                return theAdditionalInterfaces.theEvents;
            }
            return null;
        }

        public void ReplaceEventHandler(IDIN18599EventHandling pEventHandling)
        {
            // The cast throws InvalidCastException for any other implementation of the interface.
            // A null handler is accepted, and after that every error report in this class is
            // skipped because of the null checks.
            theAdditionalInterfaces.theEvents = (EventHandling)pEventHandling;
        }

        public MethodParameters GetMethodParameters()
        {
            return theAdditionalInterfaces.theMethodParameters;
        }

        public IO GetIO()
        {
            return theAdditionalInterfaces.theIIO;
        }

        public String GetKernelVersion()
        {
            // The version comes from the assembly. If the assembly has none, the null-conditional
            // yields null and the text ends with "Version: ".
            return "solretec18599kernel for DIN V 18599\r\nBravavex Institut für Bauphysik\r\nCopyright: 2006\r\nVersion: " + GetType().Assembly.GetName().Version?.ToString();
        }

        public void ExitEngine()
        {
        }

        public AdditionalInterfaces GetAdditionalInterfaces()
        {
            return theAdditionalInterfaces;
        }

        public Object GetCalculatorsInterfaces()
        {
            return theCalculatorsInterfaces;
        }

        public Int16 CalculateHeatTransferToGroundDIN13370(DIN18599Building pBuilding)
        {
            // Unlike UpdateDataBaseAndReferences, the shared interfaces are attached only when the
            // building has none, so an existing reference is kept.
            if (pBuilding.AdditionalInterfaces == null)
            {
                pBuilding.AdditionalInterfaces = theAdditionalInterfaces;
            }
            return theDIN13370.CalculateHeatTransferToGroundDIN13370(pBuilding, true);
        }

        public DIN18599Building NewBuilding()
        {
            return new DIN18599Building(theAdditionalInterfaces);
        }

        public Single GetPrimaryEnergyFactor(DIN18599Building pBuilding, P1EnergySource pESrc)
        {
            // A missing energy source gives 0. A missing building returns the source's own ff_p.
            // Only when both are present is the P1 calculator asked for a building-specific
            // factor.
            if (pESrc == null)
            {
                return 0.0f;
            }
            if (pBuilding == null)
            {
                return pESrc.ff_p;
            }
            return theCalculatorsInterfaces.CalculatorP1.GetPrimaryEnergyFactor(pBuilding, pESrc);
        }

        /// <summary>
        /// Follows the same null rules as GetPrimaryEnergyFactor, falling back to the source's own
        /// fCO2 value.
        /// </summary>
        public Single GetCO2EmissionFactor(DIN18599Building pBuilding, P1EnergySource pESrc)
        {
            if (pESrc == null)
            {
                return 0.0f;
            }
            if (pBuilding == null)
            {
                return pESrc.fCO2;
            }
            return theCalculatorsInterfaces.CalculatorP1.GetCO2EmissionFactor(pBuilding, pESrc);
        }

        public DIN18599Building NewBuilding(String pID, String pName)
        {
            return new DIN18599Building(pID, pName, theAdditionalInterfaces);
        }

        public void UpdateDataBaseAndReferences(DIN18599Building pBuilding)
        {
            // Always overwrites the building's interfaces; every calculation entry point in this
            // class calls this first for each building it works on.
            pBuilding.AdditionalInterfaces = theAdditionalInterfaces;
        }

        public void DistributeConstructionElementsFromBuildingToZones(DIN18599Building pBuilding)
        {
            // A null building is ignored. Unlike the GEG paths, every exception here, including
            // DIN18599InternalException, is reported, and the caller gets no return value that
            // shows a failure.
            if (pBuilding == null)
            {
                return;
            }
            try
            {
                theAdditionalInterfaces.theDistributionOfCEsFromBuildingToZone.Distribute(pBuilding);
            }
            catch (Exception aRangeError)
            {
                if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(42,
                                                                  "general_error_0001",
                                                                  aRangeError.Source + ": " +
                                                                  aRangeError.Message + "\r\n" +
                                                                  aRangeError.StackTrace,
                                                                  false);
                }
            }
        }

        public void SetLicence(String pLicenceString)
        {
        }

        #endregion
    }
}
