/*
 * For non-residential zones only, clears a lighting domain's result parameters and refills them.
 * It sets the maintenance factor and its correction, the constant-lighting factor, the maintained
 * illuminance and k_VB. Defaults stand in where design or user-profile values are missing. The
 * expenditure factor calculation below reads fWF from these results.
 */
using DIN18599P4Calculator;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P4Lighting;
using BeldeRen;
using SyraTia.P58Calculator2018;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
namespace SyraTia.P4Calculator2018
{
    class LightingConsistencyCheck : P4CheckConsistency
    {
        internal LightingConsistencyCheck(AdditionalInterfaces _additionalInterfaces)
            : base(_additionalInterfaces)
        {
        }

        protected internal override void CheckLightingDomainAndGetParameters(DIN18599Building pBuilding, P0Zone pZone, P4LightingDomain pLD)
        {

            // Residential zones return before the reset, so their result parameters keep whatever
            // they held.
            if (!pZone.ResultsParameterZone.bIsNonResidentialZone)
                return;

            pLD.ResultsParameterLightingDomain.Reset();

            // A design maintenance factor below 0.0001 counts as unset, giving 0.8 with correction
            // 1; otherwise the correction is 0.8 divided by the design value, so 0.67 gives about
            // 1.19.
            if (pLD.fWF_design < 0.0001f)
            {
                pLD.ResultsParameterLightingDomain.fWF = 0.8f;
                pLD.ResultsParameterLightingDomain.fk_WF = 1f;
            }
            else
            {
                pLD.ResultsParameterLightingDomain.fWF = pLD.fWF_design;
                pLD.ResultsParameterLightingDomain.fk_WF = 0.8f / pLD.fWF_design;
            }

            if (pLD.bHasConstantLightingControlMode)
            {
                // With fC_KLR 1 and fWF 0.8 this is 1 - 0.5 * 1 * 0.2 = 0.9; a result below 0.0001
                // falls back to 1.
                pLD.ResultsParameterLightingDomain.fF_KL = 1 - 0.5f * pLD.fC_KLR * (1 - pLD.ResultsParameterLightingDomain.fWF);
                if (pLD.ResultsParameterLightingDomain.fF_KL < 0.0001f)
                    pLD.ResultsParameterLightingDomain.fF_KL = 1f;
            }
            else
                pLD.ResultsParameterLightingDomain.fF_KL = 1f;

            P10UserProfile tUP = pBuilding.GetUserProfile(pLD.strIDUserProfile);
            // Precedence: a positive design illuminance, then 300 without a user profile, then the
            // profile's alternative value if the zone asks for it and it exceeds 0.1, else the
            // profile's own value.
            if (pLD.fE_m_design > 0)
                pLD.ResultsParameterLightingDomain.fE_m = pLD.fE_m_design;
            else if (tUP == null)
                pLD.ResultsParameterLightingDomain.fE_m = 300;
            else if (pZone.BoundaryCondition.bUseAlternativeValueForMaintenanceIlluminance)
            {
                if (tUP.fE_m_Alternative > 0.1)
                    pLD.ResultsParameterLightingDomain.fE_m = tUP.fE_m_Alternative;
                else
                    pLD.ResultsParameterLightingDomain.fE_m = tUP.fE_m;
            }
            else
                pLD.ResultsParameterLightingDomain.fE_m = tUP.fE_m;

            // k_VB stays 1 unless the profile is non-residential; a profile value below 0.1 is
            // replaced by 1 and raises a warning.
            if ((tUP != null) && tUP.bIsNonResidential == true)
                if (tUP.fk_VB < 0.1)
                {
                    pLD.ResultsParameterLightingDomain.fk_VB = 1;
                    theAdditionalInterfaces.theEvents.TriggerWarning(
                        pZone.strObjectID, pLD.strObjectID, pLD.strName, 28, "P4_Calculator_Warning_0005");
                }
                else
                    pLD.ResultsParameterLightingDomain.fk_VB = tUP.fk_VB;
            else
                pLD.ResultsParameterLightingDomain.fk_VB = 1;
        }
    }
}
