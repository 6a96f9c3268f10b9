/*
 * Validates heating model input for the 2011 rule set and reports findings as warnings or errors
 * through theAdditionalInterfaces.theEvents. Each override inspects one kind of object: emission,
 * distribution, generator or CHP. The generator check first runs the base check, then hands off to
 * private checks for heat pumps, RV heat pumps, solar and boilers. Reporting is skipped when no
 * event sink is present, but the heat-pump check still marks a component as combined before
 * validating, so that side effect happens either way. Heat-pump test tables are checked per data
 * class through SetTestTableConsistency.
 */
using BeldeRen;
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599P58Calculator;
using DIN18599Enumerations = DIN18599DataModel.DIN18599Enumerations;

namespace QuavoNix.P58Calculator2011
{
    internal class P58ConsistencyChecker : P58CheckConsistency
    {
        #region Constructor
        protected internal P58ConsistencyChecker(AdditionalInterfaces pAdditionalInterfaces) :
            base(pAdditionalInterfaces)
        { }
        #endregion

        #region Protected Functions
        /// <summary>
        /// Only emission data of type P5EmissionData is checked. Radiators with multi-room control
        /// raise a warning with code 30, while radiators with room-temperature control and floor
        /// heating with floor room-temperature control raise an error with code 31 and the same
        /// message key. Every other combination of device and control passes silently.
        /// </summary>
        protected internal override void CheckConsistencyEmission(P58EmissionComponent lEmission, DIN18599Building pBuilding)
        {
            if (lEmission.Emission is P5EmissionData)
            {
                P5EmissionData lEmissionData = (P5EmissionData)lEmission.Emission;
                if (lEmissionData.enumEmissionType == (short)DIN18599Enumerations.P58Enums.P58EmissionDeviceType.RADIATOR)
                {
                    if (lEmissionData.enumControlType == (short)DIN18599Enumerations.P58Enums.P5EmissionControlType.MULTI_ROOM_CONTROL)
                    {
                        if (theAdditionalInterfaces.theEvents != null)
                            theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, lEmission.strName, lEmission.strObjectID, (short)30, "P58_Calculator_Warning_0008");
                    }
                    else if (lEmissionData.enumControlType == (short)DIN18599Enumerations.P58Enums.P5EmissionControlType.ROOM_TEMPERATURE_CONTROL)
                    {
                        if (theAdditionalInterfaces.theEvents != null)
                            theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, lEmission.strObjectID, lEmission.strName, (short)31, "P58_Calculator_Error_0040", "enumControlType: RoomteperatureControl", true);
                    }
                }
                else if (lEmissionData.enumEmissionType == (short)DIN18599Enumerations.P58Enums.P58EmissionDeviceType.FLOOR_HEATING_SYSTEM)
                {
                    if (lEmissionData.enumControlType == (short)DIN18599Enumerations.P58Enums.P5EmissionControlType.ROOM_TEMPERATURE_CONTROL_FLOOR_HEATING)
                    {
                        if (theAdditionalInterfaces.theEvents != null)
                            theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, lEmission.strObjectID, lEmission.strName, (short)31, "P58_Calculator_Error_0040", "enumControlType: RoomtemperatureControl", true);
                    }
                }
            }
        }
        protected internal override void CheckConsistencyDistribution(P5HeatDistribution pDist, DIN18599Building pBuilding)
        {
            // Both tests rely on the numeric order of the enumerations: any hydraulic-balance
            // value at or above UNCONSIDERED and any pipe-routing value above POINT_TO_POINT is
            // rejected. Both use the same key, so a distribution failing both raises two identical
            // errors.
            if (pDist.enumHydraulicBalance >= (short)DIN18599Enumerations.P58Enums.HdHydraulicBalanceType.UNCONSIDERED)
            {
                if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(pDist.strObjectID, pDist.strName, (short)31, "P58_Calculator_Error_0040", "", true);
            }
            if (pDist.enumNetworkTypeHeating > (short)DIN18599Enumerations.P58Enums.HdPipeRoutingType.POINT_TO_POINT)
            {
                if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(pDist.strObjectID, pDist.strName, (short)31, "P58_Calculator_Error_0040", "", true);
            }
        }
        protected internal override void CheckConsistencyGenerator(P58HeatGeneratorComponent pGen, DIN18599Building pBuilding, bool pbDHW)
        {
            // The base check runs first; each type test after it is applied independently rather
            // than as an else-chain.
            base.CheckConsistencyGenerator(pGen, pBuilding, pbDHW);
            if (pGen is P58HeatGeneratorHeatPumpComponent)
            {
                CheckConsistencyHeatPump(pGen as P58HeatGeneratorHeatPumpComponent, pBuilding, pbDHW); //#501/#502
            }
            if (pGen is P6HeatGeneratorHeatPumpComponent)   // #2905
            {
                CheckConsistencyRVHeatPump(pGen as P6HeatGeneratorHeatPumpComponent, pBuilding, pbDHW);
            }                                               // #2905
            if (pGen is P58HeatGeneratorSolarComponent)   //Falls Solarergebnisse nicht als externe Werte hinterlegt sind und die reale Solarsimulation nicht aktiv ist
            {
                P58HeatGeneratorSolarComponent lSolar = (P58HeatGeneratorSolarComponent)pGen;
                // A solar system sized by model simulation needs external results for heating or
                // DHW, and fails only when both are null.
                if (lSolar.enumSolarSize == (short)DIN18599Enumerations.P58Enums.HgSolarThermalSystemSizeType.MODEL_SIMULATION)
                {
                    if (lSolar.ExternalDataFromSimulation_DHW == null && lSolar.ExternalDataFromSimulation_Heating == null)
                    {
                        if (theAdditionalInterfaces.theEvents != null)
                            theAdditionalInterfaces.theEvents.TriggerError(pGen.strObjectID, pGen.strName, (short)31, "P58_Calculator_Error_0028", "", true);
                    }
                }
            }
            if (pGen is P58HeatGeneratorBoilerComponent)
            {
                // The boiler's generator object, not the component, is passed on for validation.
                CheckConsistencyGenerationBoiler(pGen.Generator as P58HeatGeneratorBoiler, pBuilding);
            }
        }
        protected internal override void CheckConsistencyCHP(P9CombinedHeatPowerGeneration pGen, DIN18599Building pBuilding)
        {
            // Only the general internal-combustion type is rejected; the four listed types and any
            // unlisted value pass without a report.
            switch (pGen.enumCHPType)
            {
                case (short)DIN18599Enumerations.P58Enums.HgCHPType.INTERNAL_COMBUSTION_ENGINE_CHP:
                case (short)DIN18599Enumerations.P58Enums.HgCHPType.STIRLING_ENGINE_CHP:
                case (short)DIN18599Enumerations.P58Enums.HgCHPType.STEAM_TURBINE_CHP:
                case (short)DIN18599Enumerations.P58Enums.HgCHPType.FUEL_CELL_CHP:
                    break;
                case (short)DIN18599Enumerations.P58Enums.HgCHPType.INTERNAL_COMBUSTION_ENGINE_CHP_GENERAL:
                    if (theAdditionalInterfaces.theEvents != null)
                        theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGen.strObjectID, pGen.strName, (short)31, "P58_Calculator_Error_0040", "", true);
                    break;
            }
        }
        #endregion
        #region private functions
        private void CheckConsistencyGenerationBoiler(P58HeatGeneratorBoiler pBoiler, DIN18599Building pBuilding)
        {
            // A biomass boiler whose additional type is condensing is rejected; this is the only
            // rule in the method.
            if (pBoiler.enumBoilerType == (short)DIN18599Enumerations.P58Enums.HgBoilerType.BIOMASS_BOILER && pBoiler.enumBoilerTypeAdditional == (short)DIN18599Enumerations.P58Enums.HgBoilerType.CONDENSATING_BOILER)
            {
                if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(pBoiler.strObjectID, pBoiler.strName, (short)31, "P58_Calculator_Error_0040", "", true);
                return;
            }
        }

        /// <summary>
        /// Checks only heating calls, and only when the pump supplies its own per-bin data instead
        /// of standard values. Types 0 and 2 need exactly three heating bins, and type 1 exactly
        /// one; any other type passes unchecked. Example: type 2 with four bins raises error 0039.
        /// </summary>
        private void CheckConsistencyRVHeatPump(P6HeatGeneratorHeatPumpComponent pGen, DIN18599Building pBuilding, bool pbDHW)
        {       // #2905
            if (!pbDHW)
            {
                P6HeatGeneratorHeatPump lHeatPump = (P6HeatGeneratorHeatPump)pGen.Generator;
                if (!lHeatPump.bDataPerBin_Standard)
                {
                    if (lHeatPump.enumHeatPumpRV == 0 || lHeatPump.enumHeatPumpRV == 2)
                    {// ausgangfortluft 0 und abluft 2
                        if (lHeatPump.DataPerBinHeating.Count != 3)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                                theAdditionalInterfaces.theEvents.TriggerError(pGen.strObjectID, pGen.strName, (short)DIN18599Enumerations.NavigatorResults.Segment.DataModel, "P58_DataModel_Error_0039", "Wohnungslüftungswärmepumpe: Die Leistungsdaten müssen in den in 18599-6 vorgegebenen Messpunkten vorliegen (-3°C, +4°C und +10°C).", true);
                        }
                    }
                    else if (lHeatPump.enumHeatPumpRV == 1)//abluft 1 
                    {
                        if (lHeatPump.DataPerBinHeating.Count != 1)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                                theAdditionalInterfaces.theEvents.TriggerError(pGen.strObjectID, pGen.strName, (short)DIN18599Enumerations.NavigatorResults.Segment.DataModel, "P58_DataModel_Error_0039", "Wohnungslüftungswärmepumpe: Die Leistungsdaten müssen in dem in 18599-6 vorgegebenen Messpunkt vorliegen (21°C).", true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A link ID that resolves to a DHW generation unit in pBuilding.UnitDHW sets
        /// bCombinedHeatPump, which is never reset here. The combined-operation rules below depend
        /// on it, so this has to come first. The gas-drive rule then applies to every call, and the
        /// remaining rules split on standard data versus own per-bin tables.
        /// </summary>
        private void CheckConsistencyHeatPump(P58HeatGeneratorHeatPumpComponent pGen, DIN18599Building pBuilding, bool pbDHW)
        {
            P58HeatGeneratorHeatPump lHeatPump = (P58HeatGeneratorHeatPump)pGen.Generator;

            P0BaseClass lObject = pBuilding.UnitDHW[pGen.strLinkedDHWUnitID];
            if (lObject != null && lObject is P8DHWGenerationUnit)
            {
                pGen.bCombinedHeatPump = true;
            }

            // Gas-driven heat pumps must be single-stage, and this is enforced for both heating
            // and DHW calls.
            if (lHeatPump.enumHeatPumpDrive == ((short)DIN18599Enumerations.P58Enums.HgHeatPumpDriveType.GAS_DRIVE) && (lHeatPump.enumControlTypeHeatPump != (short)DIN18599Enumerations.P58Enums.HgHeatPumpPartLoad.SINGLESTAGE))
            {
                if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(pGen.strObjectID, pGen.strName, (short)DIN18599Enumerations.NavigatorResults.Segment.DataModel, "P58_DataModel_Error_0017", "Für Gasmotorwärmepumpen kann kein Teillastverhalten berechnet werden.", true);
            }

            // With standard values, only heating calls are checked; DHW calls pass this part.
            if (lHeatPump.bDataPerBin_Standard)
            {
                if (!pbDHW)
                {
                    if (lHeatPump.enumControlTypeHeatPump != (short)DIN18599Enumerations.P58Enums.HgHeatPumpPartLoad.SINGLESTAGE)
                    {
                        if (theAdditionalInterfaces.theEvents != null)
                            theAdditionalInterfaces.theEvents.TriggerError(pGen.strObjectID, pGen.strName, (short)DIN18599Enumerations.NavigatorResults.Segment.DataModel, "P58_DataModel_Error_0017", "Standardwerte sind nur für einstufige/taktende Wärmepumpen verfügbar.", true);
                    }
                    if (pGen.bCombinedHeatPump && pGen.enumCombinedOperation == (short)DIN18599Enumerations.P58Enums.HgHeatPumpCombinedOperationType.CONSECUTIVE)
                    {
                        if (theAdditionalInterfaces.theEvents != null)
                            theAdditionalInterfaces.theEvents.TriggerError(pGen.strObjectID, pGen.strName, (short)DIN18599Enumerations.NavigatorResults.Segment.DataModel, "P58_DataModel_Error_0017", "Standardwerte sind nur für alternativen Betrieb (Heizung und Trinkwarmwasser) verfügbar. Für den Kombibetrieb müssen Kenngrößen nach DIN EN 15316 vorhanden sein.", true);
                    }
                }

            }
            else
            {
                if (!pbDHW)
                {
                    // The control type decides which test tables must exist: single-stage or
                    // tacting needs the tacting table, two-staged needs medium and high, and
                    // modulating needs medium and modulating. Any other value checks no heating
                    // table, and each missing table raises its own error.
                    switch (lHeatPump.enumControlTypeHeatPump)
                    {
                        case (short)DIN18599Enumerations.P58Enums.HpHeatPumpExternalDataType.HEATPUMP_SINGLESTAGE_OR_TACTING:
                            SetTestTableConsistency(pGen, lHeatPump, DIN18599Enumerations.P58Enums.HpHeatPumpDataClassType.HEATING_TACTING);
                            break;
                        case (short)DIN18599Enumerations.P58Enums.HpHeatPumpExternalDataType.HEATPUMP_TWO_STAGED:
                            SetTestTableConsistency(pGen, lHeatPump, DIN18599Enumerations.P58Enums.HpHeatPumpDataClassType.HEATING_MEDIUM);
                            SetTestTableConsistency(pGen, lHeatPump, DIN18599Enumerations.P58Enums.HpHeatPumpDataClassType.HEATING_HIGH);
                            break;
                        case (short)DIN18599Enumerations.P58Enums.HpHeatPumpExternalDataType.HEATPUMP_MODULATING:
                            SetTestTableConsistency(pGen, lHeatPump, DIN18599Enumerations.P58Enums.HpHeatPumpDataClassType.HEATING_MEDIUM);
                            SetTestTableConsistency(pGen, lHeatPump, DIN18599Enumerations.P58Enums.HpHeatPumpDataClassType.HEATING_MODULATING);
                            break;
                    }
                    // A combined pump in consecutive operation also needs the constant DHW table
                    // on a heating call, while a DHW call needs only the DHW tacting table.
                    if (pGen.bCombinedHeatPump && pGen.enumCombinedOperation == (short)DIN18599Enumerations.P58Enums.HgHeatPumpCombinedOperationType.CONSECUTIVE)
                    {
                        SetTestTableConsistency(pGen, lHeatPump, DIN18599Enumerations.P58Enums.HpHeatPumpDataClassType.DHW_CONSTANT);    
                    }
                }
                if (pbDHW)
                {
                    SetTestTableConsistency(pGen, lHeatPump, DIN18599Enumerations.P58Enums.HpHeatPumpDataClassType.DHW_TACTING);
                }
            }

        }
        /// <summary>
        /// Reports error 0018 with the data-class name when the class is missing or has no bins.
        /// For every class except DHW tacting, it scans sink temperatures: at least one bin must be
        /// exactly 35 and at least one must differ from 35. Example: sinks 35 and 55 pass; 35 and
        /// 35 fail the second test; 45 and 55 fail the first.
        /// </summary>
        private void SetTestTableConsistency(P58HeatGeneratorHeatPumpComponent pGen, P58HeatGeneratorHeatPump pHGen, DIN18599Enumerations.P58Enums.HpHeatPumpDataClassType enumDataClass)
        {
            P58HeatGeneratorHeatPumpDataClass lClass = pHGen.GetDataClassPerBin((short)enumDataClass);
            if (lClass != null)
            {
                if (lClass.DataPerBin.Count > 0)
                {
                    if (enumDataClass != DIN18599Enumerations.P58Enums.HpHeatPumpDataClassType.DHW_TACTING)
                    {
                        bool bSinkAir35 = false;
                        bool bSinkMoreThan1 = false;
                        foreach (P58HeatGeneratorHeatPumpDataPerBin lPerBin in lClass.DataPerBin)
                        {
                            // This is an exact float comparison: a bin stored as 35 counts, while
                            // one at 34.9 counts as a different temperature.
                            if (lPerBin.ftheta_sink_i == 35f)
                            {
                                bSinkAir35 = true;
                            }
                            else
                            {
                                bSinkMoreThan1 = true;
                            }
                        }

                        // By C# precedence this reads (electric and (air or ground)) or water.
                        // Water-source pumps are checked whatever their drive, while other sources
                        // and non-electric air or ground pumps skip both sink tests.
                        if ((pHGen.enumHeatPumpDrive == (short)DIN18599Enumerations.P58Enums.HgHeatPumpDriveType.ELECTRIC_DRIVE) && (pHGen.enumHeatPumpType == (short)DIN18599Enumerations.P58Enums.HgHeatPumpHeatSourceMediumType.AIR || pHGen.enumHeatPumpType == (short)DIN18599Enumerations.P58Enums.HgHeatPumpHeatSourceMediumType.GROUND) || pHGen.enumHeatPumpType == (short)DIN18599Enumerations.P58Enums.HgHeatPumpHeatSourceMediumType.WATER)
                        {
                            if (!bSinkAir35)
                            {
                                if (theAdditionalInterfaces.theEvents != null)
                                    theAdditionalInterfaces.theEvents.TriggerError(pGen.strObjectID, pGen.strName, (short)DIN18599Enumerations.NavigatorResults.Segment.DataModel, "P58_DataModel_Error_0018", "Diese Tabellenwerte müssen mindestens für die in DIN EN 14511 definierten Senkentemperaturen (35 °C, tx) vorliegen.", true);
                            }
                            if (!bSinkMoreThan1)
                            {
                                if (theAdditionalInterfaces.theEvents != null)
                                    theAdditionalInterfaces.theEvents.TriggerError(pGen.strObjectID, pGen.strName, (short)DIN18599Enumerations.NavigatorResults.Segment.DataModel, "P58_DataModel_Error_0018", "Es müssen mindestens zwei Temperaturklassen übergeben werden.", true);
                            }
                        }
                    }
                }
                else
                {
                    if (theAdditionalInterfaces.theEvents != null)
                        theAdditionalInterfaces.theEvents.TriggerError(pGen.strObjectID, pGen.strName, (short)DIN18599Enumerations.NavigatorResults.Segment.DataModel, "P58_DataModel_Error_0018", enumDataClass.ToString(), true);
                }
            }
            else
            {
                // A missing class and an empty class give the same report, so the message does not
                // tell the two cases apart.
                if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(pGen.strObjectID, pGen.strName, (short)DIN18599Enumerations.NavigatorResults.Segment.DataModel, "P58_DataModel_Error_0018", enumDataClass.ToString(), true);
            }
        }
        #endregion
    }
}
