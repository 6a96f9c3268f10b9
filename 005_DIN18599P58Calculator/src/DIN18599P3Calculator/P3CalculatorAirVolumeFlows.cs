/*
 * Recomputes, month by month, the mechanical supply-air flow a variable-volume zone needs to cover
 * its ventilation sink or source, and stores flow sums and maximum flows in the zone's
 * air-conditioning results. Usage-day months are always processed. Non-usage-day months are
 * processed only when the zone has non-operating times and its ventilation keeps running during
 * them. On the first run, a maximum flow is derived from the zone's peak cooling power and becomes
 * the zone's design supply and extract flow. Later runs reuse the monthly maximum stored on the
 * first run.
 */
using System;
using BeldeRen;
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P2HeatingCooling;
using DIN18599DataModel.P3AirConditioning;

namespace DIN18599P3Calculator
{
    class P3CalculatorAirVolumeFlows
    {
        protected internal virtual void Update_Vdot_mech_b_m_VVS(DIN18599Building pBuilding, P0Zone pZone, bool pIsFirstRun)
        {
            P0ZoneVentilation lVent = pZone.ZoneVentilation;
            P3ResultsZone lResults = pZone.P3Results;
            P2ResultsSinksAndSources lSources;
            float lfAux_1;
            // Daily operating value from the user profile. It multiplies the flows when the sums
            // are formed and is part of the divisor for the extra flow.
            float fThetaSup_lt = pZone.BoundaryCondition.UserProfile.ft_v_op_d;
            float lfAux_2;

            bool bIncludeUnheatedTimes = pZone.bHasNonOperatingTimes && 
                !pZone.ResultsParameterZone.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes;

            P3ACResultDetailsZone pResults;

            Boolean lMissingDesignAirFlows = false;
            bool lAirExtractLikeAirSupplay;
            float lVdotMax = 0f;
            // An extract design flow below 0.0001 counts as absent, and the extract figures then
            // copy the supply figures.
            if (lVent.MechanicalVentilationForNonResZone.fVdot_ac_ABL_Design < 0.0001f) lAirExtractLikeAirSupplay = true;
            else lAirExtractLikeAirSupplay = false;

            // in case of extract air design quantities are missing
            if (lVent.MechanicalVentilationForNonResZone.fVdot_ac_ZUL_Design < 0.0001f)
                lMissingDesignAirFlows = true;

            // Largest first-run maximum flow among the months processed so far.
            Single lvMax = 0f;
            for (Int16 i = 0; i < 12; i++)
            {
                pResults = lResults.ResultsAC_nutz[i];
                lSources = pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_nutz;
                #region _nutz

                if(pIsFirstRun)
                {
                    // First-run maximum flow from peak cooling power. For example, 3.4 × 1000 /
                    // (0.34 × (26 − 16)) gives 1000.
                    lVdotMax = (pZone.P2Results.Qdot_c_max.fQdot_c_max * 1000 / (0.34f * (pZone.BoundaryCondition.UserProfile.ftheta_i_c_setpoint - lSources.H_V.ftheta_V_mech)));
                    if (lvMax < lVdotMax) lvMax = lVdotMax;
                }
                else
                {
                    // Later runs read back the value that was stored for this month at the end of
                    // the first run.
                    lVdotMax = pResults.fVdot_mech_max_m;
                }

                #region Different variants of Vdot_ZUL

                //difference of air temperatures ventilation system and internal air
                lfAux_1 = 0.34f * (lSources.ftheta_i - lSources.H_V.ftheta_V_mech);
                lfAux_2 = pZone.ResultsParameterZone.d_nutz[i] ;

                // different variants of Vdot_ZUL are possible depending if pQdot_V is sink or source 
                // positive for source and negative for sinks ("entzugsverfahren")


                if (fThetaSup_lt * lfAux_1 != 0)
                {

                    // Adds to the base flow the extra flow needed to carry the sink or source
                    // value. For example, base 500, value 6.8, fThetaSup_lt 10 and lfAux_1 0.68
                    // give 500 + 6800 / 6.8 = 1500. The sum below always equals this flow ×
                    // fThetaSup_lt × lfAux_2, here 1500 × 10 × 20 = 300000.
                    pResults.fVdot_mech_m = pResults.fVdot_mech_b_m + ((P0ResultsBaseClass)lSources).fValue * 1000 / (fThetaSup_lt * lfAux_1);

                    pResults.fSumVdot_ZUL = (pResults.fVdot_mech_b_m * fThetaSup_lt + ((P0ResultsBaseClass)lSources).fValue * 1000 / lfAux_1) * lfAux_2;

                }
                else
                {
                    // A zero operating value or equal temperatures would make the divisor zero, so
                    // the flow stays at its base value.
                    pResults.fVdot_mech_m = pResults.fVdot_mech_b_m;
                    pResults.fSumVdot_ZUL = pResults.fVdot_mech_b_m * fThetaSup_lt * lfAux_2;
                }



                if (lAirExtractLikeAirSupplay)
                {
                    pResults.fVdot_ABL = pResults.fVdot_mech_m;
                    pResults.fSumVdot_ABL = pResults.fSumVdot_ZUL;
                }
                else
                {
                    // With an extract design flow, only the extract sum is set, and fVdot_ABL
                    // keeps its earlier value.
                    pResults.fSumVdot_ABL = (lVent.MechanicalVentilationForNonResZone.fVdot_ac_ABL_Design) * fThetaSup_lt * lfAux_2;
                }

                // Stored so that later runs can read it back instead of recomputing it.
                pResults.fVdot_mech_max_m = lVdotMax;

                #endregion
                #endregion

                #region _we

                if (bIncludeUnheatedTimes)
                {
                    pResults = lResults.ResultsAC_we[i];
                    lSources = pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_we;

                    #region Different variants of Vdot_ZUL

                    //difference of air temperatures ventilation system and internal air
                    lfAux_1 = 0.34f * (lSources.ftheta_i - lSources.H_V.ftheta_V_mech);
                    lfAux_2 = pZone.ResultsParameterZone.d_we[i] ;

                    // different variants of Vdot_ZUL are possible depending if pQdot_V is sink or source 
                    // positive for source and negative for sinks ("entzugsverfahren")


                    if (fThetaSup_lt * lfAux_1 != 0)
                    {
                        pResults.fVdot_mech_m = pResults.fVdot_mech_b_m +
                            ((P0ResultsBaseClass)lSources).fValue * 1000 / (fThetaSup_lt * lfAux_1);

                        pResults.fSumVdot_ZUL = (pResults.fVdot_mech_b_m * fThetaSup_lt + 
                            ((P0ResultsBaseClass)lSources).fValue * 1000 / lfAux_1) * lfAux_2;
                    }
                    else
                    {
                        pResults.fVdot_mech_m = pResults.fVdot_mech_b_m;
                        pResults.fSumVdot_ZUL = pResults.fVdot_mech_b_m * fThetaSup_lt * lfAux_2;
                    }



                    if (lAirExtractLikeAirSupplay)
                    {
                        pResults.fVdot_ABL = pResults.fVdot_mech_m;
                        pResults.fSumVdot_ABL = pResults.fSumVdot_ZUL;
                    }
                    else
                    {
                        // For non-usage days the extract sum uses the extract design flow, as on
                        // usage days.
                        pResults.fSumVdot_ABL = (lVent.MechanicalVentilationForNonResZone.fVdot_ac_ABL_Design) * fThetaSup_lt * lfAux_2;
                    }
                    // Non-usage-day months store the same maximum as the usage-day month.
                    pResults.fVdot_mech_max_m = lVdotMax;
                    #endregion


                }
                #endregion
                // for rooms with constant air flows
                if (pIsFirstRun)
                {
                    // Set in every month of the first run, so after month 12 both design flows
                    // equal the largest monthly maximum.
                    lResults.fVdot_ac_ZUL = lResults.fVdot_ac_ABL = lvMax;
                }
            }
        }
    }
}
