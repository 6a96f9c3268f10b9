/*
 * Computes the monthly final electrical energy for a zone's supply and exhaust air fans. Results
 * go into the zone's P3Results: ResultsAC_nutz for usage days, and ResultsAC_we for the other days
 * when the linked unit keeps ventilation running outside operating times. Four methods cover
 * constant volume flow, time or usage controlled variable flow, variable flow over the entire
 * cooling case, and summed part-load cases. Each reads the same linked P7 unit from the zone's
 * mechanical ventilation results and returns at once when there is none. Fan power comes either
 * from a given specific fan power or from design pressure over efficiency; the variable-flow
 * methods split it into a constant share and a share scaling with the cube of the flow. Monthly
 * energy is power times daily operating time times days times 0.001, so flows, day counts and
 * part-load cases must be filled in before these run.
 */
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P3AirConditioning;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599Utilities;
using P7Cooling = DIN18599DataModel.P7Cooling;

namespace DIN18599P3Calculator
{
    /// <summary>
    /// The class has no fields; each method works only on the building, zone and unit objects
    /// passed in and reached through them.
    /// </summary>
    internal class P3CalculatorFinalEnergyAirTransportation
    {
        #region methods
        /// <summary>
        /// performs all calculations in Chapter 8.4.10
        /// </summary>
        /// <param name="pBuilding">building for which all calculations should be performed</param>
        /// <param name="pZone">zone for which all calculations should be performed</param>
        /// <remarks>
        /// @TestCoverage <font color="green">Tested on &gt;= Changeset 9</font>
        /// 	
        /// @MethodType Calculation
        /// </remarks>
        /// 
        protected internal virtual void Calculate_FinalEnergy_AirTransport_KVS(DIN18599Building pBuilding, P0Zone 
        pZone)
        {
            // Both locals come from the same ventilation results object, and the unit link may be
            // null, so it is tested before any unit field is read.
            P7Cooling.P7ACSystemUnit theUnit = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit;
            P3ResultsParameterMechanicalVentilationNonResidential theVentParams = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation;

            if (theUnit == null){
                return;
            }

            P3ResultsZone theResults = pZone.P3Results;
            P3ResultsACUnit theUnitResults = theUnit.P3ResultsForUnit;

            float fp_V_ZUL = 0f; // Spezifische elektrische Leistung des Fans (ZU)
            float fp_V_ABL = 0f; // Spezifische elektrische Leistung des Fans (AB)

            // A direction without air, or with neither a specific fan power above 0.0001 nor a
            // positive efficiency, keeps power 0 and so adds 0 energy in every month.
            if (theVentParams.bHasSupplyAir)
            {
                // A specific fan power wins over the pressure/efficiency route. Example: flow 3600
                // with fP_sfp_ZUL 1.8 gives 3600 * 1.8 / 3.6 = 1800. Without it, pressure 900 and
                // efficiency 0.6 give 3600 * 900 / 0.6 / 3600 = 1500.
                if (theUnit.fP_sfp_ZUL > 0.0001f)
                {
                    fp_V_ZUL = theResults.fVdot_ac_ZUL * theUnit.fP_sfp_ZUL / 3.6f;
                }
                else if (theUnit.feta_ZUL > 0f)
                {
                    fp_V_ZUL = theResults.fVdot_ac_ZUL * theUnit.fdelta_p_ac_ZUL / theUnit.feta_ZUL / 3600f;
                }
            }
            // Exhaust uses the same choice, with the design exhaust flow fVdot_ac_ABL and the
            // unit's exhaust values.
            if (theVentParams.bHasExhaustAir)
            {
                if (theUnit.fP_sfp_ABL > 0.0001f)
                {
                    fp_V_ABL = theResults.fVdot_ac_ABL * theUnit.fP_sfp_ABL / 3.6f;
                }
                else if (theUnit.feta_ABL > 0f)
                {
                    fp_V_ABL = theResults.fVdot_ac_ABL * theUnit.fdelta_p_ac_ABL / theUnit.feta_ABL / 3600f;
                }
            }

            /// <remark>
            /// Achtung, diese P3CalculatorFinalEnergyAirTransportConst kann bizarre Ergebnisse liefern, wenn t_op und d der Anlage und der
            /// Zone unterschiedlich sind! Der hier folgende Fix verhindert das.
            /// </remark>
            float ft_v_op_d = pZone.ResultsParameterZone.ft_v_op_d;
            P0MonthlyValue fd_nutz = pZone.ResultsParameterZone.d_nutz;
            P0MonthlyValue fd_we = pZone.ResultsParameterZone.d_we;
            // For a constant-volume unit, daily operating time and both day counts are taken from
            // the unit's results instead of the zone's, and all twelve months then use those
            // values.
            if (theUnit.bHasConstantVolumeFlow)
            {
                ft_v_op_d = theUnitResults.ft_v_op_d;
                fd_nutz = theUnitResults.d_nutz;
                fd_we = theUnitResults.d_we;
            }

            float fQ_v_E_ZUL, fQ_v_E_ABL;
            // Power is the same in every month, so monthly energy differs only by the day count.
            // Example: power 1800, ft_v_op_d 12 and 20 days give 1800 * 12 * 20 * 0.001 = 432.
            for (short mnth = 0; mnth < 12; mnth++)
            {
                theResults.ResultsAC_nutz[mnth].fP_V_ZUL_m = fp_V_ZUL;
                theResults.ResultsAC_nutz[mnth].fP_V_ABL_m = fp_V_ABL;
                fQ_v_E_ZUL = theResults.ResultsAC_nutz[mnth].fP_V_ZUL_m * ft_v_op_d * fd_nutz[mnth] * 0.001f;
                fQ_v_E_ABL = theResults.ResultsAC_nutz[mnth].fP_V_ABL_m * ft_v_op_d * fd_nutz[mnth] * 0.001f;
                theResults.ResultsAC_nutz[mnth].fQ_v_E_ZUL_m = fQ_v_E_ZUL;
                theResults.ResultsAC_nutz[mnth].fQ_v_E_ABL_m = fQ_v_E_ABL;
                // All three energy values are overwritten, not added to, so calling this again
                // gives the same results.
                theResults.ResultsAC_nutz[mnth].fQ_V_E_m = fQ_v_E_ZUL + fQ_v_E_ABL;

                // When the unit is switched off outside operating times, the ResultsAC_we entries
                // are not written and keep whatever they held before.
                if (!theUnit.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes)
                {
                    theResults.ResultsAC_we[mnth].fP_V_ZUL_m = fp_V_ZUL;
                    theResults.ResultsAC_we[mnth].fP_V_ABL_m = fp_V_ABL;
                    fQ_v_E_ZUL = theResults.ResultsAC_we[mnth].fP_V_ZUL_m * ft_v_op_d * fd_we[mnth] * 0.001f;
                    fQ_v_E_ABL = theResults.ResultsAC_we[mnth].fP_V_ABL_m * ft_v_op_d * fd_we[mnth] * 0.001f;
                    theResults.ResultsAC_we[mnth].fQ_v_E_ZUL_m = fQ_v_E_ZUL;
                    theResults.ResultsAC_we[mnth].fQ_v_E_ABL_m = fQ_v_E_ABL;
                    theResults.ResultsAC_we[mnth].fQ_V_E_m = fQ_v_E_ZUL + fQ_v_E_ABL;
                }
            }

        }

