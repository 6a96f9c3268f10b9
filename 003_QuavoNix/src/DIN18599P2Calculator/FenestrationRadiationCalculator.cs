/*
 * Computes, for one fenestration system, the effective total energy transmittance for four cases
 * (summer and winter, each for heating and cooling), then uses it to add that window's solar gains
 * to an unheated zone's monthly balances. DetermineEffectiveTransmission runs in three steps. It
 * first sets the shading factor F_s from the building-shading mode. It then picks a total
 * transmittance fg_tot (real, reference or seasonal) and a solar protection type for each case.
 * Finally it combines these with pFS.fF_w, pResFS.fF_V and pResFS.fg into each case's fValue. The
 * unheated-zone method calls it first and then reads those fValue and fg_tot results from pResFS.
 * Invalid shading setups raise warnings through the optional event sink and are corrected or
 * ignored rather than stopping the calculation.
 */
using System;
using System.Linq;

using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P2HeatingCooling;

using BeldeRen;

namespace DIN18599P2Calculator
{
    /// <summary>
    /// Calculator for the radiation values of a Zone of a Gebaeude with DIN 18599:2011
    /// </summary>
    internal class FenestrationRadiationCalculator : P2CalculatorRadiation
    {
        /// <summary>
        /// Warning code used by both shading warnings below; only the message key tells them apart.
        /// </summary>
        private const short cWarningInvalidShadingConfiguration = 24;

        internal FenestrationRadiationCalculator(AdditionalInterfaces bu)
            : base(bu)
        {
        }

