/*
 * Computes the monthly output, electricity use, generator losses and seasonal performance factors
 * of a ventilation heat pump that serves space heating, air heating and/or hot water for one
 * generation unit. The heating or hot-water operating data supply the monthly demand and
 * extract-air flow. The configured ventilation system is then checked against the model's
 * enumHeatPumpRV. Three lists of three temperature bins are filled and then processed in the order
 * given by the generation priority. All lists share one running-hours budget per bin class, so
 * lists processed earlier use up hours that later lists then lack. The per-bin results are summed
 * per month into outputs, electricity, losses and SPF values on pHeatPump.
 */
using System;
using System.Collections.Generic;

using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P6ResidentialVentilation;
using dINDataModel = DIN18599DataModel.DIN18599Enumerations;
using static DIN18599DataModel.DIN18599Enumerations.P6Enums;
using DIN18599DataModel.P58HeatingDHWSystems;

using DIN18599DataModel.DIN18599Utilities;
using Enumerations = DIN18599DataModel.DIN18599Enumerations.P58Enums;

namespace DIN18599P58Calculator
{
    internal partial class GenerationCalculator : P58CalculatorGeneration
    {
        #region 6 Heat pump systems with or without heat recovery

        /// <summary>
        /// Writes all results into pHeatPump and returns nothing. pType selects heating (optionally
        /// combined with hot water) or hot water only. Any other value returns before Reset is
        /// called, so earlier results on the component stay as they were.
        /// </summary>
        protected internal override void Calculate_HeatPump_RV(
            P6HeatGeneratorHeatPumpComponent pHeatPump,
            P58OperatingData pOP_Heating,
            P58OperatingData pOP_DHW,
            Enumerations.HeatingDHW pType,
            DIN18599Building pBuilding,
            P5HeatGenerationUnit pUnit
            )
        {
            
            // The "as" cast gives the model record whose enumHeatPumpRV, data-format flags and
            // control type drive the checks and bin setup below.
            P6HeatGeneratorHeatPump pHPModel = pHeatPump.Generator as P6HeatGeneratorHeatPump;

            P5OperatingData opH = null;
            P8OperatingData opD = null;
            RVSystem enRVSystem = RVSystem.SupplyAir;
            Boolean bHeatRecovery = false;
            float ftheta_i_h_soll = 0.0f;
            // Month-indexed working values. They start empty and are filled per case, so a case
            // that leaves one unfilled contributes zero to it.
            P0MonthlyValue fVdot_mech_ABL_mth = new P0MonthlyValue(),
                fQ_w_outg = new P0MonthlyValue(),
                fQ_x_outg = new P0MonthlyValue(),
                fQ_h_outg = new P0MonthlyValue(),
                fQ_rv_outg = new P0MonthlyValue();

            // bCalcHeating and bCalcDHW choose which result sections run. bCalcAirHeating and
            // bCalcRVWP are set only by a positive annual demand in the heating operating data.
            bool bCalcHeating = false,
                bCalcDHW = false,
                bCalcAirHeating = false,
                bCalcRVWP = false;

            switch (pType)
            {
                case Enumerations.HeatingDHW.HEATING:

                    bCalcHeating = true;
                    opH = pOP_Heating as P5OperatingData;

                    // A positive fQ_rv_b turns on the air-heating bin path at the
                    // DistributeWeightFactors call with its last flag true.
                    if(opH.fQ_rv_b > 0.0f)
                    {
                        bCalcAirHeating = true;
                    }

                    // A positive fQ_h_b turns on the space-heating bin path, which fills the
                    // space-heating bin results.
                    if(opH.fQ_h_b > 0.0f)
                    {
                        bCalcRVWP = true;
                    }

                    // A combined unit serves both uses from one extract-air stream. The setpoint
                    // and the monthly flow therefore take the larger of the two operating data.
                    // For example, setpoints of 20 and 22 give 22 for the f_T lookup.
                    if (pHeatPump.bCombinedHeatPump)
                    {
                        bCalcDHW = true;
                        opD = pOP_DHW as P8OperatingData;
                        opD.bHeatPumpRV = true;
                        enRVSystem = opH.enRVSystem;
                        bHeatRecovery = opH.bHeatRecovery;
                        ftheta_i_h_soll = (float)Math.Max(opH.ftheta_i_h_soll, opD.ftheta_i_h_soll);

                        for (short m = 0; m < 12; m++)
                        {
                            fVdot_mech_ABL_mth[m] = (float)Math.Max(opH.Monthly[m].fVdot_mech_ABL_mth, opD.Monthly[m].fVdot_mech_ABL_mth);
                            fQ_w_outg[m] = opD.Monthly[m].fQ_w_outg;
                            fQ_x_outg[m] = opH.Monthly[m].fQ_x_outg;
                            // fQ_h_outg and fQ_rv_outg come from the unit's energy results and are
                            // filled only in the heating case. In the hot-water case their totals
                            // stay zero for the checks below.
                            fQ_h_outg[m] = pUnit.ResultsEnergy.Monthly[m].fQ_h.outg;
                            fQ_rv_outg[m] = pUnit.ResultsEnergy.Monthly[m].fQ_rv.outg;
                        }
                    }
                    else
                    {
                        // Without the combined flag, no hot water is served, so fQ_w_outg is
                        // zeroed and opD stays null.
                        enRVSystem = opH.enRVSystem;
                        bHeatRecovery = opH.bHeatRecovery;
                        ftheta_i_h_soll = opH.ftheta_i_h_soll;

                        for (short m = 0; m < 12; m++)
                        {
                            fVdot_mech_ABL_mth[m] = opH.Monthly[m].fVdot_mech_ABL_mth;
                            fQ_w_outg[m] = 0.0f;
                            fQ_x_outg[m] = opH.Monthly[m].fQ_x_outg;
                            fQ_h_outg[m] = pUnit.ResultsEnergy.Monthly[m].fQ_h.outg;
                            fQ_rv_outg[m] = pUnit.ResultsEnergy.Monthly[m].fQ_rv.outg;
                        }

                    }

                    break;
                // In the hot-water-only case opH stays null. fQ_x_outg is zero, so the
                // space-heating and air-heating paths are skipped.
                case Enumerations.HeatingDHW.DHW:
                    bCalcDHW = true;
                    opD = pOP_DHW as P8OperatingData;
                    opD.bHeatPumpRV = true;
                    enRVSystem = opD.enRVSystem;
                    bHeatRecovery = opD.bHeatRecovery;
                    ftheta_i_h_soll = opD.ftheta_i_h_soll;

                    for (short m = 0; m < 12; m++)
                    {
                        fVdot_mech_ABL_mth[m] = opD.Monthly[m].fVdot_mech_ABL_mth;
                        fQ_w_outg[m] = opD.Monthly[m].fQ_w_outg;
                        fQ_x_outg[m] = 0.0f;
                    }

                    break;

                // Unknown types leave the component untouched.
                default:
                    return;
            }

            // AddUp is called before the compatibility checks, which read the fValue totals of
            // fQ_rv_outg and fQ_h_outg.
            fQ_h_outg.AddUp();
            fQ_rv_outg.AddUp();
            fQ_w_outg.AddUp();
            fQ_x_outg.AddUp();

            // Reset comes after the early return and before any result field of the component is
            // written.
            pHeatPump.Reset();

            // bCalcAir mirrors the heat-recovery setting. It splits the DIN1946 and EN16798 flags
            // into with and without heat recovery for the standard-bin calls.
            bool bRVWP = false,
                bDIN1946 = false,
                bEN16798 = false,
                bTransmissionHeatRecovery = false,
                bCalcAir = bHeatRecovery;

            bool bError = false;

            // With enumHeatPumpRV equal to 1, only SupplyAir (bRVWP) and ExtractAir (bDIN1946) are
            // accepted. TransmissionHeatRecovery, MECHB and any positive annual air-heating output
            // set the error flag. Any other value leaves all three flags false.
            if (pHPModel.enumHeatPumpRV == 1)
            {
                switch (enRVSystem)
                {
                    case RVSystem.SupplyAir:
                        bRVWP = true;
                        break;
                    case RVSystem.ExtractAir:
                        bDIN1946 = true;
                        break;
                    case RVSystem.TransmissionHeatRecovery:
                        bError = true;
                        break;
                    case RVSystem.MECHB:
                        bError = true;
                        break;
                    default:
                        break;
                }

                if(fQ_rv_outg.fValue > 0.0f)
                {
                    bError = true;
                }
            }
            else
            {
                // For any other enumHeatPumpRV, ExtractAir and TransmissionHeatRecovery select the
                // EN16798 path, and TransmissionHeatRecovery also marks the electric-reheater
                // branch. SupplyAir and MECHB set the error flag.
                switch (enRVSystem)
                {
                    case RVSystem.SupplyAir:
                        bError = true;
                        break;
                    case RVSystem.ExtractAir:
                        bEN16798 = true;
                        break;
                    case RVSystem.TransmissionHeatRecovery:
                        bEN16798 = true;
                        bTransmissionHeatRecovery = true;
                        break;
                    case RVSystem.MECHB:
                        bError = true;
                        break;
                    default:
                        break;
                }
                
                // With enumHeatPumpRV equal to 0, both a positive annual space-heating output and
                // any hot-water service set the error flag.
                if(pHPModel.enumHeatPumpRV == 0)
                {
                    if (fQ_h_outg.fValue > 0.0f)
                    {
                        bError = true;
                    }

                    if (bCalcDHW)
                    {
                        bError = true;
                    }
                }
            }
            
            // The error is reported only when an event sink exists, and the calculation carries on
            // either way with the flags as set.
            if (bError && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID,
                    pHeatPump.strObjectID, pHeatPump.strName, 31, "P58_Calculator_Error_0038",
                    true);
            }

