/*
 * Sets the lighting parameters of each lighting domain for the GEG variant of the calculation.
 * P4CalcGEG20 keeps the behaviour of P4Calc2018 and only stores a LightingDomainChecker as its
 * consistency checker. For one domain, the checker first resolves a user profile ID, taking the
 * zone's profile when the domain has none. From that profile it picks the maintenance factor fWF
 * and its correction fk_WF, the maintenance illuminance fE_m with profile-specific caps, the
 * constant-light-control factor fF_KL and the factor fk_VB. All results are written into
 * pLD.ResultsParameterLightingDomain after that object has been reset.
 */
using System;
using DIN18599DataModel.P0GeneralModel;
using static DIN18599DataModel.DIN18599Enumerations.P0Enums;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.P4Lighting;
using SyraTia.P4Calculator2018;
using BeldeRen;

namespace GalriMex.P4CalculatorGEG20
{
    /// <summary>
    /// P4CalcGEG20 determines the lighting power consumption, the artificial light time, 
    /// the heat, moisture and CO2 emissions due lighting and heat emissions of installed 
    /// lighting devices for each zone or lighting domain of a building ready for 
    /// calculation by P4 in DIN18599:2018-09.
    /// </summary>
    public class P4CalcGEG20 : P4Calc2018
    {
        /// <summary>
        /// m_CheckConsistency is assigned after the base constructor has run, so once construction
        /// ends this checker is the one the object holds.
        /// </summary>
        public P4CalcGEG20(BeldeRen.AdditionalInterfaces pAdditionalInterfaces) : base(pAdditionalInterfaces)
        {
            m_CheckConsistency = new LightingDomainChecker(pAdditionalInterfaces);
        }
    }

    internal class LightingDomainChecker : LightingConsistencyCheck
    {
        protected internal LightingDomainChecker(BeldeRen.AdditionalInterfaces pAdditionalInterfaces) : base(pAdditionalInterfaces) { }

        /// <summary>
        /// Results are filled in a fixed order: reset, resolve the profile ID, fWF/fk_WF, a capped
        /// illuminance m, fF_KL (which depends on fWF), the final fE_m and then fk_VB.
        /// </summary>
        protected internal override void CheckLightingDomainAndGetParameters(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding, P0Zone pZone, P4LightingDomain pLD)
        {
            string str = "";

            // The reset comes first so that the early return below leaves the domain with reset
            // results rather than values from an earlier run.
            pLD.ResultsParameterLightingDomain.Reset();

            str = pLD.strIDUserProfile;

            // A null or empty domain profile falls back to the zone's profile. The warning is
            // raised only for non-reference buildings, and only when an event sink exists.
            if (str == null || str == "")
            {

                if (!pBuilding.IsReferenceBuilding && theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pLD.strObjectID, pLD.strName, (short)DIN18599DataModel.DIN18599Enumerations.ENModelTrigger.TRIGGER_LIGHTNING_DOMAIN_HAS_NO_USER_PROFILE, "EnEV_Warning_0007");
                }
                // With no zone profile either, the method stops here and every result stays in its
                // reset state.
                if (pZone.BoundaryCondition.UserProfile == null)
                    return;
                str = pZone.BoundaryCondition.UserProfile.strObjectID;
            }

            // Kitchen and hall profiles get fWF 0.6 with fk_WF 1.33, and every other ID gets 0.8
            // with 1. The hall labels fall through to one shared assignment.
            switch (str)
            {
                case "u14_kitchen_in_nonresidental_buildings":
                    //gewerbliche Küche im Nicht-Wohngebäude
                    pLD.ResultsParameterLightingDomain.fWF = 0.6f;
                    pLD.ResultsParameterLightingDomain.fk_WF = 1.33f; //Default: 1.0f
                    break;
                case "u15_kitchen_prearrangement_storage":
                    //gewerbliche Küche + Vorbereitung + Lagerung
                    pLD.ResultsParameterLightingDomain.fWF = 0.6f;
                    pLD.ResultsParameterLightingDomain.fk_WF = 1.33f; //Default: 1.0f
                    break;
                case "u22_workshop_assembly_production":                     
                case "u22_1_CommercialAndIndustrialHall_RoughWork":
                    //Gewerbliche Halle–Grobe Arbeit
                case "u22_2_CommercialAndIndustrialHall_MediumWork":
                    //Gewerbliche Halle–Mittlere Arbeit
                case "u22_2_CommercialAndIndustrialHall_FineWork":
                    //Gewerbliche Halle–Feine Arbeit                
                case "u22_3_CommercialAndIndustrialHall_FineWork":
                    //Gewerbliche Halle–Genaue Arbeit
                    pLD.ResultsParameterLightingDomain.fWF = 0.6f;
                    pLD.ResultsParameterLightingDomain.fk_WF = 1.33f; //Default: 1.0f
                    break;
                default:
                    pLD.ResultsParameterLightingDomain.fWF = 0.8f;
                    pLD.ResultsParameterLightingDomain.fk_WF = 1f;
                    break;
            }

