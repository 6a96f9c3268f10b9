/*
 * Computes, for one air-conditioning unit in a zone, the monthly net energy demands of the supply
 * air for heating, cooling and steam humidification. It also computes the monthly operating times
 * for heating, cooling, steam humidification, heat recovery and evaporative humidification.
 * Calculate_NetEnergyDemandAC takes daily hours, day counts and service flags from the zone, or
 * from the unit when its volume flow is constant, and fetches one or two default configurations.
 * It then runs CalculateEnergyDemandIndexValues for the d_nutz days and, if there are any, again
 * for the d_we days; each run ends in CorrectionMonthlyOperatingTimes. The first run overwrites
 * the zone's monthly arrays and sets the reference times, and the second adds onto them, so the
 * two runs must stay in this order.
 */
using BeldeRen;
using DIN18599DataModel.P7Cooling;
using static DIN18599DataModel.DIN18599Enumerations.P2Enums;
using DIN18599DataModel.P3AirConditioning;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599MethodParameters.P3AirConditioning;
using DIN18599DataModel.DIN18599Utilities;

namespace DIN18599P3Calculator
{
    /// <summary>
    /// Stateless apart from the injected interfaces, so one instance can process many zones and
    /// units in turn.
    /// </summary>
    internal class P3CalculatorNetEnergies
    {
        /// <summary>
        /// Supplies theP3MethodParameters, which looks up the default configurations by ID.
        /// </summary>
        internal AdditionalInterfaces theAdditionalInterfaces;

        internal P3CalculatorNetEnergies(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }

        /// <summary>
        /// Entry point for one zone and one unit. It writes its results into pZone.P3Results and
        /// the unit's ResultsAC_nutz/ResultsAC_we month arrays, then builds the yearly totals.
        /// </summary>
        protected internal virtual void Calculate_NetEnergyDemandAC(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding, DIN18599DataModel.P0GeneralModel.P0Zone pZone, P7ACSystemUnit pUnit)
        {
            // A null unit returns at once, and the zone results are left untouched.
            if (pUnit == null)
            {
                return;
            }
            P3ResultsZone pResZ = (pZone.P3Results);
            P3ResultsACUnit pResParamAC = (pUnit.P3ResultsForUnit);
            // The daily operating hours and day counts come from the zone by default; the block
            // below replaces all three for constant-volume-flow units.
            float pQ_V_v = pZone.ResultsParameterZone.ft_v_op_d;
            P0MonthlyValue pDaysOfUse = pZone.ResultsParameterZone.d_nutz; //This might be as well koli (or another resultsparameter object)
            P0MonthlyValue pDaysOfUse_we = pZone.ResultsParameterZone.d_we;

            if (pUnit.bHasConstantVolumeFlow)
            {
                pQ_V_v = pUnit.P3ResultsForUnit.ft_v_op_d;
                pDaysOfUse = pUnit.P3ResultsForUnit.d_nutz; //This might be as well koli (or another resultsparameter object)
                pDaysOfUse_we = pUnit.P3ResultsForUnit.d_we;
            }

            // Daily hours are floored at 8 before the correction factors are formed, so shorter
            // schedules are treated as 8 h.
            if (pQ_V_v <= 8)
            {
                pQ_V_v = 8;
            }

            // The polynomials below use the offset from 12 h, so at 12 h both factors are exactly
            // 1 and pt_V_mech is 1. At 8 h, dh = -4, dh2 = 16, dh3 = -64 and pt_V_mech ≈ 0.667.
            float dh = pQ_V_v - 12;
            float dh2 = dh * dh;
            float dh3 = dh2 * dh;
            float pt_V_mech = pQ_V_v / 12.0F;
            float pff_V_E;
            float pff_V_St;
            P3ACDefaultConfiguration pDefConfLower = null;
            P3ACDefaultConfiguration pDefConfUpper = null;

            // The humidification requirement enum is used as a number; only the value 2 changes
            // the cooling-side polynomial below.
            short pHumidificationMode = (short)pUnit.P3ResultsForUnit.enHumidificationRequirement;
            
            if (!pUnit.P3ResultsForUnit.bWithHumidification)
            {
                pHumidificationMode = 0; //Hack
            }
            // Units of type Klimaanlage_mit_Entfeuchtung, like units without humidification,
            // always use mode 0.
            if (pUnit.P3ResultsForUnit.enAirConditioning == AirConditioning.Klimaanlage_mit_Entfeuchtung)
            {
                pHumidificationMode = 0;
            }
            // The lower-bound configuration is always fetched. If interpolation ends up off, it is
            // the only one used.
            pDefConfLower = theAdditionalInterfaces.theP3MethodParameters.GetDefaultConfigurationByID(pBuilding.strObjectID, pUnit.strObjectID, pUnit.strName, pResParamAC.strSystemIDLowerBound, false);

            if (pResParamAC.bInterpolate)
            {
                pDefConfUpper = theAdditionalInterfaces.theP3MethodParameters.GetDefaultConfigurationByID(pBuilding.strObjectID, pUnit.strObjectID, pUnit.strName, pResParamAC.strSystemIDUpperBound, true);

                // If the upper configuration cannot be found, interpolation is switched off on the
                // unit's results object itself, so later readers of bInterpolate also see false.
                if (pDefConfUpper == null)
                {
                    pResParamAC.bInterpolate = false;
                }
            }

            // Worked at 8 h: 1 + 0.006333·(-4) − 0.0002689·16 + 0.00000694·(-64) ≈ 0.970.
            pff_V_E = 1.0F + 0.006333F * dh - 0.0002689F * dh2 + 0.00000694F * dh3;
            // With mode 2 the second factor uses its own coefficients. For other modes at 8 h it
            // is 1 + 0.06208 − 0.01292 + 0.00083 ≈ 1.050.
            if (pHumidificationMode == 2)
            {
                pff_V_St = 1.0F - 0.005583F * dh + 0.0002153F * dh2 - 0.00006597F * dh3;
            }
            else
            {
                pff_V_St = 1.0F - 0.01552F * dh - 0.0008073F * dh2 - 0.00001302F * dh3;
            }


            // Service flags start from the zone's mechanical ventilation. The unit's steam and
            // evaporation flags count only when the zone reports humidification.
            bool pIsHeated = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.bWithHeating;
            bool pIsCooled = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.bWithCooling;
            bool pIsHumidifiedBySteam = false;
            bool pIsHumidifiedByEvaporation = false;
            if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.bWithHumidification)
            {
                pIsHumidifiedBySteam = pUnit.P3ResultsForUnit.bWithHumidificationBySteam;
                pIsHumidifiedByEvaporation = pUnit.P3ResultsForUnit.bWithHumidificationByEvaporation;
            }
            bool pWithHeatRecovery = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.bWithHeatRecovery;