            #region Factor per DataFormat
            // Standard bins are added only for per-bin standard data with speed control. For
            // example, ExtractAir with heat recovery under value 1 passes false, false, true,
            // false, false. Other control types raise error 0010 and add no standard bins.
            if (pHPModel.bDataPerBin_Standard)
            {
                if (pHPModel.enControlTypeHeatpump == dINDataModel.P58Enums.HpHeatPumpExternalDataType.P6SpeedControlled)
                {
                    if (bCalcHeating)
                    {
                        AddStandardBinsComponent(pHeatPump, pHPModel, bRVWP, bDIN1946 && !bCalcAir, bDIN1946 & bCalcAir,
                            bEN16798 && !bCalcAir, bEN16798 & bCalcAir);
                    }

                    if (bCalcDHW)
                    {
                        AddStandardBinsVentilation(pHPModel, bRVWP, bDIN1946 && !bCalcAir, bDIN1946 & bCalcAir,
                            bEN16798 && !bCalcAir, bEN16798 & bCalcAir);
                    }
                }
                else
                {
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(pHPModel.strObjectID,
                            pHPModel.strName, 31, "P58_Calculator_Error_0010",
                            "Wärmepumpe: keine Datensätze (Temperaturklassen) für drehzahlgeregelte WP angegeben.",
                            true);
                    }
                }

            }

