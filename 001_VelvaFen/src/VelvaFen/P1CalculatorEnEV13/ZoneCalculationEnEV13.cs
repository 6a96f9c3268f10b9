/*
 * Prepares every zone of a building for the monthly energy calculation under the EnEV 2013 rules
 * by overriding steps of the P1CheckConsistency2011 base.
 * PrepareCalculationZonesAndGetValuesFromUserProfiles drives the per-zone work: it resets zone
 * results, checks conditioning, validates geometry, fixes heating operation modes and air
 * tightness, then calls GetValuesFromUserProfile and DeterminePartialHeating.
 * DetermineNetEnergyForDHW spreads a daily demand over the months with d_nutz, so
 * DetermineOperatingDays must have run for that zone first. For reference buildings with an
 * extension, that work is split by each zone's skip flag between the per-zone methods and
 * DetermineNetEnergyForDHWForRefBuilding. Results are written into each zone's
 * ResultsParameterZone and ResultsEnEV13 objects.
 */
using System;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.P10BoundaryConditions;
using BeldeRen;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599MethodParameters;
using DIN18599DataModel.EnEV;
using QuavoNix.P1Calculator2011;
using DIN18599DataModel.DIN18599Utilities;

namespace VelvaFen.P1CalculatorEnEV13
{
    /// <summary>
    /// Holds no state of its own; every method works on the building and zones passed in and
    /// reports problems through the inherited event interface.
    /// </summary>
    internal class ZoneCalculationEnEV13 : P1CheckConsistency2011
    {
        /// <summary>
        /// Passes both interface bundles to the base class; theAdditionalInterfaces, used below for
        /// events and method parameters, comes from there.
        /// </summary>
        protected internal ZoneCalculationEnEV13(AdditionalInterfaces io, CalculatorsInterfaces ip)
            : base(io, ip)
        {
        }

        protected internal override void ResetResultsBuilding(DIN18599Building pBuilding)
        {
            // Clears the building's result objects before a fresh EnEV 2013 result container is
            // attached, so no values from an earlier run remain.
            pBuilding.ResetBuildingResultObjects();
            // The EnEV 2013 slot is filled with a ResultsEnEV09Building object.
            pBuilding.ResultsEnEV13 = new ResultsEnEV09Building();
        }

        protected internal override void PrepareCalculationZonesAndGetValuesFromUserProfiles(DIN18599Building pBuilding)
        {
            // First pass gives every zone fresh result objects and a conditioning check before any
            // zone runs the step in the next loop.
            foreach (P0Zone theZone in pBuilding.Zones.Values)
            {
                theZone.ResultsParameterZone = new P0ZoneResultsParameter();
                // The older EnEV result slots are cleared so only ResultsEnEV13 carries results
                // for this run.
                theZone.ResultsEnEV07 = null;
                theZone.ResultsEnEV09 = null;
                theZone.ResultsEnEV13 = new ResultsEnEV09Zone();
                theZone.CheckConditioning();
            }

            // Runs only after all zones have passed CheckConditioning in the loop above.
            foreach (P0Zone theZone in pBuilding.Zones.Values)
            {
                theZone.CheckIfTemperatureMustBeCalculatedInUncooledZones();
            }

            foreach (P0Zone theZone in pBuilding.Zones.Values)
            {
                // Result objects of the residential ventilation domains are replaced, so earlier
                // values do not carry over.
                foreach (DIN18599DataModel.P6ResidentialVentilation.P6RVDomain theRVDomain in theZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones)
                {
                    theRVDomain.ResultsParameterRVDomain = new DIN18599DataModel.P6ResidentialVentilation.P6RVDomainResultsParameter();
                }
                // The non-residential mechanical ventilation result is reset for every zone,
                // residential or not.
                theZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation = new DIN18599DataModel.P3AirConditioning.P3ResultsParameterMechanicalVentilationNonResidential();
                // A zone without user profile raises error P1_Calculator_Error_0002, if an event
                // sink exists, and is then treated as neither heated nor cooled, so later steps
                // such as DeterminePartialHeating skip it.
                if (theZone.BoundaryCondition.UserProfile == null && theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, theZone.strObjectID, theZone.strName, 23, "P1_Calculator_Error_0002", true); 

                if (theZone.BoundaryCondition.UserProfile == null)
                    theZone.ResultsParameterZone.IsNeitherHeatedNorCooled = true;
                else
                    theZone.ResultsParameterZone.bIsNonResidentialZone = theZone.BoundaryCondition.UserProfile.bIsNonResidential;

                // Geometry is validated after bIsNonResidentialZone is set, because its checks and
                // its volume and area rules branch on that flag; the boolean result is not used
                // here, missing values only raise the warning.
                ValidateZoneGeometry(pBuilding, theZone, true);

                // Start from the zone's own operation modes; the branches below may overwrite
                // them.
                theZone.ResultsParameterZone.enumOperationModeHeatingOperatingTimes = theZone.enumOperationModeHeatingOperatingTimes;
                theZone.ResultsParameterZone.enumOperationModeHeatingNonOperatingTimes = theZone.enumOperationModeHeatingNonOperatingTimes;

                if (theZone.ResultsParameterZone.bIsNonResidentialZone == true)
                {
                    // A stored room height below 0.0001 counts as not given and the zone's h_G is
                    // used instead; for example 0 with h_G 5.5 leads to mode 2 below.
                    float roomHeightToDetermineReferenceHeatingSystem = theZone.InputForEnEV.fRoomHeightToDetermineReferenceHeatingSystem;
                    if (roomHeightToDetermineReferenceHeatingSystem < 0.0001f)
                        roomHeightToDetermineReferenceHeatingSystem = theZone.Geometry.fh_G;

                    // Heights above 4.0 give mode 2 for both times, heights up to and including
                    // 4.0 give mode 1; exactly 4.0 gives 1.
                    if (roomHeightToDetermineReferenceHeatingSystem > 4.0f)
                    {
                        theZone.ResultsParameterZone.enumOperationModeHeatingOperatingTimes = (short) 2;
                        theZone.ResultsParameterZone.enumOperationModeHeatingNonOperatingTimes = (short)2;
                    }
                    else
                    {
                        theZone.ResultsParameterZone.enumOperationModeHeatingOperatingTimes = (short)1;
                        theZone.ResultsParameterZone.enumOperationModeHeatingNonOperatingTimes = (short)1;
                    }
                }
                else
                {
                    // Profile w01_ResidentialBuilding_EFH gives mode 2 and
                    // w02_ResidentialBuilding_MFH gives mode 1; any other residential profile
                    // keeps the zone's own modes copied above.
                    if (theZone.BoundaryCondition.strUserProfileID == "w01_ResidentialBuilding_EFH")
                    {
                        theZone.ResultsParameterZone.enumOperationModeHeatingOperatingTimes = (short)2;
                        theZone.ResultsParameterZone.enumOperationModeHeatingNonOperatingTimes = (short)2;
                    }
                    if (theZone.BoundaryCondition.strUserProfileID == "w02_ResidentialBuilding_MFH")
                    {
                        theZone.ResultsParameterZone.enumOperationModeHeatingOperatingTimes = (short)1;
                        theZone.ResultsParameterZone.enumOperationModeHeatingNonOperatingTimes = (short)1;
                    }
                }

                // Air tightness is forced to Normal for reference buildings, except for an
                // extension zone in a building marked as an extension that asks to keep its own
                // air tightness for the reference; then the zone's setting stays.
                bool flagNormalHandlingAreaF = true;
                if ((pBuilding.InputEnEV.bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5) &&
                     (theZone.InputForEnEV.bIsExtensionAccordingEnEVArticle9Chapter5))
                {
                    flagNormalHandlingAreaF = !pBuilding.InputEnEV.bUseAirTightnesOfBuildingForReferenceBuildingOfExtension;
                }
                if ((pBuilding.IsReferenceBuilding) && (flagNormalHandlingAreaF))
                {
                    theZone.ZoneVentilation.enumAirTightness = (short)EnumAirTightness.Normal;
                }

                // Needs the profile flags, geometry results and operation modes set above;
                // DeterminePartialHeating runs after it for the same zone.
                GetValuesFromUserProfile(pBuilding, theZone);
                DeterminePartialHeating(pBuilding, theZone);
            }
        }