            // For constant-volume-flow units, all five flags come from the unit and replace the
            // zone-derived ones.
            if (pUnit.bHasConstantVolumeFlow)
            {
                pIsHeated = pUnit.P3ResultsForUnit.bWithHeating;
                pIsCooled = pUnit.P3ResultsForUnit.bWithCooling;
                pIsHumidifiedBySteam = pUnit.P3ResultsForUnit.bWithHumidificationBySteam;
                pIsHumidifiedByEvaporation = pUnit.P3ResultsForUnit.bWithHumidificationByEvaporation;
                pWithHeatRecovery = pUnit.P3ResultsForUnit.bWithHeatRecovery;
            }

            // The arguments bind by position. pQ_V_v (daily hours) arrives as pt_V_mech, pt_V_mech
            // (hours/12) as ptv_mech_divided_12, pff_V_E as pf_h_H and pff_V_St as pf_h_C. The
            // final true marks this as the pass that overwrites the zone arrays and sets the
            // reference times.
            CalculateEnergyDemandIndexValues(pUnit, pZone,
                pResZ, !pResParamAC.bInterpolate,
                pDefConfLower, pDefConfUpper,
                pResZ.ResultsAC_nutz,
                pff_V_E, pff_V_St, pQ_V_v, pt_V_mech, pDaysOfUse, pResParamAC.fFacInterpolation, true,
                pIsHeated, pIsCooled, pIsHumidifiedBySteam, pIsHumidifiedByEvaporation, pWithHeatRecovery);

            // AddUp fills fValue with the yearly total of the monthly d_we days; the second pass
            // runs only when that total is positive.
            pDaysOfUse_we.AddUp();
            if (pDaysOfUse_we.fValue > 0)
            {
                CalculateEnergyDemandIndexValues(pUnit, pZone,
                    pResZ, !pResParamAC.bInterpolate,
                    pDefConfLower, pDefConfUpper,
                    pResZ.ResultsAC_we,
                    pff_V_E, pff_V_St, pQ_V_v, pt_V_mech, pDaysOfUse_we, pResParamAC.fFacInterpolation, false,
                                   pIsHeated, pIsCooled, pIsHumidifiedBySteam, pIsHumidifiedByEvaporation, pWithHeatRecovery);
            }

            //Sum up. The monthly sums are used for evaluation, whereas the yearly sum has to be evaluated in here
            pResZ.fQ_V_h_b.AddUp();
            pResZ.fQ_V_c_b.AddUp();
            pResZ.fQ_V_St_b.AddUp();
            pResZ.fQ_V_E_m.AddUp();
            // These totals are formed after both passes, so they include the d_we additions.
            pResZ.ft_H.AddUp();
            pResZ.ft_C.AddUp();
            pResZ.ft_St.AddUp();
            pResZ.ft_WRG.AddUp();
            pResZ.ft_VB.AddUp();

        }