            // Filled later with the three bin arrays in priority order.
            List<P6ResultsHeatPumpPerBin> lResults;

            #endregion

            #region Parameter Initialisieren
            // Three bin classes, indexed 0 to 2. sBin holds this index and later addresses the
            // shared hour budget bLF, so binCount and bLF's length must stay equal.
            int binCount = 3;


            // Each use gets its own three fresh bins. The space-heating, hot-water and air-heating
            // arrays are rebuilt on every call, so no bin values carry over from a previous call.
            pHeatPump.bin = new P6ResultsHeatPumpPerBin[binCount];
            for (short b = 0; b < binCount; b++)
            {
                pHeatPump.bin[b] = new P6ResultsHeatPumpPerBin();
                pHeatPump.bin[b].sBin = b;
            }

            pHeatPump.binDHW = new P6ResultsHeatPumpPerBin[binCount];
            for (short b = 0; b < binCount; b++)
            {
                pHeatPump.binDHW[b] = new P6ResultsHeatPumpPerBin();
                pHeatPump.binDHW[b].sBin = b;
            }

            pHeatPump.binAirHeating = new P6ResultsHeatPumpPerBin[binCount];
            for (short b = 0; b < binCount; b++)
            {
                pHeatPump.binAirHeating[b] = new P6ResultsHeatPumpPerBin();
                pHeatPump.binAirHeating[b].sBin = b;
            }

            #endregion

            #region Heat pump COP

            //6.8.9 Calculation of COP of the heat pump
            pHeatPump.ff_ce_WP_mth = Standard_f_ce_WP(pHeatPump.bf_ce_WP_mth_Standard,
                    pHeatPump.ff_ce_WP_mth, pHeatPump.AmbientTemperature.ftheta_i, pHPModel.enumHeatPumpRV);

            // The reheater factor f_ce_NH is needed only for heating, where electric reheating can
            // occur.
            if (bCalcHeating)
            {
                pHeatPump.ff_ce_NH_mth = Standard_f_ce_NH(pHeatPump.bf_ce_NH_mth_Standard,
                    pHeatPump.ff_ce_NH_mth, pHeatPump.AmbientTemperature.ftheta_i, pHeatPump.bReheatingElectric);
            }

            //6.8.10 Reduction factor for temperature difference between evaporator and condenser
            pHeatPump.ff_T = theAdditionalInterfaces.theP6MethodParameters.Get_f_T(ftheta_i_h_soll,
                pHPModel.bDIN_EN_14511);