        /// <summary>
        /// Here the fan power is first found per unit of flow, and each month's power then follows
        /// that month's own flow through a partly cubic fan law. Energy uses the zone's schedule
        /// only.
        /// </summary>
        protected internal void Calculate_FinalEnergy_AirTransport_VVS_TimeOrUsageControlled(DIN18599Building pBuilding, P0Zone pZone)
        {
            P7Cooling.P7ACSystemUnit theUnit = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit;
            P3ResultsParameterMechanicalVentilationNonResidential theVentParams = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation;

            if (theUnit == null)
            {
                return;
            }

            P3ResultsZone theResults = pZone.P3Results;
            P3ResultsACUnit theUnitResults = theUnit.P3ResultsForUnit;
            
			// The source order matches the constant-volume case: sfp above 0.0001 first, then
			// pressure over efficiency, else 0. No flow is multiplied in yet.
			float fp_sfp_V_ZUL = 0f; // specific electrical power of fan (Supply air)
            float fp_sfp_V_ABL = 0f; // specific electrical power of fan (Exhaust air)

            if (theVentParams.bHasSupplyAir)
            {
                if (theUnit.fP_sfp_ZUL > 0.0001f)
                {
                    fp_sfp_V_ZUL = theUnit.fP_sfp_ZUL / 3.6f;
                }
                else if (theUnit.feta_ZUL > 0f)
                {
                    fp_sfp_V_ZUL = theUnit.fdelta_p_ac_ZUL / theUnit.feta_ZUL / 3600f;
                }
            }
            if (theVentParams.bHasExhaustAir)
            {
                if (theUnit.fP_sfp_ABL > 0.0001f)
                {
                    fp_sfp_V_ABL = theUnit.fP_sfp_ABL / 3.6f;
                }
                else if (theUnit.feta_ABL > 0f)
                {
                    fp_sfp_V_ABL = theUnit.fdelta_p_ac_ABL / theUnit.feta_ABL / 3600f;
                }
            }

            P3ACResultDetailsZone theMonthResults;
            bool boHasNonResidential = !theUnit.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes;
            // The factors are the constant share of fan power. 0.4 applies for the reference
            // building and whenever the unit has no usable pressures.
            float fFaktor_Zu = 0.4f, fFaktor_Ab = 0.4f;

            if (!pBuilding.IsReferenceBuilding)
            {
                // Both pressures must exceed 0.01, which also keeps the divisor away from zero.
                // The ratio is clamped into 0..1. Example: constant 300 and design 900 give 0.333.
                if (theUnit.fdelta_p_const_ZUL > 0.01f && theUnit.fdelta_p_ac_ZUL > 0.01f)
                {
                    fFaktor_Zu = theUnit.fdelta_p_const_ZUL / theUnit.fdelta_p_ac_ZUL;
                    if (fFaktor_Zu < 0f) fFaktor_Zu = 0f;
                    if (fFaktor_Zu > 1f) fFaktor_Zu = 1f;
                }
                if (theUnit.fdelta_p_const_ABL > 0.01f && theUnit.fdelta_p_ac_ABL > 0.01f)
                {
                    fFaktor_Ab = theUnit.fdelta_p_const_ABL / theUnit.fdelta_p_ac_ABL;
                    if (fFaktor_Ab < 0f) fFaktor_Ab = 0f;
                    if (fFaktor_Ab > 1f) fFaktor_Ab = 1f;
                }
            }

            for (short mth = 0; mth < 12; mth++)
            {
                theMonthResults = theResults.ResultsAC_nutz[mth];
                
				// P_ZUL
                if (theMonthResults.fVdot_mech_m > 0.1f)
                {
                    // Power = V * p * f + V^3 * p * (1 - f) / Vac^2, so at design flow it equals V
                    // * p. Example with f 0.4 and V at half of Vac: 0.2 + 0.075 = 0.275 of the
                    // full-flow power.
                    theMonthResults.fP_V_ZUL_m = theMonthResults.fVdot_mech_m * fp_sfp_V_ZUL * fFaktor_Zu
                        + theMonthResults.fVdot_mech_m * theMonthResults.fVdot_mech_m * theMonthResults.fVdot_mech_m 
                        * fp_sfp_V_ZUL * (1 - fFaktor_Zu) / (theResults.fVdot_ac_ZUL * theResults.fVdot_ac_ZUL);
                }
                else
                {
                    // A month flow of 0.1 or less counts as the fan standing still, so its power
                    // is 0.
                    theMonthResults.fP_V_ZUL_m = 0f;
                }

                // P_ABL
                if (theMonthResults.fVdot_ABL > 0.1f)
                {
                    // Exhaust power is driven by the month's fVdot_ABL, while supply uses
                    // fVdot_mech_m; each is scaled against its own design flow.
                    theMonthResults.fP_V_ABL_m = theMonthResults.fVdot_ABL * fp_sfp_V_ABL * fFaktor_Ab
                        + theMonthResults.fVdot_ABL * theMonthResults.fVdot_ABL * theMonthResults.fVdot_ABL
                        * fp_sfp_V_ABL * (1 - fFaktor_Ab) / (theResults.fVdot_ac_ABL * theResults.fVdot_ac_ABL);
                }
                else
                {
                    theMonthResults.fP_V_ABL_m = 0f;
                }

                // Energy here always uses the zone's d_nutz and ft_v_op_d, never the unit's
                // schedule as the constant-volume method may.
                theMonthResults.fQ_v_E_ZUL_m = theResults.ResultsAC_nutz[mth].fP_V_ZUL_m * pZone.ResultsParameterZone.d_nutz[mth] * pZone.ResultsParameterZone.ft_v_op_d * 0.001f;
                theMonthResults.fQ_v_E_ABL_m = theResults.ResultsAC_nutz[mth].fP_V_ABL_m * pZone.ResultsParameterZone.d_nutz[mth] * pZone.ResultsParameterZone.ft_v_op_d * 0.001f;
                // The two direction energies are overwritten, but the total is added onto the
                // value fQ_V_E_m already holds.
                theMonthResults.fQ_V_E_m += theMonthResults.fQ_v_E_ZUL_m + theMonthResults.fQ_v_E_ABL_m;


                
                // boHasNonResidential is true when the unit keeps running outside operating times;
                // only then are the ResultsAC_we entries computed.
                if (boHasNonResidential == true)
                {
                    theMonthResults = theResults.ResultsAC_we[mth];

                    if (theMonthResults.fVdot_mech_m > 0.1f)
                    {
                        theMonthResults.fP_V_ZUL_m = theMonthResults.fVdot_mech_m * fp_sfp_V_ZUL * fFaktor_Zu
                            + theMonthResults.fVdot_mech_m * theMonthResults.fVdot_mech_m * theMonthResults.fVdot_mech_m
                            * fp_sfp_V_ZUL * (1 - fFaktor_Zu) / (theResults.fVdot_ac_ZUL * theResults.fVdot_ac_ZUL);
                    }
                    else
                    {
                        theMonthResults.fP_V_ZUL_m = 0f;
                    }
                    if (theMonthResults.fVdot_ABL > 0.1f)
                    {
                        theMonthResults.fP_V_ABL_m = theMonthResults.fVdot_ABL * fp_sfp_V_ABL * fFaktor_Ab
                            + theMonthResults.fVdot_ABL * theMonthResults.fVdot_ABL * theMonthResults.fVdot_ABL
                            * fp_sfp_V_ABL * (1 - fFaktor_Ab) / (theResults.fVdot_ac_ABL * theResults.fVdot_ac_ABL);
                    }
                    else
                    {
                        theMonthResults.fP_V_ABL_m = 0f;
                    }

                    // In this branch the direction energies are added onto existing values, and
                    // the total then adds the accumulated direction values.
                    theMonthResults.fQ_v_E_ZUL_m += theMonthResults.fP_V_ZUL_m * pZone.ResultsParameterZone.d_we[mth] * pZone.ResultsParameterZone.ft_v_op_d * 0.001f;
                    theMonthResults.fQ_v_E_ABL_m += theMonthResults.fP_V_ABL_m * pZone.ResultsParameterZone.d_we[mth] * pZone.ResultsParameterZone.ft_v_op_d * 0.001f;
                    theMonthResults.fQ_V_E_m += theMonthResults.fQ_v_E_ZUL_m + theMonthResults.fQ_v_E_ABL_m;
                }
            }
        }