            // An ID that is not found yields null, and the illuminance then defaults to 300.
            P10UserProfile selUserProfile = pBuilding.GetUserProfile(str);

            float m = 0f;

            if (selUserProfile == null)
            {
                m = 300f;
            }
            else
            {
                m = selUserProfile.fE_m;
            }

            // For standard u06 profiles, a positive design illuminance replaces the profile value
            // and the result is capped at 1500. For example, design 2000 gives 1500, while design
            // 0 with profile value 500 keeps 500.
            if (selUserProfile != null && selUserProfile.bIsStandardProfile && selUserProfile.strObjectID.StartsWith("u06"))
            {

                if (pLD.fE_m_design > 0)
                {
                    m = pLD.fE_m_design;
                }

                //Modifikation für u6*
                if (m > 1500f)
                    {
                        m = 1500f;
                    }
            }


            // For any u07 profile, standard or not, the same replacement applies with a cap of
            // 1000. For example, design 1200 gives 1000.
            if (selUserProfile != null && selUserProfile.strObjectID.StartsWith("u07"))
            {
                if (pLD.fE_m_design > 0)
                {
                    m = pLD.fE_m_design;
                }

                //Modifikation für u7
                if (m > 1000f)
                {
                    m = 1000f;
                }
            }

            pLD.ResultsParameterLightingDomain.fE_m = m;

            if (pLD.bHasConstantLightingControlMode)
            {
                // For example, fC_KLR 1 with fWF 0.8 gives 1 − 0.5·1·0.2 = 0.9, and with fWF 0.6
                // it gives 0.8. Results below 0.0001 fall back to 1.
                pLD.ResultsParameterLightingDomain.fF_KL = 1.0f - 0.5f * pLD.fC_KLR * (1.0f - pLD.ResultsParameterLightingDomain.fWF);
                if (pLD.ResultsParameterLightingDomain.fF_KL < 0.0001f)
                    pLD.ResultsParameterLightingDomain.fF_KL = 1.0f;
            }
            else
            {
                pLD.ResultsParameterLightingDomain.fF_KL = 1.0f;
            }


            // Wartungsbeleuchtungsstärke
            selUserProfile = pBuilding.GetUserProfile(str);
            // Every branch below rewrites fE_m, so the value stored above is replaced. A positive
            // design value is used as it is, except for standard u06 and all u07 profiles, which
            // keep the capped m. For example, u07 with design 1200 ends at 1000.
            if (pLD.fE_m_design > 0)
            {
                pLD.ResultsParameterLightingDomain.fE_m = pLD.fE_m_design;
                if (selUserProfile != null && ((selUserProfile.bIsStandardProfile && selUserProfile.strObjectID.StartsWith("u06")) || selUserProfile.strObjectID.StartsWith("u07")))
                    pLD.ResultsParameterLightingDomain.fE_m = m;
            }
            else
            {
                if (selUserProfile == null)
                {
                    pLD.ResultsParameterLightingDomain.fE_m = 300f;
                }
                else
                {
                    // When the zone asks for the alternative illuminance, fE_m_Alternative is used
                    // only if it exceeds 0.1. Otherwise the profile's regular fE_m applies.
                    if (pZone.BoundaryCondition.bUseAlternativeValueForMaintenanceIlluminance)
                    {
                        if (selUserProfile.fE_m_Alternative > 0.1f)
                        {
                            pLD.ResultsParameterLightingDomain.fE_m = selUserProfile.fE_m_Alternative;
                        }
                        else
                        {
                            pLD.ResultsParameterLightingDomain.fE_m = selUserProfile.fE_m;
                        }
                    }
                    else
                    {
                        pLD.ResultsParameterLightingDomain.fE_m = selUserProfile.fE_m;
                    }
                }
            }

            //künstlicher Beleuchtungszeit
            if (selUserProfile != null && selUserProfile.bIsNonResidential)
            {
                if (selUserProfile.fk_VB < 0.1f)
                {
                    pLD.ResultsParameterLightingDomain.fk_VB = 1.0f;
                    theAdditionalInterfaces.theEvents.TriggerWarning(pZone.strObjectID, pLD.strObjectID, pLD.strName, (short)DIN18599DataModel.DIN18599Enumerations.ENModelTrigger.TRIGGER_USER_PROFILE_INVALID_KFG, "P4_Calculator_Warning_0005");
                }
                else
                {
                    pLD.ResultsParameterLightingDomain.fk_VB = selUserProfile.fk_VB;
                }

            }
            else
            {
                pLD.ResultsParameterLightingDomain.fk_VB = 1.0f;
            }
        }
    }
}