            //6.8.11 Reduction factor to describe changes in the mass flow
            if (bCalcHeating)
            {
                // The volume-flow ratio and its reduction factor f_V are set only for heating.
                pHeatPump.fRatioVolumeFlow = Standard_fRatioVolumeFlow(pHeatPump.bRatioVolumeFlow_Standard,
                    pHeatPump.fRatioVolumeFlow);
                pHeatPump.ff_V = theAdditionalInterfaces.theP6MethodParameters.Get_f_V(pHeatPump.fRatioVolumeFlow);
            }


            #endregion

            #region primärenergiebedarf der technischen Funktion LK WP Heating

            // Each DistributeWeightFactors call is followed at once by the matching
            // SetResultsPerBin call. The three pairs differ in the monthly results passed and in
            // the two flags.
            if (bCalcDHW)
            {
                DistributeWeightFactors(pHeatPump, null, true, false);
                SetWaterResultsPerBin(pHeatPump, bRVWP, opD);
            }

            if (bCalcRVWP)
            {
                DistributeWeightFactors(pHeatPump, pUnit.ResultsEnergy.Monthly, false, false);
                SetResultsPerBin(pHeatPump, true, opH);
            }

            if (bCalcAirHeating)
            {
                DistributeWeightFactors(pHeatPump, pUnit.ResultsEnergy.Monthly, false, true);
                SetResultsPerBin(pHeatPump, false, opH);
            }

            #endregion

            #region Calculate per Bin
            
            // The concatenation order decides which use draws on each bin's running hours first.
            // With priority DHW, for example, the hot-water bins come first, then space heating,
            // then air heating. A priority matching no case leaves the list empty, and no bin
            // values are computed.
            lResults = new List<P6ResultsHeatPumpPerBin>();

            switch (pHeatPump.enPriorityOfGeneration)
            {
                case RVHeatpumpPriority.DHW:
                    lResults.AddRange(pHeatPump.binDHW);
                    lResults.AddRange(pHeatPump.bin);
                    lResults.AddRange(pHeatPump.binAirHeating);
                    break;

                case RVHeatpumpPriority.DHW_RV_H:
                    lResults.AddRange(pHeatPump.binDHW);
                    lResults.AddRange(pHeatPump.binAirHeating);
                    lResults.AddRange(pHeatPump.bin);
                    break;

                case RVHeatpumpPriority.RV:
                    lResults.AddRange(pHeatPump.binAirHeating);
                    lResults.AddRange(pHeatPump.bin);
                    lResults.AddRange(pHeatPump.binDHW);
                    break;

                case RVHeatpumpPriority.RV_DHW_H:
                    lResults.AddRange(pHeatPump.binAirHeating);
                    lResults.AddRange(pHeatPump.binDHW);
                    lResults.AddRange(pHeatPump.bin);
                    break;

                case RVHeatpumpPriority.H:
                    lResults.AddRange(pHeatPump.bin);
                    lResults.AddRange(pHeatPump.binAirHeating);
                    lResults.AddRange(pHeatPump.binDHW);
                    break;

                case RVHeatpumpPriority.H_DHW_RV:
                    lResults.AddRange(pHeatPump.bin);
                    lResults.AddRange(pHeatPump.binDHW);
                    lResults.AddRange(pHeatPump.binAirHeating);
                    break;

            }