        /// <summary>
        /// Resets the primary energy factor type of the building and of each energy source to the
        /// enum's default value; no other source is consulted.
        /// </summary>
        protected internal override void GetTypeOfPrimaryEnergy(DIN18599Building pBuilding)
        {
            //! Initialisierung
            pBuilding.ResultsParameterBuilding.enTypeOfPrimaryEnergyFactor = default(DIN18599DataModel.DIN18599Enumerations.P1Enums.TypeOfPrimaryEnergyFactor);


            //! Alle Energiequellen werden mit dem Primaerenergiefaktor des Gebaeudes belegt.
            foreach (P1EnergySource theEnergySource in pBuilding.EnergySources.Values)
            {
                // Stored as short, matching the field type on the energy source.
                theEnergySource.enumTypeOfPrimaryEnergyFactor = (short)default(DIN18599DataModel.DIN18599Enumerations.P1Enums.TypeOfPrimaryEnergyFactor);
            }

        }

        /// <summary>
        /// Wind exposure is set before fn_50 is determined; both write only into the zone's
        /// ResultsParameterZone.
        /// </summary>
        protected internal void SetZoneInfiltration(DIN18599Building pBuilding, P0Zone theZone)
        {
            SetWindExposure(pBuilding, theZone);
            DetermineZoneFn50(pBuilding, theZone);
        }

        protected internal void DetermineZoneFn50(DIN18599Building pBuilding, P0Zone theZone)
        {
            // Design air tightness takes the entered fn_50_design; every other class is looked up
            // in the P2 method parameters by class and by whether the zone is ventilated.
            if (theZone.ZoneVentilation.enumAirTightness == (short)EnumAirTightness.Design)
            {
                theZone.ResultsParameterZone.fn_50 = theZone.ZoneVentilation.fn_50_design;
            }
            else
            {
                theZone.ResultsParameterZone.fn_50 = theAdditionalInterfaces.theP2MethodParameters.Get_fn_50(theZone.ZoneVentilation.enumAirTightness, theZone.ResultsParameterZone.IsVentilated);
            }

            // Values below 0.0001, negatives included, are stored as 0.
            if (theZone.ResultsParameterZone.fn_50 < 0.0001f)
                theZone.ResultsParameterZone.fn_50 = 0.0f;
        }


        protected internal void CheckHeatedZonesUserProfiles(DIN18599Building pBuild, bool isResidentialPostPro)
        {
            P0Geometry bg = pBuild.BuildingGeometry;

            foreach (P0Zone pZone in pBuild.Zones.Values)
            {
                if (pZone.ResultsParameterZone.IsHeated == true)
                {
                    if (isResidentialPostPro == true)
                    {
                        if (!(pZone.BoundaryCondition.UserProfile.bIsNonResidential == true))
                        {

                        }

                    }
                }
            }

        }


        /// <summary>
        /// Checks that A_NGF, a volume, h_G and n_G are present and collects the missing names into
        /// one message, then copies geometry into the zone results, derives fV and A_N for
        /// residential zones and finally sets the reference area and hall-heating flag. Returns
        /// false if any check failed, but the derived values are written either way.
        /// </summary>
        protected internal bool ValidateZoneGeometry(DIN18599Building pBuilding, P0Zone theZone, bool bAddEvent)
        {
            bool returnValue = true;
            // Each missing element appends its name and a comma; the full text goes out with a
            // single warning event.
            string statusAdditionalErrorInformation = "Folgende Elemente wurden nicht definiert: ";

            if (theZone.Geometry.fA_NGF < 0.0001f)
            {
                statusAdditionalErrorInformation += "A_NGF, ";
                returnValue = false;
            }

            if (theZone.ResultsParameterZone.bIsNonResidentialZone == true)
            {
                if (theZone.Geometry.fV_design < 0.0001f)
                {
                    statusAdditionalErrorInformation += "fV_design, ";
                    returnValue = false;
                }
            }
            else
            {
                // Residential zones fail only when both the design volume and V_e are missing,
                // since either one can yield fV below.
                if ((theZone.Geometry.fV_design < 0.0001f) & (theZone.Geometry.fV_e < 0.0001f))
                {
                    statusAdditionalErrorInformation += "V oder V_e, ";
                    returnValue = false;
                }
            }

            if (theZone.Geometry.fh_G < 0.0001f)
            {
                statusAdditionalErrorInformation += "h_G, ";
                returnValue = false;
            }

            // sn_G of zero or less fails the check.
            if (theZone.Geometry.sn_G < 1)
            {
                statusAdditionalErrorInformation += "n_G, ";
                returnValue = false;
            }

            // Raised only when some check failed and an event sink exists; bAddEvent is passed
            // through unchanged.
            if ((returnValue == false) && (theAdditionalInterfaces.theEvents != null))
                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, theZone.strObjectID, theZone.strName, 0, "P0_DataModel_Warning_0013", statusAdditionalErrorInformation, bAddEvent);

