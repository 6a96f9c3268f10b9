/*
 * Sets up a lighting calculator whose consistency check fills each lighting domain's result
 * parameters. The check first finds the user profile ID, taking the domain's own ID or else the
 * zone's. From that ID it sets the maintenance factor fWF and its correction fk_WF. It then
 * derives the maintained illuminance fE_m, where design values can override the profile and
 * u06/u07 profiles are capped. Last, it computes the constant-illuminance control factor fF_KL.
 * The results are reset at the start of each call, so nothing carries over from an earlier domain
 * check.
 */
using System;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P4Lighting;
using BeldeRen;
using QuavoNix.P4Calculator2011;

namespace VelvaFen.P4CalculatorEnEV13
{
    /// <inheritdoc />
    public class P4CalcEnEV13 : P4Calc2011
    {
        /// <inheritdoc />
        public P4CalcEnEV13(AdditionalInterfaces pAdditionalInterfaces) : base(pAdditionalInterfaces)
        {
            // Replaces the base calculator's lighting check with the class defined below.
            this.m_CheckConsistency = new LightingConsistencyCheck(pAdditionalInterfaces);
        }
    }

    internal class LightingConsistencyCheck : DIN18599P4Calculator.P4CheckConsistency
    {
        /// <inheritdoc />
        protected internal LightingConsistencyCheck(AdditionalInterfaces pAdditionalInterfaces) : base(pAdditionalInterfaces)
        {
        }

        protected internal override void CheckLightingDomainAndGetParameters(DIN18599Building pBuilding, P0Zone pZone, P4LightingDomain pLD)
        {
            var strUserProfileID = "";
            // The reset comes first, so an early return below leaves only reset values in the
            // domain's results.
            pLD.ResultsParameterLightingDomain.Reset();
            strUserProfileID = pLD.strIDUserProfile;
            // A missing or empty domain profile falls back to the zone's profile. The warning is
            // raised only for non-reference buildings that have an event sink. If the zone has no
            // profile either, the method stops before fWF, fE_m and fF_KL are set.
            if (strUserProfileID == null || strUserProfileID == "")
            {
                if (!pBuilding.IsReferenceBuilding && theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pLD.strObjectID, pLD.strName, 43, "EnEV_Warning_0007");
                }

                if (pZone.BoundaryCondition.UserProfile == null)
                {
                    return;
                }

                strUserProfileID = pZone.BoundaryCondition.UserProfile.strObjectID;
            }

            // Kitchen, workshop and hall profiles get a maintenance factor of 0.6 with a
            // correction of 1.12. Every other ID, known or unknown, gets 0.8 with 0.84. Both pairs
            // multiply to 0.672.
            switch (strUserProfileID)
            {
                case "u14_kitchen_in_nonresidental_buildings":
                case "u15_kitchen_prearrangement_storage":
                case "u22_workshop_assembly_production":
                case "u22_1_CommercialAndIndustrialHall_RoughWork":
                case "u22_2_CommercialAndIndustrialHall_FineWork":
                case "u22_2_CommercialAndIndustrialHall_MediumWork":
                case "u22_3_CommercialAndIndustrialHall_FineWork":
                {
                    pLD.ResultsParameterLightingDomain.fWF = 0.6f;
                    pLD.ResultsParameterLightingDomain.fk_WF = 1.12f;
                    break;
                }
                default:
                {
                    pLD.ResultsParameterLightingDomain.fWF = 0.8f;
                    pLD.ResultsParameterLightingDomain.fk_WF = 0.84f;
                    break;
                }
            }

            // An ID with no matching profile gets the 300 lx default.
            var p10UserProfile = pBuilding.GetUserProfile(strUserProfileID);
            float fE_m = 0f;
            if (p10UserProfile == null)
            {
                fE_m = 300f;
            }
            else
            {
                fE_m = p10UserProfile.fE_m;
            }

            // For standard u06 profiles, a positive design illuminance replaces the profile value.
            // The 1500 lx cap also applies to the profile value itself, so either source at 2000
            // ends up as 1500.
            if (p10UserProfile != null && p10UserProfile.bIsStandardProfile && p10UserProfile.strObjectID.StartsWith("u06"))
            {
                if (pLD.fE_m_design > 0f)
                { 
                    fE_m = pLD.fE_m_design;
                }

                if (fE_m > 1500f)
                {
                    fE_m = 1500f;
                }
            }

            // u07 profiles follow the same rule whether they are standard or not, with a cap of
            // 1000 lx.
            if (p10UserProfile != null && p10UserProfile.strObjectID.StartsWith("u07"))
            {
                if (pLD.fE_m_design > 0f)
                {
                    fE_m = pLD.fE_m_design;
                }

                if (fE_m > 1000f)
                {
                    fE_m = 1000f;
                }
            }

            pLD.ResultsParameterLightingDomain.fE_m = fE_m;
            if (pLD.bHasConstantLightingControlMode)
            {
                // Example with an fC_KLR of 1: an fWF of 0.8 gives 1 - 0.5 × 0.2 = 0.9, and an fWF
                // of 0.6 gives 0.8. A result near zero or below is reset to 1; with an fWF of 0.6
                // that needs an fC_KLR of 5 or more.
                pLD.ResultsParameterLightingDomain.fF_KL = 1f - 0.5f * pLD.fC_KLR * (1f - pLD.ResultsParameterLightingDomain.fWF);
                if (pLD.ResultsParameterLightingDomain.fF_KL < 0.0001f)
                {
                    pLD.ResultsParameterLightingDomain.fF_KL = 1f;
                }
            }
            else
            {
                pLD.ResultsParameterLightingDomain.fF_KL = 1f;
            }

            // This overwrites the fE_m set above. A positive design value wins, within the u06/u07
            // caps; otherwise the value is looked up again by the domain's profile ID or the zone's
            // fallback, and an unknown ID gives 300 lx.
            if (pLD.fE_m_design > 0f)
            {
                // Example: a design value of 1200 lx on a u07 profile becomes the capped 1000. On
                // any other profile it is stored as 1200 with no cap.
                pLD.ResultsParameterLightingDomain.fE_m = (p10UserProfile != null && ((p10UserProfile.bIsStandardProfile && p10UserProfile.strObjectID.StartsWith("u06")) || p10UserProfile.strObjectID.StartsWith("u07"))) ? fE_m : pLD.fE_m_design;
            }
            else
            {
                // Without a design value, the u06/u07 caps above no longer apply. The zone's flag
                // selects the profile's alternative illuminance when that value is above 0.1;
                // otherwise the normal value is used.
                p10UserProfile = pBuilding.GetUserProfile(strUserProfileID);
                if (p10UserProfile == null)
                {
                    pLD.ResultsParameterLightingDomain.fE_m = 300f;
                }
                else if (pZone.BoundaryCondition.bUseAlternativeValueForMaintenanceIlluminance)
                {
                    if (p10UserProfile.fE_m_Alternative > 0.1f)
                    {
                        pLD.ResultsParameterLightingDomain.fE_m = p10UserProfile.fE_m_Alternative;
                    }
                    else
                    {
                        pLD.ResultsParameterLightingDomain.fE_m = p10UserProfile.fE_m;
                    }
                }
                else
                {
                    pLD.ResultsParameterLightingDomain.fE_m = p10UserProfile.fE_m;
                }
            }
        }
    }
}