            // bLF holds the remaining running hours per bin class for this month. The value -1
            // marks a class not yet reached in the list.
            for (short m = 0; m < 12; m++)
            {
                // The monthly maximum air-heating output is cleared here for each month.
                pHeatPump.fQ_rv_h_outg_max[m] = 0.0f;
                float[] bLF = new float[3] { -1.0f, -1.0f, -1.0f };

                //DIN V 18599-6-2018
                foreach (P6ResultsHeatPumpPerBin pResultsPerBin in lResults)
                {

                    float ff_od_h_step = 0.0f;

                    // At or below the source-temperature threshold, the step factor fsigma_e_add
                    // raises both the capacity and the electricity terms by (1 + factor). Above
                    // the threshold the factor stays 0.
                    if (pResultsPerBin.fThetaSource[m] <= pHeatPump.ftheta_sigma_add)
                    {
                        ff_od_h_step = pHeatPump.fsigma_e_add;
                    }

                    // Only the unset marker starts a new budget. The first list then receives the
                    // full class hours reduced by the off time.
                    if (bLF[pResultsPerBin.sBin] < -0.5f)
                    {
                        // Class hours for this bin and month come from Get_H_DH_HP. The off time
                        // is scaled by the class's share of the month's hours. For example, t_off
                        // 60 h, 300 class hours and 31 days give 60·300/24/31 ≈ 24.19 h, leaving
                        // 275.81 h.
                        pResultsPerBin.ft_on_h_max_i[m] = (float)theAdditionalInterfaces.theP6MethodParameters.Get_H_DH_HP(
                            (int)pResultsPerBin.sBin, (int)m, 0);

                        float ft_off = pHeatPump.t_off_hp[m] * pResultsPerBin.ft_on_h_max_i[m] /
                                       24.0f /
                                       Utilities.GetDaysPerMonth(m);

                        //H_DH_HP shuld be reduced by ft_off - but only once
                        pResultsPerBin.ft_on_h_max_i[m] = pResultsPerBin.ft_on_h_max_i[m] - ft_off;

                        bLF[pResultsPerBin.sBin] = pResultsPerBin.ft_on_h_max_i[m];
                    }
                    else
                    {
                        // Later lists for the same class get what earlier lists left after their
                        // running time was subtracted at the bLF update below.
                        pResultsPerBin.ft_on_h_max_i[m] = bLF[pResultsPerBin.sBin];
                    }

                    //7.17.9 Berechnungsablauf für nachrangige LK WP
                    pResultsPerBin.fQ_rv_x_outg_max_i[m] = 0.001f *
                                                           pResultsPerBin.fp_el_max[m] *
                                                           fVdot_mech_ABL_mth[m] *
                                                           (1.0f + ff_od_h_step) *
                                                           pResultsPerBin.fCOP_x_max[m] *
                                                           pResultsPerBin.ft_on_h_max_i[m];

                    // Both capacities multiply specific electric power, extract-air flow, the step
                    // factor, COP and available hours, scaled by 0.001. For example, 0.3 × 150 × 1
                    // × 3 × 300 × 0.001 = 40.5 for the maximum.
                    pResultsPerBin.fQ_rv_x_outg_min_i[m] = 0.001f *
                                                           pResultsPerBin.fp_el_min[m] *
                                                           fVdot_mech_ABL_mth[m] *
                                                           (1.0f + ff_od_h_step) *
                                                           pResultsPerBin.fCOP_x_min[m] *
                                                           pResultsPerBin.ft_on_h_max_i[m];

                    // Near-zero demand leaves the bin idle with part-load factor 1. It also skips
                    // the bLF subtraction and the COP lines, so fCOP_x_Pint_i is not written for
                    // this bin.
                    if (pResultsPerBin.Q_x_outg_i[m] < 0.0001f)
                    {
                        //keine Wärmebedarf
                        pResultsPerBin.ft_on_x_i[m] = 0.0f;

                        pResultsPerBin.fQ_rv_x_outg_i[m] = 0.0f;

                        pResultsPerBin.fFC[m] = 0.0f;
                        pResultsPerBin.fPint[m] = 1.0f;

                        pResultsPerBin.fPhi_rv_x_outg[m] = 0.0f;
                    }
                    else
                    {
                        // Demand at or above the maximum capacity runs the full available hours at
                        // maximum power. The part not covered shows up later as remaining demand.
                        if (pResultsPerBin.Q_x_outg_i[m] >= pResultsPerBin.fQ_rv_x_outg_max_i[m])
                        {
                            pResultsPerBin.ft_on_x_i[m] = pResultsPerBin.ft_on_h_max_i[m];

                            //6.8.3 Wärmebedarf-deckung durch die WP für monatliche Zuluftvolumenstrom-Einstellung
                            //a
                            pResultsPerBin.fQ_rv_x_outg_i[m] = pResultsPerBin.fQ_rv_x_outg_max_i[m];
                            pResultsPerBin.fFC[m] = 1.0f;
                            pResultsPerBin.fPint[m] = 1.0f;
                            pResultsPerBin.fPhi_rv_x_outg[m] = 1000.0f * (pResultsPerBin.fQ_rv_x_outg_max_i[m] / pResultsPerBin.ft_on_x_i[m]);
                        }
                        else if (pResultsPerBin.Q_x_outg_i[m] >= pResultsPerBin.fQ_rv_x_outg_min_i[m])
                        {
                            pResultsPerBin.ft_on_x_i[m] = pResultsPerBin.ft_on_h_max_i[m];
                            //6.8.3 Wärmebedarf-deckung durch die WP für monatliche Zuluftvolumenstrom-Einstellung
                            //c
                            pResultsPerBin.fQ_rv_x_outg_i[m] = pResultsPerBin.Q_x_outg_i[m];

                            pResultsPerBin.fFC[m] = 1.0f;
                            pResultsPerBin.fPint[m] = 1.0f;
                            pResultsPerBin.fPhi_rv_x_outg[m] = 1000.0f * (pResultsPerBin.Q_x_outg_i[m] / pResultsPerBin.ft_on_x_i[m]);

                        }
                        else if (pResultsPerBin.Q_x_outg_i[m] >= 0.0f)
                        {
                            // Below the minimum capacity the unit cycles at minimum power, so the
                            // on time shrinks. For example, Qmin 20 over 300 h gives power 66.67,
                            // and demand 10 then needs 150 h, so FC is 0.5. Get_f_pl_2018 receives
                            // FC as a percentage.
                            pResultsPerBin.fPhi_rv_x_outg[m] = 1000.0f * (pResultsPerBin.fQ_rv_x_outg_min_i[m] / pResultsPerBin.ft_on_h_max_i[m]);

                            pResultsPerBin.ft_on_x_i[m] = 1000.0f * pResultsPerBin.Q_x_outg_i[m] / pResultsPerBin.fPhi_rv_x_outg[m];

                            pResultsPerBin.fQ_rv_x_outg_i[m] = pResultsPerBin.Q_x_outg_i[m];

                            pResultsPerBin.fFC[m] = pResultsPerBin.ft_on_x_i[m] / pResultsPerBin.ft_on_h_max_i[m];

                            pResultsPerBin.fPint[m] = theAdditionalInterfaces.theP58MethodParameters.Get_f_pl_2018(0,
                                pHeatPump.enumTypeHeatDistribution, pResultsPerBin.fFC[m] * 100, 0, 0);
                        }

                        // The hours this list runs are removed from the class budget before the
                        // next list reaches the same class. For example, 275.81 − 150 leaves
                        // 125.81 h.
                        bLF[pResultsPerBin.sBin] -= pResultsPerBin.ft_on_x_i[m];

                        // The power envelope omits the hours factor, matching the scale of
                        // fPhi_rv_x_outg, which already has the 1000/hours conversion applied.
                        pResultsPerBin.fPhi_rv_x_outg_max[m] = pResultsPerBin.fp_el_max[m] * fVdot_mech_ABL_mth[m] *
                                                               pResultsPerBin.fCOP_x_max[m] *
                                                               (1.0f + ff_od_h_step);

                        pResultsPerBin.fPhi_rv_x_outg_min[m] = pResultsPerBin.fp_el_min[m] * fVdot_mech_ABL_mth[m] *
                                                               pResultsPerBin.fCOP_x_min[m] *
                                                               (1.0f + ff_od_h_step);


                        // Equal maximum and minimum power would make the interpolation below
                        // divide by zero, so z is fixed at 1.
                        if (pResultsPerBin.fPhi_rv_x_outg_max[m] - pResultsPerBin.fPhi_rv_x_outg_min[m] < 0.0001f)
                        {
                            pResultsPerBin.fz_x[m] = 1.0f;
                        }
                        else
                        {
                            // z runs from 0 at maximum power to 1 at minimum power. Powers below
                            // the minimum are clamped to 1.
                            if (pResultsPerBin.fPhi_rv_x_outg[m] >= pResultsPerBin.fPhi_rv_x_outg_min[m])
                            {
                                pResultsPerBin.fz_x[m] = (pResultsPerBin.fPhi_rv_x_outg_max[m] -
                                                          pResultsPerBin.fPhi_rv_x_outg[m]) /
                                                         (pResultsPerBin.fPhi_rv_x_outg_max[m] -
                                                          pResultsPerBin.fPhi_rv_x_outg_min[m]);
                            }
                            else
                            {
                                pResultsPerBin.fz_x[m] = 1.0f;
                            }

                            //DIN V 18599-6-2018 Gleichung 74 überflüssig, weil fp_el_min durch fp_el_50 ersetzt wird
                            //siehe auch DIN V 18599-6-2018 Tabelle 73
                        }

                        // Specific electric power is interpolated linearly by z. For example, max
                        // 0.3, min 0.2 and z 0.5 give 0.25.
                        pResultsPerBin.fp_el_x_theta_hp[m] = pResultsPerBin.fp_el_max[m] -
                                                             pResultsPerBin.fz_x[m] *
                                                             (pResultsPerBin.fp_el_max[m] - pResultsPerBin.fp_el_min[m]);

                        // The effective COP is thermal power divided by electric power at the same
                        // flow and step factor, then scaled by the part-load factor.
                        pResultsPerBin.fCOP_x_Pint_i[m] =
                            pResultsPerBin.fPhi_rv_x_outg[m] /
                            (pResultsPerBin.fp_el_x_theta_hp[m] *
                             fVdot_mech_ABL_mth[m] *
                             (1.0f + ff_od_h_step)) *
                            pResultsPerBin.fPint[m];
                    }
                }
            }
            #endregion