        /// <summary>
        /// Performs one pass over the twelve months for one set of day counts. It derives the
        /// reference operating times, the monthly specific demands per supply-air temperature and
        /// the absolute monthly demands. It then passes this pass's yearly demand sums on for the
        /// operating-time split. LowerBoundEqualsUpperBound true means only pACDefConfLower is
        /// read; otherwise both are read and blended by pInterpol.
        /// </summary>
        protected internal virtual void CalculateEnergyDemandIndexValues(P7ACSystemUnit pUnit, DIN18599DataModel.P0GeneralModel.P0Zone pZone, P3ResultsZone pResParam,
            bool LowerBoundEqualsUpperBound,
            P3ACDefaultConfiguration pACDefConfLower, P3ACDefaultConfiguration pACDefConfUpper, P3ACResultDetailsZone[] pResMonthsAll,
            float pf_h_H, float pf_h_C, float pt_V_mech, float ptv_mech_divided_12, P0MonthlyValue DaysOfUse,
            float pInterpol, bool pIsOperatingTimes,
            bool pIsHeated, bool pIsCooled, bool pIsHumidifiedBySteam, bool pIsHumidifiedByEvaporation, bool pWithHeatRecovery)
        {
            float q_H = 0.0F;
            float q_C = 0.0F;
            float q_St = 0.0F;

            P3ACSpecificEnergyCharacteristics pCharacteristics;
            P3ACResultDetailsZone pMonthlyOutput;
            float theta_V_Mech;
            float pQ_V;

            float ft_H_1 = 0.0F;
            float ft_H_2 = 0.0F;
            float ft_H_3 = 0.0F;

            float ft_C_1 = 0.0F;
            float ft_C_2 = 0.0F;
            float ft_C_3 = 0.0F;

            float ft_St_1 = 0.0F;
            float ft_St_2 = 0.0F;
            float ft_St_3 = 0.0F;

            float pQ_V_h_b_Sum = 0.0F;
            float pQ_V_c_b_Sum = 0.0F;
            float pQ_V_St_b_Sum = 0.0F;

            float theta_14 = 0.0F;
            float theta_22 = 0.0F;
            # region Calculation of ft (8bis) for the bound of upper and lower limit
            // Months 0–3 and 9–11 (seven months) give the average supply temperature used for
            // heating reference times.
            for (int iM = 0; iM < 4; iM++)
            {
                theta_22 += pResParam.theta_V_mech[iM];
            }
            for (int iM = 9; iM < 12; iM++)
            {
                theta_22 += pResParam.theta_V_mech[iM];
            }

            // Months 4–8 (five months) give the average supply temperature used for cooling
            // reference times.
            theta_22 /= 7;

            for (int iM = 4; iM < 9; iM++)
            {
                theta_14 += pResParam.theta_V_mech[iM];
            }

            theta_14 /= 5;

            // Each average becomes its position between 14 °C and 22 °C; for example, an average
            // of 18 °C gives (18 − 14)/8 = 0.5. Averages outside that range are not clamped, so
            // they give fractions below 0 or above 1.
            theta_22 = (theta_22 - 14) / (22 - 14);
            theta_14 = (theta_14 - 14) / (22 - 14);

            // The factors are stored on the zone results because the monthly formulas below read
            // them from there.
            pResParam.ff_h_H = pf_h_H;
            pResParam.ff_h_C = pf_h_C;


            // Reference times are set only on the d_nutz pass. The d_we pass reuses them when
            // CorrectionMonthlyOperatingTimes scales its monthly times.
            if (pIsOperatingTimes)
            {
                if (LowerBoundEqualsUpperBound)
                {
                    if (pIsHeated)
                    {
                        // Linear interpolation between the 14 °C and 22 °C table values, for
                        // example 1000 + (2000 − 1000)·0.5 = 1500.
                        pResParam.ft_H_r = pACDefConfLower.t_H_r_14C_12h + (pACDefConfLower.t_H_r_22C_12h - pACDefConfLower.t_H_r_14C_12h) * theta_22;
                    }
                    if (pIsCooled)
                    {
                        pResParam.ft_C_r = pACDefConfLower.t_C_r_14C_12h + (pACDefConfLower.t_C_r_22C_12h - pACDefConfLower.t_C_r_14C_12h) * theta_14;
                    }
                    if (pIsHumidifiedBySteam)
                    {
                        // Steam, heat recovery and evaporation reference times use only the 14 °C
                        // value and do not depend on temperature.
                        pResParam.ft_St_r = pACDefConfLower.t_St_r_14C_12h;
                    }
                    if (pWithHeatRecovery)
                    {
                        pResParam.ft_WRG_r = pACDefConfLower.t_Wrg_r_14C_12h;
                    }
                    if (pIsHumidifiedByEvaporation)
                    {
                        pResParam.ft_VB_r = pACDefConfLower.t_VB_r_14C_12h;
                    }
                }
                else
                {
                    if (pIsHeated)
                    {
                        // Each bound is first interpolated over temperature on its own.
                        ft_H_1 = pACDefConfLower.t_H_r_14C_12h + (pACDefConfLower.t_H_r_22C_12h - pACDefConfLower.t_H_r_14C_12h) * theta_22;
                        ft_H_2 = pACDefConfUpper.t_H_r_14C_12h + (pACDefConfUpper.t_H_r_22C_12h - pACDefConfUpper.t_H_r_14C_12h) * theta_22;

                        // The two bounds are then blended. pInterpol 0 gives the lower value and 1
                        // gives the upper; for example, 1500 and 2500 with 0.25 give 1750.
                        pResParam.ft_H_r = ft_H_1 + (ft_H_2 - ft_H_1) * pInterpol;

                    }
                    if (pIsCooled)
                    {
                        // In this branch the cooling reference time is formed as in the
                        // single-system branch above.
                        ft_C_1 = pACDefConfLower.t_C_r_14C_12h + (pACDefConfLower.t_C_r_22C_12h - pACDefConfLower.t_C_r_14C_12h) * theta_14;
                        ft_C_2 = pACDefConfUpper.t_C_r_14C_12h + (pACDefConfUpper.t_C_r_22C_12h - pACDefConfUpper.t_C_r_14C_12h) * theta_14;

                        pResParam.ft_C_r = ft_C_1 + (ft_C_2 - ft_C_1) * pInterpol;
                    }
                    if (pIsHumidifiedBySteam)
                    {
                        // Temperature-independent reference times are blended straight from the
                        // two table values.
                        pResParam.ft_St_r = pACDefConfLower.t_St_r_14C_12h + (pACDefConfUpper.t_St_r_14C_12h - pACDefConfLower.t_St_r_14C_12h) * pInterpol;
                    }
                    if (pWithHeatRecovery)
                    {
                        pResParam.ft_WRG_r = pACDefConfLower.t_Wrg_r_14C_12h + (pACDefConfUpper.t_Wrg_r_14C_12h - pACDefConfLower.t_Wrg_r_14C_12h) * pInterpol;
                    }
                    if (pIsHumidifiedByEvaporation)
                    {
                        pResParam.ft_VB_r = pACDefConfLower.t_VB_r_14C_12h + (pACDefConfUpper.t_VB_r_14C_12h - pACDefConfLower.t_VB_r_14C_12h) * pInterpol;
                    }
                }
            }
            # endregion

            #region Calculation of the monthly values (7 - heating / 8 - cooling / 9 - humidification)

            for (short iM = 0; iM < 12; iM++)
            {
                // Months with practically no days in this pass are skipped entirely, and nothing
                // is written to their output entry.
                if (!(DaysOfUse[iM] < 0.0001F))
                {
                    pMonthlyOutput = pResMonthsAll[iM];

                    // With practically no mechanical airflow, the month's demands and times are
                    // set to zero in the else branch.
                    if (pMonthlyOutput.fVdot_mech_m > 0.0001F)
                    {

                        pQ_V = pMonthlyOutput.fQ_v_E_ZUL_m;
                        // The month's supply-air heat, divided by hours·days·1.224·airflow, lowers
                        // the zone supply temperature, and 1.4 is added. For example, 20 −
                        // 1224/(10·20·1.224·10) + 1.4 = 20 − 0.5 + 1.4 = 20.9.
                        theta_V_Mech = pResParam.theta_V_mech[iM] - pQ_V / (pt_V_mech * DaysOfUse[iM] * 1.224F * pMonthlyOutput.fVdot_mech_m) + 1.4F;

                        // The effective supply temperature is kept within 14–22 °C, the range the
                        // characteristic slopes cover.
                        if (theta_V_Mech < 14)
                        {
                            theta_V_Mech = 14;
                        }
                        if (theta_V_Mech > 22)
                        {
                            theta_V_Mech = 22;
                        }

                        // Fraction of the calendar month that falls on days of this pass, for
                        // example 21/31 ≈ 0.677.
                        float pDaysOfUse = DaysOfUse[iM] / Utilities.GetDaysPerMonth()[iM];
                        float p_H_time = pt_V_mech * DaysOfUse[iM];

                        if (LowerBoundEqualsUpperBound)
                        {
                            // Single-configuration case: the month's characteristic values come
                            // only from the lower configuration.
                            pCharacteristics = pACDefConfLower.MonthlyCharacteristics[iM];

                            // Below 18 °C the lower slopes (sg_*_u) apply, and from 18 °C up the
                            // upper slopes (sg_*_o) apply. Heating adds slope·(θ − 18), while
                            // cooling subtracts it.
                            if (theta_V_Mech < 18)
                            {
                                if (pIsHeated)
                                {
                                    // For example, sq_H_18C_12h = 5, sg_H_u = 0.8 and θ = 16 give
                                    // 5 + 0.8·(−2) = 3.4.
                                    q_H = pCharacteristics.sq_H_18C_12h + pCharacteristics.sg_H_u * (theta_V_Mech - 18);
                                }
                                if (pIsCooled)
                                {
                                    q_C = pCharacteristics.sq_C_18C_12h - pCharacteristics.sg_C_u * (theta_V_Mech - 18);
                                }
                            }
                            else
                            {
                                if (pIsHeated)
                                {
                                    q_H = pCharacteristics.sq_H_18C_12h + pCharacteristics.sg_H_o * (theta_V_Mech - 18);
                                }
                                if (pIsCooled)
                                {
                                    q_C = pCharacteristics.sq_C_18C_12h - pCharacteristics.sg_C_o * (theta_V_Mech - 18);
                                }
                            }
                            // In this branch the monthly specific values are written for
                            // every supply temperature.
                            if (pIsHumidifiedBySteam)
                            {
                                q_St = pCharacteristics.sq_St_18C_12h;
                                // Steam demand uses only the 18 °C value, scaled by hours/12 and
                                // the share of days, with no polynomial factor.
                                pMonthlyOutput.fq_St_m = q_St * ptv_mech_divided_12 * pDaysOfUse;
                            }
                            if (pIsHeated)
                            {
                                // For example, 3.4 · 0.667 (8 h/12) · 0.970 · 0.677 ≈ 1.49.
                                pMonthlyOutput.fq_H_m = q_H * ptv_mech_divided_12 * pResParam.ff_h_H * pDaysOfUse;
                            }
                            if (pIsCooled)
                            {
                                pMonthlyOutput.fq_C_m = q_C * ptv_mech_divided_12 * pResParam.ff_h_C * pDaysOfUse;
                            }
                        }
                        else
                        {
                            // Interpolated case: the same formulas are evaluated for the lower
                            // configuration into the *_1 locals. These reuse the variables from
                            // the reference-time step, whose earlier values are no longer needed.
                            pCharacteristics = pACDefConfLower.MonthlyCharacteristics[iM];

                            if (theta_V_Mech < 18)
                            {
                                if (pIsHeated)
                                {
                                    q_H = pCharacteristics.sq_H_18C_12h + pCharacteristics.sg_H_u * (theta_V_Mech - 18);
                                }
                                if (pIsCooled)
                                {
                                    q_C = pCharacteristics.sq_C_18C_12h - pCharacteristics.sg_C_u * (theta_V_Mech - 18);
                                }
                            }
                            else
                            {
                                if (pIsHeated)
                                {
                                    q_H = pCharacteristics.sq_H_18C_12h + pCharacteristics.sg_H_o * (theta_V_Mech - 18);
                                }
                                if (pIsCooled)
                                {
                                    q_C = pCharacteristics.sq_C_18C_12h - pCharacteristics.sg_C_o * (theta_V_Mech - 18);
                                }
                            }

                            if (pIsHumidifiedBySteam)
                            {
                                q_St = pCharacteristics.sq_St_18C_12h;
                                ft_St_1 = q_St * ptv_mech_divided_12 * pDaysOfUse;
                            }
                            if (pIsHeated)
                            {
                                ft_H_1 = q_H * ptv_mech_divided_12 * pResParam.ff_h_H * pDaysOfUse;
                            }
                            if (pIsCooled)
                            {
                                ft_C_1 = q_C * ptv_mech_divided_12 * pResParam.ff_h_C * pDaysOfUse;
                            }

                            // The same formulas are repeated for the upper configuration into the
                            // *_2 locals, with the same supply temperature.
                            pCharacteristics = pACDefConfUpper.MonthlyCharacteristics[iM];

                            if (theta_V_Mech < 18)
                            {
                                if (pIsHeated)
                                {
                                    q_H = pCharacteristics.sq_H_18C_12h + pCharacteristics.sg_H_u * (theta_V_Mech - 18);
                                }
                                if (pIsCooled)
                                {
                                    q_C = pCharacteristics.sq_C_18C_12h - pCharacteristics.sg_C_u * (theta_V_Mech - 18);
                                }
                            }
                            else
                            {
                                if (pIsHeated)
                                {
                                    q_H = pCharacteristics.sq_H_18C_12h + pCharacteristics.sg_H_o * (theta_V_Mech - 18);
                                }
                                if (pIsCooled)
                                {
                                    q_C = pCharacteristics.sq_C_18C_12h - pCharacteristics.sg_C_o * (theta_V_Mech - 18);
                                }
                            }

                            if (pIsHumidifiedBySteam)
                            {
                                q_St = pCharacteristics.sq_St_18C_12h;
                                ft_St_2 = q_St * ptv_mech_divided_12 * pDaysOfUse;
                            }
                            if (pIsHeated)
                            {
                                ft_H_2 = q_H * ptv_mech_divided_12 * pResParam.ff_h_H * pDaysOfUse;
                            }
                            if (pIsCooled)
                            {
                                ft_C_2 = q_C * ptv_mech_divided_12 * pResParam.ff_h_C * pDaysOfUse;
                            }

                            // The monthly specific values are blended exactly like the reference
                            // times, lower + (upper − lower)·pInterpol.
                            if (pIsHeated)
                            {
                                pMonthlyOutput.fq_H_m = ft_H_1 + (ft_H_2 - ft_H_1) * pInterpol;
                            }
                            if (pIsCooled)
                            {
                                pMonthlyOutput.fq_C_m = ft_C_1 + (ft_C_2 - ft_C_1) * pInterpol;
                            }
                            if (pIsHumidifiedBySteam)
                            {
                                pMonthlyOutput.fq_St_m = ft_St_1 + (ft_St_2 - ft_St_1) * pInterpol;
                            }
                        }

                        // The d_nutz pass assigns the zone's monthly arrays, and the d_we pass
                        // below adds to them. The local sums hold only this pass's yearly totals
                        // for the operating-time split.
                        if (pIsOperatingTimes)
                        {
                            //nutz
                            //heating of the monthly supply air flow
                            if (pIsHeated)
                            {
                                // The absolute monthly demand is the specific value times airflow,
                                // scaled by 1.0E-3; for example, 1.49 · 2000 · 0.001 = 2.98.
                                pMonthlyOutput.fQ_V_h_b = pMonthlyOutput.fq_H_m * pMonthlyOutput.fVdot_mech_m * 1.0E-3F;
                                pResParam.fQ_V_h_b[iM] = pMonthlyOutput.fQ_V_h_b;
                                pQ_V_h_b_Sum += pMonthlyOutput.fQ_V_h_b;
                            }
                            else
                            {
                                pMonthlyOutput.fQ_V_h_b = 0f;
                            }
                            //cooling of the monthly supply air flow
                            if (pIsCooled)
                            {
                                pMonthlyOutput.fQ_V_c_b = pMonthlyOutput.fq_C_m * pMonthlyOutput.fVdot_mech_m * 1.0E-3F;
                                pResParam.fQ_V_c_b[iM] = pMonthlyOutput.fQ_V_c_b;
                                pQ_V_c_b_Sum += pMonthlyOutput.fQ_V_c_b;
                            }
                            else
                            {
                                pMonthlyOutput.fQ_V_c_b = 0f;
                            }
                            //humidification of the monthly supply air flow
                            if (pIsHumidifiedBySteam)
                            {
                                pMonthlyOutput.fQ_V_St_b = pMonthlyOutput.fq_St_m * pMonthlyOutput.fVdot_mech_m * 1.0E-3F;
                                pResParam.fQ_V_St_b[iM] = pMonthlyOutput.fQ_V_St_b;
                                pQ_V_St_b_Sum += pMonthlyOutput.fQ_V_St_b;
                            }
                            else
                            {
                                pMonthlyOutput.fQ_V_St_b = 0f;
                            }
                        }
                        else
                        {
                            //we/ng
                            //heating of the monthly supply air flow
                            if (pIsHeated)
                            {
                                // Accumulates onto the values left by the d_nutz pass, so the zone
                                // arrays end up holding the combined demand of both day types.
                                pMonthlyOutput.fQ_V_h_b = pMonthlyOutput.fq_H_m * pMonthlyOutput.fVdot_mech_m * 1.0E-3F;
                                pResParam.fQ_V_h_b[iM] += pMonthlyOutput.fQ_V_h_b;
                                pQ_V_h_b_Sum += pMonthlyOutput.fQ_V_h_b;
                            }
                            //cooling of the monthly supply air flow
                            if (pIsCooled)
                            {
                                pMonthlyOutput.fQ_V_c_b = pMonthlyOutput.fq_C_m * pMonthlyOutput.fVdot_mech_m * 1.0E-3F;
                                pResParam.fQ_V_c_b[iM] += pMonthlyOutput.fQ_V_c_b;
                                pQ_V_c_b_Sum += pMonthlyOutput.fQ_V_c_b;
                            }
                            //humidification of the monthly supply air flow
                            if (pIsHumidifiedBySteam)
                            {
                                pMonthlyOutput.fQ_V_St_b = pMonthlyOutput.fq_St_m * pMonthlyOutput.fVdot_mech_m * 1.0E-3F;
                                pResParam.fQ_V_St_b[iM] += pMonthlyOutput.fQ_V_St_b;
                                pQ_V_St_b_Sum += pMonthlyOutput.fQ_V_St_b;
                            }
                        }
                    }
                    else
                    {
                        // Zero airflow zeroes both the demands and this month's operating times.
                        pMonthlyOutput.fQ_V_h_b = 0f;
                        pMonthlyOutput.fQ_V_c_b = 0f;
                        pMonthlyOutput.fQ_V_St_b = 0f;
                        pMonthlyOutput.ft_H = 0f;
                        pMonthlyOutput.ft_C = 0f;
                        pMonthlyOutput.ft_St = 0f;
                        pMonthlyOutput.ft_WRG = 0f;
                        pMonthlyOutput.ft_VB = 0f;
                    }
                }
            }
            #endregion

            #region Scaling of monthly operating time distribution
            // Distributes the reference times over the months in proportion to this pass's monthly
            // demands.
            CorrectionMonthlyOperatingTimes(pUnit, pZone, pResParam, LowerBoundEqualsUpperBound,
                pACDefConfLower, pACDefConfUpper, pResMonthsAll,
                pIsOperatingTimes,
                pQ_V_h_b_Sum, pQ_V_c_b_Sum, pQ_V_St_b_Sum);
            #endregion
        }