        /// <summary>
        /// Energy is computed directly from the month's summed flows and a weighted flow term,
        /// without a monthly power step. Direction and total values are overwritten.
        /// </summary>
        protected internal void Calculate_FinalEnergy_AirTransport_VVS_ForEntireCooling(DIN18599Building pBuilding, P0Zone pZone)
        {
            P7Cooling.P7ACSystemUnit theUnit = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit;
            P3ResultsParameterMechanicalVentilationNonResidential theVentParams = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation;

            if (theUnit == null)
            {
                return;
            }

            P3ResultsZone theResults = pZone.P3Results;
            P3ResultsACUnit theUnitResults = theUnit.P3ResultsForUnit;
            float fDeltaP_V_ZUL, fDeltaP_V_ABL;
			float fVdot_mech_m, fQ_V_E_m, fQ_v_E_ABL_m;
            P3ACResultDetailsZone theMonthResults;

            float fEpsilon;
            float fVdot_E_zul, fVdot_E_abl;
            // The squared design flows stay the same for every month and form the divisor of the
            // cubic share.
            float fVdotsquared_ZUL = theResults.fVdot_ac_ZUL * theResults.fVdot_ac_ZUL;
            float fVdotsquared_ABL = theResults.fVdot_ac_ABL * theResults.fVdot_ac_ABL;

            bool boHasNonResidential = !theUnit.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes;
            float fFaktor_Zu = 0.4f, fFaktor_Ab = 0.4f;
            if (!pBuilding.IsReferenceBuilding)
            {
                if (theUnit.fdelta_p_const_ZUL > 0.01f && theUnit.fdelta_p_ac_ZUL > 0.01f)
                {
                    fFaktor_Zu = theUnit.fdelta_p_const_ZUL / theUnit.fdelta_p_ac_ZUL;
                    if (fFaktor_Zu < 0f) fFaktor_Zu = 0f;
                    if (fFaktor_Zu > 1f) fFaktor_Zu = 1f;
                }
                if (theUnit.fdelta_p_const_ABL > 0.01f && theUnit.fdelta_p_ac_ABL > 0.01f)
                {
                    fFaktor_Ab = theUnit.fdelta_p_const_ABL / theUnit.fdelta_p_ac_ABL;
                    if (fFaktor_Ab < 0f) fFaktor_Ab = 0f;
                    if (fFaktor_Ab > 1f) fFaktor_Ab = 1f;
                }
            }

            for (short mth = 0; mth < 12; mth++)
            {
                theMonthResults = theResults.ResultsAC_nutz[mth];
                // The weighting blends 80 % of the month's flow with 20 % of the month's maximum
                // flow and squares the result. Example: 0.5 and 1.0 give (0.4 + 0.2)^2 = 0.36,
                // which then scales fSumVdot_ZUL.
                fEpsilon = 0.8f * theMonthResults.fVdot_mech_m + 0.2f * theMonthResults.fVdot_mech_max_m;
                fEpsilon *= fEpsilon;    // squared
                fVdot_E_zul = theMonthResults.fSumVdot_ZUL * fEpsilon;
                
                fEpsilon = 0.8f * theMonthResults.fVdot_ABL + 0.2f * theMonthResults.fVdot_mech_max_m;
                fEpsilon *= fEpsilon;    // squared                
                fVdot_E_abl = theMonthResults.fSumVdot_ABL * fEpsilon;

                // The constant part is 0 when feta_ZUL is 0. The guard on the next line covers only the
                // variable part.
                fDeltaP_V_ZUL = theUnit.feta_ZUL > 0f ? theUnit.fdelta_p_ac_ZUL * fFaktor_Zu / theUnit.feta_ZUL * theMonthResults.fSumVdot_ZUL/ 3600f * 0.001f : 0f;
                // Efficiency times squared design flow below 0.01 sets the cubic share to 0
                // instead of dividing by a near-zero value.
                if ( theUnit.feta_ZUL* fVdotsquared_ZUL < 0.01f)
                {
                    fVdot_mech_m = 0;
                }
                else
                {
                    // fVdot_mech_m holds the supply cubic-share energy here: p * (1 - f) / (eta *
                    // Vac^2) * weighted flow / 3600 * 0.001.
                    fVdot_mech_m = theUnit.fdelta_p_ac_ZUL * (1 - fFaktor_Zu) / (theUnit.feta_ZUL * fVdotsquared_ZUL) * fVdot_E_zul / 3600f * 0.001f;
                }
                theMonthResults.fQ_v_E_ZUL_m = fDeltaP_V_ZUL + fVdot_mech_m;

                // Exhaust repeats the supply steps with fFaktor_Ab, the exhaust efficiency and the
                // exhaust weighted flow.
                fDeltaP_V_ABL = theUnit.feta_ABL > 0f ? theUnit.fdelta_p_ac_ABL * fFaktor_Ab / theUnit.feta_ABL * theMonthResults.fSumVdot_ABL / 3600f * 0.001f : 0f;
                if ( theUnit.feta_ABL* fVdotsquared_ABL < 0.01f)
                {
                    fQ_v_E_ABL_m = 0;
                }
                else
                {
                    fQ_v_E_ABL_m = theUnit.fdelta_p_ac_ABL * (1 - fFaktor_Ab) / (theUnit.feta_ABL * fVdotsquared_ABL) * fVdot_E_abl / 3600f * 0.001f;
                }
                theMonthResults.fQ_v_E_ABL_m = fDeltaP_V_ABL + fQ_v_E_ABL_m;

                fQ_V_E_m = theMonthResults.fQ_v_E_ZUL_m + theMonthResults.fQ_v_E_ABL_m;
                theMonthResults.fQ_V_E_m = fQ_V_E_m;

                // Entries for the other days repeat the same steps with the ResultsAC_we month
                // data and the same factors.
                if (boHasNonResidential == true)
                {
                    theMonthResults = theResults.ResultsAC_we[mth];

                    fEpsilon = 0.8f * theMonthResults.fVdot_mech_m + 0.2f * theMonthResults.fVdot_mech_max_m;
                    fEpsilon *= fEpsilon;    // squared
                    fVdot_E_zul = theMonthResults.fSumVdot_ZUL * fEpsilon;
                
                    fEpsilon = 0.8f * theMonthResults.fVdot_ABL + 0.2f * theMonthResults.fVdot_mech_max_m;
                    fEpsilon *= fEpsilon;    // squared                
                    fVdot_E_abl = theMonthResults.fSumVdot_ABL * fEpsilon;

                    fDeltaP_V_ZUL = theUnit.feta_ZUL > 0f ? theUnit.fdelta_p_ac_ZUL * fFaktor_Zu / theUnit.feta_ZUL * theMonthResults.fSumVdot_ZUL / 3600f * 0.001f : 0f;
                    if (theUnit.feta_ZUL * fVdotsquared_ZUL < 0.01f)
                    {
                        fVdot_mech_m = 0;
                    }
                    else
                    {
                        fVdot_mech_m = theUnit.fdelta_p_ac_ZUL * (1 - fFaktor_Zu) / (theUnit.feta_ZUL * fVdotsquared_ZUL) * fVdot_E_zul / 3600f * 0.001f;
                    }
                    theMonthResults.fQ_v_E_ZUL_m = fDeltaP_V_ZUL + fVdot_mech_m;

                    fDeltaP_V_ABL = theUnit.feta_ABL > 0f ? theUnit.fdelta_p_ac_ABL * fFaktor_Ab / theUnit.feta_ABL * theMonthResults.fSumVdot_ABL / 3600f * 0.001f : 0f;
                    if (theUnit.feta_ABL * fVdotsquared_ABL < 0.01f)
                    {
                        fQ_v_E_ABL_m = 0;
                    }
                    else
                    {
                        fQ_v_E_ABL_m = theUnit.fdelta_p_ac_ABL * (1 - fFaktor_Ab) /( theUnit.feta_ABL * fVdotsquared_ABL) * fVdot_E_abl / 3600f * 0.001f;
                    }
                    theMonthResults.fQ_v_E_ABL_m = fDeltaP_V_ABL + fQ_v_E_ABL_m;

                    fQ_V_E_m = theMonthResults.fQ_v_E_ZUL_m + theMonthResults.fQ_v_E_ABL_m;
                    theMonthResults.fQ_V_E_m = fQ_V_E_m;
                }
            }
        }