            #region DIN 18599-8 AddUp per Month
            
            // Space-heating and air-heating bins both feed fQ_rv_h_outg and fQ_h_outg_remaining.
            // The hot-water bins feed the water totals.
            for (short m = 0; m < 12; m++)
            {
                for (short bin = 0; bin < binCount; bin++)
                {
                    P6ResultsHeatPumpPerBin pHPModelPerBin = pHeatPump.bin[bin];
                    P6ResultsHeatPumpPerBin pHPModelPerBinAirHeating = pHeatPump.binAirHeating[bin];
                    P6ResultsHeatPumpPerBin pHPModelPerBinAirDHW = pHeatPump.binDHW[bin];
                    //DIN V 18599-6-2018 7.17.10 vorrangige LK WP
                    pHeatPump.fQ_rv_h_outg[m] += pHPModelPerBin.fQ_rv_x_outg_i[m];
                    pHeatPump.fQ_rv_w_outg[m] += pHPModelPerBinAirDHW.fQ_rv_x_outg_i[m];
                    pHeatPump.fQ_rv_h_outg[m] += pHPModelPerBinAirHeating.fQ_rv_x_outg_i[m];

                    pHeatPump.fQ_h_outg_remaining[m] += pHPModelPerBin.Q_x_outg_i[m] - pHPModelPerBin.fQ_rv_x_outg_i[m];
                    pHeatPump.fQ_w_outg_remaining[m] += pHPModelPerBinAirDHW.Q_x_outg_i[m] - pHPModelPerBinAirDHW.fQ_rv_x_outg_i[m];
                    pHeatPump.fQ_h_outg_remaining[m] += pHPModelPerBinAirHeating.Q_x_outg_i[m] - pHPModelPerBinAirHeating.fQ_rv_x_outg_i[m];

                    //6.8.9 Berechnung der Raumheiz-COP der WP 
                    if (pHPModelPerBin.fQ_rv_x_outg_i[m] > 0.0f)
                    {
                        // Electricity is output × (1 + f_rv_part × f_ce_WP) / COP. The
                        // positive-output guard skips idle bins, whose COP was not computed in
                        // this call.
                        pHeatPump.fQ_rv_h_f_WP[m] += pHPModelPerBin.fQ_rv_x_outg_i[m] *
                                                     (1.0f + opH.f_rv_part * pHeatPump.ff_ce_WP_mth[m]) /
                                                     pHPModelPerBin.fCOP_x_Pint_i[m];
                    }

                    if (pHPModelPerBinAirHeating.fQ_rv_x_outg_i[m] > 0.0f)
                    {
                        pHeatPump.fQ_rv_h_f_WP[m] += pHPModelPerBinAirHeating.fQ_rv_x_outg_i[m] *
                                                     (1.0f + opH.f_rv_part * pHeatPump.ff_ce_WP_mth[m]) /
                                                     pHPModelPerBinAirHeating.fCOP_x_Pint_i[m];
                    }

                        if (pHPModelPerBinAirDHW.fQ_rv_x_outg_i[m] > 0.0f)
                    {
                        // Hot-water electricity also uses opH. In the hot-water-only case opH
                        // stays null, and the share takes its default of 1.
                        pHeatPump.fQ_rv_w_f_WP[m] += pHPModelPerBinAirDHW.fQ_rv_x_outg_i[m] *
                                                     (1.0f + (opH != null ? opH.f_rv_part : 1.0f) * pHeatPump.ff_ce_WP_mth[m]) /
                                                     pHPModelPerBinAirDHW.fCOP_x_Pint_i[m];
                    }

                }
            }

