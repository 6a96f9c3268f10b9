/*
 * Runs a complete building energy calculation by calling the part calculators in a fixed order on
 * one building, with all intermediate state kept on the building, its zones and its AC units.
 * After optional input preparation it derives geometry, zone parameters, ventilation, lighting,
 * heat transfer and maximum powers, then computes a step-0 net energy. It then repeats the heating
 * and cooling system calculations with fresh net energies until CheckConvergence finds the
 * building heating and cooling demands stable or the iteration limit is reached. Final system
 * passes, renewables, primary energy, balances and expenditure factors follow, and the result is
 * the warning count, or -1 after any exception, with results reset.
 */
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599IO;
using DIN18599DataModel.DIN18599MethodParameters;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.P7Cooling;
using DIN18599P1Calculator;
using DIN18599P2Calculator;
using DIN18599P3Calculator;
using DIN18599P4Calculator;
using DIN18599P58Calculator;
using DIN18599P7Calculator;
using DIN18599P9Calculator;
using System;

namespace BeldeRen
{
#pragma warning disable CS1591 // Fehlender„XML“-Kommentar für öffentlich sichtbaren Typ oder Element
    public class P1NavigatorCalulationControl
#pragma warning restore CS1591 // Fehlender „XML“-Kommentar für öffentlich sichtbaren Typ oder Element
    {
        /// <summary>
        /// The parameterless constructor keeps these fresh containers, whose calculator fields
        /// start null, so only the two-argument constructor leaves the object ready to calculate.
        /// </summary>
        internal AdditionalInterfaces theAdditionalInterfaces = new AdditionalInterfaces();
        internal CalculatorsInterfaces theCalculatorsInterfaces = new CalculatorsInterfaces();

        /// <summary>
        /// Default upper bound for the loop counter: step 0 plus steps 1 to 9, so at most ten
        /// CheckConvergence calls with the default.
        /// </summary>
        protected internal short m_sMaxNumberIterations = 10;

#pragma warning disable CS1591 // Fehlender„XML“-Kommentar für öffentlich sichtbaren Typ oder Element
        public P1NavigatorCalulationControl()
        {
        }

        /// <summary>
        /// Stores the caller's containers by reference, so the controller shares state with the
        /// kernel that created it.
        /// </summary>
        public P1NavigatorCalulationControl(AdditionalInterfaces pAdditionalInterfaces, CalculatorsInterfaces pCalculatorsInterfaces)
#pragma warning restore CS1591 // Fehlender„XML“-Kommentar für öffentlich sichtbaren Typ oder Element
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
            theCalculatorsInterfaces = pCalculatorsInterfaces;
        }

#pragma warning disable CS1591 // Fehlender„XML“-Kommentar für öffentlich sichtbaren Typ oder Element
        /// <summary>
        /// Plain DIN V 18599 run, labelled "DINV18599", with pForEnEV and pWithOverrulingForKfW
        /// both false, so input preparation is performed.
        /// </summary>
        public short RunFullCalculation(DIN18599Building pBuild)
#pragma warning restore CS1591 // Fehlender „XML“-Kommentar für öffentlich sichtbaren Typ oder Element
        {
            return RunTheFullCalculation(pBuild, false, "DINV18599", false);
        }

#pragma warning disable CS1591 // Fehlender„XML“-Kommentar für öffentlich sichtbaren Typ oder Element
        /// <summary>
        /// Returns the event handler's warning count (0 without a handler), or -1 when an exception
        /// stops the calculation; pForEnEV true skips the preparation and consistency block and is
        /// passed on to several calculators.
        /// </summary>
        public short RunTheFullCalculation(DIN18599Building pBuilding, bool pForEnEV, string pCalculationDoneAccordingTo, bool pWithOverrulingForKfW)
#pragma warning restore CS1591 // Fehlender „XML“-Kommentar für öffentlich sichtbaren Typ oder Element
        {
            // These first steps run outside the try block, so an exception here reaches the caller
            // instead of producing -1; the database ID is copied before the data model is updated
            // for the current database edition.
            pBuilding.AdditionalInterfaces = theAdditionalInterfaces;
            pBuilding.BuildingParameters.strReferencesValidFor = pBuilding.AdditionalInterfaces.theMethodParameters.CurrentlySelectedDataTablesAndStructures.strDatabaseID; 
            theAdditionalInterfaces.theMethodParameters.UpdateDataModelAfterChangeInDataBaseEdition(pBuilding);
            pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo = pCalculationDoneAccordingTo;

            // The bound is read once, so the whole run uses one limit.
            short sMaxNumberIterations = m_sMaxNumberIterations;

            if (!pBuilding.IsReferenceBuilding) //Only reset, if this is not the reference calculation in the middle
            {
                if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.Reset();
                }
            }