        /// <summary>
        /// Energy is summed over the unit's part-load cases. Each case contributes its monthly
        /// mechanical operating time times the fan power at that case's flow. This is done for
        /// usage days and, if the unit runs outside operating times, for the other days. After the
        /// cases, the zone's monthly total joins both day types.
        /// </summary>
        protected internal void Calculate_FinalEnergy_AirTransport_PartLoad(DIN18599Building pBuilding, P0Zone pZone)
        {
            P7Cooling.P7ACSystemUnit theUnit = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit;
            P3ResultsParameterMechanicalVentilationNonResidential theVentParams = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation;

            if (theUnit == null)
            {
                return;
            }

            P3ResultsZone theResults = pZone.P3Results;
            P3ResultsACUnit theUnitResults = theUnit.P3ResultsForUnit;
            P3ACResultDetailsZone theMonthResults;            

            bool boHasNonResidential = !theUnit.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes;
            // -1 marks that no specific fan power is given; only values above 0.0001 are taken, so
            // the pressure/efficiency formula applies otherwise.
            float fp_V_ZUL_auslegung = -1, fp_V_ABL_auslegung = -1;
            float fDeltaP_V_ZUL, fDeltaP_V_ABL;

            float fVdotsquared_ZUL = theResults.fVdot_ac_ZUL * theResults.fVdot_ac_ZUL;
            float fVdotsquared_ABL = theResults.fVdot_ac_ABL * theResults.fVdot_ac_ABL;
            if (theUnit.fP_sfp_ZUL > 0.0001f)
            {
                fp_V_ZUL_auslegung = theUnit.fP_sfp_ZUL;
            }
            if (theUnit.fP_sfp_ABL > 0.0001f)
            {
                fp_V_ABL_auslegung = theUnit.fP_sfp_ABL;
            }
            float ft_v_mech_j;

            float fFaktor_Zu = 0.4f, fFaktor_Ab = 0.4f;
            if (!pBuilding.IsReferenceBuilding)
            {
                if (theUnit.fdelta_p_const_ZUL > 0.01f && theUnit.fdelta_p_ac_ZUL > 0.01f)
                {
                    fFaktor_Zu = theUnit.fdelta_p_const_ZUL / theUnit.fdelta_p_ac_ZUL;
                    if (fFaktor_Zu < 0) fFaktor_Zu = 0;
                    if (fFaktor_Zu > 1) fFaktor_Zu = 1;
                }
                if (theUnit.fdelta_p_const_ABL > 0.01f && theUnit.fdelta_p_ac_ABL > 0.01f)
                {
                    fFaktor_Ab = theUnit.fdelta_p_const_ABL / theUnit.fdelta_p_ac_ABL;
                    if (fFaktor_Ab < 0) fFaktor_Ab = 0;
                    if (fFaktor_Ab > 1) fFaktor_Ab = 1;
                }
            }

            for (short mth = 0; mth < 12; mth++)
            {
                // An empty PartLoadCases list adds nothing, so the month values keep what they
                // held before the monthly total is formed.
                foreach (P3PartLoadVolumeFlow theCase in theUnit.P3ResultsForUnit.PartLoadCases)
                {
                    // Powers are reset per case, so a direction without flow in this case adds 0
                    // instead of the previous case's power.
                    fDeltaP_V_ZUL = 0;
                    fDeltaP_V_ABL = 0;
                    theMonthResults = theResults.ResultsAC_nutz[mth];

                    ft_v_mech_j = theCase.t_v_mech_j_m_nutz[mth];
                    // Cases with 0.0001 or less operating time in this month are skipped for usage
                    // days.
                    if (ft_v_mech_j > 0.0001f)
                    {
                        if (theCase.Vdot_ZUL_nutz[mth] > 0.0001f)
                        {
                            float fVolume = theCase.Vdot_ZUL_nutz[mth];
                            if (fp_V_ZUL_auslegung > 0.0001f)
                            {
                                // With a design sfp the power is linear in flow. Example: sfp 1.8
                                // and flow 3600 give 1.8 * 3600 / 3600 = 1.8.
                                fDeltaP_V_ZUL = fp_V_ZUL_auslegung * fVolume / 3600f;
                            }
                            else
                            {
                                // Without sfp: constant share V * p * f / (eta * 3600) plus cubic
                                // share V^3 * p * (1 - f) / (eta * Vac^2 * 3600), times 0.001.
                                float fNenner1 = fVolume * theUnit.fdelta_p_ac_ZUL * fFaktor_Zu / (theUnit.feta_ZUL * 3600f);
                                float fNenner2 = fVolume * fVolume * fVolume * theUnit.fdelta_p_ac_ZUL * (1 - fFaktor_Zu) / (theUnit.feta_ZUL * fVdotsquared_ZUL * 3600f);
                                fDeltaP_V_ZUL = (fNenner1 + fNenner2) * 0.001f;
                            }
                        }
                        if (theCase.Vdot_ABL_nutz[mth] > 0.0001f)
                        {
                            float fVolume = theCase.Vdot_ABL_nutz[mth];
                            if (fp_V_ABL_auslegung > 0.0001f)
                            {
                                fDeltaP_V_ABL = fp_V_ABL_auslegung * fVolume / 3600f;
                            }
                            else
                            {
                                float fNenner1 = fVolume * theUnit.fdelta_p_ac_ABL * fFaktor_Ab / (theUnit.feta_ABL * 3600f);
                                float fNenner2 = fVolume * fVolume * fVolume * theUnit.fdelta_p_ac_ABL * (1 - fFaktor_Ab) / (theUnit.feta_ABL * fVdotsquared_ABL * 3600f);
                                fDeltaP_V_ABL = (fNenner1 + fNenner2) * 0.001f;
                            }
                        }
                        // Energy is added per case, so the usage-day values end as the sum over
                        // all cases with operating time plus what they held before.
                        theMonthResults.fQ_v_E_ZUL_m += ft_v_mech_j * fDeltaP_V_ZUL;
                        theMonthResults.fQ_v_E_ABL_m += ft_v_mech_j * fDeltaP_V_ABL;
                        theMonthResults.fQ_V_E_m += ft_v_mech_j * (fDeltaP_V_ZUL + fDeltaP_V_ABL);
                    }

                    // The weekend branch keeps the power in W and applies the 0.001 factor at
                    // accumulation instead.
                    if (boHasNonResidential == true)
                    {
                        theMonthResults = theResults.ResultsAC_we[mth];
                        fDeltaP_V_ZUL = 0;
                        fDeltaP_V_ABL = 0;

                        ft_v_mech_j = theCase.t_v_mech_j_m_we[mth];
                        if (ft_v_mech_j > 0.0001f)
                        {
                            if (theCase.Vdot_ZUL_we[mth] > 0.0001f)
                            {
                                float fVolume = theCase.Vdot_ZUL_we[mth];
                                float fNenner1 = fVolume * theUnit.fdelta_p_ac_ZUL * fFaktor_Zu / (theUnit.feta_ZUL * 3600f);
                                float fNenner2 = fVolume * fVolume * fVolume * theUnit.fdelta_p_ac_ZUL * (1 - fFaktor_Zu) / (theUnit.feta_ZUL * fVdotsquared_ZUL * 3600f);
                                // Both formula terms are computed before the choice, and they are
                                // discarded when a design sfp is given.
                                fDeltaP_V_ZUL = fp_V_ZUL_auslegung > 0.0001f ? fp_V_ZUL_auslegung * fVolume / 3.6f : fNenner1 + fNenner2;
                            }
                            if (theCase.Vdot_ABL_we[mth] > 0.0001f)
                            {
                                float fVolume = theCase.Vdot_ABL_we[mth];
                                float fNenner1 = fVolume * theUnit.fdelta_p_ac_ABL * fFaktor_Ab / (theUnit.feta_ABL * 3600f);
                                float fNenner2 = fVolume * fVolume * fVolume * theUnit.fdelta_p_ac_ABL * (1 - fFaktor_Ab) / (theUnit.feta_ABL * fVdotsquared_ABL * 3600f);
                                fDeltaP_V_ABL = fp_V_ABL_auslegung > 0.0001f ? fp_V_ABL_auslegung * fVolume / 3.6f : fNenner1 + fNenner2;
                            }
                            theMonthResults.fQ_v_E_ZUL_m += ft_v_mech_j * fDeltaP_V_ZUL * 0.001f;
                            theMonthResults.fQ_v_E_ABL_m += ft_v_mech_j * fDeltaP_V_ABL * 0.001f;
                            theMonthResults.fQ_V_E_m += ft_v_mech_j * (fDeltaP_V_ZUL + fDeltaP_V_ABL) * 0.001f;
                        }
                    }
                }

                // The monthly total adds ResultsAC_we even when the unit is off outside operating
                // times, using whatever those entries hold.
                theResults.fQ_V_E_m[mth] = theResults.ResultsAC_nutz[mth].fQ_V_E_m + theResults.ResultsAC_we[mth].fQ_V_E_m;
            }
            // Runs once, after all twelve monthly totals are set.
            theResults.fQ_V_E_m.AddUp();
        }
        #endregion
    }
}
