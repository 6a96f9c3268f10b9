/*
 * Prepares an EnEV 2013 reference building calculation on the DIN V 18599 data model. It decides
 * for each zone which services count (heating, cooling, steam, DHW, lighting and auxiliary
 * ventilation), then rewrites a separate reference building's zones, lighting and ventilation to
 * reference values. PrepareReferenceBuilding sets the consider flags. For a single-zone
 * non-residential building using the simplified method, it also swaps the zone's user profile for
 * a standard one and saves the original ID, which RestoreSimplifiedUserProfile writes back.
 * MarkExtensionZones sets the extension and skip flags that the later reference steps read; those
 * steps pair each building zone with the reference zone of the same object ID. Errors and warnings
 * are raised through Host.theEvents only when it is not null.
 */
using System;

using DIN18599DataModel.P0GeneralModel;
using BeldeRen;


namespace VelvaFen
{
    /// <summary>
    /// Holds no state besides the host; every method takes the building objects it works on as
    /// arguments and changes them in place.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class ReferenceBuildingEnEV13
    {
        /// <summary>
        /// Supplies theEvents, which is checked for null before each error or warning, and theIIO,
        /// whose CloneObject copies artificial lightings for extension buildings.
        /// </summary>
        internal AdditionalInterfaces Host;

        public ReferenceBuildingEnEV13(AdditionalInterfaces host)
        {
            Host = host;
        }

        /// <summary>
        /// Fills the zone-level and building-level ResultsEnEV13 consider flags of the actual
        /// building and sends each zone to the residential or non-residential rule set. A zone flag
        /// is set to true or false for each zone. A building flag is only ever raised to true here,
        /// so it ends up true when at least one zone sets it.
        /// </summary>
        internal void PrepareReferenceBuilding(DIN18599Building dIN18599Building)
        {

        // A new results object is created first so flags raised by an earlier call cannot survive;
        // apart from bSimplifiedCalculationForNRBuildingsIsApplied, the zone methods never set a
        // building flag back to false.
        dIN18599Building.ResultsEnEV13 = new DIN18599DataModel.EnEV.ResultsEnEV09Building();

        DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource energySourceForElectricity = dIN18599Building.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy;

            // Every energy source of the building is given primary energy factor type 0 before any
            // zone is examined.
            foreach (DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource myEnergySource in dIN18599Building.EnergySources.Values)
            {
                myEnergySource.enumTypeOfPrimaryEnergyFactor = 0;
            }

            //Determine the zones which have to be considered according to EnEV 09:
            //          - zone with only heat equipment,
            //          - zone with only DHW equipment
            //          - zone with only heat and DHW equipment
            //          - ...

            foreach (P0Zone aZone in dIN18599Building.Zones.Values)
            {
                if (aZone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    //Non residential zone
                    PrepareNonResidentialZone(dIN18599Building, aZone);
                }
                else
                {
                    //Residential zone
                    PrepareResidentialZone(dIN18599Building, aZone);
                }
                
            }
}
        
        /// <summary>
        /// Residential zones count every service except lighting, with no test on the user profile.
        /// The lighting flag is cleared only on the zone, so the building lighting flag keeps
        /// whatever non-residential zones set.
        /// </summary>
        private void PrepareResidentialZone(DIN18599Building dIN18599Building, P0Zone aZone)
        {
            aZone.ResultsEnEV13.bConsiderHeating = true;
            dIN18599Building.ResultsEnEV13.bConsiderHeating = true;


            aZone.ResultsEnEV13.bConsiderDHW = true;
            dIN18599Building.ResultsEnEV13.bConsiderDHW = true;

            aZone.ResultsEnEV13.bConsiderLigthing = false;
            aZone.ResultsEnEV13.bConsiderAuxVentilation = true;
            dIN18599Building.ResultsEnEV13.bConsiderAuxVentilation = true;

            aZone.ResultsEnEV13.bConsiderCooling = true;
            dIN18599Building.ResultsEnEV13.bConsiderCooling = true;

            aZone.ResultsEnEV13.bConsiderSteam = true;
            dIN18599Building.ResultsEnEV13.bConsiderSteam = true;
        }

        /// <summary>
        /// Decides the consider flags of one non-residential zone from its user profile and DHW
        /// demands, then swaps in a standard user profile when the simplified calculation applies.
        /// Without a user profile the method returns at once and leaves the zone's flags and
        /// profile as they were. Zones that are neither heated nor cooled skip all flag tests but
        /// still reach the profile swap whenever the building's simplified flag is already true.
        /// </summary>
        private void PrepareNonResidentialZone(DIN18599Building dIN18599Building, P0Zone aZone)
        {
            DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions.P10UserProfile userProfil = aZone.BoundaryCondition.UserProfile;

            if (userProfil == null)
            {
                return;
            }
            // The day tests divide fd_op_a by 30 and compare the result with a month count: "> 4"
            // means more than 120, "> 2" means more than 60. For example, fd_op_a = 250 gives
            // 8.33, so heating counts if the heating setpoint is at least 12. fd_op_a = 90 gives
            // 3.0, which passes the 60-day part of the cooling, steam, lighting and auxiliary
            // tests but fails the heating test.
            if (!aZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
            {
                //Heating
                if (aZone.ResultsParameterZone.ftheta_i_h_setpoint >= 12.0f && userProfil.fd_op_a / 30.0f > 4.0f)
                //12°C is heating setpoint, boundary one month heating season
                {
                    aZone.ResultsEnEV13.bConsiderHeating = true;
                    dIN18599Building.ResultsEnEV13.bConsiderHeating = true;
                }
                else
                {
                    // Only the zone flag is cleared; the building flag keeps a true set by any
                    // other zone.
                    aZone.ResultsEnEV13.bConsiderHeating = false;
                }
                //Cooling
                if (userProfil.fd_op_a / 30.0f > 2.0f && userProfil.ft_v_op_d > 2.0f)
                {
                    // Reached when fd_op_a / 30 > 2 and ft_v_op_d > 2. The steam and auxiliary
                    // ventilation tests below repeat exactly this condition, so for a given zone
                    // these three flags come out equal.
                    aZone.ResultsEnEV13.bConsiderCooling = true;
                    dIN18599Building.ResultsEnEV13.bConsiderCooling = true;
                }
                else
                {
                    aZone.ResultsEnEV13.bConsiderCooling = false;
                }
                //Steam
                if (userProfil.fd_op_a / 30.0f > 2.0f && userProfil.ft_v_op_d > 2.0f)
                {
                    aZone.ResultsEnEV13.bConsiderSteam = true;
                    dIN18599Building.ResultsEnEV13.bConsiderSteam = true;
                }
                else
                {
                    aZone.ResultsEnEV13.bConsiderSteam = false;
                }

                //DHW
                aZone.ResultsEnEV13.bConsiderDHW = false;
                // DHW starts false, and each of the zone's own demands can raise it. An external
                // demand (fExternalDHWDemand above 0.00001) decides alone: above 0.2 it sets the
                // flags and ends the loop, otherwise its internal values are not checked. For
                // example, 0.1 is passed over and 0.5 counts. For an internal demand, enumBasedOn
                // == 1 counts without ending the loop; otherwise fValueBasedOnUse above 0.2 counts
                // and ends it.
                foreach (DIN18599DataModel.P10BoundaryConditions.P10DHWDemand dhwDemand in aZone.BoundaryCondition.alDHWDemand)
                {
                    if (dhwDemand.fExternalDHWDemand > 0.00001f)
                    {
                        if (dhwDemand.fExternalDHWDemand > 0.2f)
                        {
                            aZone.ResultsEnEV13.bConsiderDHW = true;
                            dIN18599Building.ResultsEnEV13.bConsiderDHW = true;
                            break;
                        }
                        continue;
                    }

                    //internal DHW
                    if (dhwDemand.enumBasedOn == 1)
                    {
                        aZone.ResultsEnEV13.bConsiderDHW = true;
                    dIN18599Building.ResultsEnEV13.bConsiderDHW = true;
                    }
                    else if (dhwDemand.ApproxDHWDemand.fValueBasedOnUse > 0.2f)
                    {
                        aZone.ResultsEnEV13.bConsiderDHW = true;
                        dIN18599Building.ResultsEnEV13.bConsiderDHW = true;
                        break;
                    }
                }//foreach

                // Demands defined in other zones are looked at only when none of the zone's own
                // demands counted. Each is looked up by zone ID and demand ID; an unknown zone ID,
                // or a demand ID not found in that zone, is passed over. The thresholds here are
                // 0.002 for the external demand and 0.2 for fValueBasedOnUse, and the first match
                // ends the search.
                if (!aZone.ResultsEnEV13.bConsiderDHW)
                {
                    //Check, there might be other DHW demands defined in other zones
                    foreach (DIN18599DataModel.P10BoundaryConditions.P10DHWDemandDefinedInAnotherZone dhwDemand in aZone.BoundaryCondition.alDHWDemandsFromOtherZones)
                    {
                        P0Zone zoneWithDHWDemand;
                        if (dIN18599Building.Zones.ContainsKey(dhwDemand.strZoneIDWhereDemandIsDefined))
                        {
                            zoneWithDHWDemand = dIN18599Building.GetZone(dhwDemand.strZoneIDWhereDemandIsDefined);
                            DIN18599DataModel.P10BoundaryConditions.P10DHWDemand dhwDemand2 = zoneWithDHWDemand.BoundaryCondition.GetDHWDemand(dhwDemand.strDHWDemandID);            
                            if (dhwDemand2 != null)
                            {
                                if (dhwDemand2.fExternalDHWDemand > 0.002)
                                {
                                    aZone.ResultsEnEV13.bConsiderDHW = true;
                                    dIN18599Building.ResultsEnEV13.bConsiderDHW = true;
                                    break;
                                }
                                else if (dhwDemand2.ApproxDHWDemand.fValueBasedOnUse > 0.2f)
                                {
                                    aZone.ResultsEnEV13.bConsiderDHW = true;
                                    dIN18599Building.ResultsEnEV13.bConsiderDHW = true;
                                    break;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }
                    }//foreach
                }


                //Lighting
                if (userProfil.fE_m >= 75.0f && userProfil.fd_op_a / 30.0f > 2.0f && userProfil.fd_nutz_a > 2.0f)
                {
                    // Reached when fE_m is at least 75, fd_op_a / 30 > 2 and fd_nutz_a > 2. For
                    // example, fE_m = 500 with fd_op_a = 250 and fd_nutz_a = 250 passes, while
                    // fE_m = 50 fails whatever the day counts are.
                    aZone.ResultsEnEV13.bConsiderLigthing = true;
                    dIN18599Building.ResultsEnEV13.bConsiderLigthing = true;
                }
                else
                {
                    aZone.ResultsEnEV13.bConsiderLigthing = false;
                }

                //Aux electricity
                if (userProfil.fd_op_a / 30.0f > 2.0f && userProfil.ft_v_op_d > 2.0f)
                {
                    aZone.ResultsEnEV13.bConsiderAuxVentilation = true;
                    dIN18599Building.ResultsEnEV13.bConsiderAuxVentilation = true;
                }
                else
                {
                    aZone.ResultsEnEV13.bConsiderAuxVentilation = false;
                }

                // The simplified flag is cleared for each conditioned non-residential zone and set
                // again only if the input asks for it and CanApplySimplifiedCalculation agrees.
                // That check demands exactly one zone, so in a building where it can pass, the
                // single zone's result is the final one.
                dIN18599Building.ResultsEnEV13.bSimplifiedCalculationForNRBuildingsIsApplied = false;
                if (dIN18599Building.InputEnEV.bApplyIfPossibleSimplifiedCalculationForNRBuildings)
                {
                    if (CanApplySimplifiedCalculation(dIN18599Building))
                    {
                        dIN18599Building.ResultsEnEV13.bSimplifiedCalculationForNRBuildingsIsApplied = true;

                        // Building types 2, 3, 4, 6 and 7 force DHW on for the zone and the
                        // building, overriding the DHW result worked out above. The other types
                        // leave that result as it is rather than clearing it.
                        switch (dIN18599Building.InputEnEV.enumBuildingTypesForSimplifiedCalculation)
                        {
                            case 2:   // Office_buildings_with_restaurants
                            case 3:   // School_buildings
                            case 4:   // Hotels
                            case 6:   // Industrial_building
                            case 7:   // Sports_halls
                                //Buildings with DHW
                                aZone.ResultsEnEV13.bConsiderDHW = true;
                                dIN18599Building.ResultsEnEV13.bConsiderDHW = true;
                                break;
                            default:
                                //Building types without DHW
                                break;
                        }
                    }
                }
            }

            // Swaps the zone's user profile for the standard profile of the chosen simplified
            // building type. The original profile ID is saved first in
            // strUserIDForSimplifiedCalculation so RestoreSimplifiedUserProfile can write it back
            // later.
            if (dIN18599Building.ResultsEnEV13.bSimplifiedCalculationForNRBuildingsIsApplied)
            {
                aZone.ResultsEnEV13.strUserIDForSimplifiedCalculation = aZone.BoundaryCondition.strUserProfileID;
                switch (dIN18599Building.InputEnEV.enumBuildingTypesForSimplifiedCalculation)
                {
                    case 0:   // Office
                    case 1:   // SmallOffice
                    case 2:   // OfficeWithRestaurant
                        aZone.BoundaryCondition.strUserProfileID =
                            new DIN18599DataModel.DIN18599Enumerations.P10StandardUserProfileIDs().u01_Single_Office;
                        break;
                    case 3:   //  School
                        aZone.BoundaryCondition.strUserProfileID =
                        new DIN18599DataModel.DIN18599Enumerations.P10StandardUserProfileIDs().u08_classroom_school;
                        break;
                    case 4:   //Hotels
                        aZone.BoundaryCondition.strUserProfileID =
                            new DIN18599DataModel.DIN18599Enumerations.P10StandardUserProfileIDs().u11_hotel_room;
                        break;
                    case 5:   //  Retail store
                        // Retail (type 5) and hall (type 6) zones with fA_NGF above 1000 raise
                        // EnEV_Error_0009 with the area in the message, but the standard profile
                        // is still assigned afterwards.
                        if (aZone.Geometry.fA_NGF > 1000.0f && Host.theEvents != null)
                        {
                            Host.theEvents.TriggerError(dIN18599Building.strObjectID, aZone.strObjectID, aZone.strName,
                                44, "EnEV_Error_0009", "A_NGF = " + aZone.Geometry.fA_NGF.ToString("n2") + "m²", true);
                        }
                        aZone.BoundaryCondition.strUserProfileID =
                            new DIN18599DataModel.DIN18599Enumerations.P10StandardUserProfileIDs().u06_retail_store_no_cooling;
                        break;
                    case 6:   // Hall
                        if (aZone.Geometry.fA_NGF > 1000.0f && Host.theEvents != null)
                        {
                            Host.theEvents.TriggerError(dIN18599Building.strObjectID, aZone.strObjectID, aZone.strName,
                                44, "EnEV_Error_0009", "A_NGF = " + aZone.Geometry.fA_NGF.ToString("n2") + "m²", true);
                        }
                        aZone.BoundaryCondition.strUserProfileID =  
                            new DIN18599DataModel.DIN18599Enumerations.P10StandardUserProfileIDs().u22_3_CommercialAndIndustrialHall_FineWork;
                        break;
                    case 7:   //   Sportshall
                        aZone.BoundaryCondition.strUserProfileID =
                            new DIN18599DataModel.DIN18599Enumerations.P10StandardUserProfileIDs().u31_sports_hall;
                        break;
                    case 8:   //   Library
                        aZone.BoundaryCondition.strUserProfileID =
                            new DIN18599DataModel.DIN18599Enumerations.P10StandardUserProfileIDs().u28_library_reading_room;
                        break;
                    // An unknown building type raises EnEV_Error_0004 and leaves the profile ID as
                    // it was, although the original ID has already been saved above.
                    default:
                    {
                        if (Host.theEvents != null)
                            Host.theEvents.TriggerError(dIN18599Building.strObjectID, aZone.strObjectID, aZone.strName,
                                44, "EnEV_Error_0004", "DIN18599Building.InputEnEV.enumBuildingTypesForSimplifiedCalculation", true);
                    }
                    break;
                }//switch

                // Each lighting domain of the zone is handed the boundary condition's UserProfile
                // again after the profile ID was replaced.
                foreach (DIN18599DataModel.P4Lighting.P4LightingDomain lightDomain in aZone.LightingDomains.Values)
                {
                    lightDomain.SetUserProfile(aZone.BoundaryCondition.UserProfile);
                }

            }
        }//Method: PrepareNonResidentialZone

        /// <summary>
        /// Returns whether the simplified calculation for non-residential buildings may be used,
        /// issuing warning 0001 or 0002 when it may not. The tests run in order and stop at the
        /// first failure, so a building with several zones gets only the zone-count warning.
        /// </summary>
        private bool CanApplySimplifiedCalculation(DIN18599Building dIN18599Building)
        {
            // Only a building with a single zone can use the simplified calculation.
            if (dIN18599Building.Zones.Count != 1)
            {
                if (Host.theEvents != null)
                {
                    Host.theEvents.TriggerWarning(dIN18599Building.strObjectID, dIN18599Building.strObjectID, dIN18599Building.strName,
                            43, "EnEV_Warning_0001");
                }
                return false;
            }
            P0Zone aZone = (P0Zone)dIN18599Building.Zones[0];

            // Static heating other than the simple kinds or air conditioning above the minimum
            // exclude the simplified calculation, a warning is issued.
            if (aZone.enumConditioningByStaticSystems > 1 || aZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning > DIN18599DataModel.DIN18599Enumerations.P2Enums.AirConditioning.AirConditioningBelowMinimumAirChangeRate)
            {
                // Reached when static conditioning is above 1, or when the air-conditioning enum
                // value lies beyond AirConditioningBelowMinimumAirChangeRate; the second test
                // depends on the declared order of that enum.
                if (Host.theEvents != null)
                {
                    Host.theEvents.TriggerWarning(dIN18599Building.strObjectID, aZone.strObjectID, aZone.strName,
                            43, "EnEV_Warning_0002");
                }
                return false;
            }

            // An office building with restaurant and fewer than one seat only gets warning 0003;
            // the method still returns true.
            if (dIN18599Building.InputEnEV.enumBuildingTypesForSimplifiedCalculation == 2)
            {   //Office_buildings_with_restaurants (DINV18599)
                if (dIN18599Building.InputEnEV.iNumberOfSeatsForOfficeBuildingsWithRestaurant < 1)
                {

                    if (Host.theEvents != null)
                    {
                        Host.theEvents.TriggerWarning(dIN18599Building.strObjectID, aZone.strObjectID, aZone.strName,
                            43, "EnEV_Warning_0003");
                    }
                }

            }
            return true;
        }
        



        /// <summary>
        /// Skips zones that are neither heated nor cooled. Non-residential zones get the user
        /// profile ID saved by PrepareNonResidentialZone back through RestoreSimplifiedUserProfile,
        /// and residential zones go to CheckZoneSkipFlag, whose body makes no change in either
        /// branch.
        /// </summary>
        internal void ApplySimplifiedZoneUse(DIN18599Building dIN18599Building)
        {

            DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource energySourceForElectricity = dIN18599Building.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy;

            foreach (P0Zone aZone in dIN18599Building.Zones.Values)
            {
                if ((aZone.ResultsParameterZone.IsNeitherHeatedNorCooled))
                    continue;

                if (aZone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    RestoreSimplifiedUserProfile(dIN18599Building, aZone);
                }
                else
                {
                    CheckZoneSkipFlag(dIN18599Building, aZone);
                }
            }
        }

        internal void CheckZoneSkipFlag(DIN18599Building dIN18599Building, P0Zone aZone)
        {
            if (aZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5 == true)
                return;
            //Doing nothing
        }

        /// <summary>
        /// When the building uses the simplified calculation, writes the profile ID saved by
        /// PrepareNonResidentialZone back into the zone's boundary condition and hands the lighting
        /// domains the zone's UserProfile again. Zones marked to be skipped for an extension are
        /// left unchanged, and without the simplified flag nothing happens.
        /// </summary>
        internal void RestoreSimplifiedUserProfile(DIN18599Building dIN18599Building, P0Zone aZone)
        {

            if (aZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5 == true)
                return;

            String userProfilIDOfAccessibleZone = "";

            if (dIN18599Building.ResultsEnEV13.bSimplifiedCalculationForNRBuildingsIsApplied)
            {
                //Chance the User profile for both zones
                userProfilIDOfAccessibleZone = aZone.ResultsEnEV13.strUserIDForSimplifiedCalculation;

                // For example, a zone switched to u01_Single_Office in PrepareNonResidentialZone
                // gets the profile ID it had before that switch back here.
                aZone.BoundaryCondition.strUserProfileID = aZone.ResultsEnEV13.strUserIDForSimplifiedCalculation;
                aZone.ResultsEnEV13.strUserIDForSimplifiedCalculation = userProfilIDOfAccessibleZone;

                foreach (DIN18599DataModel.P4Lighting.P4LightingDomain lightDomain in aZone.LightingDomains.Values)
                {
                    lightDomain.SetUserProfile(aZone.BoundaryCondition.UserProfile);
                }
            }
        }

        


        /// <summary>
        /// Adjusts static conditioning and air conditioning of the actual building's zones. Zones
        /// without a user profile, or marked to be skipped for an extension, are passed over. The
        /// branch follows the profile's bIsNonResidential, not the zone's bIsNonResidentialZone
        /// that the other methods here use. RequireDHW is reset for each zone and marks the
        /// residential case in which both settings are overwritten.
        /// </summary>
        internal void UpdateZoneAirConditioning(DIN18599Building dIN18599Building)
        {
            bool RequireDHW = false;
            foreach (P0Zone curZone in dIN18599Building.Zones.Values)
            {
                RequireDHW = false;

                if (curZone.BoundaryCondition.UserProfile == null || curZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5)
                {
                    continue;
                }
                if (!curZone.BoundaryCondition.UserProfile.bIsNonResidential)
                {
                    // Any static conditioning or any air conditioning in a residential-profile
                    // zone sets both to value 1; a zone with neither is left untouched.
                    if (curZone.enumConditioningByStaticSystems != 0 ||
                        curZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning != DIN18599DataModel.DIN18599Enumerations.P2Enums.AirConditioning.NoAirConditioning)
                    {
                        RequireDHW = true;
                    }

                    if(!RequireDHW) 
                    {
                        if (curZone.enumConditioningByStaticSystems == 2 || curZone.enumConditioningByStaticSystems == 3)
                        {
                            RequireDHW = true;
                        }
                    }

                    if (RequireDHW)
                    {
                        curZone.enumConditioningByStaticSystems = 1;
                        curZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning = (DIN18599DataModel.DIN18599Enumerations.P2Enums.AirConditioning)1;
                    }
                }
                else
                {
                    // Only zones with air conditioning below or above the minimum air change rate
                    // may have static conditioning added, and whether they do depends on the room
                    // height.
                    if((curZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning ==
                        DIN18599DataModel.DIN18599Enumerations.P2Enums.AirConditioning.AirConditioningBelowMinimumAirChangeRate ||
                    curZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning ==
                        DIN18599DataModel.DIN18599Enumerations.P2Enums.AirConditioning.AirConditioningAboveMinimumAirChangeRate))
                    {

                        //Referenzsystem für Nichtwohngebäude muss bestimmt werden

                        float zoneheightForRefSystemDetermination = curZone.InputForEnEV.fRoomHeightToDetermineReferenceHeatingSystem < -0.01f ?
                            curZone.Geometry.fh_G : curZone.InputForEnEV.fRoomHeightToDetermineReferenceHeatingSystem;

                        // A fRoomHeightToDetermineReferenceHeatingSystem below -0.01 counts as not
                        // given, and the geometric height fh_G is used instead. Above 4.0, static
                        // conditioning 0 becomes 1 and 2 becomes 3; other values stay. For
                        // example, input -1 with fh_G = 5.5 gives 5.5, so a zone at 2 ends at 3,
                        // while input 3.0 keeps it at 2.
                        if (zoneheightForRefSystemDetermination > 4.0f)
                        {
                            if (curZone.enumConditioningByStaticSystems == 0) //none
                            {
                                curZone.enumConditioningByStaticSystems = 1;
                            }
                            else if (curZone.enumConditioningByStaticSystems == 2)
                            {
                                curZone.enumConditioningByStaticSystems = 3;
                            }
                        }
                    }//nVentilation >=
                }//residential zone
            }
        }

        /// <summary>
        /// Sets the extension and skip flags on each zone of the actual building and on the
        /// reference zone with the same object ID; zones without a reference counterpart are passed
        /// over and keep their flags. In a building with an extension, only zones flagged as
        /// extensions are calculated and all others are marked to be skipped; otherwise no zone is
        /// skipped. UpdateZoneAirConditioning, RestoreSimplifiedUserProfile, BuildReferenceLighting
        /// and ApplyReferenceZoneChanges read these skip flags.
        /// </summary>
        internal void MarkExtensionZones(DIN18599Building dIN18599Building, DIN18599Building refDIN18599Building)
        {
            //Helper for building with extension:
            P0Zone refZone;
            foreach (P0Zone curZone in dIN18599Building.Zones.Values)
            {
                refZone = refDIN18599Building.GetZone(curZone.strObjectID);
                if (refZone == null)
                {
                    continue;
                }

                if (dIN18599Building.InputEnEV.bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5)
                {

                    if (curZone.InputForEnEV.bIsExtensionAccordingEnEVArticle9Chapter5)
                    {
                        curZone.ResultsEnEV13.bIsExtensionZoneAccordingEnEVArticle9Chapter5 = true;
                        refZone.ResultsEnEV13.bIsExtensionZoneAccordingEnEVArticle9Chapter5 = true;

                        curZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5 = false;
                        refZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5 = false;

                        // The ventilation skip flag is the inverse of the renewal input. Without a
                        // renewed ventilation system with heat recovery,
                        // DoCalcForResidentialReferenceZone leaves the reference zone's own
                        // ventilation domains in place.
                        if (curZone.InputForEnEV.bRenewalOfVentilationSystemWithHeatRecovery)
                        {
                            curZone.ResultsEnEV13.bSkipChangeToReference_VentilationSystemWithHeatRecovery = false;
                            refZone.ResultsEnEV13.bSkipChangeToReference_VentilationSystemWithHeatRecovery = false;
                        }
                        else
                        {
                            curZone.ResultsEnEV13.bSkipChangeToReference_VentilationSystemWithHeatRecovery = true;
                            refZone.ResultsEnEV13.bSkipChangeToReference_VentilationSystemWithHeatRecovery = true;
                        }
                    }
                    else
                    {  // EnEV unchanged Zone -> skip this zone
                        // Both copies are marked, so every later loop treats an unchanged zone the
                        // same whichever building it iterates.
                        curZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5 = true;
                        refZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5 = true;
                    }
                }
                else
                { //not IsBuildingWithExtensionAccordingEnEVArticle9Chapter5
                    curZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5 = false;
                    refZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5 = false;
                }

            }

        }

        /// <summary>
        /// Copies the building-level consider flags to the reference building. It then creates one
        /// shared reference artificial lighting and four lighting controls on the reference
        /// building and converts each matching zone that is not skipped, giving non-residential
        /// zones the shared lighting and controls. It ends by recomputing the reference building's
        /// supply area totals. Each call adds objects with fixed IDs, such as id_AL_Ref, through
        /// NewArtificialLighting and NewLightingControl.
        /// </summary>
        internal void BuildReferenceLighting(DIN18599Building dIN18599Building, DIN18599Building dIN18599BuildingReference, bool simpleShade)
        {
            P0Zone refZone;

            //Results

            DIN18599DataModel.EnEV.ResultsEnEV09Building source = dIN18599Building.ResultsEnEV13;
            DIN18599DataModel.EnEV.ResultsEnEV09Building target = dIN18599BuildingReference.ResultsEnEV13;

            // The flags are copied as a whole so the reference building counts the same services
            // as the actual one.
            target.bConsiderHeating = source.bConsiderHeating;
            target.bConsiderCooling = source.bConsiderCooling;
            target.bConsiderSteam = source.bConsiderSteam;
            target.bConsiderDHW = source.bConsiderDHW;
            target.bConsiderLigthing = source.bConsiderLigthing;
            target.bConsiderAuxVentilation = source.bConsiderAuxVentilation;
            target.bSimplifiedCalculationForNRBuildingsIsApplied = source.bSimplifiedCalculationForNRBuildingsIsApplied;

            //Artificial Lightings

            //for extensions copy all the other artificial lightings to consider
            //EnEV Extensions
            if (dIN18599Building.InputEnEV.bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5)
            {
                DIN18599DataModel.P4Lighting.P4ArtificialLighting artificialLighting = null;
                // Clones are gathered in a separate list and added after the loop, so
                // ArtificialLightings is not changed while it is being enumerated.
                DIN18599DataModel.P0GeneralModel.IBPArrayList listOfArtificialLightingsToAdd = new DIN18599DataModel.P0GeneralModel.IBPArrayList();
                foreach (DIN18599DataModel.P4Lighting.P4ArtificialLighting curArtificialLighting in dIN18599BuildingReference.ArtificialLightings.Values)
                {
                    // The as-cast gives null when CloneObject returns null or an object of another
                    // type, and such a result is passed over.
                    artificialLighting = (Host.theIIO.CloneObject(curArtificialLighting) as DIN18599DataModel.P4Lighting.P4ArtificialLighting);

                    if (artificialLighting != null)
                    {
                        artificialLighting.strObjectID = curArtificialLighting.strObjectID + "_Extension";
                        artificialLighting.strName = curArtificialLighting.strName + "_Extension";
                        listOfArtificialLightingsToAdd.Add(artificialLighting);

                        // These settings are made after the clone is listed; the list holds the
                        // same object, so they still reach the lighting that is added.
                        artificialLighting.enumArtificialLightingMode = 1;
                        artificialLighting.enumLamp = 4;
                    }
                }

                foreach (DIN18599DataModel.P4Lighting.P4ArtificialLighting iaa in listOfArtificialLightingsToAdd)
                {
                    // A clone whose ID is already present is not added a second time.
                    if (!dIN18599BuildingReference.ArtificialLightings.ContainsKey(iaa.strObjectID))
                    {
                        dIN18599BuildingReference.ArtificialLightings.Add(iaa.strObjectID, iaa);
                    }
                }
            }
            else
            {
                foreach (DIN18599DataModel.P4Lighting.P4ArtificialLighting aa in dIN18599BuildingReference.ArtificialLightings.Values)
                {
                    aa.enumArtificialLightingMode = 1;
                    aa.enumLamp = 4;
                }
            }
            // Every non-residential lighting domain except the retail ones receives this shared
            // reference lighting.
            DIN18599DataModel.P4Lighting.P4ArtificialLighting referenceArtificialLighting =
                        dIN18599BuildingReference.NewArtificialLighting("id_AL_Ref", "Referenz-Beleuchtungssystem gemäß EnEV 09");
            referenceArtificialLighting.enumArtificialLightingMode = 1;
            referenceArtificialLighting.enumLamp = 4;
            referenceArtificialLighting.enumLigthingType = 1;

            // The four controls cover every combination of enumC_prae_kon 0 or 1 with
            // enumDaylightDependingControl 0 or 2. DoCalcNonResidentialReferenceZone picks one of
            // them for each lighting domain from its user profile.
            DIN18599DataModel.P4Lighting.P4LightingControl lightingControllerNoPresenceNoDLDep =
                dIN18599BuildingReference.NewLightingControl
                    ("id_LC_Ref_NoPresenceDetection_NoDLDependendControl", "Beleuchtungsregelung gemäß EnEV 13: ohne Präsenzdetektion, keine TL abhängige Steuerung");
            lightingControllerNoPresenceNoDLDep.enumC_prae_kon = 0;
            lightingControllerNoPresenceNoDLDep.enumDaylightDependingControl = 0;

            DIN18599DataModel.P4Lighting.P4LightingControl lightingControllerNoPresenceWithDLDep =
                dIN18599BuildingReference.NewLightingControl
                    ("id_LC_Ref_NoPresenceDetection_WithDLDependendControl", "Beleuchtungsregelung gemäß EnEV 13: ohne Präsenzdetektion, TL abhängige Steuerung");
            lightingControllerNoPresenceWithDLDep.enumC_prae_kon = 0;
            lightingControllerNoPresenceWithDLDep.enumDaylightDependingControl = 2;

            DIN18599DataModel.P4Lighting.P4LightingControl lightingControllerWithPresenceNoDLDep =
                        dIN18599BuildingReference.NewLightingControl
                            ("id_LC_Ref_AutoPresenceDetection_NoDLDependendControl", "Beleuchtungsregelung gemäß EnEV 13: automatische Präsenzdetektion, keine TL abhängige Steuerung");
            lightingControllerWithPresenceNoDLDep.enumC_prae_kon = 1;
            lightingControllerWithPresenceNoDLDep.enumDaylightDependingControl = 0;

            DIN18599DataModel.P4Lighting.P4LightingControl lightingControllerWithPresenceWithDLDep =
                        dIN18599BuildingReference.NewLightingControl
                            ("id_LC_Ref_AutoPresenceDetection_WithDLDependendControl", "Beleuchtungsregelung gemäß EnEV 13: automatische Präsenzdetektion, TL abhängige Steuerung");
            lightingControllerWithPresenceWithDLDep.enumC_prae_kon = 1;
            lightingControllerWithPresenceWithDLDep.enumDaylightDependingControl = 2;




            //Zones

            foreach (P0Zone curZone in dIN18599Building.Zones.Values)
            {

                // Reference zones are matched by object ID; a zone without a counterpart, or
                // marked to be skipped for an extension, is not converted.
                refZone = dIN18599BuildingReference.GetZone(curZone.strObjectID);

                if (refZone == null)
                {
                    continue;
                }
                else if (curZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5)
                {
                    continue;
                }


                if (curZone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    DoCalcNonResidentialReferenceZone(dIN18599Building, dIN18599BuildingReference, curZone, refZone, referenceArtificialLighting,
                        lightingControllerNoPresenceNoDLDep, lightingControllerNoPresenceWithDLDep, lightingControllerWithPresenceNoDLDep, lightingControllerWithPresenceWithDLDep);
                }
                else
                {
                    DoCalcForResidentialReferenceZone(dIN18599Building, dIN18599BuildingReference, curZone, refZone, simpleShade);
                }
            }//foreach curZone


            //Area for SHW
            corAreaForDHWForReferenceBuilding(dIN18599Building, dIN18599BuildingReference);
        }//method

        /// <summary>
        /// Repeats the per-zone conversion of BuildReferenceLighting without touching lighting.
        /// Non-residential zones go through the DoCalcNonResidentialReferenceZone variant that
        /// takes no lighting arguments, and residential zones through the same method as there. It
        /// neither copies building flags nor recomputes the supply areas.
        /// </summary>
        internal void ApplyReferenceZoneChanges(DIN18599Building dIN18599Building, DIN18599Building dIN18599BuildingReference, bool simpleShade)
        {

            P0Zone refZone;
            foreach (P0Zone curZone in dIN18599Building.Zones.Values)
            {
                refZone = dIN18599BuildingReference.GetZone(curZone.strObjectID);
                if (refZone == null)
                {
                    continue;
                }
                else
                {
                    if (curZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5)
                    {
                        continue;
                    }
                }


                if (curZone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    DoCalcNonResidentialReferenceZone(dIN18599Building, dIN18599BuildingReference, curZone, refZone);
                }
                else
                {
                    DoCalcForResidentialReferenceZone(dIN18599Building, dIN18599BuildingReference, curZone, refZone, simpleShade);
                }
            }
        }

        /// <summary>
        /// Recomputes four fA_NGF totals on the reference building from the zones of the actual
        /// building. The heat supply totals add heated zones, and the DHW totals add zones whose
        /// fQ_w_b is above 0.0001; each is split into non-residential and residential, and a zone
        /// can count in both. For example, non-residential zones of 100 (heated, DHW 5.0) and 50
        /// (heated, DHW 0) give 150 for heat and 100 for DHW. Skip flags are not checked here.
        /// </summary>
        private void corAreaForDHWForReferenceBuilding(DIN18599Building dIN18599Building, DIN18599Building dIN18599BuildingReference)
        {
            //4.1 Corrected areas for the CalcElement DHW

            dIN18599BuildingReference.InputEnEV.GeometryHeatSupply.fA_NGF = 0.0f;
            // The totals start from zero, so a repeated call replaces them instead of adding to
            // them.
            dIN18599BuildingReference.InputEnEV.GeometryDHWSupply.fA_NGF = 0.0f;

            dIN18599BuildingReference.InputEnEV.GeometryHeatSupplyResidential.fA_NGF = 0.0f;
            dIN18599BuildingReference.InputEnEV.GeometryDHWSupplyResidential.fA_NGF = 0.0f;

            foreach (P0Zone curZone in dIN18599Building.Zones.Values)
            {
                if (curZone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    if (curZone.ResultsParameterZone.IsHeated == true)
                    {
                        dIN18599BuildingReference.InputEnEV.GeometryHeatSupply.fA_NGF += curZone.Geometry.fA_NGF;
                    }
                    if (curZone.ResultsParameterZone.fQ_w_b.fValue > 0.0001f)
                    {
                        dIN18599BuildingReference.InputEnEV.GeometryDHWSupply.fA_NGF += curZone.Geometry.fA_NGF;
                    }
                }
                else
                {
                    if (curZone.ResultsParameterZone.IsHeated == true)
                    {
                        dIN18599BuildingReference.InputEnEV.GeometryHeatSupplyResidential.fA_NGF += curZone.Geometry.fA_NGF;
                    }

                    if (curZone.ResultsParameterZone.fQ_w_b.fValue > 0.0001f)
                    {
                        dIN18599BuildingReference.InputEnEV.GeometryDHWSupplyResidential.fA_NGF += curZone.Geometry.fA_NGF;
                    }
                }

            }
        }

        /// <summary>
        /// Turns one residential reference zone into its reference variant. It replaces the
        /// mechanical ventilation unless the extension input says to keep it, clears fn_50_design
        /// and fq_50_design, and gives conditioned zones reference heat transfer and thermal bridge
        /// modes. With simpleShade, every fenestration system of the reference zone gets
        /// shading-by-buildings mode 1, whether the zone is conditioned or not.
        /// </summary>
        private void DoCalcForResidentialReferenceZone(DIN18599Building dIN18599Building, DIN18599Building dIN18599BuildingReference, P0Zone curZone, P0Zone refZone, bool simpleShade)
        {

            DIN18599DataModel.EnEV.ResultsEnEV09Zone source = curZone.ResultsEnEV13;
            DIN18599DataModel.EnEV.ResultsEnEV09Zone target = refZone.ResultsEnEV13;

            // The DHW, lighting and auxiliary ventilation flags are copied for every zone;
            // heating, cooling and steam only for conditioned zones, so an unconditioned reference
            // zone keeps its own values for those three.
            refZone.ResultsEnEV13.bConsiderDHW = curZone.ResultsEnEV13.bConsiderDHW;
            refZone.ResultsEnEV13.bConsiderLigthing = curZone.ResultsEnEV13.bConsiderLigthing;
            refZone.ResultsEnEV13.bConsiderAuxVentilation = curZone.ResultsEnEV13.bConsiderAuxVentilation;

            if (!curZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
            {
                target.bConsiderHeating = source.bConsiderHeating;
                target.bConsiderCooling = source.bConsiderCooling;
                target.bConsiderSteam = source.bConsiderSteam;
            }

            if (!refZone.ResultsEnEV13.bSkipChangeToReference_VentilationSystemWithHeatRecovery)
            {
                // All residential ventilation domains are removed before EnEVRVDomain is added, so
                // the loop below sets the new domain: exhaust design 0.4, supply design -1 and
                // system WRG0.
                refZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones.Clear();
                DIN18599DataModel.P6ResidentialVentilation.P6RVDomain RVDomain = refZone.ZoneVentilation.AddDomainForMechanicalVentilationForResidentialZone("EnEVRVDomain", "EnEVRVDomain");
                foreach (DIN18599DataModel.P6ResidentialVentilation.P6RVDomain aRVDomain in refZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones)
                {
                    aRVDomain.fn_mech_ABL_design = 0.4f;

                    // All results for the mechanical ventilation shall be determined with the operating

                    // Mode WRG0: air-to-air heat exchange without heat recovery with continuous draught

                    aRVDomain.fn_mech_ZUL_design = -1.0f;
                    aRVDomain.enRVSystem = DIN18599DataModel.DIN18599Enumerations.P6Enums.RVSystem.WRG0;

                }
                // Demand-dependent residential ventilation is switched off together with the new
                // domain.
                refZone.BoundaryCondition.bIsResidentialVentilationSystemIsDemandDepending = false;
            }
            
            //Mechnical ventilation 
            refZone.ZoneVentilation.fn_50_design = -1.0f;
            refZone.ZoneVentilation.fq_50_design = -1.0f;

            // A reference zone that was not ventilated now counts as ventilated. It gets 12 fresh
            // coefficient objects each for H_V_mech_nutz and H_V_mech_we, the building's
            // NumberOfZonesVentilated rises by one, and P3Results is replaced. Each element is
            // filled because a new array of objects holds only nulls.
            if (!refZone.ResultsParameterZone.IsVentilated)
            {
                refZone.ResultsParameterZone.IsVentilated = true;

                refZone.P2Results.H_V_mech_nutz = new DIN18599DataModel.P2HeatingCooling.P2HeatTransferCoefficientVentilationMechanical[12];
                refZone.P2Results.H_V_mech_we = new DIN18599DataModel.P2HeatingCooling.P2HeatTransferCoefficientVentilationMechanical[12];
                for (short mi = 0; mi < 12; mi++)
                {
                    refZone.P2Results.H_V_mech_nutz[mi] = new DIN18599DataModel.P2HeatingCooling.P2HeatTransferCoefficientVentilationMechanical();
                    refZone.P2Results.H_V_mech_we[mi] = new DIN18599DataModel.P2HeatingCooling.P2HeatTransferCoefficientVentilationMechanical();
                }
                dIN18599BuildingReference.ResultsParameterBuilding.NumberOfZonesVentilated++;

                refZone.P3Results = new DIN18599DataModel.P3AirConditioning.P3ResultsZone();
            }

            // Only conditioned zones get reference envelope values (zone thermal bridge mode 3,
            // element mode 6, heat transfer coefficient choice 2, no x-factor); unconditioned
            // zones keep theirs.
            if (!curZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
            {
                refZone.enumModeThermalBridge = 3;//pauschal
                foreach (DIN18599DataModel.P0GeneralModel.P0ConstructionElement refCE in refZone.ConstructionElements.Values)
                {
                    refCE.enumUseWhichHeatTransferCoefficient = 2; //reference user Value
                    refCE.enumModeThermalBridge = 6; //reference
                    refCE.Fx.fRx_design = -1.0f;   // no special x-factor
                    foreach (DIN18599DataModel.P0GeneralModel.P0FenestrationSystem refFS in refCE.FenestrationSystems)
                    {
                        refFS.enumUseWhichHeatTransferCoefficient = 2; //reference user Value
                        refFS.enumTypeSolarProtection = 0; // reference, variable not used
                        refCE.enumModeThermalBridge = 6; // reference
                    }
                }
            }

            if(simpleShade == true)
            {
                foreach (DIN18599DataModel.P0GeneralModel.P0ConstructionElement curCE in refZone.ConstructionElements.Values)
                {
                    foreach (DIN18599DataModel.P0GeneralModel.P0FenestrationSystem curFS in curCE.FenestrationSystems)
                    {
                        curFS.enumCalculationShadingByBuildings = 1;
                    }
                }
            }

        }//method



        /// <summary>
        /// Turns one non-residential reference zone into its reference variant and assigns
        /// reference lighting. Flags are copied as in the residential case, and design air volumes
        /// and fn_50_design and fq_50_design are set to -1. The envelope gets reference heat
        /// transfer and thermal bridge modes. Each lighting domain receives a lighting system, one
        /// of the four controls and room index 1, and the zone finally gets heating and cooling
        /// automation class 1.
        /// </summary>
        private void DoCalcNonResidentialReferenceZone(DIN18599Building dIN18599Building, DIN18599Building dIN18599BuildingReference, P0Zone curZone, P0Zone refZone,
            DIN18599DataModel.P4Lighting.P4ArtificialLighting aArtificialLighting,
        DIN18599DataModel.P4Lighting.P4LightingControl aControlNoPresenceNoDLDep,
        DIN18599DataModel.P4Lighting.P4LightingControl aControlNoPresenceWithDLDep,
        DIN18599DataModel.P4Lighting.P4LightingControl aControlWithPresenceNoDLDep,
        DIN18599DataModel.P4Lighting.P4LightingControl aControlWithPresenceWithDLDep)
        {

            short enumModeThermalBridgeNRZone;

            DIN18599DataModel.EnEV.ResultsEnEV09Zone source = curZone.ResultsEnEV13;
            DIN18599DataModel.EnEV.ResultsEnEV09Zone target = refZone.ResultsEnEV13;


            target.bConsiderAuxVentilation = source.bConsiderAuxVentilation;

            refZone.ResultsEnEV13.bConsiderDHW = curZone.ResultsEnEV13.bConsiderDHW;
            refZone.ResultsEnEV13.bConsiderLigthing = curZone.ResultsEnEV13.bConsiderLigthing;
            refZone.ResultsEnEV13.bConsiderAuxVentilation = curZone.ResultsEnEV13.bConsiderAuxVentilation;

            if (!curZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
            {
                target.bConsiderHeating = source.bConsiderHeating;
                target.bConsiderCooling = source.bConsiderCooling;
                target.bConsiderSteam = source.bConsiderSteam;
            }

            //Non residential construction elements

            bool isCPresenseOfA, lightingControllerIsAutomaticPresDetDomain;

            if (!curZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
            {
                foreach (DIN18599DataModel.P0GeneralModel.P0ConstructionElement refCE in refZone.ConstructionElements.Values)
                {
                    refCE.enumUseWhichHeatTransferCoefficient = 2; //reference user Value
                    refCE.Fx.fRx_design = -1.0f;   // no special x-factor
                    foreach (DIN18599DataModel.P0GeneralModel.P0FenestrationSystem refFS in refCE.FenestrationSystems)
                    {
                        refFS.enumUseWhichHeatTransferCoefficient = 2; //reference user Value
                    }
                }
            }

            //negative Value = not used
            if (refZone.ZoneVentilation.MechanicalVentilationForNonResZone != null)
            {
                refZone.ZoneVentilation.MechanicalVentilationForNonResZone.fVdot_ac_ZUL_Design = -1.0f;
                refZone.ZoneVentilation.MechanicalVentilationForNonResZone.fVdot_ac_ABL_Design = -1.0f;
            }
            
            refZone.ZoneVentilation.fn_50_design = -1.0f;
            refZone.ZoneVentilation.fq_50_design = -1.0f;

            // Map on DIN V 18599-10: Tabelle 15
            if (refZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning != DIN18599DataModel.DIN18599Enumerations.P2Enums.AirConditioning.NoAirConditioning 
             && refZone.ZoneVentilation.MechanicalVentilationForNonResZone.enMechanicalVentilationInZone == DIN18599DataModel.DIN18599Enumerations.P2Enums.MechanicalVentilationInZone.ACV)
            {
                // The profile list is matched against the actual zone's user profile ID; for any
                // other profile, the sensor class of the reference zone stays as it was.
                switch (curZone.BoundaryCondition.UserProfile.strObjectID)
                {
                    case "u04_meeting_room":
                    case "u08_classroom_school":
                    case "u09_auditorium":                   //  Zeile 4
                    case "u12_canteen":
                    case "u13_restaurant":                     //  Zeile 5
                    case "u23_spectator_area":
                    case "u24_foyer":                        //  Zeile 13
                    case "u35_FitnessRoom":
                    case "u37_ExaminationAndTreatmentRooms":
                    case "u40_DoctorsSurgeriesAndTreatmentInstitutions": //  Zeile 20
                        {
                            // Set only when the reference zone has air conditioning and its
                            // mechanical ventilation is of type ACV.
                            refZone.ZoneVentilation.enSensorClassDemandControlledVentilation = DIN18599DataModel.DIN18599Enumerations.P7Enums.SensorCategoryDemandControlIndoorAirQuality.Category2000ppm;
                        }
                        break;
                    default:  break;
                }
            }

            // The zone's thermal bridge mode is captured before it is overwritten below, because
            // windows and roof windows get this earlier value back.
            enumModeThermalBridgeNRZone = refZone.enumModeThermalBridge;


            if (!curZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
            {
                // A heating setpoint below 19 gives zone mode 1; otherwise the zone gets mode 3.
                if (curZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19)
                {
                     refZone.enumModeThermalBridge = 1; //Table 3 of DIN V 18599-2_Beiblatt_1:2007-02 "konservativer"
                }
                else
                {
                        refZone.enumModeThermalBridge = 3; //Table 3 of DIN V 18599-2_Beiblatt_1:2007-02 "konservativer"
                }

                foreach (DIN18599DataModel.P0GeneralModel.P0ConstructionElement refCE in refZone.ConstructionElements.Values)
                {
                    refCE.enumUseWhichHeatTransferCoefficient = 2; //reference user Value
                    refCE.enumModeThermalBridge = 6; //reference
                    refCE.Fx.fRx_design = -1.0f;   // no special x-factor

                    foreach (DIN18599DataModel.P0GeneralModel.P0FenestrationSystem refFS in refCE.FenestrationSystems)
                    {
                        refFS.enumUseWhichHeatTransferCoefficient = 2; //reference user Value
                        refFS.enumModeThermalBridge = 6; //reference

                        // Each fenestration system was set to 6 just before, so for types 1 and 2
                        // the inner test always holds and they end with the zone's earlier mode,
                        // while other types keep 6. For example, a zone at mode 2 before this
                        // method leaves its windows at 2 while the zone itself moves to 1 or 3.
                        if (refFS.enumEnEV09FenestrationSystemType == 1 ||
                            refFS.enumEnEV09FenestrationSystemType == 2)
                        { //Window or Roof Window
                            if (refFS.enumModeThermalBridge == 6)
                            {
                                refFS.enumModeThermalBridge = enumModeThermalBridgeNRZone;
                            }
                        }
                    }
                }//CE
            }//if


            //Artificial lighting systems

            isCPresenseOfA = false;
            lightingControllerIsAutomaticPresDetDomain = false;

            // Lighting system, control and room index are chosen from each domain's own
            // strIDUserProfile, which is not compared with the zone's profile.
            foreach (DIN18599DataModel.P4Lighting.P4LightingDomain lightingDomain in refZone.LightingDomains.Values)
            {
                isCPresenseOfA = false;
                lightingControllerIsAutomaticPresDetDomain = false;

                //Retail stores keep their own lighting, in extensions the copied one
                String userprofile = lightingDomain.strIDUserProfile;
                // Retail domains keep their own artificial lighting; in an extension zone their
                // ArtificialLightingID gets _Extension appended so it points to the clone made in
                // BuildReferenceLighting. Every other domain is given the shared reference
                // lighting.
                if (userprofile == "u06_retail_store_no_cooling" || userprofile == "u07_retail_store_with_cooling")
                {
                    if (refZone.ResultsEnEV13.bIsExtensionZoneAccordingEnEVArticle9Chapter5)
                    {
                        lightingDomain.ArtificialLightingID = lightingDomain.ArtificialLightingID + "_Extension";
                    }
                }
                else
                {
                    //2. Artificial lighting systems (principally all the same)

                    lightingDomain.ArtificialLighting = aArtificialLighting;
                }

                //3. Lighting control system
                //CPresenceofA = 1
                switch (lightingDomain.strIDUserProfile)
                {
                    case "u04_meeting_room":
                    case "u15_kitchen_prearrangement_storage":
                    case "u16_toilet_sanitary_facilities":
                    case "u17_miscellaneous_lounge":
                    case "u18_auxiliary_spaces":
                    case "u19_circulation_area":
                    case "u21_computer_centre":
                    case "u31_sports_hall":
                        isCPresenseOfA = true;
                        break;
                    default:
                        isCPresenseOfA = false;
                        break;
                }


                // The first switch above chooses presence detection (controls with enumC_prae_kon
                // 1). This one sets bHasConstantLightingControlMode and, through
                // lightingControllerIsAutomaticPresDetDomain, chooses the daylight-dependent
                // controls (enumDaylightDependingControl 2). Profiles in neither group of this
                // switch get no constant lighting control.
                switch (lightingDomain.strIDUserProfile)
                {
                    case "u05_counter_area":
                    case "u09_auditorium":
                    case "u10_bed_room":
                    case "u14_kitchen_in_nonresidental_buildings":
                    case "u22_workshop_assembly_production":
                    case "u22_1_CommercialAndIndustrialHall_RoughWork":
                    case "u22_2_CommercialAndIndustrialHall_FineWork":
                    case "u22_2_CommercialAndIndustrialHall_MediumWork":
                    case "u22_3_CommercialAndIndustrialHall_FineWork":
                    case "u29_library_freehand":
                    case "u37_ExaminationAndTreatmentRooms":
                    case "u38_SpecialCare":
                    case "u39_CorridorsOfGeneralCareAreas":
                    case "u40_DoctorsSurgeriesAndTreatmentInstitutions":
                            lightingDomain.bHasConstantLightingControlMode = true;
                        lightingControllerIsAutomaticPresDetDomain = false;
                        break;
                    case "u01_Single_Office":
                    case "u02_office_small":
                    case "u03_office_big":
                    case "u04_meeting_room":
                    case "u08_classroom_school":
                    case "u12_canteen":
                    case "u28_library_reading_room":
                    case "u31_sports_hall":
                    case "u36_Laboratory":
                            lightingDomain.bHasConstantLightingControlMode = true;
                        lightingControllerIsAutomaticPresDetDomain = true;
                        break;

                    default:
                            lightingDomain.bHasConstantLightingControlMode = false;
                        lightingControllerIsAutomaticPresDetDomain = false;
                        break;
                }

                // For example, u04_meeting_room appears in both switches and gets presence plus
                // daylight-dependent control. u19_circulation_area gets only presence,
                // u01_Single_Office only daylight-dependent control, and u13_restaurant neither.
                if (isCPresenseOfA)
                {
                    if (lightingControllerIsAutomaticPresDetDomain)
                    {
                        lightingDomain.LightingControl = aControlWithPresenceWithDLDep;
                    }
                    else
                    {
                        lightingDomain.LightingControl = aControlWithPresenceNoDLDep;
                    }
                }
                else
                {
                    if (lightingControllerIsAutomaticPresDetDomain)
                    {
                        lightingDomain.LightingControl = aControlNoPresenceWithDLDep;
                    }
                    else
                    {
                        lightingDomain.LightingControl = aControlNoPresenceNoDLDep;
                    }
                }

                //8. Room index
                //A room index of I = 1 gives a conservative result and is used for the reference
                lightingDomain.enumRoomIndex = (short)1; //reference -> I = 1

                // Pipe through the mode given for the reference building if A_TL and F_TL are external
                if(lightingDomain.enumMode == 4)
                {
                    // A domain in mode 4 takes the zone's
                    // enumLDModeForReferenceBuildingIfA_TLandF_TL_external. If that input is also
                    // 4, EnEV_Error_0010 is raised and the domain stays at 4.
                    if( curZone.InputForEnEV.enumLDModeForReferenceBuildingIfA_TLandF_TL_external == 4)
                    {
                        if (Host.theEvents != null)
                        {
                            Host.theEvents.TriggerError(dIN18599Building.strObjectID, lightingDomain.strObjectID, lightingDomain.strName,
                                44, "EnEV_Error_0010", "EnEVRelatedInputZones.enumLDModeForReferenceBuildingIfA_TLandF_TL_external", true);
                        }
                    }
                    else
                    {   //pipe through
                        lightingDomain.enumMode = curZone.InputForEnEV.enumLDModeForReferenceBuildingIfA_TLandF_TL_external;
                    }
                }

            }//Lighting Zones


            //Supply air AND Exhaust air
            refZone.AutomationClassForZone.enumAutomationClassHeating = 1;
            refZone.AutomationClassForZone.enumAutomationClassCooling = 1;


        }//method

        /// <summary>
        /// Performs the same reference conversion as the variant above, but without the lighting
        /// step and without its first construction element loop. ApplyReferenceZoneChanges uses it,
        /// so lighting domains are left as they are.
        /// </summary>
        private void DoCalcNonResidentialReferenceZone(DIN18599Building dIN18599Building, DIN18599Building dIN18599BuildingReference, P0Zone curZone, P0Zone refZone)
        {
            short enumModeThermalBridgeNRZone;

            DIN18599DataModel.EnEV.ResultsEnEV09Zone source = curZone.ResultsEnEV13;
            DIN18599DataModel.EnEV.ResultsEnEV09Zone target = refZone.ResultsEnEV13;


            target.bConsiderAuxVentilation = source.bConsiderAuxVentilation;

            refZone.ResultsEnEV13.bConsiderDHW = curZone.ResultsEnEV13.bConsiderDHW;
            refZone.ResultsEnEV13.bConsiderLigthing = curZone.ResultsEnEV13.bConsiderLigthing;
            refZone.ResultsEnEV13.bConsiderAuxVentilation = curZone.ResultsEnEV13.bConsiderAuxVentilation;

            if (!curZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
            {
                target.bConsiderHeating = source.bConsiderHeating;
                target.bConsiderCooling = source.bConsiderCooling;
                target.bConsiderSteam = source.bConsiderSteam;
            }

            //negative Value = not used
            if (refZone.ZoneVentilation.MechanicalVentilationForNonResZone != null)
            {
                refZone.ZoneVentilation.MechanicalVentilationForNonResZone.fVdot_ac_ZUL_Design = -1.0f;
                refZone.ZoneVentilation.MechanicalVentilationForNonResZone.fVdot_ac_ABL_Design = -1.0f;
            }

            refZone.ZoneVentilation.fn_50_design = -1.0f;
            refZone.ZoneVentilation.fq_50_design = -1.0f;

            // Map on DIN V 18599-10: Tabelle 15
            if (refZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning != DIN18599DataModel.DIN18599Enumerations.P2Enums.AirConditioning.NoAirConditioning
             && refZone.ZoneVentilation.MechanicalVentilationForNonResZone.enMechanicalVentilationInZone == DIN18599DataModel.DIN18599Enumerations.P2Enums.MechanicalVentilationInZone.ACV)
            {
                switch (curZone.BoundaryCondition.UserProfile.strObjectID)
                {
                    case "u04_meeting_room":
                    case "u08_classroom_school":
                    case "u09_auditorium":
                    case "u12_canteen":
                    case "u13_restaurant":
                    case "u23_spectator_area":
                    case "u24_foyer":
                    case "u35_FitnessRoom":
                    case "u37_ExaminationAndTreatmentRooms":
                    case "u40_DoctorsSurgeriesAndTreatmentInstitutions":
                        {
                            refZone.ZoneVentilation.enSensorClassDemandControlledVentilation = DIN18599DataModel.DIN18599Enumerations.P7Enums.SensorCategoryDemandControlIndoorAirQuality.Category2000ppm;
                        }
                        break;
                    default: break;
                }
            }

            // Captured before the zone mode changes; windows and roof windows receive it below,
            // exactly as in the variant with lighting.
            enumModeThermalBridgeNRZone = refZone.enumModeThermalBridge;

            if (!curZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
            {
                if (curZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19)
                {
                    refZone.enumModeThermalBridge = 1; //Table 3 of DIN V 18599-2_Beiblatt_1:2007-02 "konservativer"
                }
                else
                {
                    refZone.enumModeThermalBridge = 3; //Table 3 of DIN V 18599-2_Beiblatt_1:2007-02 "konservativer"
                }

                foreach (DIN18599DataModel.P0GeneralModel.P0ConstructionElement refCE in refZone.ConstructionElements.Values)
                {
                    refCE.enumUseWhichHeatTransferCoefficient = 2; //reference user Value
                    refCE.enumModeThermalBridge = 6; //reference
                    refCE.Fx.fRx_design = -1.0f;   // no special x-factor

                    foreach (DIN18599DataModel.P0GeneralModel.P0FenestrationSystem refFS in refCE.FenestrationSystems)
                    {
                        refFS.enumUseWhichHeatTransferCoefficient = 2; //reference user Value
                        refFS.enumModeThermalBridge = 6; //reference

                        if (refFS.enumEnEV09FenestrationSystemType == 1 ||
                            refFS.enumEnEV09FenestrationSystemType == 2)
                        { //Window or Roof Window
                            if (refFS.enumModeThermalBridge == 6)
                            {
                                refFS.enumModeThermalBridge = enumModeThermalBridgeNRZone;
                            }
                        }
                    }
                }//CE
            }//if

            //Supply air AND Exhaust air
            refZone.AutomationClassForZone.enumAutomationClassHeating = 1;
            refZone.AutomationClassForZone.enumAutomationClassCooling = 1;
        }//method

    }
}
