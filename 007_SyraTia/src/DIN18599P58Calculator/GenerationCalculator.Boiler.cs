/*
 * Monthly generator calculations for boilers, DHW boilers, solar DHW and heat-pump bins. The
 * heating path temporarily rewrites the boiler's additional type, fills its parameters, then
 * computes per-month operating efficiencies, loss rates and standby losses. It interpolates these
 * by load ratio fbeta_h into generation losses fQ_x, recoverable losses fQ_I_x and auxiliary
 * energy fQ_x_aux. The DHW path first derives a DHW efficiency, then applies the same kind of loss
 * model using daily full-load hours. Solar DHW takes external simulation data when present,
 * otherwise allocated collector heat; the two bin helpers return 2 or 1 depending on whether a bin
 * boundary is shared.
 */
using System;
using System.Security.Cryptography;
using DIN18599DataModel;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;

using static DIN18599DataModel.DIN18599Utilities.Utilities;
using static System.Math;

namespace DIN18599P58Calculator
{
    internal partial class GenerationCalculator : P58CalculatorGeneration
    {
        /// <summary>
        /// Writes every monthly result into pBoiler. fbeta_h, fQ_outg_h_g and fQ_outg_w_g are read
        /// as already set. ft_w_100 is written in this file only by Calculate_Boiler_DHW, so
        /// heating uses whatever values it holds when this runs.
        /// </summary>
        protected internal override void Calculate_Boiler_heating(P58HeatGeneratorBoilerComponent pBoiler, P5OperatingData pOP, P58GenerationUnit pUnit)
        {
            int[] iDaysPerMonth = new int[12];
            // The day counts are used only in the auxiliary energy step, to turn the annual usage
            // days fd_nutz_a into a monthly share.
            iDaysPerMonth = GetDaysPerMonth();

            //Typ für Biomasselkessel (Scheiteholz, Pellets, HackgutAutomat)
            short shBoilerTypeAdditional = ((P58HeatGeneratorBoiler)pBoiler.Generator).enumBoilerTypeAdditional;
            // For biomass boilers the burner type is put into enumBoilerTypeAdditional so that
            // Parameter_BoilerHeatingDHW sees it. The saved value is written back right after the
            // call, so the generator model keeps its own setting.
            if (((P58HeatGeneratorBoiler)pBoiler.Generator).enumBoilerType == (short)P58_enumBoilerType.Biomassekessel)
            {
                ((P58HeatGeneratorBoiler)pBoiler.Generator).enumBoilerTypeAdditional = (short)((P58HeatGeneratorBoiler)pBoiler.Generator).enumBiomassBurnerType;
            }

            //EnEV-Algo!!
            Parameter_BoilerHeatingDHW(pBoiler);

            //zurück!
            ((P58HeatGeneratorBoiler)pBoiler.Generator).enumBoilerTypeAdditional = shBoilerTypeAdditional;

            //EnEV-Erweiterungen
            pBoiler.ff_g_PM = theAdditionalInterfaces.theP58MethodParameters.Get_f_g_PM((short)pBoiler.enumPumpmanagement);

            //Im Bypassbetrieb entfällt der Bedarf zwischen 2 Generatoren umzuschalten
            if (pOP.Configuration.ff_d_PM > 0.99)
            {
                // A factor of 1 cancels the parallel-operation term further down: Q_x*1 +
                // Q_outg*(1-1) leaves Q_x unchanged.
                pBoiler.ff_g_PM = 1.0f;
            }

            //Auswertung der Belastungsgrade für die Plausibilitätsprüfung
            bool besterBelastungsgradMax = false;
            // Stops at the first month whose load ratio exceeds 1; one such month is enough to
            // raise the warning.
            for (short sh_Monat = 0; sh_Monat < 12; sh_Monat++)
            {
                if (pBoiler.fbeta_h[sh_Monat] > 1.0f)
                {
                    besterBelastungsgradMax = true;
                    break;
                }
            }
            //Ensure the correct warning message is shown
            if (besterBelastungsgradMax && (!(pBoiler.bQdot_N_Standard)))
            {
                // Only the warning code differs between the two branches (0002 for other objects,
                // 0001 for this ID); the text is the same. The warning is skipped when
                // bQdot_N_Standard is set.
                if (pBoiler.strObjectID != "EnEV_HeatUnit_Generator")
                {
                    // With no event sink attached, no warning is raised and the calculation goes
                    // on.
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerWarning(pBoiler.strObjectID, pBoiler.strName, 30, "P58_Calculator_Warning_0002",
                            "Standardkessel: Belastungsgrad > 1. 'Die Heizkesselleistung ist so festzulegen, dass sich immer Belastungsgrade beta_h kleiner gleich 1 ergeben.'");
                    }
                }
                else
                {
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerWarning(pBoiler.strObjectID, pBoiler.strName, 30, "P58_Calculator_Warning_0001",
                            "Standardkessel: Belastungsgrad > 1. 'Die Heizkesselleistung ist so festzulegen, dass sich immer Belastungsgrade beta_h kleiner gleich 1 ergeben.'");
                    }
                }
            }

