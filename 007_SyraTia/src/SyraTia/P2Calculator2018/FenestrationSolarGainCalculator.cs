/*
 * Computes the effective total energy transmittance of a fenestration system for four cases
 * (summer and winter, each for heating and cooling) and adds the resulting solar gains to the
 * monthly balances of an unheated zone. The gain method first calls the transmittance method,
 * which fills the four P2EffectiveTotalEnergyTransmittance objects held in the system's results,
 * and then reads their fValue and fg_tot. Transmittance combines a shading factor F_s chosen by
 * the building-shading mode, a g value chosen by building type and season, and a formula chosen by
 * the solar protection type. Parameter lookups and warnings go through theAdditionalInterfaces.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P2HeatingCooling;
using DIN18599DataModel.DIN18599Utilities;
namespace SyraTia.P2Calculator2018
{
    /// <summary>
    /// Radiation calculator whose two overrides work as a pair: the gain method depends on the
    /// transmittance results written just before it.
    /// </summary>
    internal class FenestrationSolarGainCalculator : DIN18599P2Calculator.P2CalculatorRadiation
    {
        /// <summary>
        /// Hands kn to the base class; the methods below reach the parameter tables and the event
        /// sink through theAdditionalInterfaces.
        /// </summary>
        internal FenestrationSolarGainCalculator(BeldeRen.AdditionalInterfaces kn) : base(kn) { }

        /// <summary>
        /// Writes F_s, fg_tot, fa and fValue into the four transmittance objects of pResFS. These
        /// are references taken from pResFS, so every assignment below lands in the results object
        /// that callers read afterwards.
        /// </summary>
        protected internal override void DetermineEffectiveTransmission(DIN18599Building pBuild, P0Zone pZone, P0FenestrationSystem pFS, P2ResultsParameterFenestrationSystem pResFS)
        {
            P2EffectiveTotalEnergyTransmittance eg_summer_h = pResFS.g_eff_summer_heating;
            P2EffectiveTotalEnergyTransmittance eg_winter_h = pResFS.g_eff_winter_heating;
            P2EffectiveTotalEnergyTransmittance eg_summer_c = pResFS.g_eff_summer_cooling;
            P2EffectiveTotalEnergyTransmittance eg_winter_c = pResFS.g_eff_winter_cooling;

            // Any mode other than 0, 1 or 2 leaves all four F_s values as they were before this
            // call.
            switch (pFS.enumCalculationShadingByBuildings)
            {
                case 0:
                    eg_summer_h.F_s.fValue = 1.0f;
                    eg_winter_h.F_s.fValue = 1.0f;
                    eg_summer_c.F_s.fValue = 1.0f;
                    eg_winter_c.F_s.fValue = 1.0f;
                    break;
                case 1:
                    eg_summer_h.F_s.fValue = 0.9f;
                    eg_winter_h.F_s.fValue = 0.9f;
                    eg_summer_c.F_s.fValue = 0.9f;
                    eg_winter_c.F_s.fValue = 0.9f;
                    break;
                case 2:
                    // With mode 2 but no obstruction data, the same fixed 0.9 as mode 1 is used.
                    if (pFS.Obstruction == null)
                    {
                        eg_summer_h.F_s.fValue = 0.9f;
                        eg_winter_h.F_s.fValue = 0.9f;
                        eg_summer_c.F_s.fValue = 0.9f;
                        eg_winter_c.F_s.fValue = 0.9f;
                    }
                    else
                    {
                        // These two locals are reused by all three lookups; in each, the first ref
                        // output feeds both summer objects and the second feeds both winter
                        // objects.
                        float fF_h = 0, fF_v = 0;
                        theAdditionalInterfaces.theP2MethodParameters.Get_fF_h(pFS.Obstruction.fgamma_V_lV, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref fF_h, ref fF_v);
                        eg_summer_h.F_s.fF_h = fF_h;
                        eg_winter_h.F_s.fF_h = fF_v;
                        eg_summer_c.F_s.fF_h = fF_h;
                        eg_winter_c.F_s.fF_h = fF_v;

                        // Overwrites fF_h and fF_v from the previous lookup, which were already
                        // copied into the F_s objects.
                        theAdditionalInterfaces.theP2MethodParameters.Get_fF_0(pFS.Obstruction.fgamma_V_hA, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref fF_h, ref fF_v);
                        eg_summer_h.F_s.fF_O = fF_h;
                        eg_winter_h.F_s.fF_O = fF_v;
                        eg_summer_c.F_s.fF_O = fF_h;
                        eg_winter_c.F_s.fF_O = fF_v;


                        // Only the larger of the left and right angles enters the fF_f lookup.
                        float maxAngle = pFS.Obstruction.fgamma_V_vA_left;
                        if (maxAngle < pFS.Obstruction.fgamma_V_vA_right)
                            maxAngle = pFS.Obstruction.fgamma_V_vA_right;

                        theAdditionalInterfaces.theP2MethodParameters.Get_fF_f(maxAngle, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref fF_h, ref fF_v);
                        eg_summer_h.F_s.fF_f = fF_h;
                        eg_winter_h.F_s.fF_f = fF_v;
                        eg_summer_c.F_s.fF_f = fF_h;
                        eg_winter_c.F_s.fF_f = fF_v;

                        // Large components average the three partial factors, others take the
                        // smallest. For example 0.8, 0.9 and 0.7 give 0.8 as an average but 0.7 as
                        // a minimum.
                        if (pFS.ContainedIn.bIsLargeComponent)
                        {
                            eg_summer_h.F_s.fValue = (eg_summer_h.F_s.fF_f + eg_summer_h.F_s.fF_h + eg_summer_h.F_s.fF_O) / 3.0f;
                            eg_winter_h.F_s.fValue = (eg_winter_h.F_s.fF_f + eg_winter_h.F_s.fF_h + eg_winter_h.F_s.fF_O) / 3.0f;
                            eg_summer_c.F_s.fValue = (eg_summer_c.F_s.fF_f + eg_summer_c.F_s.fF_h + eg_summer_c.F_s.fF_O) / 3.0f;
                            eg_winter_c.F_s.fValue = (eg_winter_c.F_s.fF_f + eg_winter_c.F_s.fF_h + eg_winter_c.F_s.fF_O) / 3.0f;
                        }
                        else
                        {
                            eg_summer_h.F_s.fValue = Utilities.GetMin3Vals(eg_summer_h.F_s.fF_f, eg_summer_h.F_s.fF_h, eg_summer_h.F_s.fF_O);
                            eg_winter_h.F_s.fValue = Utilities.GetMin3Vals(eg_winter_h.F_s.fF_f, eg_winter_h.F_s.fF_h, eg_winter_h.F_s.fF_O);
                            eg_summer_c.F_s.fValue = Utilities.GetMin3Vals(eg_summer_c.F_s.fF_f, eg_summer_c.F_s.fF_h, eg_summer_c.F_s.fF_O);
                            eg_winter_c.F_s.fValue = Utilities.GetMin3Vals(eg_winter_c.F_s.fF_f, eg_winter_c.F_s.fF_h, eg_winter_c.F_s.fF_O);
                        }
                    }
                    break;
            }

            // Four copies start equal so that the season-specific branch below can change the
            // winter and summer types independently.
            short enumTypeSolarProtectionWinterH = pFS.enumTypeSolarProtection;
            short enumTypeSolarProtectionSummerH = pFS.enumTypeSolarProtection;
            short enumTypeSolarProtectionWinterC = pFS.enumTypeSolarProtection;
            short enumTypeSolarProtectionSummerC = pFS.enumTypeSolarProtection;
            float fg_tot = pFS.fg_tot;

            // im Referenzgebäude [Tab. 2 DIN V 18599-4:2012-12] gilt: tageslichtabhängige Abschaltung des künstlichen Glare-Schutzes
            if (pBuild.IsReferenceBuilding && pFS.enumTypeSolarProtection != 0 && pFS.fg_tot_Reference > 0.001f)
                fg_tot = pFS.fg_tot_Reference;

            // This shared value stays in force unless the non-residential winter/summer branch
            // below replaces it.
            eg_summer_h.fg_tot = fg_tot;
            eg_winter_h.fg_tot = fg_tot;
            eg_summer_c.fg_tot = fg_tot;
            eg_winter_c.fg_tot = fg_tot;

            // Separate winter and summer shading is applied only in non-residential zones; in
            // residential zones the combined type and fg_tot are kept and a warning is raised
            // instead.
            if (pFS.bDifferentShadingSystemsForWinterAndSummer)
            {
                if (pZone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    enumTypeSolarProtectionWinterH = pFS.enumTypeSolarProtection_Winter;
                    enumTypeSolarProtectionSummerH = pFS.enumTypeSolarProtection_Summer;
                    enumTypeSolarProtectionWinterC = pFS.enumTypeSolarProtection_Winter;
                    enumTypeSolarProtectionSummerC = pFS.enumTypeSolarProtection_Summer;

                    if (pBuild.IsReferenceBuilding)
                    {
                        // For the reference building, any reference value below 0.01 falls back to
                        // the actual building's seasonal value, so an unset reference never yields
                        // a near-zero transmittance.
                        eg_summer_h.fg_tot = pFS.fg_tot_Reference_Summer;
                        if (eg_summer_h.fg_tot < 0.01f)
                            eg_summer_h.fg_tot = pFS.fg_tot_Summer;
                        eg_winter_h.fg_tot = pFS.fg_tot_Reference_Winter;
                        if (eg_winter_h.fg_tot < 0.01f)
                            eg_winter_h.fg_tot = pFS.fg_tot_Winter;
                        eg_summer_c.fg_tot = pFS.fg_tot_Reference_Summer;
                        if (eg_summer_c.fg_tot < 0.01f)
                            eg_summer_c.fg_tot = pFS.fg_tot_Summer;
                        eg_winter_c.fg_tot = pFS.fg_tot_Reference_Winter;
                        if (eg_winter_c.fg_tot < 0.01f)
                            eg_winter_c.fg_tot = pFS.fg_tot_Winter;
                    }
                    else
                    {
                        eg_summer_h.fg_tot = pFS.fg_tot_Summer;
                        eg_winter_h.fg_tot = pFS.fg_tot_Winter;
                        eg_summer_c.fg_tot = pFS.fg_tot_Summer;
                        eg_winter_c.fg_tot = pFS.fg_tot_Winter;
                    }
                }
                else
                {
                    if (theAdditionalInterfaces.theEvents != null)
                        theAdditionalInterfaces.theEvents.TriggerWarning(pBuild.strObjectID, pZone.strObjectID, pZone.strName, (short)24, "P2_Calculator_Warning_0031");
                }
            }

            // Type 2 is not allowed in residential zones, so the heating and cooling protection
            // types are reset when the winter one is 2.
            if (!pZone.ResultsParameterZone.bIsNonResidentialZone && enumTypeSolarProtectionWinterH == 2)
            {
                // The existing check tests only the winter heating type, but all four types are
                // reset together.
                enumTypeSolarProtectionWinterH = 0; enumTypeSolarProtectionSummerH = 0;
                enumTypeSolarProtectionWinterC = 0; enumTypeSolarProtectionSummerC = 0;
                if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuild.strObjectID, pZone.strObjectID, pZone.strName, (short)24, "P2_Calculator_Warning_0030");
            }

            
            // Type 0 uses the glazing g value, type 1 swaps in fg_tot, and any type outside 0 to 2
            // leaves fValue unchanged.
            switch (enumTypeSolarProtectionWinterH)
            {
                case 0:
                    eg_winter_h.fValue = eg_winter_h.F_s.fValue * pFS.fF_w * pResFS.fF_V * pResFS.fg;
                    break;

                case 1:
                    eg_winter_h.fValue = eg_winter_h.F_s.fValue * pFS.fF_w * pResFS.fF_V * eg_winter_h.fg_tot;
                    break;

                case 2:
                    // Get_fa returns two values; the winter objects store the second one (fgg) as
                    // fa, while the summer objects store the first.
                    float fa = 0, fgg = 0;
                    theAdditionalInterfaces.theP2MethodParameters.Get_fa(pFS, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref fa, ref fgg);
                    eg_winter_h.fa = fgg;
                    // F_s is applied only to the second term of the minimum. Example: fa 0.5,
                    // fg_tot 0.2, g 0.6 gives 0.4, F_s 0.9 gives 0.54, so 0.4 is kept and then
                    // multiplied by F_w and F_V.
                    eg_winter_h.fValue = pFS.fF_w * pResFS.fF_V * Math.Min((eg_winter_h.fa * eg_winter_h.fg_tot + (1.0f - eg_winter_h.fa) * pResFS.fg), eg_winter_h.F_s.fValue * pResFS.fg);

                    break;
            }

            switch (enumTypeSolarProtectionSummerH)
            {

                case 0:
                    eg_summer_h.fValue = eg_summer_h.F_s.fValue * pFS.fF_w * pResFS.fF_V * pResFS.fg;
                    break;

                case 1:
                    eg_summer_h.fValue = eg_summer_h.F_s.fValue * pFS.fF_w * pResFS.fF_V * eg_summer_h.fg_tot;
                    break;

                case 2:
                    float fa = 0, fgg = 0;
                    theAdditionalInterfaces.theP2MethodParameters.Get_fa(pFS, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref fa, ref fgg);

                    // Summer heating stores the first Get_fa output, unlike the winter case above.
                    eg_summer_h.fa = fa;
                    eg_summer_h.fValue = pFS.fF_w * pResFS.fF_V * Math.Min((eg_summer_h.fa * eg_summer_h.fg_tot + (1.0f - eg_summer_h.fa) * pResFS.fg), eg_summer_h.F_s.fValue * pResFS.fg);
                    break;
            }

            switch (enumTypeSolarProtectionWinterC)
            {
                case 0:
                    // Same three formulas as for winter heating, but reading the winter cooling
                    // object's F_s and fg_tot.
                    eg_winter_c.fValue = eg_winter_c.F_s.fValue * pFS.fF_w * pResFS.fF_V * pResFS.fg;
                    break;

                case 1:
                    eg_winter_c.fValue = eg_winter_c.F_s.fValue * pFS.fF_w * pResFS.fF_V * eg_winter_c.fg_tot;
                    break;

                case 2:
                    float fa = 0, fgg = 0;
                    theAdditionalInterfaces.theP2MethodParameters.Get_fa(pFS, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref fa, ref fgg);
                    // As for winter heating, the second Get_fa output is stored as fa.
                    eg_winter_c.fa = fgg;
                    eg_winter_c.fValue = pFS.fF_w * pResFS.fF_V * Math.Min((eg_winter_c.fa * eg_winter_c.fg_tot + (1.0f - eg_winter_c.fa) * pResFS.fg), eg_winter_c.F_s.fValue * pResFS.fg);
                    break;
            }

            switch (enumTypeSolarProtectionSummerC)
            {

                case 0:
                    eg_summer_c.fValue = eg_summer_c.F_s.fValue * pFS.fF_w * pResFS.fF_V * pResFS.fg;
                    break;

                case 1:
                    eg_summer_c.fValue = eg_summer_c.F_s.fValue * pFS.fF_w * pResFS.fF_V * eg_summer_c.fg_tot;
                    break;

                case 2:
                    float fa = 0, fgg = 0;
                    theAdditionalInterfaces.theP2MethodParameters.Get_fa(pFS, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref fa, ref fgg);

                    // As for summer heating, the first Get_fa output is stored as fa.
                    eg_summer_c.fa = fa;
                    eg_summer_c.fValue = pFS.fF_w * pResFS.fF_V * Math.Min((eg_summer_c.fa * eg_summer_c.fg_tot + (1.0f - eg_summer_c.fa) * pResFS.fg), eg_summer_c.F_s.fValue * pResFS.fg);
                    break;
            }

        }

        /// <summary>
        /// Adds this fenestration system's solar gains into the zone's unheated-zone balances using
        /// +=, so repeated calls for several systems accumulate into the same sums. pI_s must hold
        /// at least 12 monthly values.
        /// </summary>
        protected internal override void DetermineSolarHeatGainsViaFenestrationSystemsToOutside_UnheatedZone(DIN18599Building pBuild, P0Zone pZone, P0ConstructionElement pCE, P0FenestrationSystem pFS, float[] pI_s, float pF_v, float pI_s_MaxCooling_Jul, float pI_s_MaxCooling_Sept, bool pForEnEV)
        {
            P2ResultsParameterFenestrationSystem pResFS = pFS.ResultsParameter;

            // Must run first: the lines below read fValue and fg_tot written by this call.
            DetermineEffectiveTransmission(pBuild, pZone, pFS, pResFS);

            float fF_F = 0.7f; // Defaultmäßig wird von einen Rahmenanteil von 0,7 (also Glasanteil von 30%) ausgegangen.
            // Values at or below 0.0001 count as unset and keep the default.
            if (pFS.Window.fF_F > 0.0001f)
                fF_F = pFS.Window.fF_F;

            float fSum_Phi_S_u_summer_h, fSum_Phi_S_u_winter_h, fSum_Phi_S_u_monat, fSum_Phi_S_u_monat_c, fSum_Phi_S_u_summer_c, fSum_Phi_S_u_winter_c;
            // Common factor for all gains below; it grows linearly with the area pFS.fA and the
            // factor fF_F.
            float fg_Horizontalequator = pFS.fA * fF_F * 0.001f;

            //min. Sonneneintragsleistung im Sommer bei einem unbeheizen Raum
            if (pZone.P2Results.Theta_u_c != null)
            {
                // The July and September maximum-cooling sums use fg_tot together with pF_v rather
                // than the full effective fValue; both are skipped when the zone has no cooling
                // results.
                pZone.P2Results.Theta_u_c.theta_u_c_Max_CoolingPower_July.Phi_U.fSum_Phi_S_u += fg_Horizontalequator * pF_v * pResFS.g_eff_summer_cooling.fg_tot * pI_s_MaxCooling_Jul;
                pZone.P2Results.Theta_u_c.theta_u_c_Max_CoolingPower_September.Phi_U.fSum_Phi_S_u += fg_Horizontalequator * pF_v * pResFS.g_eff_summer_cooling.fg_tot * pI_s_MaxCooling_Sept;
            }

            // Season-and-mode factors computed once before the loop; each month only multiplies
            // one of them by its own pI_s value.
            fSum_Phi_S_u_summer_h = fg_Horizontalequator * pResFS.g_eff_summer_heating.fValue * 24f;
            fSum_Phi_S_u_summer_c = fg_Horizontalequator * pResFS.g_eff_summer_cooling.fValue * 24f;
            fSum_Phi_S_u_winter_h = fg_Horizontalequator * pResFS.g_eff_winter_heating.fValue * 24f;
            fSum_Phi_S_u_winter_c = fg_Horizontalequator * pResFS.g_eff_winter_cooling.fValue * 24f;

            for (short iMonth = 0; iMonth < 12; iMonth++)
            {
                // Indices 0 to 2 and 9 to 11 use the winter factors; indices 3 to 8 use the summer
                // factors.
                if (iMonth < 3 || iMonth > 8)
                {
                    fSum_Phi_S_u_monat = fSum_Phi_S_u_winter_h * pI_s[iMonth];
                    fSum_Phi_S_u_monat_c = fSum_Phi_S_u_winter_c * pI_s[iMonth];
                }
                else
                {
                    fSum_Phi_S_u_monat = fSum_Phi_S_u_summer_h * pI_s[iMonth];
                    fSum_Phi_S_u_monat_c = fSum_Phi_S_u_summer_c * pI_s[iMonth];
                }
                // Theta_u_h is used without a null check, so the heating results must exist before
                // this method runs.
                pZone.P2Results.Theta_u_h.theta_u_h[iMonth].Phi_U.fSum_Phi_S_u += fSum_Phi_S_u_monat;

                // Cooling sums are filled only when cooling results exist, which matches the guard
                // on the maximum-cooling values above.
                if (pZone.P2Results.Theta_u_c != null)
                    pZone.P2Results.Theta_u_c.theta_u_c[iMonth].Phi_U.fSum_Phi_S_u += fSum_Phi_S_u_monat_c;
            }
        }
    }
}