        /// <summary>
        /// Fills F_s, fg_tot, fa and fValue of the four transmittance results taken from pResFS,
        /// which later gain calculations read, so it must run before them.
        /// </summary>
        protected internal override void DetermineEffectiveTransmission(DIN18599Building pBuild, P0Zone pZone, P0FenestrationSystem pFS, P2ResultsParameterFenestrationSystem pResFS)
        {
            P2EffectiveTotalEnergyTransmittance g_eff_summer_heating = pResFS.g_eff_summer_heating;
            P2EffectiveTotalEnergyTransmittance g_eff_winter_heating = pResFS.g_eff_winter_heating;
            P2EffectiveTotalEnergyTransmittance g_eff_summer_cooling = pResFS.g_eff_summer_cooling;
            P2EffectiveTotalEnergyTransmittance g_eff_winter_cooling = pResFS.g_eff_winter_cooling;

            switch (pFS.enumCalculationShadingByBuildings)
            {
                // Mode 0 means no shading by buildings, so F_s is 1 in all four cases.
                case 0:
                    g_eff_summer_heating.F_s.fValue = 1.0f;
                    g_eff_winter_heating.F_s.fValue = 1.0f;
                    g_eff_summer_cooling.F_s.fValue = 1.0f;
                    g_eff_winter_cooling.F_s.fValue = 1.0f;
                    break;
                // Mode 1 applies a flat 0.9 to all four cases.
                case 1:
                    g_eff_summer_heating.F_s.fValue = 0.9f;
                    g_eff_winter_heating.F_s.fValue = 0.9f;
                    g_eff_summer_cooling.F_s.fValue = 0.9f;
                    g_eff_winter_cooling.F_s.fValue = 0.9f;
                    break;
                case 2:
                    // Mode 2 without obstruction data falls back to the same flat 0.9 as mode 1.
                    if (pFS.Obstruction == null)
                    {
                        g_eff_summer_heating.F_s.fValue = 0.9f;
                        g_eff_winter_heating.F_s.fValue = 0.9f;
                        g_eff_summer_cooling.F_s.fValue = 0.9f;
                        g_eff_winter_cooling.F_s.fValue = 0.9f;
                    }
                    else
                    {
                        // Each lookup overwrites both ref outputs, so they are copied into the
                        // four results before the next call. Summer values go to both summer cases
                        // and winter values to both winter cases.
                        float fF_Summer = 0.0f, fF_Winter = 0.0f;

                        theAdditionalInterfaces.theP2MethodParameters.Get_fF_h(pFS.Obstruction.fgamma_V_lV, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref fF_Summer, ref fF_Winter);
                        g_eff_summer_heating.F_s.fF_h = fF_Summer;
                        g_eff_winter_heating.F_s.fF_h = fF_Winter;
                        g_eff_summer_cooling.F_s.fF_h = fF_Summer;
                        g_eff_winter_cooling.F_s.fF_h = fF_Winter;

                        theAdditionalInterfaces.theP2MethodParameters.Get_fF_0(pFS.Obstruction.fgamma_V_hA, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref fF_Summer, ref fF_Winter);
                        g_eff_summer_heating.F_s.fF_O = fF_Summer;
                        g_eff_winter_heating.F_s.fF_O = fF_Winter;
                        g_eff_summer_cooling.F_s.fF_O = fF_Summer;
                        g_eff_winter_cooling.F_s.fF_O = fF_Winter;

                        // Only the larger of the left and right side angles feeds the side factor;
                        // for example, left 20 and right 35 passes 35.
                        float fgamma_V_vA = pFS.Obstruction.fgamma_V_vA_left;
                        if (fgamma_V_vA < pFS.Obstruction.fgamma_V_vA_right)
                        {
                            fgamma_V_vA = pFS.Obstruction.fgamma_V_vA_right;
                        }

                        theAdditionalInterfaces.theP2MethodParameters.Get_fF_f(fgamma_V_vA, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref fF_Summer, ref fF_Winter);
                        g_eff_summer_heating.F_s.fF_f = fF_Summer;
                        g_eff_winter_heating.F_s.fF_f = fF_Winter;
                        g_eff_summer_cooling.F_s.fF_f = fF_Summer;
                        g_eff_winter_cooling.F_s.fF_f = fF_Winter;

                        // Large components average the three partial factors, while others take
                        // the smallest; with fF_f 0.8, fF_h 0.9 and fF_O 1.0 that gives 0.9 versus
                        // 0.8.
                        if (pFS.ContainedIn.bIsLargeComponent)
                        {
                            g_eff_summer_heating.F_s.fValue = (g_eff_summer_heating.F_s.fF_f + g_eff_summer_heating.F_s.fF_h + g_eff_summer_heating.F_s.fF_O) / 3.0f;
                            g_eff_winter_heating.F_s.fValue = (g_eff_winter_heating.F_s.fF_f + g_eff_winter_heating.F_s.fF_h + g_eff_winter_heating.F_s.fF_O) / 3.0f;
                            g_eff_summer_cooling.F_s.fValue = (g_eff_summer_cooling.F_s.fF_f + g_eff_summer_cooling.F_s.fF_h + g_eff_summer_cooling.F_s.fF_O) / 3.0f;
                            g_eff_winter_cooling.F_s.fValue = (g_eff_winter_cooling.F_s.fF_f + g_eff_winter_cooling.F_s.fF_h + g_eff_winter_cooling.F_s.fF_O) / 3.0f;
                        }
                        else
                        {
                            g_eff_summer_heating.F_s.fValue = Utilities.GetMin3Vals(g_eff_summer_heating.F_s.fF_f, g_eff_summer_heating.F_s.fF_h, g_eff_summer_heating.F_s.fF_O);
                            g_eff_winter_heating.F_s.fValue = Utilities.GetMin3Vals(g_eff_winter_heating.F_s.fF_f, g_eff_winter_heating.F_s.fF_h, g_eff_winter_heating.F_s.fF_O);
                            g_eff_summer_cooling.F_s.fValue = Utilities.GetMin3Vals(g_eff_summer_cooling.F_s.fF_f, g_eff_summer_cooling.F_s.fF_h, g_eff_summer_cooling.F_s.fF_O);
                            g_eff_winter_cooling.F_s.fValue = Utilities.GetMin3Vals(g_eff_winter_cooling.F_s.fF_f, g_eff_winter_cooling.F_s.fF_h, g_eff_winter_cooling.F_s.fF_O);
                        }
                    }
                    break;
                // Any other mode leaves F_s as it already was in pResFS.
                default:
                    break;
            }

            // All four cases start with the common protection type; only non-residential zones
            // with seasonal systems replace them below.
            Int16 iSolarProtection_Winter_Heating = pFS.enumTypeSolarProtection;
            Int16 iSolarProtection_Summer_Heating = pFS.enumTypeSolarProtection;
            Int16 iSolarProtection_Winter_Cooling = pFS.enumTypeSolarProtection;
            Int16 iSolarProtection_Summer_Cooling = pFS.enumTypeSolarProtection;

            // A reference building uses fg_tot_Reference only when it is above 0.001; otherwise
            // the real fg_tot stays.
            float fgtot = pFS.fg_tot;
            if (pBuild.IsReferenceBuilding &&
                pFS.fg_tot_Reference > 0.001f)
            {
                fgtot = pFS.fg_tot_Reference;
            }

            g_eff_summer_heating.fg_tot = fgtot;
            g_eff_winter_heating.fg_tot = fgtot;
            g_eff_summer_cooling.fg_tot = fgtot;
            g_eff_winter_cooling.fg_tot = fgtot;

            // Seasonal shading systems only take effect in non-residential zones.
            if (pFS.bDifferentShadingSystemsForWinterAndSummer)
            {
                if (pZone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    iSolarProtection_Winter_Heating = pFS.enumTypeSolarProtection_Winter;
                    iSolarProtection_Summer_Heating = pFS.enumTypeSolarProtection_Summer;
                    iSolarProtection_Winter_Cooling = pFS.enumTypeSolarProtection_Winter;
                    iSolarProtection_Summer_Cooling = pFS.enumTypeSolarProtection_Summer;

                    // For a reference building, each seasonal reference value below 0.01 counts as
                    // unset and is replaced by the real value for that season.
                    if (pBuild.IsReferenceBuilding)
                    {
                        g_eff_summer_heating.fg_tot = pFS.fg_tot_Reference_Summer;
                        if (g_eff_summer_heating.fg_tot < 0.01f)
                        {
                            g_eff_summer_heating.fg_tot = pFS.fg_tot_Summer;
                        }

                        g_eff_winter_heating.fg_tot = pFS.fg_tot_Reference_Winter;
                        if (g_eff_winter_heating.fg_tot < 0.01f)
                        {
                            g_eff_winter_heating.fg_tot = pFS.fg_tot_Winter;
                        }

                        g_eff_summer_cooling.fg_tot = pFS.fg_tot_Reference_Summer;
                        if (g_eff_summer_cooling.fg_tot < 0.01f)
                        {
                            g_eff_summer_cooling.fg_tot = pFS.fg_tot_Summer;
                        }

                        g_eff_winter_cooling.fg_tot = pFS.fg_tot_Reference_Winter;
                        if (g_eff_winter_cooling.fg_tot < 0.01f)
                        {
                            g_eff_winter_cooling.fg_tot = pFS.fg_tot_Winter;
                        }
                    }
                    else
                    {
                        // Non-reference buildings take the seasonal values directly, with no check
                        // for zero.
                        g_eff_summer_heating.fg_tot = pFS.fg_tot_Summer;
                        g_eff_winter_heating.fg_tot = pFS.fg_tot_Winter;
                        g_eff_summer_cooling.fg_tot = pFS.fg_tot_Summer;
                        g_eff_winter_cooling.fg_tot = pFS.fg_tot_Winter;
                    }
                }
                else
                {
                    // A residential zone may not use seasonal systems, so the warning is raised
                    // and the common type and fg_tot set above stay in force. Without an event
                    // sink this case passes silently.
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerWarning(
                            pBuild.strObjectID,
                            pZone.strObjectID,
                            pZone.strName,
                            cWarningInvalidShadingConfiguration,
                            "P2_Calculator_Warning_0031");
                    }
                }
            }