            // Declared outside the loop because its value after the loop tells how far the
            // iteration got.
            short i;
            try
            {
                // Check the input data and initialize, such that the calculation core can run
                if (!pForEnEV)
                {
                    // Skipped when pForEnEV is true, so such callers must hand in an already
                    // prepared building; the preparation receives the iteration limit.
                    theCalculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationBuilding(pBuilding, sMaxNumberIterations);
                    theCalculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationZonesAndGetValuesFromUserProfiles(pBuilding);
                    theCalculatorsInterfaces.CalculatorP1.CheckConsistency.CheckConsistencyAndCheckRelations(pBuilding);
                    theCalculatorsInterfaces.CalculatorP3.P3Consistency.CheckLinksToACSystemUnit(pBuilding);
                    theCalculatorsInterfaces.CalculatorP58.CheckConsistencyP58.CheckConsistencyP6(pBuilding, pForEnEV);
                }
                pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo = pCalculationDoneAccordingTo;

                // Geometry is processed before the ground climate data and the building-wide
                // element reset that follow.
                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.ProcessAllBuildingGeometries(pBuilding);
                // get climate data and the containing air ambient temperature

                theCalculatorsInterfaces.CalculatorP2.theCalculator13370Ground.Calclulate_ClimateData13370_Building(pBuilding);

                theCalculatorsInterfaces.CalculatorP2.CheckConstructionElements_ResetResults_Simplified(pBuilding); //Einmal für gesamtes Gebäude

                // Every zone's elements and results are reset before any building sums or zone
                // demands are computed.
                foreach (P0Zone tmpZone in pBuilding.Zones.Values)
                {
                    theCalculatorsInterfaces.CalculatorP2.CheckConstructionElements_ResetResults(pBuilding, tmpZone);
                    theCalculatorsInterfaces.CalculatorP2.ResetZoneResults(pBuilding, tmpZone);
                }

                // Building totals and the automation class, then the building type, are determined
                // before the per-zone DHW demand.
                theCalculatorsInterfaces.CalculatorP1.SumUpBuildingGeometry(pBuilding);
                theCalculatorsInterfaces.CalculatorP1.DetermineAutomationClass(pBuilding);

                theCalculatorsInterfaces.CalculatorP1.CheckConsistency.DetermineTypeOfBuilding(pBuilding);
                foreach (P0Zone tmpZone in pBuilding.Zones.Values)
                {
                    theCalculatorsInterfaces.CalculatorP1.GetDHWDemand(pBuilding, tmpZone);
                }

                theCalculatorsInterfaces.CalculatorP2.CalculateAllSetpointTemperatureDifferences(pBuilding);

                // Separate loops: every zone gets its element areas and U-values before any zone's
                // basic ventilation parameters are set.
                foreach (P0Zone tmpZone in pBuilding.Zones.Values)
                {
                    theCalculatorsInterfaces.CalculatorP2.CheckConstructionElements_GetA_U_etc_18599(pBuilding, tmpZone);
                }
 
                foreach (P0Zone tmpZone in pBuilding.Zones.Values)
                {
                    theCalculatorsInterfaces.CalculatorP2.DetermineBasicVentilationParameters(pBuilding, tmpZone);

                }

                // Only non-residential zones pass their mechanical ventilation data to their AC
                // unit; afterwards each unit from GetAllACUnits gets its settings checked and its
                // system ID assigned.
                foreach (P0Zone tmpZone in pBuilding.Zones.Values)
                {
                    if (tmpZone.ResultsParameterZone.bIsNonResidentialZone)
                    {
                        theCalculatorsInterfaces.CalculatorP3.P3Consistency.CollectACInformationForUnitFromZones(pBuilding, tmpZone, tmpZone.ZoneVentilation.MechanicalVentilationForNonResZone, tmpZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation);
                    }
                }
                foreach (P7ACSystemUnit tUnit in pBuilding.GetAllACUnits())
                {
                    theCalculatorsInterfaces.CalculatorP3.P3Consistency.CheckSystemSettingsAndGetSystemIDAccordingAppendixA(pBuilding, tUnit, tUnit.P3ResultsForUnit);
                }

                // Per zone: lighting domain, lighting demand and expenditure factor, then air
                // flows to adjacent zones, the transmission coefficient, thermal mass and
                // additional electrical demand.
                foreach (P0Zone tmpZone in pBuilding.Zones.Values)
                {
                    theCalculatorsInterfaces.CalculatorP4.CheckLightingDomainAndGetParameters(pBuilding, tmpZone);
                    theCalculatorsInterfaces.CalculatorP4.Calculate_Q_L(pBuilding, tmpZone, pForEnEV, false);
                    theCalculatorsInterfaces.CalculatorP4.CalculateExpenditureFactor(pBuilding, tmpZone);

                    theCalculatorsInterfaces.CalculatorP2.UpdateAirVolumeFlowToAdjacentZones(pBuilding, tmpZone);

                    theCalculatorsInterfaces.CalculatorP2.Calculate_HeatTransferCoefficientForTransmission(pBuilding, tmpZone, false, false);

                    theCalculatorsInterfaces.CalculatorP2.Calculate_ThermalMass(pBuilding, tmpZone);

                    theCalculatorsInterfaces.CalculatorP1.AddUpAdditionalElectricalPowerDemand(pBuilding, tmpZone);

                }

                // Building-wide steps that use the per-zone values above: internal and solar
                // gains, unconditioned zone temperatures for the cooling case, and maximum cooling
                // power without mechanical ventilation.
                theCalculatorsInterfaces.CalculatorP2.Calculate_InternalAndSolarSinksAndSources(pBuilding, false, false);
                theCalculatorsInterfaces.CalculatorP2.Calculate_Temperatures_UnconditionedZonesForMaxCoolingPower(pBuilding, true, pForEnEV, false);
                theCalculatorsInterfaces.CalculatorP2.Calculate_MaximumCoolingPower_WithoutMechVent(pBuilding, false, false, false);

                // Unit operating times are collected before the monthly supply air temperatures
                // are computed per zone.
                theCalculatorsInterfaces.CalculatorP3.P3Consistency.CollectOperatingTimesForUnitFromZones(pBuilding);

                foreach (P0Zone tmpZone in pBuilding.Zones.Values)
                {
                    theCalculatorsInterfaces.CalculatorP3.m_P3CalcTemperature.Calculate_SupplyAirTemperatureInUnit_Monthly(pBuilding, tmpZone);
                    
                }
                // Only ventilated zones get the maximum-power supply air temperature and
                // mechanical ventilation flows; the unit volume flows are collected once all zones
                // are done.
                foreach (P0Zone tmpZone in pBuilding.Zones.Values)
                {
                    if (tmpZone.ResultsParameterZone.IsVentilated)
                    {
                        theCalculatorsInterfaces.CalculatorP3.Calculate_SupplyAirTemperature_MaxPowerAndGetParameters(pBuilding, tmpZone, false);
                        theCalculatorsInterfaces.CalculatorP2.CalculateHeatTransferCoefficientAirVolumeFlowsAndAirChangeRatesForMechanicalVentilation(pBuilding, tmpZone, pForEnEV);
                    }                    
                }

                theCalculatorsInterfaces.CalculatorP3.P3Consistency.CollectVolumeFlowsForUnitFromZones(pBuilding);

                // Ventilation coefficient and time constant for every zone, ventilated or not.
                foreach (P0Zone tmpZone in pBuilding.Zones.Values)
                {
                    theCalculatorsInterfaces.CalculatorP2.Calculate_HeatTransferCoefficientForVentilation(pBuilding, tmpZone, true);
                    theCalculatorsInterfaces.CalculatorP2.Calculate_TimeConstant(pBuilding, tmpZone);
                }

                // Unconditioned zone temperatures for the heating case come before the per-zone
                // maximum heating power.
                theCalculatorsInterfaces.CalculatorP2.Calculate_Temperatures_UnconditionedZonesMaxHeatingPower(pBuilding, true, pForEnEV, false);

                foreach (P0Zone tmpZone in pBuilding.Zones.Values)
                {
                    theCalculatorsInterfaces.CalculatorP2.Calculate_MaximumHeatingPower(pBuilding, tmpZone, false, false, false);
                    theCalculatorsInterfaces.CalculatorP2.Calculate_Temperatures_ConditionedZone(pBuilding, tmpZone);
                }

                // In the core calculation, we reduce the heating power needed when using a heat recovery system
                // => the strange position of the calculation of the supply air temperature!
                foreach (P0Zone tmpZone in pBuilding.Zones.Values)
                {
                    if (tmpZone.ResultsParameterZone.IsVentilated)
                    {
                            theCalculatorsInterfaces.CalculatorP3.Calculate_SupplyAirTemperature_MonthlyJustForSimplfiedHeatRecovery(pBuilding, tmpZone, false);
                    }
                }

                // First pass (true) for unconditioned zone temperatures; inside the loop the same
                // call runs with false.
                theCalculatorsInterfaces.CalculatorP2.Calculate_Temperatures_UnconditionedZones_(pBuilding, true, pForEnEV, false);

                // Zone ground climate data and element heat flows are computed right before the
                // transmission sinks and sources that use them.
                theCalculatorsInterfaces.CalculatorP2.theCalculator13370Ground.Calclulate_ClimateData13370_Zones(pBuilding);
                theCalculatorsInterfaces.CalculatorP2.theCalculator13370Ground.Calclulate_AllConstructionElements_HeatFlow(pBuilding);

                foreach (P0Zone tmpZone in pBuilding.Zones.Values)
                {
                    // First-pass transmission (true), then ventilation terms and final maximum
                    // cooling power, plus AC maximum power for ventilated zones only.
                    theCalculatorsInterfaces.CalculatorP2.Calculate_SinksAndSources_Transmission(pBuilding, tmpZone, true, pForEnEV, false, false);
                    theCalculatorsInterfaces.CalculatorP2.Calculate_SinksAndSources_Ventilation(pBuilding, tmpZone);
                    theCalculatorsInterfaces.CalculatorP2.Calculate_MaximumCoolingPower_Final(pBuilding, tmpZone);
                    if (tmpZone.ResultsParameterZone.IsVentilated)
                    { 
                        theCalculatorsInterfaces.CalculatorP3.Calculate_MaximumPowerAC(pBuilding, tmpZone);
                    }
                }

                theCalculatorsInterfaces.CalculatorP2.Calculate_NetEnergyHeatingCooling(pBuilding, pForEnEV, 0); // 0 for the pre-test, otherwise the iteration
                
                // The true flags mark the pre-test pass; the loop calls the same two methods with
                // false.
                theCalculatorsInterfaces.CalculatorP3.Calculate_V_mech_m_FinalEnergyAirTransport_and_NetEnergiesAC(pBuilding, true);

                theCalculatorsInterfaces.CalculatorP3.P3Consistency.DistributeEnergiesBackToZones(pBuilding, true);

                // Consistency of the heating/DHW and cooling inputs is checked only now, after the
                // pre-test and before the system calculations in the loop.
                theCalculatorsInterfaces.CalculatorP58.CheckConsistencyP58.CheckConsistency(pBuilding);
                theCalculatorsInterfaces.CalculatorP7.CheckConsistencyP7.CheckConsistency(pBuilding);


                // d1 and c1 hold the latest building heating and cooling demand, and d2 and c2 the
                // previous one; the step-0 call only records zone values and raises the iteration
                // count.
                float d1 = pBuilding.ResultsParameterBuilding.StatusOfCalculation.fQ_h_b_stepwise[0];
                float d2 = 0;//not used at zeroth time step
                float c1 = pBuilding.ResultsParameterBuilding.StatusOfCalculation.fQ_c_b_stepwise[0];
                float c2 = 0;//not used at zeroth time step

                // Always returns false at step 0, so the loop below runs at least once whenever
                // the limit exceeds 1.
                CheckConvergence(pBuilding, pBuilding.ResultsParameterBuilding.StatusOfCalculation, 0, d1, d2, c1, c2, pForEnEV);

                //Iterations steps
                for (i = 1; i < sMaxNumberIterations; i++)
                {
                    // Each step computes zone heating and cooling times, then the cooling/AC and
                    // heating/DHW systems, with the second argument true only in step 1.
                    foreach (P0Zone tmpZone in pBuilding.Zones.Values)
                    {
                        theCalculatorsInterfaces.CalculatorP2.CalculateCoolingTime(pBuilding, tmpZone);

                        theCalculatorsInterfaces.CalculatorP2.CalculateHeatingTime(pBuilding, tmpZone);
                    }
                    theCalculatorsInterfaces.CalculatorP7.CalculateCoolingACSystem(pBuilding, i == 1, false);
                    theCalculatorsInterfaces.CalculatorP58.CalculateHeatingDHWSystem(pBuilding, i == 1, false);

                    // After the systems, gains are redistributed, and unconditioned temperatures,
                    // transmission and net energy are recomputed for step i before AC energies go
                    // back to the zones.
                    theCalculatorsInterfaces.CalculatorP2.DistributeInternalGainsForHeatinCoolingSystem(pBuilding);

                    theCalculatorsInterfaces.CalculatorP2.Calculate_Temperatures_UnconditionedZones_(pBuilding, false, pForEnEV, false);

                    foreach (P0Zone tmpZone in pBuilding.Zones.Values)
                    {
                        theCalculatorsInterfaces.CalculatorP2.Calculate_SinksAndSources_Transmission(pBuilding, tmpZone, false, pForEnEV, false, false);
                    }
                    theCalculatorsInterfaces.CalculatorP2.Calculate_NetEnergyHeatingCooling(pBuilding, pForEnEV, i);
                    theCalculatorsInterfaces.CalculatorP3.Calculate_V_mech_m_FinalEnergyAirTransport_and_NetEnergiesAC(pBuilding, false);

                    theCalculatorsInterfaces.CalculatorP3.P3Consistency.DistributeEnergiesBackToZones(pBuilding, false);

                    // Shifts the history: the previous value moves to d2/c2 and the step-i result
                    // to d1/c1.
                    d2 = d1;
                    d1 = pBuilding.ResultsParameterBuilding.StatusOfCalculation.fQ_h_b_stepwise[i];
                    c2 = c1;
                    c1 = pBuilding.ResultsParameterBuilding.StatusOfCalculation.fQ_c_b_stepwise[i];
                    // A break keeps i at the converged step; without convergence the loop exits
                    // with i equal to the limit. For example, with limit 10, convergence at step 3
                    // leaves i = 3, and no convergence leaves i = 10.
                    if (CheckConvergence(pBuilding, pBuilding.ResultsParameterBuilding.StatusOfCalculation, i, d1, d2, c1, c2, pForEnEV))
                    {
                        break;
                    }
                }
                //i is the actual number of iterations now

                theCalculatorsInterfaces.CalculatorP7.CalculateCoolingACSystem(pBuilding, i == 0, true);
                // Final pass of both system calculations, marked by the last argument true, after
                // the iteration has ended.
                theCalculatorsInterfaces.CalculatorP58.CalculateHeatingDHWSystem(pBuilding, i == 0, true);

                // Net and final energy are collected before the renewable units are calculated and
                // added, and only then are final energy, primary energy and system-boundary
                // balances computed.
                theCalculatorsInterfaces.CalculatorP1.CollectNetAndFinalEnergyBeforeConsideringProducedEnergy(pBuilding);

                theCalculatorsInterfaces.CalculatorP9.CalculateRenewableUnit(pBuilding);

                theCalculatorsInterfaces.CalculatorP1.AddUpRenewableEnergies(pBuilding);

                theCalculatorsInterfaces.CalculatorP1.CalculateFinalEnergyInAndPrimaryEnergy(pBuilding);
                theCalculatorsInterfaces.CalculatorP1.CalculateBalancesAtSystemBoundaries(pBuilding);
                CleanUpUnusedFinalEnergyByEnergySources(pBuilding);                
                
                
                theCalculatorsInterfaces.CalculatorP3.CheckDesignAirVolumeFlowsForVVS(pBuilding);//Final check for VVS max Air volume flows (mainly for Infiltration)
                
                theCalculatorsInterfaces.CalculatorP2.GetWindowWallRatioPerZone(pBuilding);
                
                // Expenditure factors for the building, the heating/DHW system and the cooling
                // system, taken from the final results.
                theCalculatorsInterfaces.CalculatorP1.CalculateExpenditureFactor(pBuilding);
                theCalculatorsInterfaces.CalculatorP58.CalculateExpenditureFactor(pBuilding);
                theCalculatorsInterfaces.CalculatorP7.CalculateExpenditureFactor(pBuilding);

                theCalculatorsInterfaces.CalculatorP1.CheckIfFinalEnergyShallBeBasedOnLowerCalorificValueAndConvertThem(pBuilding);
                theCalculatorsInterfaces.CalculatorP1.CalculateHtrelatedAndMeanUValue(pBuilding);
            }
            catch (Exception exc)
            {
                // A DIN18599InternalException raises no event here; any other exception is
                // reported as error 42 with source, message and stack trace. In both cases the
                // results are reset and -1 is returned.
                if (!(exc is DIN18599InternalException))
                {
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(42, "general_error_0001", exc.Source + ": " + exc.Message + "\r\n" + exc.StackTrace, false);
                    }
                }
                theCalculatorsInterfaces.CalculatorP1.ResetResultsEnergyBuildingAndZones(pBuilding);
                return -1;
            }

            //Warning, if Qh or Qc is not really zero
            if (pBuilding.ResultsParameterBuilding.StatusOfCalculation.sNumberOfIterations == 10)
            {
                // A count of 10 means ten CheckConvergence calls, for example the default limit
                // with no early stop: step 0 plus steps 1 to 9, so index 9 holds the last relative
                // change. A remaining change above 0.001 gives warning 0007 for the reference
                // building and 0006 otherwise.
                if (Math.Abs(pBuilding.ResultsParameterBuilding.StatusOfCalculation.fDeltaQ_h_b_stepwise[9]) > 0.001f ||
                    Math.Abs(pBuilding.ResultsParameterBuilding.StatusOfCalculation.fDeltaQ_c_b_stepwise[9]) > 0.001f)
                {
                    if (pBuilding.IsReferenceBuilding)
                    {
                        if (theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(
                                pBuilding.strObjectID,
                                pBuilding.strName,
                                22,
                                "P1_Calculator_Warning_0007");
                        }

                    }
                    else
                    {
                        if (theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(
                                pBuilding.strObjectID,
                                pBuilding.strName,
                                22,
                                "P1_Calculator_Warning_0006");
                        }
                    }
                }
            }
            // Warning count from the event handler, which is reset above only for non-reference
            // buildings; 0 when there is no handler.
            if (theAdditionalInterfaces.theEvents != null)
            {
                return theAdditionalInterfaces.theEvents.sNumWarnings;
            }
            return 0;
        }

        /// <summary>
        /// Changes affect the next run only, since each run copies the limit at its start.
        /// </summary>
        public short sMaxNumberIterations
        {
            get { return this.m_sMaxNumberIterations; }
            set { this.m_sMaxNumberIterations = value; }
        }

        /// <summary>
        /// Function to check if the sequence of iterations converges
        /// </summary>
        protected internal bool CheckConvergence(DIN18599Building pBuilding, P1CalculationStatus pStatus, short pStep, float pQ_h_b1, float pQ_h_b2, float pQ_c_b1, float pQ_c_b2, bool pForEnEV)
        {
            // Both flags must end true for the method to return true.
            bool bConvergedHeatingQ = false;
            bool bConvergedCoolingQ = false;

            float f = 0;
            // Counted on every call, including step 0, so after k loop steps the count is k + 1.
            pStatus.sNumberOfIterations++;

            // check if values are not NaN
            if (float.IsNaN(pQ_h_b1))
            {
                // A NaN demand raises an error but does not stop the check; NaN fails every
                // comparison below, so it never counts as converged.
                if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pBuilding.strObjectID, pBuilding.strName,
                        23, "P1_Calculator_Error_0007", true);
                }
            }
            if (float.IsNaN(pQ_c_b1))
            {
                if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pBuilding.strObjectID, pBuilding.strName,
                    23, "P1_Calculator_Error_0008", true);
                }
            }

            // Step 0 only sets the building deltas to 0 and records each zone's first demand; it
            // never reports convergence because there is no earlier value.
            if (pStep == 0)
            {
                pStatus.fDeltaQ_h_b_stepwise[0] = 0;
                pStatus.fDeltaQ_c_b_stepwise[0] = 0;

                foreach (P0Zone zone in pBuilding.Zones.Values)
                {
                    if (zone.P2Results.Q_h_b_a != null)
                    {
                        zone.ResultsParameterZone.StatusOfCalculation.fQ_h_b_stepwise[0] = zone.P2Results.Q_h_b_a.fValue;
                    }
                    if (zone.P2Results.Q_c_b_a != null)
                    {
                        zone.ResultsParameterZone.StatusOfCalculation.fQ_c_b_stepwise[0] = zone.P2Results.Q_c_b_a.fValue;
                    }
                }
                return false;
            }
            // Demands below 0.0001, negative ones included, count as converged and skip the
            // division. Otherwise f is the change relative to the current value: 1000 after 1002
            // gives -0.002 and fails, while 1000 after 1000.5 gives -0.0005 and passes.
            if (pQ_h_b1 < 0.0001f)
            {
                bConvergedHeatingQ = true;
            }
            else
            {
                // The delta array is written only in this branch, so a near-zero step leaves its
                // entry as it was.
                f = (pQ_h_b1 - pQ_h_b2) / pQ_h_b1;
                pStatus.fDeltaQ_h_b_stepwise[pStep] = f;
                if (f < 0.001f && f > -0.001f)
                {
                    bConvergedHeatingQ = true;
                }
            }

            // Cooling uses the same thresholds as heating.
            if (pQ_c_b1 < 0.0001f)
            {
                bConvergedCoolingQ = true;
            }
            else
            {
                f = (pQ_c_b1 - pQ_c_b2) / pQ_c_b1;
                pStatus.fDeltaQ_c_b_stepwise[pStep] = f;
                if (f < 0.001f && f > -0.001f)
                {
                    bConvergedCoolingQ = true;
                }
            }

            // Per-zone values are recorded at each step but do not affect the result; their
            // relative change divides by the previous step's value, so a previous value of 0
            // yields an infinite or NaN entry.
            foreach (P0Zone tmpZone in pBuilding.Zones.Values)
            {
                if (tmpZone.P2Results.Q_h_b_a != null)
                {
                    tmpZone.ResultsParameterZone.StatusOfCalculation.fQ_h_b_stepwise[pStep] = tmpZone.P2Results.Q_h_b_a.fValue;
                    if (pStep > 0)
                    {
                        tmpZone.ResultsParameterZone.StatusOfCalculation.fDeltaQ_h_b_stepwise[pStep] = (
                            tmpZone.ResultsParameterZone.StatusOfCalculation.fQ_h_b_stepwise[pStep] -
                            tmpZone.ResultsParameterZone.StatusOfCalculation.fQ_h_b_stepwise[pStep - 1]) /
                            tmpZone.ResultsParameterZone.StatusOfCalculation.fQ_h_b_stepwise[pStep - 1];
                    }
                }
                if (tmpZone.P2Results.Q_c_b_a != null)
                {
                    tmpZone.ResultsParameterZone.StatusOfCalculation.fQ_c_b_stepwise[pStep] = tmpZone.P2Results.Q_c_b_a.fValue;
                    if (pStep > 0)
                    {
                        tmpZone.ResultsParameterZone.StatusOfCalculation.fDeltaQ_c_b_stepwise[pStep] = (
                            tmpZone.ResultsParameterZone.StatusOfCalculation.fQ_c_b_stepwise[pStep] -
                            tmpZone.ResultsParameterZone.StatusOfCalculation.fQ_c_b_stepwise[pStep - 1]) /
                            tmpZone.ResultsParameterZone.StatusOfCalculation.fQ_c_b_stepwise[pStep - 1];
                    }
                }
            }
            // The non-short-circuit & combines two flags that are already computed; both demands
            // must be stable.
            return bConvergedHeatingQ & bConvergedCoolingQ;
        }

#pragma warning disable CS1591 // Fehlender „XML“-Kommentar für öffentlich sichtbaren Typ oder Element
        public void CleanUpUnusedFinalEnergyByEnergySources(DIN18599Building pBuild)
#pragma warning restore CS1591 // Fehlender „XML“-Kommentar für öffentlich sichtbaren Typ oder Element
        {
        }
    }
}
