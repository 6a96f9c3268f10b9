using System;
using System.Linq;
using BeldeRen;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P10BoundaryConditions;
using DIN18599DataModel.P58HeatingDHWSystems;

namespace DIN18599P1Calculator
{
    /// <summary>
    /// Preparation of a building for the calculation (DIN V 18599-1 and -10): the climate, the
    /// energy sources, the user profiles of the zones with the values taken from them (operating
    /// days and hours, set-point temperatures, internal gains, air change, hot-water demand),
    /// the zone geometry and the checks of the links between zones, systems and types. The
    /// EnEV and 2011 editions override the steps whose rules differ.
    /// </summary>
    internal class P1CheckConsistency
    {
        protected internal AdditionalInterfaces theAdditionalInterfaces;
        protected internal CalculatorsInterfaces theCalculatorsInterfaces;

        protected internal P1CheckConsistency(AdditionalInterfaces pAdditionalInterfaces, CalculatorsInterfaces pCalculatorsInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
            theCalculatorsInterfaces = pCalculatorsInterfaces;
        }

        #region Building

        /// <summary>
        /// New results, the climate, the energy sources the calculation falls back on, the type of
        /// primary energy factor and the user profile of every zone; the iteration status gets room
        /// for pMaxNumberIterations steps.
        /// </summary>
        protected internal virtual void PrepareCalculationBuilding(DIN18599Building pBuilding, short pMaxNumberIterations)
        {
            ResetResultsBuilding(pBuilding);
            P1CalculationStatus lStatus = pBuilding.ResultsParameterBuilding.StatusOfCalculation;
            int lSteps = Math.Max((int)pMaxNumberIterations + 1, P1CalculationStatus.MaxNumberOfIterationSteps);
            lStatus.fQ_h_b_stepwise = new float[lSteps];
            lStatus.fQ_c_b_stepwise = new float[lSteps];
            lStatus.fDeltaQ_h_b_stepwise = new float[lSteps];
            lStatus.fDeltaQ_c_b_stepwise = new float[lSteps];
            lStatus.sNumberOfIterations = 0;

            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                lZone.Building = pBuilding;
            }
            GetClimaticZone(pBuilding);
            GetEnergySourcesOfBuilding(pBuilding);
            GetTypeOfPrimaryEnergy(pBuilding);
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                GetUserProfile(pBuilding, lZone);
            }
        }

        /// <summary>
        /// New result objects of the building.
        /// </summary>
        protected internal virtual void ResetResultsBuilding(DIN18599Building pBuilding)
        {
            pBuilding.ResetBuildingResultObjects();
        }

        /// <summary>
        /// The climate of the building; without one of its own (no ID) the reference climate of
        /// the database.
        /// </summary>
        protected internal virtual void GetClimaticZone(DIN18599Building pBuilding)
        {
            if (pBuilding.ClimaticZone == null || string.IsNullOrEmpty(pBuilding.ClimaticZone.strObjectID))
            {
                string lID = theAdditionalInterfaces.theMethodParameters.CurrentlySelectedDataTablesAndStructures.m_Part10_RefClimateID;
                pBuilding.ResultsParameterBuilding.ClimaticZone = theAdditionalInterfaces.theP10MethodParameters.GetStandardClimaticZone(lID);
            }
            else
            {
                pBuilding.ResultsParameterBuilding.ClimaticZone = pBuilding.ClimaticZone;
            }
            if (pBuilding.ResultsParameterBuilding.ClimaticZone == null && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pBuilding.strObjectID, pBuilding.strName, 21, "P1_Calculator_Error_0001", "Kein Klima", true);
            }
        }

        /// <summary>
        /// The energy sources the calculation falls back on: electricity (the building's choice or
        /// the grid mix), heating (natural gas), electricity fed in from PV or wind and from CHP,
        /// and environmental heat, and those the generators name; each is taken from the building
        /// or, when missing there, from the database and added to the building.
        /// </summary>
        protected internal virtual void GetEnergySourcesOfBuilding(DIN18599Building pBuilding)
        {
            ResultsParameterBuilding lResults = pBuilding.ResultsParameterBuilding;
            string lElectrical = string.IsNullOrEmpty(pBuilding.BuildingParameters.strEnergySourceIDForElectricalEnergy)
                ? "id_Electrical" : pBuilding.BuildingParameters.strEnergySourceIDForElectricalEnergy;
            lResults.EnergySourceIDForElectricalEnergy = GetEnergySource(pBuilding, lElectrical);
            lResults.EnergySourceIDForHeating = GetEnergySource(pBuilding, "id_NaturalGas");
            lResults.EnergySourceIDForFeedInPVOrWind = GetEnergySource(pBuilding, "id_FeedIn_PVorWind");
            lResults.EnergySourceIDForFeedInCHP = GetEnergySource(pBuilding, "id_FeedIn_MicroCHP");
            lResults.EnergySourceIDForProducedThermalHeatingEnergy = GetEnergySource(pBuilding, "id_Prod_Environmental_Heat");

            // the energy sources the generators name, from the database where the building lacks them
            foreach (P58GenerationUnit lUnit in System.Linq.Enumerable.Concat<P58GenerationUnit>(pBuilding.UnitHeating.Values.Cast<P58GenerationUnit>(), pBuilding.UnitDHW.Values.Cast<P58GenerationUnit>()))
            {
                foreach (P58HeatGeneratorComponent lGenerator in lUnit.Generators)
                {
                    foreach (string lID in new[] { lGenerator.strEnergySource, lGenerator.strEnergySourceProd })
                    {
                        if (!string.IsNullOrEmpty(lID))
                        {
                            GetEnergySource(pBuilding, lID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An energy source of the building, else of the database (then added to the building).
        /// </summary>
        protected internal P1EnergySource GetEnergySource(DIN18599Building pBuilding, string pID)
        {
            P1EnergySource lSource = pBuilding.GetEnergySource(pID);
            if (lSource == null)
            {
                lSource = theAdditionalInterfaces.theP1MethodParameters.GetEnergySource(pID);
                if (lSource != null)
                {
                    pBuilding.AddEnergySource(lSource);
                }
            }
            return lSource;
        }

        /// <summary>
        /// All energy sources use the primary energy factor of the building's type (by default the
        /// non-renewable part).
        /// </summary>
        protected internal virtual void GetTypeOfPrimaryEnergy(DIN18599Building pBuilding)
        {
            foreach (P1EnergySource lSource in pBuilding.EnergySources.Values)
            {
                lSource.enumTypeOfPrimaryEnergyFactor = (short)pBuilding.ResultsParameterBuilding.enTypeOfPrimaryEnergyFactor;
            }
        }

        /// <summary>
        /// The zone's user profile by its ID: one stored with the building, else the standard
        /// profile of the database (stored with the building from then on).
        /// </summary>
        protected internal virtual void GetUserProfile(DIN18599Building pBuilding, P0Zone pZone)
        {
            P10BoundaryCondition lBC = pZone.BoundaryCondition;
            if (string.IsNullOrEmpty(lBC.strUserProfileID))
            {
                if (lBC.UserProfile != null)
                {
                    lBC.strUserProfileID = lBC.UserProfile.strObjectID;
                }
                return;
            }
            if (lBC.UserProfile != null && lBC.UserProfile.strObjectID == lBC.strUserProfileID)
            {
                return;
            }
            P10UserProfile lProfile = pBuilding.GetUserProfile(lBC.strUserProfileID);
            if (lProfile == null)
            {
                lProfile = theAdditionalInterfaces.theP10MethodParameters.GetStandardUserProfile(lBC.strUserProfileID);
                if (lProfile != null)
                {
                    pBuilding.AddUserProfile(lProfile);
                }
            }
            lBC.UserProfile = lProfile;
        }

        #endregion

        #region Zones and user profiles

        /// <summary>
        /// For every zone: new results, its conditioning, its geometry and the values of its user
        /// profile; a zone without profile is reported and treated as neither heated nor cooled.
        /// </summary>
        protected internal virtual void PrepareCalculationZonesAndGetValuesFromUserProfiles(DIN18599Building pBuilding)
        {
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                lZone.ResultsParameterZone = new P0ZoneResultsParameter();
                lZone.CheckConditioning();
            }
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                lZone.CheckIfTemperatureMustBeCalculatedInUncooledZones();
            }
            DetermineMainUse(pBuilding);
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                // fresh results of the ventilation of the zone, as for the EnEV
                foreach (DIN18599DataModel.P6ResidentialVentilation.P6RVDomain lDomain in lZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones)
                {
                    lDomain.ResultsParameterRVDomain = new DIN18599DataModel.P6ResidentialVentilation.P6RVDomainResultsParameter();
                }
                lZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation = new DIN18599DataModel.P3AirConditioning.P3ResultsParameterMechanicalVentilationNonResidential();
                if (lZone.BoundaryCondition.UserProfile == null)
                {
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, lZone.strObjectID, lZone.strName, 23, "P1_Calculator_Error_0002", true);
                    }
                    lZone.ResultsParameterZone.IsNeitherHeatedNorCooled = true;
                    lZone.ResultsParameterZone.IsHeated = false;
                    lZone.ResultsParameterZone.IsCooled = false;
                }
                else
                {
                    lZone.ResultsParameterZone.bIsNonResidentialZone = lZone.BoundaryCondition.UserProfile.bIsNonResidential;
                }
                DetermineZoneGeometry(pBuilding, lZone);
                lZone.ResultsParameterZone.enumOperationModeHeatingOperatingTimes = lZone.enumOperationModeHeatingOperatingTimes;
                lZone.ResultsParameterZone.enumOperationModeHeatingNonOperatingTimes = lZone.enumOperationModeHeatingNonOperatingTimes;
                GetValuesFromUserProfile(pBuilding, lZone);
                DeterminePartialHeating(pBuilding, lZone);
            }
        }

        /// <summary>
        /// The main use of a non-residential building: the profile of the non-residential zones
        /// with the largest floor area; zones may take their operating times from it.
        /// </summary>
        protected internal virtual void DetermineMainUse(DIN18599Building pBuilding)
        {
            System.Collections.Generic.Dictionary<string, float> lAreas = new System.Collections.Generic.Dictionary<string, float>();
            P10UserProfile lMain = null;
            float lMax = 0;
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                P10UserProfile lProfile = lZone.BoundaryCondition.UserProfile;
                if (lProfile == null || !lProfile.bIsNonResidential)
                {
                    continue;
                }
                lAreas.TryGetValue(lProfile.strObjectID, out float lArea);
                lArea += lZone.Geometry.fA_NGF;
                lAreas[lProfile.strObjectID] = lArea;
                if (lArea > lMax)
                {
                    lMax = lArea;
                    lMain = lProfile;
                }
            }
            pBuilding.ResultsParameterBuilding.MainUseUserProfile = lMain;
        }

        /// <summary>
        /// The zone's areas and volume: net floor area and net volume as entered (a residential
        /// zone without net volume 0.76 V_e up to three storeys, else 0.8 V_e), for residential
        /// zones the usable area A_N from the gross volume (0.32 V_e for storey heights of 2.5 to
        /// 3 m, else (1/h_G - 0.04) V_e), then the reference area.
        /// </summary>
        protected internal virtual void DetermineZoneGeometry(DIN18599Building pBuilding, P0Zone pZone)
        {
            P0ZoneResultsParameter r = pZone.ResultsParameterZone;
            P0Geometry g = pZone.Geometry;
            if (g.fA_NGF < 0.0001f && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pZone.strObjectID, pZone.strName, 0, "P0_DataModel_Warning_0013", "A_NGF", true);
            }
            r.fA_NGF = g.fA_NGF;
            r.fA_Wfl = g.fA_Wfl;
            if (g.fV_design > 0.0001f)
            {
                r.fV = g.fV_design;
            }
            else
            {
                r.fV = g.fV_e * (g.sn_G <= 3 ? 0.76f : 0.8f);
            }
            if (!r.bIsNonResidentialZone && g.fV_e > 0.0001f)
            {
                float lh_G = g.fh_G > 0.1f ? g.fh_G : 2.8f;
                r.fA_N = (lh_G < 2.5f || lh_G > 3.0f ? 1f / lh_G - 0.04f : 0.32f) * g.fV_e;
            }
            else
            {
                r.fA_N = 0;
            }
            GetReferenceArea(pZone);
        }

        /// <summary>
        /// The reference area of demands per area: the net floor area A_NGF.
        /// </summary>
        protected internal virtual void GetReferenceArea(P0Zone pZone)
        {
            pZone.ResultsParameterZone.fA_B = pZone.ResultsParameterZone.fA_NGF;
        }

        /// <summary>
        /// Set points, operating days and hours, internal gains and air change, and the values of
        /// building automation, from the zone's user profile.
        /// </summary>
        protected internal virtual void GetValuesFromUserProfile(DIN18599Building pBuilding, P0Zone pZone)
        {
            if (pZone.BoundaryCondition.UserProfile == null)
            {
                return;
            }
            GetSetpointTemperature(pZone);
            DetermineOperatingDays(pBuilding, pZone);
            DetermineInternalLoadsAndExternalAirFlow(pBuilding, pZone);
            DetermineAutomationValues(pBuilding, pZone);
        }

        /// <summary>
        /// Heating set point and minimum temperature of the profile.
        /// </summary>
        protected internal virtual void GetSetpointTemperature(P0Zone pZone)
        {
            P10UserProfile lProfile = pZone.BoundaryCondition.UserProfile;
            pZone.ResultsParameterZone.ftheta_i_h_setpoint = lProfile.ftheta_i_h_setpoint;
            pZone.ResultsParameterZone.ftheta_i_h_min = lProfile.ftheta_i_h_min;
            pZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19 = lProfile.ftheta_i_h_setpoint < 19f;
        }

        /// <summary>
        /// Operating days per month: the yearly usage days of the profile (or of the building's
        /// main use) spread by month length, the rest non-operating days; and the daily hours.
        /// Example: 250 days a year give 21.2 operating days in January.
        /// </summary>
        protected internal virtual void DetermineOperatingDays(DIN18599Building pBuilding, P0Zone pZone)
        {
            P10UserProfile lProfile = pZone.BoundaryCondition.UserProfile;
            if (lProfile == null)
            {
                return;
            }
            if (pZone.BoundaryCondition.bUseOperatingTimesFromMainUseInBuilding && pBuilding.ResultsParameterBuilding.MainUseUserProfile != null)
            {
                lProfile = pBuilding.ResultsParameterBuilding.MainUseUserProfile;
            }
            float lRatio = lProfile.fd_nutz_a / 365f;
            P0ZoneResultsParameter r = pZone.ResultsParameterZone;
            if (r.a_we == null || r.a_we.Length < 12)
            {
                r.a_we = new float[12];
            }
            pZone.bHasNonOperatingTimes = false;
            int[] lDays = Utilities.GetDaysPerMonth();
            for (short i = 0; i < 12; i++)
            {
                r.d_nutz[i] = lRatio * lDays[i];
                r.d_we[i] = lDays[i] - r.d_nutz[i];
                r.a_we[i] = (1f - lRatio) * 7f;
                pZone.bHasNonOperatingTimes = pZone.bHasNonOperatingTimes || r.d_we[i] > 0.0001f;
            }
            r.d_nutz.AddUp();
            r.d_we.AddUp();
            r.ft_h_op_d = lProfile.ft_h_op_d;
            r.ft_day = lProfile.ft_day;
            r.ft_night = lProfile.ft_night;
            r.fd_nutz_a = lProfile.fd_nutz_a;
            r.fd_op_a = lProfile.fd_op_a;
            r.ft_nutz_d = lProfile.ft_nutz_d;
            r.ft_v_op_d = lProfile.ft_v_op_d;
        }

        /// <summary>
        /// Internal gains of persons and facilities (Wh/(m² d)), the maintained illuminance (lx),
        /// the minimum outside air flow of non-residential zones (m³/(h m²)) and the air change of
        /// residential zones (1/h).
        /// </summary>
        protected internal virtual void DetermineInternalLoadsAndExternalAirFlow(DIN18599Building pBuilding, P0Zone pZone)
        {
            P10BoundaryCondition lBC = pZone.BoundaryCondition;
            P10UserProfile lProfile = lBC.UserProfile;
            if (lProfile == null)
            {
                return;
            }
            P0ZoneResultsParameter r = pZone.ResultsParameterZone;
            r.fq_I_p = GetInternalGainsForPersons(lBC, lProfile);
            r.fq_I_fac = GetInternalGainsForFacilities(lBC, lProfile);
            r.fE_m = lProfile.fE_m;
            if (lProfile.bIsNonResidential)
            {
                r.fVdot_a = lProfile.fV_dot_a;
                r.fn_nutz = r.fV > 0 ? lProfile.fV_dot_a * r.fA_NGF / r.fV : 0;
            }
            else
            {
                r.fVdot_a = 0;
                r.fn_nutz = Get_n_nutzResidential(pBuilding, pZone, lBC, lProfile);
            }
        }

        protected internal virtual float GetInternalGainsForPersons(P10BoundaryCondition pBC, P10UserProfile pUP)
        {
            return pUP.fq_I_p;
        }

        /// <summary>
        /// Gains of facilities; residential profiles that give one total value for all internal
        /// gains have it in the persons' value, so none here.
        /// </summary>
        protected internal virtual float GetInternalGainsForFacilities(P10BoundaryCondition pBC, P10UserProfile pUP)
        {
            if (!pUP.bIsNonResidential && pUP.bUseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse)
            {
                return 0f;
            }
            if (pBC.bUseAlternativeValueForInternalGainsDueToFacilities && pUP.fq_I_fac_Alternative >= 0)
            {
                return pUP.fq_I_fac_Alternative;
            }
            return pUP.fq_I_fac;
        }

        /// <summary>
        /// Air change of residential use: with demand-controlled residential ventilation the lower
        /// demand-dependent value of the profile.
        /// </summary>
        protected internal virtual float Get_n_nutzResidential(DIN18599Building pBuilding, P0Zone pZone, P10BoundaryCondition pBC, P10UserProfile pUP)
        {
            if (pZone.ResultsParameterZone.IsVentilated && pBC.bIsResidentialVentilationSystemIsDemandDepending && pUP.fn_nutz_demand_depending > 0)
            {
                return pUP.fn_nutz_demand_depending;
            }
            return pUP.fn_nutz;
        }

        /// <summary>
        /// Temperature reduction by building automation and the adaptation factor, from the
        /// profile's tables by the zone's automation class (residential zones class B).
        /// </summary>
        protected internal virtual void DetermineAutomationValues(DIN18599Building pBuild, P0Zone pZone)
        {
            P10UserProfile lProfile = pZone.BoundaryCondition.UserProfile;
            if (lProfile == null || lProfile.DeltaTheta_EMS == null || lProfile.f_adapt == null)
            {
                pZone.ResultsParameterZone.fDeltaTheta_EMS = 0;
                pZone.ResultsParameterZone.ff_adapt = 1;
                return;
            }
            int lClass = pZone.ResultsParameterZone.bIsNonResidentialZone
                ? pZone.ResultsParameterZone.AutomationClassForZone.enumAutomationClassHeating
                : (int)AutomationClassForHeating.Class_B;
            lClass = Math.Max(0, Math.Min(lClass, Math.Min(lProfile.DeltaTheta_EMS.Length, lProfile.f_adapt.Length) - 1));
            if (lClass < 0)
            {
                return;
            }
            pZone.ResultsParameterZone.fDeltaTheta_EMS = lProfile.DeltaTheta_EMS[lClass];
            pZone.ResultsParameterZone.ff_adapt = lProfile.f_adapt[lClass];
        }

        /// <summary>
        /// Partial heating of single-zone buildings: a residential zone that is the only heated
        /// residential zone takes the share a_TB of the profile (at most 0.5); a non-residential
        /// zone only when its boundary condition asks for it, with its design share.
        /// </summary>
        protected internal virtual void DeterminePartialHeating(DIN18599Building pBuilding, P0Zone pZone)
        {
            P0ZoneResultsParameter r = pZone.ResultsParameterZone;
            r.bPartialHeatingForSingleZoneBuildingsIsUsed = false;
            r.fa_tb = 0;
            if (r.IsNeitherHeatedNorCooled || pZone.BoundaryCondition.UserProfile == null)
            {
                return;
            }
            bool lUse = r.bIsNonResidentialZone ? pZone.BoundaryCondition.bApplyPartialHeatingForSingleZoneBuildings : true;
            int lHeatedZones = 0;
            foreach (P0Zone lOther in pBuilding.Zones.Values)
            {
                if (lOther.ResultsParameterZone != null && lOther.ResultsParameterZone.IsHeated
                    && lOther.ResultsParameterZone.bIsNonResidentialZone == r.bIsNonResidentialZone)
                {
                    lHeatedZones++;
                }
            }
            if (!lUse || lHeatedZones != 1)
            {
                return;
            }
            float lShare = r.bIsNonResidentialZone ? pZone.BoundaryCondition.fa_tb_design : pZone.BoundaryCondition.UserProfile.fa_TB;
            if (lShare < 0.0001f)
            {
                return;
            }
            r.bPartialHeatingForSingleZoneBuildingsIsUsed = true;
            r.fa_tb = Math.Min(lShare, 0.5f);
        }

        #endregion

        #region Hot water

        /// <summary>
        /// The hot-water demand of the zone.
        /// </summary>
        protected internal virtual void GetDHWDemand(DIN18599Building pBuilding, P0Zone pZone)
        {
            DetermineNetEnergyForDHW(pBuilding, pZone);
        }

        /// <summary>
        /// Net energy for hot water (DIN V 18599-10): residential zones the yearly demand per area
        /// of the profile (kWh/(m² a)) on the reference area, per day; non-residential zones the
        /// demands entered for them (an external daily value, or the standard value per area or
        /// per use with its multiplier), those covered elsewhere in the zone that covers them.
        /// Monthly values are the daily demand times the operating days. Example: 12 kWh/(m² a)
        /// on 150 m² give 4.93 kWh a day, 152.9 kWh in January.
        /// </summary>
        protected internal virtual void DetermineNetEnergyForDHW(DIN18599Building pBuild, P0Zone pZone)
        {
            P0ZoneResultsParameter r = pZone.ResultsParameterZone;
            P10UserProfile lProfile = pZone.BoundaryCondition.UserProfile;
            r.fQ_w_b.Reset();
            r.fQ_w_b_d = 0;
            r.sn_sp = 0;
            if (lProfile == null)
            {
                return;
            }
            if (!lProfile.bIsNonResidential)
            {
                if (!r.IsNeitherHeatedNorCooled)
                {
                    float lDaily = lProfile.fq_w_b * r.fA_B / 365f;
                    r.fQ_w_b_d = lDaily > 0.0001f ? lDaily : 0f;
                    for (short i = 0; i < 12; i++)
                    {
                        r.fQ_w_b[i] = r.fQ_w_b_d * r.d_nutz[i];
                    }
                }
            }
            else
            {
                foreach (P10DHWDemand lDemand in pZone.BoundaryCondition.alDHWDemand)
                {
                    if (!string.IsNullOrEmpty(lDemand.strZoneIDWhereDemandIsCovered) && lDemand.strZoneIDWhereDemandIsCovered != pZone.strObjectID)
                    {
                        continue;
                    }
                    AddDHWDemand(pBuild, pZone, pZone, lDemand);
                }
                foreach (P10DHWDemandDefinedInAnotherZone lForeign in pZone.BoundaryCondition.alDHWDemandsFromOtherZones)
                {
                    P0Zone lOther = pBuild.GetZone(lForeign.strZoneIDWhereDemandIsDefined);
                    P10DHWDemand lDemand = lOther != null ? lOther.BoundaryCondition.GetDHWDemand(lForeign.strDHWDemandID) : null;
                    if (lDemand == null)
                    {
                        if (theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerError(pBuild.strObjectID, pZone.strObjectID, pZone.strName, 23, "P1_Calculator_Error_0005", lForeign.strDHWDemandID, true);
                        }
                        continue;
                    }
                    AddDHWDemand(pBuild, pZone, lOther, lDemand);
                }
            }
            r.fQ_w_b.AddUp();
            r.HasDHWDemand = r.fQ_w_b.fValue > 0f;
        }

        /// <summary>
        /// Adds one hot-water demand (defined in pDefiningZone, spread over its operating days) to
        /// the zone.
        /// </summary>
        private void AddDHWDemand(DIN18599Building pBuild, P0Zone pZone, P0Zone pDefiningZone, P10DHWDemand pDemand)
        {
            float lDaily = 0;
            if (pDemand.fExternalDHWDemand > 0.0001f)
            {
                lDaily = pDemand.fExternalDHWDemand;
            }
            else if (pDemand.ApproxDHWDemand != null)
            {
                pZone.ResultsParameterZone.sn_sp = Math.Max(pZone.ResultsParameterZone.sn_sp, pDemand.ApproxDHWDemand.sn_sp);
                if (pDemand.enBasedOn == P10Enums.DHWDemandBasedOn.FloorArea || pDemand.enBasedOn == P10Enums.DHWDemandBasedOn.NetUsageArea)
                {
                    float lArea = pDemand.fReferenceArea > 0.0001f ? pDemand.fReferenceArea : pDefiningZone.ResultsParameterZone.fA_B;
                    lDaily = pDemand.ApproxDHWDemand.fValueBasedOnArea * lArea * 0.001f;
                }
                else if (pDemand.fMultiplier > 0.0001f)
                {
                    lDaily = pDemand.ApproxDHWDemand.fValueBasedOnUse * pDemand.fMultiplier;
                }
                else if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(pBuild.strObjectID, pZone.strObjectID, pZone.strName, 23, "P1_Calculator_Error_0004", pDemand.strObjectID, true);
                }
            }
            pZone.ResultsParameterZone.fQ_w_b_d += lDaily;
            for (short i = 0; i < 12; i++)
            {
                pZone.ResultsParameterZone.fQ_w_b[i] += lDaily * pDefiningZone.ResultsParameterZone.d_nutz[i];
            }
        }

        /// <summary>
        /// The reference building: operating days of all zones first (a zone's hot water may be
        /// spread over the days of another), then the hot-water demands.
        /// </summary>
        protected internal virtual void DetermineNetEnergyForDHWForRefBuilding(DIN18599Building pBuilding)
        {
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                DetermineOperatingDays(pBuilding, lZone);
            }
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                DetermineNetEnergyForDHW(pBuilding, lZone);
            }
        }

        #endregion

        #region Checks and geometry

        /// <summary>
        /// The links of the building: zones of construction elements and zone relations, units and
        /// circuits of the unit-circuit relations, zones of emitters; every conditioned zone needs
        /// a net floor area. Missing targets are reported.
        /// </summary>
        protected internal virtual void CheckConsistencyAndCheckRelations(DIN18599Building pBuilding)
        {
            if (pBuilding.Zones.Count == 0 && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pBuilding.strObjectID, pBuilding.strName, 21, "P1_Calculator_Error_0003", "Das Gebäude hat keine Zone.", true);
            }
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                if (!lZone.ResultsParameterZone.IsNeitherHeatedNorCooled && lZone.Geometry.fA_NGF < 0.0001f && theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, lZone.strObjectID, lZone.strName, 22, "P0_DataModel_Error_0007", "A_NGF", true);
                }
            }
            foreach (P0UnitCircuitInterrelationElement lRelation in pBuilding.UnitCircuitInterrelation.Interrelations.Values)
            {
                bool lUnit = pBuilding.GetUnitHeating(lRelation.strIDUnit) != null || pBuilding.GetUnitDHW(lRelation.strIDUnit) != null
                    || pBuilding.GetUnitRV(lRelation.strIDUnit) != null || pBuilding.GetUnitAC(lRelation.strIDUnit) != null
                    || pBuilding.GetUnitCooling(lRelation.strIDUnit) != null;
                bool lCircuit = pBuilding.GetCircuit(lRelation.strIDCircuit) != null;
                if ((!lUnit || !lCircuit) && theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, lRelation.strIDUnit, lRelation.strIDCircuit, 30, "P58_DataModel_Warning_0005",
                        "Die Verknüpfung von Erzeugungseinheit " + lRelation.strIDUnit + " und Kreis " + lRelation.strIDCircuit + " verweist auf ein fehlendes Objekt.");
                }
            }
        }

        /// <summary>
        /// Binds zones and elements to the building. Geometry of the building and of everything that adopts it: without an entered building
        /// geometry the sums of the zones (floor area, the larger storey height and number of
        /// storeys, a square plan); units, circuits and distribution components that adopt the
        /// geometry get that of the building.
        /// </summary>
        protected internal virtual void ProcessAllBuildingGeometries(DIN18599Building pBuilding)
        {
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                lZone.Building = pBuilding;
                foreach (P0ConstructionElement lElement in lZone.ConstructionElements.Values)
                {
                    lElement.Building = pBuilding;
                }
            }
            P0Geometry lBuilding = pBuilding.BuildingGeometry;
            float lA_NGF = 0;
            float lh_G = 0;
            short ln_G = 0;
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                lA_NGF += lZone.Geometry.fA_NGF;
                lh_G = Math.Max(lh_G, lZone.Geometry.fh_G);
                ln_G = Math.Max(ln_G, lZone.Geometry.sn_G);
            }
            if (lBuilding.fA_NGF < 0.0001f)
            {
                lBuilding.fA_NGF = lA_NGF;
            }
            if (lBuilding.fh_G < 0.0001f)
            {
                lBuilding.fh_G = lh_G > 0 ? lh_G : 3f;
            }
            if (lBuilding.sn_G < 1)
            {
                lBuilding.sn_G = ln_G > 0 ? ln_G : (short)1;
            }
            if (lBuilding.fL < 0.0001f || lBuilding.fB < 0.0001f)
            {
                float lSide = (float)Math.Sqrt(Math.Max(lBuilding.fA_NGF, 1f) / lBuilding.sn_G);
                lBuilding.fL = lSide;
                lBuilding.fB = lSide;
                lBuilding.bGetLandBFromSimplificationP1 = true;
            }

            foreach (P58GenerationUnit lUnit in pBuilding.UnitHeating.Values)
            {
                AdoptGeometry(lUnit.bAdoptGeometry, lUnit.Geometry, lBuilding);
                AdoptGeometryOfComponents(lUnit, lBuilding);
            }
            foreach (P58GenerationUnit lUnit in pBuilding.UnitDHW.Values)
            {
                AdoptGeometry(lUnit.bAdoptGeometry, lUnit.Geometry, lBuilding);
                AdoptGeometryOfComponents(lUnit, lBuilding);
            }
            foreach (P58Circuit lCircuit in DIN18599P58Calculator.P58Calculator.AllCircuits(pBuilding))
            {
                AdoptGeometry(!(lCircuit is P5HeatWaterCircuit) || ((P5HeatWaterCircuit)lCircuit).bAdoptGeometry, lCircuit.Geometry, lBuilding);
                foreach (P58Distribution lDistribution in lCircuit.Distributions)
                {
                    foreach (P58CircuitPipeComponent lPipe in lDistribution.Pipes)
                    {
                        AdoptGeometry(lPipe.bAdoptGeometry, lPipe.Geometry, lCircuit.Geometry);
                    }
                    foreach (P58CircuitPumpComponent lPump in lDistribution.Pumps)
                    {
                        AdoptGeometry(lPump.bAdoptGeometry, lPump.Geometry, lCircuit.Geometry);
                    }
                }
            }
        }

        private static void AdoptGeometryOfComponents(P58GenerationUnit pUnit, P0Geometry pBuilding)
        {
            foreach (P58HeatGeneratorComponent lGenerator in pUnit.Generators)
            {
                AdoptGeometry(IsUnset(lGenerator.Geometry), lGenerator.Geometry, pUnit.Geometry);
            }
            foreach (P58StorageComponent lStorage in pUnit.Storage)
            {
                AdoptGeometry(lStorage.bAdoptGeometry, lStorage.Geometry, pUnit.Geometry);
            }
            foreach (P58Distribution lDistribution in pUnit.StorageDistribution)
            {
                foreach (P58CircuitPipeComponent lPipe in lDistribution.Pipes)
                {
                    AdoptGeometry(lPipe.bAdoptGeometry, lPipe.Geometry, pUnit.Geometry);
                }
                foreach (P58CircuitPumpComponent lPump in lDistribution.Pumps)
                {
                    AdoptGeometry(lPump.bAdoptGeometry, lPump.Geometry, pUnit.Geometry);
                }
            }
        }

        private static bool IsUnset(P0Geometry pGeometry)
        {
            return pGeometry.fL < 0.0001f || pGeometry.fB < 0.0001f;
        }

        /// <summary>
        /// Copies the source geometry when the target adopts it or has none of its own.
        /// </summary>
        private static void AdoptGeometry(bool pAdopt, P0Geometry pTarget, P0Geometry pSource)
        {
            if (!pAdopt && !IsUnset(pTarget))
            {
                return;
            }
            pTarget.fA_NGF = pSource.fA_NGF;
            pTarget.fB = pSource.fB;
            pTarget.fL = pSource.fL;
            pTarget.fh_G = pSource.fh_G;
            pTarget.sn_G = pSource.sn_G;
            pTarget.fA_Wfl = pSource.fA_Wfl;
            pTarget.fV_design = pSource.fV_design;
            pTarget.fV_e = pSource.fV_e;
            pTarget.sn_we = pSource.sn_we;
        }

        /// <summary>
        /// Whether the building is purely residential, and the counts of cooled and ventilated
        /// zones.
        /// </summary>
        protected internal virtual void DetermineTypeOfBuilding(DIN18599Building pBuilding)
        {
            bool lResidential = true;
            int lCooled = 0, lVentilated = 0;
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                lResidential = lResidential && !lZone.ResultsParameterZone.bIsNonResidentialZone;
                lCooled += lZone.ResultsParameterZone.IsCooled ? 1 : 0;
                lVentilated += lZone.ResultsParameterZone.IsVentilated ? 1 : 0;
            }
            pBuilding.ResultsParameterBuilding.IsPureResidentialBuilding = lResidential && pBuilding.Zones.Count > 0;
            pBuilding.ResultsParameterBuilding.NumberOfZonesCooled = lCooled;
            pBuilding.ResultsParameterBuilding.NumberOfZonesVentilated = lVentilated;
        }

        /// <summary>
        /// Net floor area and net volume of the thermally conditioned zones of the building, and of
        /// all its zones with their gross volume.
        /// </summary>
        protected internal virtual void SumUpBuildingGeometry(DIN18599Building pBuilding)
        {
            AreaVolume_OnlyThermallyConditioned lSum = pBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned;
            AreaVolume_OnlyThermallyConditioned lTotal = pBuilding.BuildingAreaAndVolume.AreaVolume_total;
            lSum.fA_NGF = 0;
            lSum.fV = 0;
            lTotal.fA_NGF = 0;
            lTotal.fV = 0;
            lTotal.fV_e = 0;
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                lTotal.fA_NGF += lZone.ResultsParameterZone.fA_NGF;
                lTotal.fV += lZone.ResultsParameterZone.fV;
                lTotal.fV_e += lZone.Geometry.fV_e;
                if (lZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
                {
                    continue;
                }
                lSum.fA_NGF += lZone.ResultsParameterZone.fA_NGF;
                lSum.fV += lZone.ResultsParameterZone.fV;
            }
        }

        #endregion
    }
}