            // Non-residential zones take the design volume and both areas unchanged.
            if (theZone.ResultsParameterZone.bIsNonResidentialZone == true)
            {
                theZone.ResultsParameterZone.fV = theZone.Geometry.fV_design;
                theZone.ResultsParameterZone.fA_NGF = theZone.Geometry.fA_NGF;
                theZone.ResultsParameterZone.fA_Wfl = theZone.Geometry.fA_Wfl;
            }
            else
            {
                // Without a design volume, fV is derived from V_e with factor 0.76 for n_G up to
                // 3, else 0.8; V_e 1000 with n_G 2 gives 760, with n_G 4 gives 800.
                if (theZone.Geometry.fV_design < 0.0001f)
                {
                    if (theZone.Geometry.sn_G <= 3)
                        theZone.ResultsParameterZone.fV = theZone.Geometry.fV_e * 0.76f;
                    else
                        theZone.ResultsParameterZone.fV = theZone.Geometry.fV_e * 0.8f;
                }
                else
                {
                    theZone.ResultsParameterZone.fV = theZone.Geometry.fV_design;
                }

                theZone.ResultsParameterZone.fA_NGF = theZone.Geometry.fA_NGF;
                theZone.ResultsParameterZone.fA_Wfl = theZone.Geometry.fA_Wfl;

                // An h_G of 0.1 or less is replaced by 2.8, for the A_N formula only.
                float fh_G = 2.8f;
                if (theZone.Geometry.fh_G > 0.1f)
                    fh_G = theZone.Geometry.fh_G;

                // For h_G from 2.5 to 3.0 inclusive A_N is 0.32·V_e, outside that range (1/h_G −
                // 0.04)·V_e. Example: V_e 1000 and h_G 3.5 give (0.2857 − 0.04)·1000 ≈ 245.7,
                // while h_G 2.8 gives 320. The value goes into both ResultsEnEV13 and
                // ResultsParameterZone.
                if ((fh_G < 2.5) || (fh_G > 3.0))
                {
                    theZone.ResultsEnEV13.fA_N = theZone.ResultsParameterZone.fA_N = (1.0f / fh_G - 0.04f) * theZone.Geometry.fV_e;
                }
                else
                {
                    theZone.ResultsEnEV13.fA_N = theZone.ResultsParameterZone.fA_N = 0.32f * theZone.Geometry.fV_e;
                }

                // Warning P1_Calculator_Warning_0008 is raised for a residential zone whose A_NGF
                // exceeds 1 and for which CompareFloats3 holds between A_NGF and A_Wfl.
                if ((theZone.ResultsParameterZone.fA_NGF > 1.0f) & (Utilities.CompareFloats3(theZone.ResultsParameterZone.fA_NGF, theZone.ResultsParameterZone.fA_Wfl)) && (theAdditionalInterfaces.theEvents != null))
                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, theZone.strObjectID, theZone.strName, 22, "P1_Calculator_Warning_0008"); 

            }