        /// <summary>
        /// Turns the reference times into monthly operating times. Each month's share is its demand
        /// divided by the pass's yearly demand. The share is then multiplied by the reference time,
        /// the daily hours and the yearly day count of the same day type the caller used.
        /// </summary>
        protected internal void CorrectionMonthlyOperatingTimes(P7ACSystemUnit pUnit, DIN18599DataModel.P0GeneralModel.P0Zone pZone, P3ResultsZone pResParam,
             bool LowerBoundEqualsUpperBound,
            P3ACDefaultConfiguration pACDefConfLower, P3ACDefaultConfiguration pACDefConfUpper, P3ACResultDetailsZone[] pResMonthsAll,
            bool pIsOperatingTimes,
        float fQ_V_h_b, float fQ_V_c_b, float fQ_V_St_b)
        {
            float[] theta_m_H = new float[12];
            float theta_m_H_Bigger1 = 0.0F;
            float[] theta_m_C = new float[12];
            float theta_m_C_Bigger1 = 0.0F;
            float[] theta_m_St = new float[12];
            float theta_m_St_Bigger1 = 0.0F;

            for (int iM = 0; iM < 12; iM++)
            {

                // The share is formed only if the yearly sum exceeds 0.01. Otherwise it stays 0,
                // and that service gets zero operating time in every month of this pass.
                if (fQ_V_h_b > 0.0100F)
                {
                    // For example, 300 in a month out of a yearly 2000 gives a share of 0.15.
                    theta_m_H[iM] = (pResMonthsAll[iM].fQ_V_h_b) / (fQ_V_h_b);

                    if (theta_m_H[iM] > 1)
                    {
                        theta_m_H[iM] = 1;
                        theta_m_H_Bigger1 += theta_m_H[iM] - 1;
                    }
                }

                if (fQ_V_c_b > 0.0100F)
                {
                    theta_m_C[iM] = pResMonthsAll[iM].fQ_V_c_b / fQ_V_c_b;
                    if (theta_m_C[iM] > 1)
                    {
                        theta_m_C[iM] = 1;
                        theta_m_C_Bigger1 += theta_m_C[iM] - 1;
                    }
                }
                if (fQ_V_St_b > 0.0100F)
                {
                    theta_m_St[iM] = pResMonthsAll[iM].fQ_V_St_b / fQ_V_St_b;
                    if (theta_m_St[iM] > 1)
                    {
                        theta_m_St[iM] = 1;
                        theta_m_St_Bigger1 += theta_m_St[iM] - 1;
                    }
                }
            }

            // GetCorrectionOfMonthlyValue changes the array in place, so its return value is not
            // needed here.
            if (theta_m_H_Bigger1 > 0.0100F)
            {
                GetCorrectionOfMonthlyValue(theta_m_H, theta_m_H_Bigger1);
            }
            if (theta_m_C_Bigger1 > 0.0100F)
            {
                GetCorrectionOfMonthlyValue(theta_m_C, theta_m_C_Bigger1);
            }
            if (theta_m_St_Bigger1 > 0.0100F)
            {
                GetCorrectionOfMonthlyValue(theta_m_St, theta_m_St_Bigger1);
            }

            // Daily hours and day counts are chosen by the same rules as in
            // Calculate_NetEnergyDemandAC, so the times match the demand pass.
            float pQ_VZone = pZone.ResultsParameterZone.ft_v_op_d;
            P0MonthlyValue p_nutz = pZone.ResultsParameterZone.d_nutz;

            if (!pIsOperatingTimes)
            {
                p_nutz = pZone.ResultsParameterZone.d_we;
            }

            if (pUnit.bHasConstantVolumeFlow)
            {
                pQ_VZone = pUnit.P3ResultsForUnit.ft_v_op_d;
                p_nutz = pUnit.P3ResultsForUnit.d_nutz; //This might be as well koli (or another resultsparameter object)

                if (!pIsOperatingTimes)
                {
                    p_nutz = pUnit.P3ResultsForUnit.d_we;
                }
            }

            // AddUp provides the yearly day total in fValue; every month's time is scaled by this
            // total, not by its own month's days.
            p_nutz.AddUp();

            float p_nutztage = p_nutz.fValue;
            for (int iM = 0; iM < 12; iM++)
            {
                // For example, ft_H_r 0.2 · share 0.15 · 8 h · 250 days = 60.
                pResMonthsAll[iM].ft_H = pResParam.ft_H_r * theta_m_H[iM] * pQ_VZone * p_nutztage;
                pResMonthsAll[iM].ft_C = pResParam.ft_C_r * theta_m_C[iM] * pQ_VZone * p_nutztage;
                pResMonthsAll[iM].ft_VB = pResParam.ft_VB_r * theta_m_C[iM] * pQ_VZone * p_nutztage;
                pResMonthsAll[iM].ft_St = pResParam.ft_St_r * theta_m_H[iM] * pQ_VZone * p_nutztage;
                pResMonthsAll[iM].ft_WRG = pResParam.ft_WRG_r * theta_m_H[iM] * pQ_VZone * p_nutztage;

                // As with the demands, the d_nutz pass assigns the zone's monthly times and the
                // d_we pass adds to them.
                if (pIsOperatingTimes)
                {
                    pResParam.ft_H[iM] = pResMonthsAll[iM].ft_H;
                    pResParam.ft_C[iM] = pResMonthsAll[iM].ft_C;
                    pResParam.ft_VB[iM] = pResMonthsAll[iM].ft_VB;
                    pResParam.ft_St[iM] = pResMonthsAll[iM].ft_St;
                    pResParam.ft_WRG[iM] = pResMonthsAll[iM].ft_WRG;
                }
                else
                {
                    pResParam.ft_H[iM] += pResMonthsAll[iM].ft_H;
                    pResParam.ft_C[iM] += pResMonthsAll[iM].ft_C;
                    pResParam.ft_VB[iM] += pResMonthsAll[iM].ft_VB;
                    pResParam.ft_St[iM] += pResMonthsAll[iM].ft_St;
                    pResParam.ft_WRG[iM] += pResMonthsAll[iM].ft_WRG;
                }
            }
        }