            //heating
            if (bCalcHeating & bTransmissionHeatRecovery && pHeatPump.bReheatingElectric)
            {
                //6.8.13 ... Monatswerte des Elektroheizregister-Anteils
                for (short m = 0; m < 12; m++)
                {
                    // With transmission heat recovery and electric reheating, all heating demand
                    // the heat pump left uncovered is assigned to the reheater.
                    pHeatPump.fQ_rv_h_outg_NH[m] = pHeatPump.fQ_h_outg_remaining[m];
                }
            }

            // Generator losses are f_ce_WP times the delivered output, and they are added to both
            // loss totals of the energy results.
            for (short m = 0; m < 12; m++)
            {

                if (bCalcDHW)
                {
                    pHeatPump.fQ_rv_w_g_WP[m] = pHeatPump.ff_ce_WP_mth[m] * pHeatPump.fQ_rv_w_outg[m];
                    pHeatPump.ResultsEnergy.fQ_x[m] += pHeatPump.fQ_rv_w_g_WP[m];
                    pHeatPump.ResultsEnergy.fQ_I_x[m] += pHeatPump.fQ_rv_w_g_WP[m];
                }

                if (bCalcHeating)
                {
                    pHeatPump.fQ_rv_h_g_WP[m] = pHeatPump.ff_ce_WP_mth[m] * pHeatPump.fQ_rv_h_outg[m];

                    pHeatPump.ResultsEnergy.fQ_x[m] += pHeatPump.fQ_rv_h_g_WP[m];
                    pHeatPump.ResultsEnergy.fQ_I_x[m] += pHeatPump.fQ_rv_h_g_WP[m];

                    // Reheater losses use fQ_rv_h_outg_NH, which is set above only when electric
                    // reheating is also active.
                    if (enRVSystem == RVSystem.TransmissionHeatRecovery)
                    {
                        pHeatPump.fQ_rv_h_g_NH[m] = pHeatPump.ff_ce_NH_mth[m] * pHeatPump.fQ_rv_h_outg_NH[m];
                    }
                }
            }
            #endregion