            // Runs for both kinds of zone after fA_NGF and fV are set;
            // DetermineDecentralHallHeating also reads bIsNonResidentialZone.
            GetReferenceArea(theZone);
            DetermineDecentralHallHeating(pBuilding, theZone);
            return returnValue;
        }

        /// <summary>
        /// Operating days are set for every zone without the skip flag before any DHW demand is
        /// computed, so each zone's d_nutz is filled before its monthly demand is built. Zones with
        /// the skip flag are handled by GetValuesFromUserProfile and GetDHWDemand instead.
        /// </summary>
        protected internal override void DetermineNetEnergyForDHWForRefBuilding(DIN18599Building pBuilding)
        {
            foreach (P0Zone theZone in pBuilding.Zones.Values)
            {
                if (theZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5 == false)
                {
                    DetermineOperatingDays(pBuilding, theZone);
                }
            }


            // Kept as a second pass because demands taken from other zones read that zone's
            // d_nutz, which the first loop has now set for all non-skipped zones.
            foreach (P0Zone theZone in pBuilding.Zones.Values)
            {
                if (theZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5 == false)
                {
                    DetermineNetEnergyForDHW(pBuilding, theZone);
                }
            }
        }

        /// <summary>
        /// Sets the residential flag from the profile, or for a zone without profile raises error
        /// 0002 unless it is already marked neither heated nor cooled; then fills setpoints,
        /// operating days, internal loads and air flow, and automation values in that order.
        /// </summary>
        protected internal override void GetValuesFromUserProfile(DIN18599Building pBuilding, P0Zone pZone)
        {
            if (pZone.BoundaryCondition.UserProfile == null)
            {
                if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled == false)
                {
                    if (theAdditionalInterfaces.theEvents != null)
                        theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pZone.strObjectID, pZone.strName, 23, "P1_Calculator_Error_0002", true);
                }
                else
                {
                    pZone.ResultsParameterZone.IsNeitherHeatedNorCooled = true;
                }
            }
            else
            {
                pZone.ResultsParameterZone.bIsNonResidentialZone = pZone.BoundaryCondition.UserProfile.bIsNonResidential;
            }

            // Setpoints are fetched for every zone, including zones without a profile.
            GetSetpointTemperature(pZone);

            // Operating days here: non-reference buildings always; reference buildings with an
            // extension only for zones with the skip flag; reference buildings without extension
            // never, since DetermineNetEnergyForDHWForRefBuilding handles zones whose skip flag is
            // false.
            if (pBuilding.InputEnEV.bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5 == true)
            {
                if (pBuilding.IsReferenceBuilding == true)
                {
                    if (pZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5 == true)
                    {
                        DetermineOperatingDays(pBuilding, pZone);
                    }
                }
                else
                {
                    DetermineOperatingDays(pBuilding, pZone);
                }
            }
            else
            {
                if (pBuilding.IsReferenceBuilding == false)
                {
                    DetermineOperatingDays(pBuilding, pZone);
                }
            }

            DetermineInternalLoadsAndExternalAirFlow(pBuilding, pZone);

            // Reads bIsNonResidentialZone, which is set at the top of this method for zones with a
            // profile.
            DetermineAutomationValues(pBuilding, pZone);
        }


        /// <summary>
        /// Picks the same zones as the operating-day step in GetValuesFromUserProfile, so DHW
        /// demand is only built here where that method filled d_nutz; the other reference-building
        /// zones go through DetermineNetEnergyForDHWForRefBuilding.
        /// </summary>
        protected internal override void GetDHWDemand(DIN18599Building pBuilding, P0Zone pZone)
        {
            if (pBuilding.InputEnEV.bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5 == true)
            {
                if (pBuilding.IsReferenceBuilding == true)
                {
                    if (pZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5 == true)
                    {
                        DetermineNetEnergyForDHW(pBuilding, pZone);
                    }
                }
                else
                {
                    DetermineNetEnergyForDHW(pBuilding, pZone);
                }
            }
            else
            {
                if (pBuilding.IsReferenceBuilding == false)
                {
                    DetermineNetEnergyForDHW(pBuilding, pZone);
                }
            }

        }


        /// <summary>
        /// Splits each month into operating and non-operating days from the yearly operating days
        /// fd_nutz_a, taken from the building's main-use profile when the zone asks for it and one
        /// exists, otherwise from the zone's own profile, and copies the daily and yearly time
        /// values from the same profile.
        /// </summary>
        protected internal override void DetermineOperatingDays(DIN18599Building pBuilding, P0Zone pZone)
        {
            // Only an unconditioned zone without profile returns early; every other zone needs a
            // profile, as pBC.UserProfile is read below.
            if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled == true)
            {
                if (pZone.BoundaryCondition.UserProfile == null)
                    return;
            }

            short i;
            float fDaysPerMonth;
            float fOperatingDaysPerMonth;
            float fNonOperatingDaysPerMonth;
            float fAreaWeekend;
            float fRatioOperatingDays;

            P10BoundaryCondition pBC = pZone.BoundaryCondition;

            if ((pZone.BoundaryCondition.bUseOperatingTimesFromMainUseInBuilding == true) &&
                (pBuilding.ResultsParameterBuilding.MainUseUserProfile != null))
                fRatioOperatingDays = pBuilding.ResultsParameterBuilding.MainUseUserProfile.fd_nutz_a / 365.0f;
            else
                fRatioOperatingDays = pBC.UserProfile.fd_nutz_a / 365.0f;


            // Weekly non-operating share, the same for every month: fd_nutz_a 250 gives a ratio of
            // 250/365 ≈ 0.685 and a_we ≈ (1 − 0.685)·7 ≈ 2.21.
            fAreaWeekend = (1.0f - fRatioOperatingDays) * 7.0f;

            // Reset before the loop, so it ends true only if some month has non-operating days.
            pZone.bHasNonOperatingTimes = false;
            for (i = 0; i < 12; i++)
            {
                fDaysPerMonth = Utilities.GetDaysPerMonth()[i];

                // Example: a 31-day month with ratio 0.685 gives about 21.23 operating and 9.77
                // non-operating days.
                fOperatingDaysPerMonth = fRatioOperatingDays * fDaysPerMonth;
                fNonOperatingDaysPerMonth = fDaysPerMonth - fOperatingDaysPerMonth;
                pZone.ResultsParameterZone.d_nutz[i] = fOperatingDaysPerMonth;
                pZone.ResultsParameterZone.d_we[i] = fNonOperatingDaysPerMonth;
                pZone.ResultsParameterZone.a_we[i] = fAreaWeekend;

                // With fd_nutz_a of 365 or more the non-operating days are zero or negative and
                // the flag stays false.
                if (fNonOperatingDaysPerMonth > 0.0)
                {
                    pZone.bHasNonOperatingTimes = true;
                }
            }


            // Same source choice as for the ratio above, so days and times come from one profile.
            if ((pZone.BoundaryCondition.bUseOperatingTimesFromMainUseInBuilding == true) &&
                (pBuilding.ResultsParameterBuilding.MainUseUserProfile != null))
            {
                pZone.ResultsParameterZone.ft_h_op_d = pBuilding.ResultsParameterBuilding.MainUseUserProfile.ft_h_op_d;
                pZone.ResultsParameterZone.ft_day = pBuilding.ResultsParameterBuilding.MainUseUserProfile.ft_day;
                pZone.ResultsParameterZone.ft_night = pBuilding.ResultsParameterBuilding.MainUseUserProfile.ft_night;
                pZone.ResultsParameterZone.fd_nutz_a = pBuilding.ResultsParameterBuilding.MainUseUserProfile.fd_nutz_a;
                pZone.ResultsParameterZone.fd_op_a = pBuilding.ResultsParameterBuilding.MainUseUserProfile.fd_op_a;
                pZone.ResultsParameterZone.ft_nutz_d = pBuilding.ResultsParameterBuilding.MainUseUserProfile.ft_nutz_d;
                pZone.ResultsParameterZone.ft_v_op_d = pBuilding.ResultsParameterBuilding.MainUseUserProfile.ft_v_op_d;
            }
            else
            {
                pZone.ResultsParameterZone.ft_h_op_d = pBC.UserProfile.ft_h_op_d;
                pZone.ResultsParameterZone.ft_day = pBC.UserProfile.ft_day;
                pZone.ResultsParameterZone.ft_night = pBC.UserProfile.ft_night;
                pZone.ResultsParameterZone.fd_nutz_a = pBC.UserProfile.fd_nutz_a;
                pZone.ResultsParameterZone.fd_op_a = pBC.UserProfile.fd_op_a;
                pZone.ResultsParameterZone.ft_nutz_d = pBC.UserProfile.ft_nutz_d;
                pZone.ResultsParameterZone.ft_v_op_d = pBC.UserProfile.ft_v_op_d;
            }
        }

        /// <summary>
        /// Residential zones always use the Class_B entries of the profile tables; heated
        /// non-residential zones index the tables by the zone's heating automation class; unheated
        /// non-residential zones keep their earlier values.
        /// </summary>
        protected internal override void DetermineAutomationValues(DIN18599Building pBuild, P0Zone pZone)
        {
            // Without a profile there are no tables to read, so the values stay unchanged.
            if (pZone.BoundaryCondition.UserProfile == null)
                return;


            if (pZone.ResultsParameterZone.bIsNonResidentialZone == false)
            {
                pZone.ResultsParameterZone.fDeltaTheta_EMS = pZone.BoundaryCondition.UserProfile.DeltaTheta_EMS[(short)AutomationClassForHeating.Class_B];
                pZone.ResultsParameterZone.ff_adapt = pZone.BoundaryCondition.UserProfile.f_adapt[(short)AutomationClassForHeating.Class_B];
            }
            else
            {
                if (pZone.ResultsParameterZone.IsHeated == true)
                {
                    pZone.ResultsParameterZone.fDeltaTheta_EMS = pZone.BoundaryCondition.UserProfile.DeltaTheta_EMS[(short)pZone.ResultsParameterZone.AutomationClassForZone.enumAutomationClassHeating];
                    pZone.ResultsParameterZone.ff_adapt = pZone.BoundaryCondition.UserProfile.f_adapt[(short)pZone.ResultsParameterZone.AutomationClassForZone.enumAutomationClassHeating];

                    // Above Class_C with adaptive setback, f_adapt is overridden with 1.35 when
                    // reheating is linked to return temperature, else 1.2; without adaptive
                    // setback the table value stays.
                    if ((pZone.ResultsParameterZone.bIsNonResidentialZone) &&
                        (pZone.ResultsParameterZone.AutomationClassForZone.enumAutomationClassHeating > (short)AutomationClassForHeating.Class_C))
                    {
                        if (pZone.bHasAdaptiveTemperatureSetback == true)
                        {
                                if (pZone.bHasReheatingInformationLinkToReturnTemperature == true)
                                {
                                    pZone.ResultsParameterZone.ff_adapt = 1.35f;
                                }
                                else
                                {
                                    pZone.ResultsParameterZone.ff_adapt = 1.2f;
                                }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Person gains come from the profile alone; the boundary condition is not read.
        /// </summary>
        protected internal override float GetInternalGainsForPersons(P10BoundaryCondition pBC, P10UserProfile pUP)
        {
            return pUP.fq_I_p;
        }

        /// <summary>
        /// Facility gains are returned for non-residential profiles and for residential profiles
        /// that do not use the total internal-heat value, otherwise 0. The alternative value wins
        /// when the boundary condition asks for it and CompareFloats3 does not match it with −1.
        /// </summary>
        protected internal override float GetInternalGainsForFacilities(P10BoundaryCondition pBC, P10UserProfile pUP)
        {
            if ((pUP.bIsNonResidential == true) || (pUP.bUseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse == false))
            {
                if (pBC.bUseAlternativeValueForInternalGainsDueToFacilities && (Utilities.CompareFloats3(pUP.fq_I_fac_Alternative,-1.0f) == false))
                    return pUP.fq_I_fac_Alternative;
                else
                    return pUP.fq_I_fac;
            }
            else
            {
                return 0.0f;
            }
        }

        /// <summary>
        /// External air flow comes straight from the profile; the boundary condition is not read.
        /// </summary>
        private float GetExternalAirFlow(P10BoundaryCondition pBC, P10UserProfile pUP)
        {
            return pUP.fV_dot_a;
        }

        /// <summary>
        /// Returns the residential air change rate: 0.55 for any reference building, the profile's
        /// fn_nutz for unventilated zones, and for ventilated zones the demand-dependent profile
        /// value only when the boundary condition marks the ventilation as demand dependent.
        /// </summary>
        protected internal override float Get_n_nutzResidential(DIN18599Building pBuilding, P0Zone pZone, P10BoundaryCondition pBC, P10UserProfile pUP)
        {
            // EnEV:
            //  Anhang 1 Tabelle 2 Randbedingungen
            //  Referenzwert des Luftwechsels: nach P10 DIN18599
            //                                  wenn regelbare Lueftungsfunktion vorhanden ist, wird niedrigere beruecksichtigt.

            if (pBuilding.IsReferenceBuilding == true)
                return 0.55f;

            if (pZone.ResultsParameterZone.IsVentilated == false)
            {
                return pUP.fn_nutz;
            }

            if (pBC.bIsResidentialVentilationSystemIsDemandDepending == true)
            {
                return pUP.fn_nutz_demand_depending;
            }
            else
            {
                return pUP.fn_nutz;
            }

        }

        /// <summary>
        /// Builds the daily DHW demand fQ_w_b_d and its monthly values as daily value times
        /// operating days, then totals the months with AddUp and sets HasDHWDemand when the total
        /// is positive. Three routes exist: a fixed rate for the simplified non-residential
        /// procedure, summed demand entries for non-residential profiles, and a per-area profile
        /// value for residential zones.
        /// </summary>
        protected internal override void DetermineNetEnergyForDHW(DIN18599Building pBuild, P0Zone pZone)
        {
            if (pZone.BoundaryCondition.UserProfile == null)
                return;

            float fValue = 0.0f;
            P0MonthlyValue fq_w_b = pZone.ResultsParameterZone.fQ_w_b;

            // In the simplified procedure the daily and monthly values are zeroed first and then
            // rebuilt from one daily rate.
            if (pBuild.ResultsEnEV13.bSimplifiedCalculationForNRBuildingsIsApplied == true)
            {
                pZone.ResultsParameterZone.fQ_w_b_d = 0.0f;

                for (short i = 0; i < 12; i++)
                    fq_w_b[i] = 0.0f;

                // Office, office with restaurant and sports hall all use 1.5 times
                // iNumberOfSeatsForOfficeBuildingsWithRestaurant; schools use 0.25 (with showers)
                // or 0.085 times A_NGF; kindergartens 0.25 and health care 0.03 times A_NGF; any
                // other type leaves the rate at 0. Example: a school without showers and A_NGF
                // 2000 gives 170 per day.
                switch ((TypeOfNonResidentialBuilding)pBuild.InputEnEV.enumBuildingTypesForSimplifiedCalculation)
                {
                    case TypeOfNonResidentialBuilding.OfficeBuilding:
                    case TypeOfNonResidentialBuilding.OfficeBuildingWithRestaurant:
                    case TypeOfNonResidentialBuilding.SportsHall:
                        fValue = 1.5f * pBuild.InputEnEV.iNumberOfSeatsForOfficeBuildingsWithRestaurant;
                        break;

                    case TypeOfNonResidentialBuilding.SchoolBuilding:
                        if (pBuild.InputEnEV.bSchoolBuildingWithShowers == true)
                            fValue = 0.25f * pZone.ResultsParameterZone.fA_NGF;
                        else
                            fValue = 0.085f * pZone.ResultsParameterZone.fA_NGF;
                        break;

                    case TypeOfNonResidentialBuilding.KindergartenOrDayCareCenter:
                        fValue = 0.25f * pZone.ResultsParameterZone.fA_NGF;
                        break;

                    case TypeOfNonResidentialBuilding.BuildingsForHealthCare:
                        fValue = 0.03f * pZone.ResultsParameterZone.fA_NGF;
                        break;

                }

                // sn_sp is fixed to 1 on this route.
                pZone.ResultsParameterZone.sn_sp = 1;

                pZone.ResultsParameterZone.fQ_w_b_d += fValue;
                for (short i = 0; i < 12; i++)
                    fq_w_b[i] += fValue * pZone.ResultsParameterZone.d_nutz[i];



                // The months must be totalled before HasDHWDemand is read from fValue.
                fq_w_b.AddUp();
                pZone.ResultsParameterZone.HasDHWDemand = (fq_w_b.fValue > 0.0f);

            }
            else
            {
                // Starts at 0 and rises to the largest sn_sp of any approximate demand used below.
                pZone.ResultsParameterZone.sn_sp = 0;

                if (pZone.BoundaryCondition.UserProfile.bIsNonResidential == true)
                {
                    pZone.ResultsParameterZone.fQ_w_b_d = 0.0f;

                    // Both early returns leave fQ_w_b_d at 0, skip AddUp and leave HasDHWDemand as
                    // it was.
                    if (pZone.BoundaryCondition.alDHWDemand == null)
                        return;

                    if ((pZone.BoundaryCondition.alDHWDemand.Count == 0) && (pZone.BoundaryCondition.alDHWDemandsFromOtherZones.Count == 0))
                        return;

                    foreach (P10DHWDemand theDHWDemand in pZone.BoundaryCondition.alDHWDemand)
                    {
                        // A demand assigned to another zone is skipped; an empty zone ID means it
                        // counts for this zone.
                        if (theDHWDemand.strZoneIDWhereDemandIsCovered != "")
                        {
                            if (theDHWDemand.strZoneIDWhereDemandIsCovered.Equals(pZone.strObjectID) != true)
                                continue;
                        }

                        // A directly entered demand above 0.00001 takes precedence over the
                        // approximate values and is spread over this zone's operating days.
                        if (theDHWDemand.fExternalDHWDemand > 0.00001f)
                        {
                            fValue = theDHWDemand.fExternalDHWDemand;

                            pZone.ResultsParameterZone.fQ_w_b_d += fValue;
                            for (short i = 0; i < 12; i++)
                                fq_w_b[i] += (fValue * pZone.ResultsParameterZone.d_nutz[i]);
                        }
                        else
                        {
                            // Without external value or approximate entry a warning is raised and
                            // the demand adds nothing.
                            if (theDHWDemand.ApproxDHWDemand == null)
                            {
                                if (theAdditionalInterfaces.theEvents != null)
                                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuild.strObjectID, theDHWDemand.strObjectID, theDHWDemand.strName, 40, "MethodParameters_Error_0005", theDHWDemand.strObjectID + " ist nicht im DIN18599Building vorhanden und ist auch kein Standard-Richtwert des Trinkwarmwasserbedarfs");
                            }
                            else
                            {
                                // Keeps the maximum sn_sp over all demands seen so far.
                                if (pZone.ResultsParameterZone.sn_sp < theDHWDemand.ApproxDHWDemand.sn_sp)
                                    pZone.ResultsParameterZone.sn_sp = theDHWDemand.ApproxDHWDemand.sn_sp;


                                // Area-based demand is rate × area × 0.001, using the demand's own
                                // reference area if above 0.0001, else the zone's fA_B; rate 0.5
                                // with area 400 gives 0.2 per day. Use-based demand is rate ×
                                // multiplier, with an error event when the multiplier is 0.0001 or
                                // less.
                                if ((theDHWDemand.enBasedOn == DIN18599DataModel.DIN18599Enumerations.P10Enums.DHWDemandBasedOn.FloorArea) || (theDHWDemand.enBasedOn == DIN18599DataModel.DIN18599Enumerations.P10Enums.DHWDemandBasedOn.NetUsageArea))
                                {
                                    if (theDHWDemand.fReferenceArea > 0.0001f)
                                    {
                                        fValue = theDHWDemand.ApproxDHWDemand.fValueBasedOnArea * theDHWDemand.fReferenceArea * 0.001f;
                                    }
                                    else
                                    {
                                        fValue = theDHWDemand.ApproxDHWDemand.fValueBasedOnArea * pZone.ResultsParameterZone.fA_B * 0.001f;
                                    }
                                }
                                else
                                {
                                    if (theDHWDemand.fMultiplier > 0.0001f)
                                    {
                                        fValue = theDHWDemand.ApproxDHWDemand.fValueBasedOnUse * theDHWDemand.fMultiplier;
                                    }
                                    else
                                    {
                                        if (theAdditionalInterfaces.theEvents != null)
                                            theAdditionalInterfaces.theEvents.TriggerError(pBuild.strObjectID, pZone.strObjectID, pZone.strName, 23, "P1_Calculator_Error_0004", theDHWDemand.strObjectID, true);
                                    }
                                }

                                pZone.ResultsParameterZone.fQ_w_b_d += fValue;
                                for (short i = 0; i < 12; i++)
                                    fq_w_b[i] += fValue * pZone.ResultsParameterZone.d_nutz[i];
                            }
                        }
                    }


                    // Demands defined in other zones are added next; an unknown zone ID is passed
                    // over without an event, while an unknown demand ID raises error 0005 and is
                    // skipped.
                    foreach (P10DHWDemandDefinedInAnotherZone theDHWDemandInAnotherZone in pZone.BoundaryCondition.alDHWDemandsFromOtherZones)
                    {
                        if (pBuild.Zones.ContainsKey(theDHWDemandInAnotherZone.strZoneIDWhereDemandIsDefined) == true)
                        {
                            P0Zone theOtherZone = pBuild.GetZone(theDHWDemandInAnotherZone.strZoneIDWhereDemandIsDefined);
                            P10DHWDemand theOtherDHWDemand = theOtherZone.BoundaryCondition.GetDHWDemand(theDHWDemandInAnotherZone.strDHWDemandID);

                            if (theOtherDHWDemand == null)
                            {
                                if (theAdditionalInterfaces.theEvents != null)
                                    theAdditionalInterfaces.theEvents.TriggerError(pBuild.strObjectID, pZone.strObjectID, pZone.strName, 23, "P1_Calculator_Error_0005", theDHWDemandInAnotherZone.strDHWDemandID, true);

                                continue;
                            }

                            // These demands are spread over the defining zone's d_nutz, their
                            // fallback area is that zone's fA_NGF, and the external-demand
                            // threshold here is 0.0001.
                            if (theOtherDHWDemand.fExternalDHWDemand > 0.0001f)
                            {
                                fValue = theOtherDHWDemand.fExternalDHWDemand;

                                pZone.ResultsParameterZone.fQ_w_b_d += fValue;
                                for (short i = 0; i < 12; i++)
                                    fq_w_b[i] += (fValue * theOtherZone.ResultsParameterZone.d_nutz[i]);
                            }
                            else
                            {
                                if (theOtherDHWDemand.ApproxDHWDemand == null)
                                {
                                    if (theAdditionalInterfaces.theEvents != null)
                                        theAdditionalInterfaces.theEvents.TriggerWarning(pBuild.strObjectID, theOtherDHWDemand.strObjectID, theOtherDHWDemand.strName, 40, "MethodParameters_Error_0005", theOtherDHWDemand.strObjectID + " ist nicht im DIN18599Building vorhanden und ist auch kein Standard-Richtwert des Trinkwarmwasserbedarfs");
                                }
                                else
                                {
                                    if (pZone.ResultsParameterZone.sn_sp < theOtherDHWDemand.ApproxDHWDemand.sn_sp)
                                        pZone.ResultsParameterZone.sn_sp = theOtherDHWDemand.ApproxDHWDemand.sn_sp;


                                    if ((theOtherDHWDemand.enBasedOn == DIN18599DataModel.DIN18599Enumerations.P10Enums.DHWDemandBasedOn.FloorArea) || (theOtherDHWDemand.enBasedOn == DIN18599DataModel.DIN18599Enumerations.P10Enums.DHWDemandBasedOn.NetUsageArea))
                                    {
                                        if (theOtherDHWDemand.fReferenceArea > 0.0001f)
                                        {
                                            fValue = theOtherDHWDemand.ApproxDHWDemand.fValueBasedOnArea * theOtherDHWDemand.fReferenceArea * 0.001f;
                                        }
                                        else
                                        {
                                            fValue = theOtherDHWDemand.ApproxDHWDemand.fValueBasedOnArea * theOtherZone.ResultsParameterZone.fA_NGF * 0.001f;
                                        }
                                    }
                                    else
                                    {
                                        if (theOtherDHWDemand.fMultiplier > 0.0001f)
                                        {
                                            fValue = theOtherDHWDemand.ApproxDHWDemand.fValueBasedOnUse * theOtherDHWDemand.fMultiplier;
                                        }
                                        else
                                        {
                                            if (theAdditionalInterfaces.theEvents != null)
                                                theAdditionalInterfaces.theEvents.TriggerError(pBuild.strObjectID, pZone.strObjectID, pZone.strName, 23, "P1_Calculator_Error_0004", theOtherDHWDemand.strObjectID, true);
                                        }
                                    }

                                    pZone.ResultsParameterZone.fQ_w_b_d += fValue;
                                    for (short i = 0; i < 12; i++)
                                        fq_w_b[i] += fValue * theOtherZone.ResultsParameterZone.d_nutz[i];
                                }
                            }

                        }

                    } // foreach (P10DHWDemandDefinedInAnotherZone theDHWDemandInAnotherZone in pZone.BoundaryCondition.alDHWDemandsFromOtherZones)

                }
                else
                {
                    // Residential daily demand is profile fq_w_b × fA_B / 365, e.g. 12.5 × 150 /
                    // 365 ≈ 5.14, with results below 0.0001 set to 0; zones neither heated nor
                    // cooled add nothing.
                    if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled == false)
                    {
                        fValue = (pZone.BoundaryCondition.UserProfile.fq_w_b * pZone.ResultsParameterZone.fA_B) / 365.0f;
                        if (fValue < 0.0001f)
                            fValue = 0.0f;

                        pZone.ResultsParameterZone.fQ_w_b_d = fValue;
                        for (short i = 0; i < 12; i++)
                            fq_w_b[i] += fValue * pZone.ResultsParameterZone.d_nutz[i];
                    }
                }

                // Reached by residential zones and by non-residential zones that have demand
                // entries.
                fq_w_b.AddUp();
                pZone.ResultsParameterZone.HasDHWDemand = (fq_w_b.fValue > 0.0f);
            }

        } // void DetermineNetEnergyForDHW

        /// <summary>
        /// Decides whether the single-zone partial heating factor a_tb applies and stores the flag
        /// plus a_tb clamped to 0..0.5. Residential zones always try it, non-residential zones only
        /// if the boundary condition asks. Heated zones of the same kind are counted, and more than
        /// one raises warning 0028 without switching the factor off.
        /// </summary>
        protected internal override void DeterminePartialHeating(DIN18599Building pBuilding, P0Zone pZone)
        {
            float fValue = 0.0f;
            bool flagUsePartialHeating = false;

            if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled == true)
                return;

            bool bIsNonResidential = pZone.ResultsParameterZone.bIsNonResidentialZone;


            if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled == true)
            {
                return;
            }
            else
            {
                if (pZone.ResultsParameterZone.bIsNonResidentialZone == true)
                {
                    flagUsePartialHeating = pZone.BoundaryCondition.bApplyPartialHeatingForSingleZoneBuildings;
                }
                else
                {
                    flagUsePartialHeating = true;
                }
            }

            if (flagUsePartialHeating == true)
            {
                int iNumberOfHeatedZones = 0;
                // Counts heated zones across the whole building whose residential flag matches
                // this zone's.
                foreach (P0Zone withZone in pBuilding.Zones.Values)
                {
                    if ((withZone.ResultsParameterZone.bIsNonResidentialZone == bIsNonResidential) && (withZone.ResultsParameterZone.IsHeated == true))
                    {
                        iNumberOfHeatedZones += 1;
                    }
                }

                if (iNumberOfHeatedZones == 1)
                {
                    flagUsePartialHeating = true;
                }

                if ((iNumberOfHeatedZones > 1) && (theAdditionalInterfaces.theEvents != null))
                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pZone.strObjectID, pZone.strName, 24, "P2_Calculator_Warning_0028");
            }

            pZone.ResultsParameterZone.bPartialHeatingForSingleZoneBuildingsIsUsed = flagUsePartialHeating;

            if (flagUsePartialHeating == false)
                return;

            // Non-residential zones need a design a_tb above 0.0001, otherwise warning 0015 is
            // raised and partial heating is switched off; residential zones take fa_TB from the
            // profile.
            if (pZone.ResultsParameterZone.bIsNonResidentialZone == true)
            {
                fValue = pZone.BoundaryCondition.fa_tb_design;
                if (fValue < 0.0001f)
                {
                    if (theAdditionalInterfaces.theEvents != null)
                        theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pZone.strObjectID, pZone.strName, 24, "P2_Calculator_Warning_0015", "P0Zone.BoundaryCondition.fa_tb");

                    pZone.ResultsParameterZone.bPartialHeatingForSingleZoneBuildingsIsUsed = false;
                    return;
                }
            }
            else
            {
                fValue = pZone.BoundaryCondition.UserProfile.fa_TB;
            }

            // Clamped: below 0.0001 becomes 0, above 0.5 becomes 0.5 with warning 0016, so 0.7
            // ends as 0.5.
            if (fValue < 0.0001f)
            {
                fValue = 0.0f;
            }

            if (fValue > 0.5f)
            {
                if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pZone.strObjectID, pZone.strName, 24, "P2_Calculator_Warning_0016", "P0Zone.BoundaryCondition.fa_tb");

                fValue = 0.5f;
            }

            pZone.ResultsParameterZone.bPartialHeatingForSingleZoneBuildingsIsUsed = true;
            pZone.ResultsParameterZone.fa_tb = fValue;

        } // void DeterminePartialHeating

        /// <summary>
        /// Fixed wind coefficients e_wind 0.07 and f_wind 15, independent of building and zone
        /// data.
        /// </summary>
        internal void SetWindExposure(DIN18599Building pBuilding, P0Zone theZone)
        {
            theZone.ResultsParameterZone.fe_wind = 0.07f;
            theZone.ResultsParameterZone.ff_wind = 15.0f;
        }

        /// <summary>
        /// Marks a non-residential zone when its room height exceeds 4 and direct hall radiant or
        /// warm-air emitters linked to it make up the full heat share; the flag is cleared first,
        /// so residential zones always end false.
        /// </summary>
        internal void DetermineDecentralHallHeating(DIN18599Building pBuilding, P0Zone theZone)
        {
            theZone.ResultsParameterZone.IsZoneHigherThan4mAndHasDecentralHallHeating = false;
            if (theZone.ResultsParameterZone.bIsNonResidentialZone == false)
                return;

            // Here the stored room height is replaced by h_G only when below −0.01; a stored 0 is
            // used as is and fails the 4 test.
            float roomHeightForReferenceHeatingSystemInMeters = theZone.InputForEnEV.fRoomHeightToDetermineReferenceHeatingSystem < -0.01f ? theZone.Geometry.fh_G : theZone.InputForEnEV.fRoomHeightToDetermineReferenceHeatingSystem;
            float fraction = 0.0f;
            if (roomHeightForReferenceHeatingSystemInMeters > 4.0f)
            {
                P5HeatWaterCircuit wc;
                foreach (var circuit in pBuilding.CircuitHeatWater.Values)
                {
                    // Every heat water circuit of the building is cast to P5HeatWaterCircuit, so
                    // the collection must hold only that type.
                    wc = (P5HeatWaterCircuit)circuit;
                    foreach (P5HeatEmissionComponent emission in wc.Emissions)
                    {
                        if (emission.strIDLink == theZone.strObjectID)
                        {
                            // Only direct hall emitters linked to this zone count; their
                            // fContribution values are summed across all circuits.
                            if (emission.Emission is P5HeatEmissionHallRadiantHeating || emission.Emission is P5HeatEmissionHallWarmAirHeating)
                            {
                                if ((emission.Emission as P5HeatEmissionHall).bHeatingDirect == true)
                                    fraction += emission.fContribution;
                            }
                        }
                    }
                }
            }

            // Tolerance for float sums: contributions 0.6 and 0.4 add to about 1.0 and pass, while
            // 0.9 alone does not.
            if (fraction >= 0.9999f)
            {
                theZone.ResultsParameterZone.IsZoneHigherThan4mAndHasDecentralHallHeating = true;
            }
        }

        /// <summary>
        /// The calculation climate is the standard zone c_RefClimate_Dtl unless the building's own
        /// climatic zone ID starts with that text, in which case the building's zone is used; a
        /// missing building zone also gets the standard one.
        /// </summary>
        protected internal override void GetClimaticZone(DIN18599Building pBuilding)
        {
            if (pBuilding.ClimaticZone == null)
            {
                pBuilding.ResultsParameterBuilding.ClimaticZone = pBuilding.GetStandardClimaticZone("c_RefClimate_Dtl");
            }
            else
            {
                if (pBuilding.ClimaticZone.strObjectID.StartsWith("c_RefClimate_Dtl") == true)
                {
                    pBuilding.ResultsParameterBuilding.ClimaticZone = pBuilding.ClimaticZone;
                }
                else
                {
                    pBuilding.ResultsParameterBuilding.ClimaticZone = pBuilding.GetStandardClimaticZone("c_RefClimate_Dtl");
                }
            }
        }
    }
}