            // Type 2 protection is not allowed in residential zones, so the heating and cooling
            // types drop back to 0. Checking only the winter
            // heating type is enough here, because residential zones never get separate seasonal
            // types.
            if (!pZone.ResultsParameterZone.bIsNonResidentialZone &&
                iSolarProtection_Winter_Heating == 2)
            {
                // After this downgrade, every case takes the type 0 path and uses the plain
                // glazing fg instead of fg_tot.
                iSolarProtection_Winter_Heating = 0;
                iSolarProtection_Summer_Heating = 0;
                iSolarProtection_Winter_Cooling = 0;
                iSolarProtection_Summer_Cooling = 0;

                if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerWarning(
                        pBuild.strObjectID,
                        pZone.strObjectID,
                        pZone.strName,
                        cWarningInvalidShadingConfiguration,
                        "P2_Calculator_Warning_0030");
                }
            }

            // Type 0 uses the plain glazing fg, and type 1 uses fg_tot; both are multiplied by
            // F_s, fF_w and fF_V. Any other value leaves fValue unchanged. The three switches
            // below repeat this for their own cases.
            switch (iSolarProtection_Winter_Heating)
            {
                case 0:
                    g_eff_winter_heating.fValue = g_eff_winter_heating.F_s.fValue * pFS.fF_w * pResFS.fF_V * pResFS.fg;
                    break;
                case 1:
                    g_eff_winter_heating.fValue = g_eff_winter_heating.F_s.fValue * pFS.fF_w * pResFS.fF_V * g_eff_winter_heating.fg_tot;
                    break;
                // Type 2 blends fg_tot and fg by the weight fa, capped by F_s·fg; for example, fa
                // 0.5, fg_tot 0.2, fg 0.6 and F_s 0.9 give min(0.4, 0.54) = 0.4, which is then
                // multiplied by fF_w and fF_V.
                case 2:
                    float fa = 0.0f, fC_s = 0.0f;
                    theAdditionalInterfaces.theP2MethodParameters.Get_fa(pFS, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref fa, ref fC_s);
                    g_eff_winter_heating.fa = fC_s;
                    g_eff_winter_heating.fValue = pFS.fF_w * pResFS.fF_V * Math.Min(g_eff_winter_heating.fa * g_eff_winter_heating.fg_tot + (1.0f - g_eff_winter_heating.fa) * pResFS.fg, g_eff_winter_heating.F_s.fValue * pResFS.fg);
                    break;
                default:
                    break;
            }