            # region DIN V 18599-6-2018 SCoP berechnen
            // SPF values are cleared first. A month or year whose denominator is not positive
            // keeps its cleared value.
            pHeatPump.fSPF_h.Reset();
            pHeatPump.fSPF_w.Reset();

            //7.17.11 Berechnung der Zeitanteile der sekundären WP-Regelung

            for (short m = 0; m < 12; m++)
            {
                if (bCalcDHW)
                {
                    // The control share is the output minus the electricity used to deliver it.
                    pHeatPump.fQ_rv_w_reg[m] = pHeatPump.fQ_rv_w_outg[m] - pHeatPump.fQ_rv_w_f_WP[m];
                }

                if (bCalcHeating)
                {
                    pHeatPump.fQ_rv_h_reg[m] = pHeatPump.fQ_rv_h_outg[m] - pHeatPump.fQ_rv_h_f_WP[m];
                }

                // The combined demand is clamped at zero. The heating and water parts are kept
                // separately as SPF numerators.
                pHeatPump.fQ_outg_g[m] = Math.Max(0.0f, fQ_x_outg[m] + fQ_w_outg[m]);
                pHeatPump.fQ_outg_h_g[m] = fQ_x_outg[m];
                pHeatPump.fQ_outg_w_g[m] = fQ_w_outg[m];

                // Heating SPF divides heating demand by heat-pump electricity plus auxiliary
                // energy. For example, 1000 / (300 + 20) = 3.125.
                if (pHeatPump.fQ_rv_h_f_WP[m] + pHeatPump.ResultsEnergy.fQ_x_aux[m] > 0.0f)
                {
                    pHeatPump.fSPF_h[m] = pHeatPump.fQ_outg_h_g[m] /
                                          (pHeatPump.fQ_rv_h_f_WP[m] + pHeatPump.ResultsEnergy.fQ_x_aux[m]);
                }

                if (pHeatPump.fQ_rv_w_f_WP[m] > 0.0f)
                {
                    pHeatPump.fSPF_w[m] = pHeatPump.fQ_outg_w_g[m] / pHeatPump.fQ_rv_w_f_WP[m];
                }
            }

            // The annual SPF values are computed after AddUp from the annual totals, so they are
            // ratios of sums, not means of monthly ratios.
            pHeatPump.AddUp();

            if (pHeatPump.fQ_rv_h_f_WP.fValue + pHeatPump.ResultsEnergy.fQ_x_aux.fValue > 0.0f)
            {
                pHeatPump.fSPF_h.fValue = pHeatPump.fQ_outg_h_g.fValue / (pHeatPump.fQ_rv_h_f_WP.fValue + pHeatPump.ResultsEnergy.fQ_x_aux.fValue);
            }

            if (pHeatPump.fQ_rv_w_f_WP.fValue > 0.0f)
            {
                pHeatPump.fSPF_w.fValue = pHeatPump.fQ_outg_w_g.fValue / pHeatPump.fQ_rv_w_f_WP.fValue;
            }

            #endregion
        }
        #endregion
    }
}