        /// <summary>
        /// Adjusts a twelve-entry distribution in place and returns the same array; the second
        /// argument is reset before use.
        /// </summary>
        internal float[] GetCorrectionOfMonthlyValue(float[] pDistribution, float pDistribution_Bigger1)
        {
            int pAnzahlVerringern = 0;
            float pAbzurechnen = 0.0F;
            bool pProcess = false;
            pDistribution_Bigger1 = 0.0F;
            //Hochrechnen
            for (int iM = 0; iM < 12; iM++)
            {
                // Entries above 1 are capped at 1 and counted.
                if (pDistribution[iM] > 1.0D)
                {
                    pAbzurechnen += pDistribution[iM] - 1;
                    pDistribution[iM] = 1f;
                    pAnzahlVerringern++;
                    pProcess = true;
                }
            }
            //Rausrechnen
            if (pProcess)
            {
                // Only runs when at least one entry was capped.
                for (int iM = 0; iM < 12; iM++)
                {
                    if (pDistribution[iM] < 1.0F)
                    {
                        // Each entry below 1 is raised by count/(12 − count) in float arithmetic;
                        // for example, two capped entries add 2/10 = 0.2.
                        pDistribution[iM] += pAnzahlVerringern / (12f - pAnzahlVerringern);
                    }
                }
            }
            return pDistribution;
        }
    }
}