            switch (iSolarProtection_Summer_Heating)
            {
                case 0:
                    g_eff_summer_heating.fValue = g_eff_summer_heating.F_s.fValue * pFS.fF_w * pResFS.fF_V * pResFS.fg;
                    break;
                case 1:
                    g_eff_summer_heating.fValue = g_eff_summer_heating.F_s.fValue * pFS.fF_w * pResFS.fF_V * g_eff_summer_heating.fg_tot;
                    break;
                case 2:
                    float fa = 0.0f, fC_s = 0.0f;
                    theAdditionalInterfaces.theP2MethodParameters.Get_fa(pFS, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref fa, ref fC_s);
                    g_eff_summer_heating.fa = fa;
                    g_eff_summer_heating.fValue = pFS.fF_w * pResFS.fF_V * Math.Min(g_eff_summer_heating.fa * g_eff_summer_heating.fg_tot + (1.0f - g_eff_summer_heating.fa) * pResFS.fg, g_eff_summer_heating.F_s.fValue * pResFS.fg);
                    break;
                default:
                    break;
            }

            switch (iSolarProtection_Winter_Cooling)
            {
                case 0:
                    g_eff_winter_cooling.fValue = g_eff_winter_cooling.F_s.fValue * pFS.fF_w * pResFS.fF_V * pResFS.fg;
                    break;
                case 1:
                    g_eff_winter_cooling.fValue = g_eff_winter_cooling.F_s.fValue * pFS.fF_w * pResFS.fF_V * g_eff_winter_cooling.fg_tot;
                    break;
                case 2:
                    float fa = 0.0f, fC_s = 0.0f;
                    theAdditionalInterfaces.theP2MethodParameters.Get_fa(pFS, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref fa, ref fC_s);
                    g_eff_winter_cooling.fa = fC_s;
                    g_eff_winter_cooling.fValue = pFS.fF_w * pResFS.fF_V * Math.Min(g_eff_winter_cooling.fa * g_eff_winter_cooling.fg_tot + (1.0f - g_eff_winter_cooling.fa) * pResFS.fg, g_eff_winter_cooling.F_s.fValue * pResFS.fg);
                    break;
                default:
                    break;
            }