            // One pass per month, index 0 to 11. fQ_outg_g is set for every month, but the loss
            // and auxiliary arrays only for months that pass the guard.
            for (short sh_Monat = 0; sh_Monat < 12; sh_Monat++)
            {
                // Skips months where the product of rated efficiency, rated power and part-load
                // ratio is not positive. For those months the loss and auxiliary arrays keep the
                // values they already had.
                if (pBoiler.feta_k_Pn * pBoiler.fQdot_N * pBoiler.fbeta_k_pl > 0.0f)
                {
                    //Kessel-Kessel-Wasserkanaltemperatur (für "pBoiler.feta_k_100_Betrieb" und "pBoiler.feta_k_pl_Betrieb[sh_Monat]")
                    float ftheta_HK = pOP.Monthly[sh_Monat].ftheta_HK;
                    float ftheta_HK_UESV = pOP.Monthly[sh_Monat].ftheta_HK_UESV;

                    //Biomasse - automatisch
                    if (pBoiler.bBiomassBoilerAutomatic == true)
                    {
                        // Automatic biomass boilers ignore the monthly circuit temperatures and
                        // use a fixed 70 for both.
                        ftheta_HK = 70.0f;
                        ftheta_HK_UESV = 70.0f;
                    }

                    // Full-load efficiency is shifted linearly by the gap between the test
                    // temperature and the operating temperature. Example: 0.90 + 0.001*(70-50) =
                    // 0.92.
                    pBoiler.feta_k_100_Betrieb[sh_Monat] = pBoiler.feta_k_Pn + pBoiler.fFaktor_G * (pBoiler.ftheta_g_test_100 - ftheta_HK_UESV);

                    // Berechnung der Kesselwärmebedarfe
                    if (pBoiler.bCondensingBoilerLiquid == true || pBoiler.bCondensingBoilerGas == true)
                    {
                        // Condensing boilers take the return temperature ftheta_RL_UESV; all
                        // others use the circuit temperature ftheta_HK.
                        pBoiler.feta_k_pl_Betrieb[sh_Monat] = pBoiler.feta_k_Pint + pBoiler.fFaktor_H * (pBoiler.ftheta_g_test_pl - pOP.Monthly[sh_Monat].ftheta_RL_UESV);
                    }
                    else
                    {
                        pBoiler.feta_k_pl_Betrieb[sh_Monat] = pBoiler.feta_k_Pint + pBoiler.fFaktor_H * (pBoiler.ftheta_g_test_pl - ftheta_HK);
                    }

                    // Loss rate at part load = (f_HsHi - eta)/eta * beta_pl * Qdot_N. Example:
                    // f_HsHi 1.11, eta 1.0, beta_pl 0.3, Qdot_N 20 gives 0.11*0.3*20 = 0.66.
                    pBoiler.fQdot_V_g_pl[sh_Monat] = ((float)((P58HeatGeneratorComponent)pBoiler).ff_HsHi - pBoiler.feta_k_pl_Betrieb[sh_Monat]) / pBoiler.feta_k_pl_Betrieb[sh_Monat] * pBoiler.fbeta_k_pl * ((P58HeatGeneratorComponent)pBoiler).fQdot_N;

                    pBoiler.fQdot_V_g_100[sh_Monat] = ((float)((P58HeatGeneratorComponent)pBoiler).ff_HsHi - pBoiler.feta_k_100_Betrieb[sh_Monat]) / pBoiler.feta_k_100_Betrieb[sh_Monat] * ((P58HeatGeneratorComponent)pBoiler).fQdot_N;

                    //Bereitschaftswärmeverlust
                    pBoiler.fq_B_theta_h[sh_Monat] = pBoiler.fq_B70 * (ftheta_HK_UESV - ((P58HeatGeneratorComponent)pBoiler).AmbientTemperature.ftheta_i[sh_Monat]) / 50.0f;

                    // The standby fraction q_B70 is scaled by (temperature - ambient)/50, so 70
                    // against 20 gives exactly q_B70. It then becomes power via Qdot_N/eta_Pn and
                    // the f_HsHi ratio.
                    pBoiler.fQdot_B_h[sh_Monat] = pBoiler.fq_B_theta_h[sh_Monat] * ((P58HeatGeneratorComponent)pBoiler).fQdot_N / pBoiler.feta_k_Pn * ((float)((P58HeatGeneratorComponent)pBoiler).ff_HsHi);

                    // Piecewise linear in beta. From 0 to beta_pl it runs from standby loss to
                    // part-load loss, and from beta_pl to 1 from part-load to full-load loss. The
                    // result is multiplied by daily heating hours minus DHW full-load hours.
                    // Example: beta 0.15, beta_pl 0.3, V_pl 0.66, B 0.2 gives 0.5*0.46+0.2 = 0.43
                    // per hour. A beta of exactly 0 falls through to 0.
                    if (((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] > 0 && ((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] <= pBoiler.fbeta_k_pl)
                    {
                        pBoiler.fQ_h_g_v[sh_Monat] = (((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] / pBoiler.fbeta_k_pl * (pBoiler.fQdot_V_g_pl[sh_Monat] - pBoiler.fQdot_B_h[sh_Monat]) + pBoiler.fQdot_B_h[sh_Monat]) * (pOP.Monthly[sh_Monat].ft_h_rL_d - pOP.Monthly[sh_Monat].ft_w_100);
                    }
                    else if (((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] <= 1.0f && ((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] > pBoiler.fbeta_k_pl)
                    {
                        pBoiler.fQ_h_g_v[sh_Monat] = ((((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] - pBoiler.fbeta_k_pl) / (1.0f - pBoiler.fbeta_k_pl) * (pBoiler.fQdot_V_g_100[sh_Monat] - pBoiler.fQdot_V_g_pl[sh_Monat]) + pBoiler.fQdot_V_g_pl[sh_Monat]) * (pOP.Monthly[sh_Monat].ft_h_rL_d - pOP.Monthly[sh_Monat].ft_w_100);
                    }
                    else if (((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] < 0.0f || ((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] > 1.0f)
                    {
                        // Outside 0..1 the upper segment is extended with the same formula as the
                        // middle branch.
                        pBoiler.fQ_h_g_v[sh_Monat] = ((((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] - pBoiler.fbeta_k_pl) / (1.0f - pBoiler.fbeta_k_pl) * (pBoiler.fQdot_V_g_100[sh_Monat] - pBoiler.fQdot_V_g_pl[sh_Monat]) + pBoiler.fQdot_V_g_pl[sh_Monat]) * (pOP.Monthly[sh_Monat].ft_h_rL_d - pOP.Monthly[sh_Monat].ft_w_100);
                    }
                    else
                    {
                        pBoiler.fQ_h_g_v[sh_Monat] = 0.0f;
                    }

                    //Verluste für Mehrgeneratorenanlagen nur DT3 Übergabe
                    if ((pOP.Configuration.bMultiGeneratorPlant == true) && (pUnit.enumMultiGeneratorPrinciple == (short)P58Enum_MultiGeneratorPrinciple.Up_to_four_Generators_heat_and_DHW) && (pBoiler.sMultiGeneratorSequence > 0) && (pBoiler.bWaterFlowSeparation == true))
                    {
                        // In a multi-generator plant with sequence number above 0 and water flow
                        // separation, the daily loss is also weighted by the load ratio. Otherwise
                        // it is simply multiplied by the heating days fd_h_rB.
                        pBoiler.ResultsEnergy.fQ_x[sh_Monat] = pBoiler.fQ_h_g_v[sh_Monat] * pOP.Monthly[sh_Monat].fd_h_rB * pBoiler.fbeta_h[sh_Monat];
                    }
                    else
                    {
                        pBoiler.ResultsEnergy.fQ_x[sh_Monat] = pBoiler.fQ_h_g_v[sh_Monat] * pOP.Monthly[sh_Monat].fd_h_rB;
                    }

                    //EnEV Paralelbetrieb
                    pBoiler.ResultsEnergy.fQ_x[sh_Monat] = pBoiler.ResultsEnergy.fQ_x[sh_Monat] * pBoiler.ff_g_PM + pBoiler.fQ_outg_h_g[sh_Monat] * (pBoiler.ff_g_PM - 1.0f);
                    // With ff_g_PM below 1, part of the delivered heat is taken off. Example:
                    // 0.9*Q_x - 0.1*Q_outg. A negative result is clipped to 0.
                    if (pBoiler.ResultsEnergy.fQ_x[sh_Monat] < 0)
                    {
                        pBoiler.ResultsEnergy.fQ_x[sh_Monat] = 0.0f;
                    }

                    // Berechnung der Kesselhilfsenergie
                    if (pBoiler.bAtmosphericGasBoiler == true)
                    {
                        // The recoverable share of standby loss is 0.5 for atmospheric gas boilers
                        // and 0.75 otherwise. It is used only for fQ_I_x below.
                        pBoiler.fq_s_theta_h[sh_Monat] = 0.5f * pBoiler.fq_B_theta_h[sh_Monat];
                    }
                    else
                    {
                        pBoiler.fq_s_theta_h[sh_Monat] = 0.75f * pBoiler.fq_B_theta_h[sh_Monat];
                    }

                    //Neu: Tagunterschreitung ohne Erzeuger keine Bereitschaftsverluste
                    if (pBoiler.fQ_outg_h_g[sh_Monat] <= 0.0001f)
                    {
                        // Runs after the clip, so a month with no heat delivered ends with zero
                        // losses whatever the earlier steps gave.
                        pBoiler.ResultsEnergy.fQ_x[sh_Monat] = 0.0f;
                    }

                    // Recoverable losses follow the same structure as fQ_x but use the standby
                    // fraction instead of the interpolated loss. Months without heating hours get
                    // 0.
                    if (pOP.Monthly[sh_Monat].ft_h_rL_d > 0.0001f)
                    {
                        if ((pOP.Configuration.bMultiGeneratorPlant == true) && (pUnit.enumMultiGeneratorPrinciple == (short)P58Enum_MultiGeneratorPrinciple.Up_to_four_Generators_heat_and_DHW) && (pBoiler.sMultiGeneratorSequence > 0) && (pBoiler.bWaterFlowSeparation == true))
                        {
                            // Same multi-generator condition and beta weighting as for fQ_x.
                            pBoiler.ResultsEnergy.fQ_I_x[sh_Monat] = (pBoiler.fq_s_theta_h[sh_Monat] * pBoiler.fQdot_N / pBoiler.feta_k_Pn) * (pOP.Monthly[sh_Monat].ft_h_rL_d - pBoiler.ft_w_100[sh_Monat]) * pOP.Monthly[sh_Monat].fd_h_rB * pBoiler.fbeta_h[sh_Monat];
                        }
                        else
                        {
                            pBoiler.ResultsEnergy.fQ_I_x[sh_Monat] = (pBoiler.fq_s_theta_h[sh_Monat] * pBoiler.fQdot_N / pBoiler.feta_k_Pn) * (pOP.Monthly[sh_Monat].ft_h_rL_d - pBoiler.ft_w_100[sh_Monat]) * pOP.Monthly[sh_Monat].fd_h_rB;
                        }
                    }
                    else
                    {
                        pBoiler.ResultsEnergy.fQ_I_x[sh_Monat] = 0.0f;
                    }
                    //Neu: Biomassenkessel mit automatischer Beschichtung beberücksichtigt Abtriebsverluste

                    if (pBoiler.bBiomassBoilerAutomatic == true && pBoiler.bBiomassBoilerAutomaticNoBufferStorage == true)
                    {
                        //Belastungsgrad des Kessels
                        if (((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] > 0.0001f)
                        {
                            // Ratio of part-load ratio to actual load. The next step caps it at 3.
                            // Example: beta_pl 0.3, beta_h 0.05 gives 6, capped to 3, so the
                            // part-load auxiliary power at most triples.
                            pBoiler.ff_beta_Bio[sh_Monat] = pBoiler.fbeta_k_pl / ((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat];
                        }
                        else
                        {
                            pBoiler.ff_beta_Bio[sh_Monat] = 0.0f;
                        }

                        // EnEV: Berücksichtigung eines Grenzwertes
                        pBoiler.fP_aux_pl_Bio_korr[sh_Monat] = pBoiler.fP_aux_Pint * Min(pBoiler.ff_beta_Bio[sh_Monat], 3.0f);
                    }
                    else
                    {
                        // Boilers that are not automatic biomass without buffer storage keep the
                        // plain part-load auxiliary power.
                        pBoiler.fP_aux_pl_Bio_korr[sh_Monat] = pBoiler.fP_aux_Pint;
                    }

                    // Auxiliary power uses the same piecewise interpolation; the middle segment
                    // includes beta exactly 1, which yields fP_aux_Pn.
                    if (((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] > 0 && ((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] <= pBoiler.fbeta_k_pl)
                    {
                        // The lower segment runs from idle power fP_aux_P0 at zero load to the
                        // corrected part-load power at beta_pl.
                        pBoiler.fP_h_g_aux[sh_Monat] = ((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] / pBoiler.fbeta_k_pl * (pBoiler.fP_aux_pl_Bio_korr[sh_Monat] - pBoiler.fP_aux_P0) + pBoiler.fP_aux_P0;
                    }
                    else if (((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] <= 1.0f && ((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] > pBoiler.fbeta_k_pl)
                    {
                        pBoiler.fP_h_g_aux[sh_Monat] = (((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] - pBoiler.fbeta_k_pl) / (1.0f - pBoiler.fbeta_k_pl) * (pBoiler.fP_aux_Pn - pBoiler.fP_aux_pl_Bio_korr[sh_Monat]) + pBoiler.fP_aux_pl_Bio_korr[sh_Monat];
                    }
                    else if (((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] < 0.0f || ((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] > 1.0f)
                    {
                        pBoiler.fP_h_g_aux[sh_Monat] = (((P58HeatGeneratorComponent)pBoiler).fbeta_h[sh_Monat] - pBoiler.fbeta_k_pl) / (1.0f - pBoiler.fbeta_k_pl) * (pBoiler.fP_aux_Pn - pBoiler.fP_aux_pl_Bio_korr[sh_Monat]) + pBoiler.fP_aux_pl_Bio_korr[sh_Monat];
                    }
                    else
                    {
                        pBoiler.fP_h_g_aux[sh_Monat] = 0.0f;
                    }

                    if (pBoiler.bBiomassBoilerAutomatic == false)
                    {
                        // After use, the corrected value is kept in the array only for automatic
                        // biomass boilers; all others store 0.
                        pBoiler.fP_aux_pl_Bio_korr[sh_Monat] = 0.0f;
                    }
                    //Berücksichtigung der Standzeiten für Standard-Algorithmus = Leerstand
                    pBoiler.ResultsEnergy.fQ_x_aux[sh_Monat] = pBoiler.fP_h_g_aux[sh_Monat] * (pOP.Monthly[sh_Monat].ft_h_rL - pBoiler.ft_w_100[sh_Monat] * (float)iDaysPerMonth[sh_Monat] * pOP.fd_nutz_a / 365.0f) + pBoiler.fP_aux_P0 * (24.0f * (float)iDaysPerMonth[sh_Monat] - pOP.Monthly[sh_Monat].ft_h_rL);

                    // The auxiliary energy just computed is running power over heating hours, less
                    // the month's share of DHW hours (ft_w_100 * days * fd_nutz_a/365). Idle power
                    // covers the remaining hours of the month. Example: 30 days and 400 heating
                    // hours leave 320 idle hours. Negative totals are clipped to 0.
                    if (pBoiler.ResultsEnergy.fQ_x_aux[sh_Monat] < 0.0f)
                    {
                        pBoiler.ResultsEnergy.fQ_x_aux[sh_Monat] = 0.0f;
                    }
                }

                // Total delivered heat is heating plus DHW output; this runs even for months
                // skipped by the guard.
                pBoiler.fQ_outg_g[sh_Monat] = pBoiler.fQ_outg_h_g[sh_Monat] + pBoiler.fQ_outg_w_g[sh_Monat];
            }
        }

        /// <summary>
        /// Per-month DHW results. Parameters come first because feta_k_Pn_w, used throughout, is
        /// set there.
        /// </summary>
        protected internal override void Calculate_Boiler_DHW(P58HeatGeneratorBoilerComponent pBoiler, P8OperatingData pOP)
        {
            ApplyBoilerDhwParameters(pBoiler, pOP);

            // Mean generator temperature is 40 for combined boilers or when fz is not positive.
            // Otherwise it is hour-weighted: fz hours at 50, the rest at 40. Example: fz 6 gives
            // (300+720)/24 = 42.5.
            if (pBoiler.bCombinedBoiler == true || pOP.fz <= 0.0f)
            {
                pBoiler.ftheta_g_m = 40.0f;
            }
            else
            {
                pBoiler.ftheta_g_m = (50.0f * pOP.fz + 40.0f * (24.0f - pOP.fz)) / 24.0f;
            }
            for (short sh_Monat = 0; sh_Monat < 12; sh_Monat++)
            {
                // Months with zero usage days, rated power or efficiency are left untouched.
                // Months with next to no DHW output get their losses and recoverable losses zeroed
                // at the end, while auxiliary energy stays.
                if (pBoiler.feta_k_Pn * pOP.Monthly[sh_Monat].fd_nutz * ((P58HeatGeneratorComponent)pBoiler).fQdot_N > 0.0f)
                {
                    // Daily full-load hours = monthly DHW output / (rated power * usage days).
                    // Example: 300/(20*30) = 0.5 h.
                    pBoiler.ft_w_100[sh_Monat] = pOP.Monthly[sh_Monat].fQ_w_outg / (((P58HeatGeneratorComponent)pBoiler).fQdot_N * pOP.Monthly[sh_Monat].fd_nutz);

                    //Bereitschaftswärmeverlust
                    pBoiler.fq_B_theta_w[sh_Monat] = pBoiler.fq_B70 * Max(0.0f, pBoiler.ftheta_g_m - ((P58HeatGeneratorComponent)pBoiler).AmbientTemperature.ftheta_i[sh_Monat]) / 50.0f;
                    // Standby loss is applied over the daily usage hours not spent at full load,
                    // with the temperature difference floored at 0.
                    pBoiler.fQ_B_w[sh_Monat] = pBoiler.fq_B_theta_w[sh_Monat] * ((P58HeatGeneratorComponent)pBoiler).fQdot_N / pBoiler.feta_k_Pn_w * (pOP.ft_nutz_d - pBoiler.ft_w_100[sh_Monat]) * ((float)((P58HeatGeneratorComponent)pBoiler).ff_HsHi);

                    // Full-load loss per usage day. In fQ_x it is counted on every usage day,
                    // while standby is counted only on usage days beyond the heating days fd_h_rB
                    // (floored at 0).
                    pBoiler.fQ_w_g_100[sh_Monat] = ((float)((P58HeatGeneratorComponent)pBoiler).ff_HsHi - pBoiler.feta_k_Pn_w) / pBoiler.feta_k_Pn_w * pOP.Monthly[sh_Monat].fQ_w_outg / pOP.Monthly[sh_Monat].fd_nutz;

                    ((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_x[sh_Monat] = pBoiler.fQ_w_g_100[sh_Monat] * pOP.Monthly[sh_Monat].fd_nutz + pBoiler.fQ_B_w[sh_Monat] * Max(0.0f, pOP.Monthly[sh_Monat].fd_nutz - pOP.Monthly[sh_Monat].fd_h_rB);
                    ((P58HeatGeneratorComponent)pBoiler).fQ_outg_g[sh_Monat] = pOP.Monthly[sh_Monat].fQ_w_outg;
                    ((P58HeatGeneratorComponent)pBoiler).fQ_outg_w_g[sh_Monat] = pOP.Monthly[sh_Monat].fQ_w_outg;

                    // Same 0.5/0.75 recoverable split as for heating. fQ_I_x adds standby on
                    // non-heating usage days and full-load hours on all usage days, and auxiliary
                    // energy mirrors this with fP_aux_Pn and fP_aux_P0.
                    if (pBoiler.bAtmosphericGasBoiler == true)
                    {
                        pBoiler.fq_s_theta_w[sh_Monat] = 0.5f * pBoiler.fq_B_theta_w[sh_Monat];
                    }
                    else
                    {
                        pBoiler.fq_s_theta_w[sh_Monat] = 0.75f * pBoiler.fq_B_theta_w[sh_Monat];
                    }
                    ((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_I_x[sh_Monat] = (pBoiler.fq_s_theta_w[sh_Monat] * ((P58HeatGeneratorComponent)pBoiler).fQdot_N / pBoiler.feta_k_Pn) * ((pOP.ft_nutz_d - pBoiler.ft_w_100[sh_Monat]) * Max(0.0f, pOP.Monthly[sh_Monat].fd_nutz - pOP.Monthly[sh_Monat].fd_h_rB) + pBoiler.ft_w_100[sh_Monat] * pOP.Monthly[sh_Monat].fd_nutz);

                    ((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_x_aux[sh_Monat] = pBoiler.fP_aux_Pn * pBoiler.ft_w_100[sh_Monat] * pOP.Monthly[sh_Monat].fd_nutz + pBoiler.fP_aux_P0 * (24.0f - pBoiler.ft_w_100[sh_Monat]) * Max(0.0f, pOP.Monthly[sh_Monat].fd_nutz - pOP.Monthly[sh_Monat].fd_h_rB);
                    //Neu: Tagunterschreitung ohne Erzeuger keine Bereitschaftsverluste
                    if (pOP.Monthly[sh_Monat].fQ_w_outg < 0.0001f)
                    {
                        ((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_I_x[sh_Monat] = 0.0f;
                        ((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_x[sh_Monat] = 0.0f;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the shared boiler parameter routine, then derives the DHW efficiency from the rated
        /// efficiency.
        /// </summary>
        protected internal void ApplyBoilerDhwParameters(P58HeatGeneratorBoilerComponent pBoiler, P8OperatingData pOP)
        {
            base.Parameter_BoilerHeatingDHW(pBoiler);

            float fBoilerFactorKForDHW = theAdditionalInterfaces.theP58MethodParameters.getBoilerFactorKForDHW(pBoiler);
            // Linear correction against a 50 reference. Example: 0.90 + 0.001*(50-45) = 0.905.
            pBoiler.feta_k_Pn_w = pBoiler.feta_k_Pn + fBoilerFactorKForDHW * (50.0f - pOP.ftheta_w_m);
        }

        /// <summary>
        /// Solar DHW only: heating-related outputs are set to zero in the allocated branch.
        /// </summary>
        protected internal override void Calculate_Solar_DHW(P58HeatGeneratorSolarComponent pSolar, P8OperatingData pOP, DIN18599Building pBuilding, bool bCombinedHeatingDHW = false)
        {
            P58HeatGeneratorSolar pGenerator = (P58HeatGeneratorSolar)pSolar.Generator;

            //AddUp
            if (pSolar.ExternalDataFromSimulation_DHW != null)
            {
                // AddUp is called before fValue is read in the next condition.
                pSolar.ExternalDataFromSimulation_DHW.AddUp();
            }

            // External data is used only when fValue is positive. In that case only fQ_w_sol is
            // written, capped by monthly demand.
            if (pSolar.ExternalDataFromSimulation_DHW != null && pSolar.ExternalDataFromSimulation_DHW.fValue > 0)
            {
                for (short sh_Monat = 0; sh_Monat < 12; sh_Monat++)
                {
                    pSolar.fQ_w_sol[sh_Monat] = Min(pSolar.ExternalDataFromSimulation_DHW[sh_Monat], pOP.Monthly[sh_Monat].fQ_w_outg);
                }
            }
            else
            {
                // Fills fQ_K_sol, read below; the second argument is passed as null.
                AllocateSolarHeat(pSolar, null, pOP, pBuilding);

                for (short sh_Monat = 0; sh_Monat < 12; sh_Monat++)
                {
                    pSolar.fQ_h_sol[sh_Monat] = 0.0f;
                    // Solar DHW heat cannot exceed demand. Example: 100 collected, 80 demand gives
                    // 80 and a DHW fraction of 1.
                    pSolar.fQ_w_sol[sh_Monat] = Min(pSolar.fQ_K_sol[sh_Monat], pOP.Monthly[sh_Monat].fQ_w_outg);
                    pSolar.fGeneratorFractionHeating[sh_Monat] = 0.0f;
                    pSolar.fGeneratorFractionDHW[sh_Monat] = pSolar.fQ_w_sol[sh_Monat] / pOP.Monthly[sh_Monat].fQ_w_outg;

                    // fQ_h_sol was just set to 0, so this branch reports no generation loss.
                    pSolar.ResultsEnergy.fQ_x[sh_Monat] = pSolar.fQ_h_sol[sh_Monat];
                    pSolar.fQ_outg_g[sh_Monat] = pOP.Monthly[sh_Monat].fQ_w_outg;
                    pSolar.fQ_outg_h_g[sh_Monat] = 0.0f;
                    pSolar.fQ_outg_w_g[sh_Monat] = pOP.Monthly[sh_Monat].fQ_w_outg;

                    // Auxiliary energy comes from external data when present. Otherwise it is 2.5%
                    // of solar heat when the standard flag is set (0.025*80 = 2), or else pump
                    // power times hours /1000 (50*100*0.001 = 5).
                    if (pSolar.ExternalDataFromSimulation_Aux_Heating != null)
                    {
                        pSolar.ResultsEnergy.fQ_x_aux[sh_Monat] = pSolar.ExternalDataFromSimulation_Aux_Heating[sh_Monat];
                    }
                    else if ((pGenerator.bQ_w_g_aux_Standard == true))
                    {
                        pSolar.ResultsEnergy.fQ_x_aux[sh_Monat] = 0.025f * pSolar.fQ_w_sol[sh_Monat];
                    }
                    else
                    {
                        pSolar.ResultsEnergy.fQ_x_aux[sh_Monat] = 0.001f * pSolar.fP_P_sol * pSolar.ft_P_sol[sh_Monat];
                    }

                }
            }
        }

        /// <summary>
        /// Returns 2 when the bin's ftheta_uG equals ftheta_HG or the previous bin's ftheta_oG,
        /// else 1. The ftheta_HG check comes first, so it applies to bin 0 too. Comparisons are
        /// exact float equality.
        /// </summary>
        protected internal float GetBinUpperFactor(P58HeatGeneratorHeatPumpComponent pHPComponent, short sh_Bin)
        {

            P58ResultsHeatPumpPerBin theBin = pHPComponent.bin[sh_Bin];

            if (theBin.ftheta_uG == pHPComponent.ftheta_HG)
            {
                return 2f;
            }

            if (sh_Bin == 0)
            {
                return 1f;
            }
            else
            {
                if (theBin.ftheta_uG == pHPComponent.bin[sh_Bin - 1].ftheta_oG)
                {
                    return 2f;
                }
                else
                {
                    return 1f;
                }
            }
        }

        /// <summary>
        /// Mirror of GetBinUpperFactor: checks ftheta_oG against ftheta_HG, then against the next
        /// bin's ftheta_uG. The last bin has no successor and gets 1 unless it matches ftheta_HG.
        /// </summary>
        protected internal float GetBinLowerFactor(P58HeatGeneratorHeatPumpComponent pHPComponent, short sh_Bin)
        {

            P58ResultsHeatPumpPerBin theBin = pHPComponent.bin[sh_Bin];

            if (theBin.ftheta_oG == pHPComponent.ftheta_HG)
            {
                return 2f;
            }

            if (sh_Bin == (pHPComponent.bin.Length - 1))
            {
                return 1f;
            }
            else
            {
                if (theBin.ftheta_oG == pHPComponent.bin[sh_Bin + 1].ftheta_uG)
                {
                    return 2f;
                }
                else
                {
                    return 1f;
                }
            }
        }
    }
}