            switch (iSolarProtection_Summer_Cooling)
            {
                case 0:
                    g_eff_summer_cooling.fValue = g_eff_summer_cooling.F_s.fValue * pFS.fF_w * pResFS.fF_V * pResFS.fg;
                    break;
                case 1:
                    g_eff_summer_cooling.fValue = g_eff_summer_cooling.F_s.fValue * pFS.fF_w * pResFS.fF_V * g_eff_summer_cooling.fg_tot;
                    break;
                case 2:
                    float fa = 0.0f, fC_s = 0.0f;
                    theAdditionalInterfaces.theP2MethodParameters.Get_fa(pFS, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref fa, ref fC_s);
                    g_eff_summer_cooling.fa = fa;
                    g_eff_summer_cooling.fValue = pFS.fF_w * pResFS.fF_V * Math.Min(g_eff_summer_cooling.fa * g_eff_summer_cooling.fg_tot + (1.0f - g_eff_summer_cooling.fa) * pResFS.fg, g_eff_summer_cooling.F_s.fValue * pResFS.fg);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds the solar gains through one window of an unheated zone to that zone's monthly
        /// heating balances, to its cooling balances if they exist, and to the two peak-cooling
        /// sums.
        /// </summary>
        protected internal override void DetermineSolarHeatGainsViaFenestrationSystemsToOutside_UnheatedZone(
                DIN18599Building pBuild,
                P0Zone pZone, P0ConstructionElement pCE, P0FenestrationSystem pFS,
                float[] pI_s, float pF_v,
                float pI_s_MaxCooling_Jul, float pI_s_MaxCooling_Sept,
                bool pForEnEV)
        {
            P2ResultsParameterFenestrationSystem pResFS = pFS.ResultsParameter;

            // Must come first, because the gains below read the fValue and fg_tot values it writes
            // into pResFS.
            DetermineEffectiveTransmission(pBuild, pZone, pFS, pResFS);

            float fP_sol_summer_heating,
                fP_sol_winter_heating,
                fPhi_Sol;

            // The frame factor defaults to 0.7 when the window has none set, meaning a value of
            // 0.0001 or less.
            float fF_F = 0.7f;
            if (pFS.Window.fF_F > 0.0001f)
            {
                fF_F = pFS.Window.fF_F;
            }

            // For example, fA 10 with F_F 0.7 gives 10 × 0.7 × 0.001 = 0.007.
            float fA_F_in_m2 = pFS.fA * fF_F * 0.001f;

            // Cooling results exist only for some zones, hence the null checks. The peak sums use
            // summer-cooling fg_tot with pF_v rather than fValue, so they leave out F_s, fF_w and
            // fF_V.
            if (pZone.P2Results.Theta_u_c != null)
            {
                pZone.P2Results.Theta_u_c.theta_u_c_Max_CoolingPower_July.Phi_U.fSum_Phi_S_u += (fA_F_in_m2 * pF_v * pResFS.g_eff_summer_cooling.fg_tot * pI_s_MaxCooling_Jul);
                pZone.P2Results.Theta_u_c.theta_u_c_Max_CoolingPower_September.Phi_U.fSum_Phi_S_u += (fA_F_in_m2 * pF_v * pResFS.g_eff_summer_cooling.fg_tot * pI_s_MaxCooling_Sept);
            }

            // Per-season factor of area times effective transmittance times 24, later scaled by
            // each month's irradiance.
            fP_sol_summer_heating = fA_F_in_m2 * pResFS.g_eff_summer_heating.fValue * 24.0f;

            fP_sol_winter_heating = fA_F_in_m2 * pResFS.g_eff_winter_heating.fValue * 24.0f;

            // pI_s and theta_u_h each need at least 12 entries. Indices 0–2 and 9–11 use the
            // winter factor and 3–8 the summer one. The same gain goes to the heating and cooling
            // balances, and each call adds onto the earlier totals.
            for (short i = 0; i < 12; i++)
            {
                if (i < 3 || i > 8)
                {
                    fPhi_Sol = fP_sol_winter_heating * pI_s[i];
                    pZone.P2Results.Theta_u_h.theta_u_h[i].Phi_U.fSum_Phi_S_u += fPhi_Sol;
                    if (pZone.P2Results.Theta_u_c != null)
                    {
                        pZone.P2Results.Theta_u_c.theta_u_c[i].Phi_U.fSum_Phi_S_u += fPhi_Sol;
                    }
                }
                else
                {
                    fPhi_Sol = fP_sol_summer_heating * pI_s[i];
                    pZone.P2Results.Theta_u_h.theta_u_h[i].Phi_U.fSum_Phi_S_u += fPhi_Sol;
                    if (pZone.P2Results.Theta_u_c != null)
                    {
                        pZone.P2Results.Theta_u_c.theta_u_c[i].Phi_U.fSum_Phi_S_u += fPhi_Sol;
                    }
                }
            }
        }
    }
}
