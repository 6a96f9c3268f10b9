/*
 * Computes a heat pump's monthly heating and hot-water output, run times, electric input and
 * regenerative share for a residential ventilation system, and loads standard hot-water data sets
 * for a generator. The main method first gathers monthly ventilation and demand values from the
 * heating data, the hot-water data or, for a combined pump, both. It then picks one calculation
 * mode from the RV system and the heat pump's source. Each month runs in order: hot water first,
 * then heating, whose run time is cut by the hot-water hours. The results are written onto the
 * component and its per-bin array, and its energy totals are added onto.
 */
using System; // Math
using DIN18599DataModel;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.P0GeneralModel;
using DIN18599P58Calculator;

namespace QuavoNix.P58Calculator2011
{
    internal partial class P58Calc2011Generation : P58CalculatorGeneration
    {
        /// <summary>
        /// Without a bin list nothing is computed. If no mode matches, an error is raised and the
        /// mode branches are skipped, but the closing totals still run. Unknown pType values return
        /// before any output field is touched.
        /// </summary>
        protected internal override void Calculate_HeatPump_RV(P6HeatGeneratorHeatPumpComponent pHeatPump, P58OperatingData pOP_Heating, P58OperatingData pOP_DHW, P58Enums.HeatingDHW pType, DIN18599Building pBuilding, P5HeatGenerationUnit pUnit)
        {
            // Passed as the error type to every TriggerError call in this method.
            const short errorTypeCalculator = 31;

            P6HeatGeneratorHeatPump pHPGenerator = (P6HeatGeneratorHeatPump)pHeatPump.Generator;

            // Both are replaced by casts from the generator's lists before each use, so these
            // first instances are never read.
            P6HeatGeneratorHeatPumpDataPerBin HPDataBinHeating = new P6HeatGeneratorHeatPumpDataPerBin();
            P6HeatGeneratorHeatPumpDataPerBin HPDataBinDHW = new P6HeatGeneratorHeatPumpDataPerBin();
            P5OperatingData pOP;
            P8OperatingData pOP_dhw;

            // These locals hold the merged inputs that the rest of the method reads instead of the
            // operating data objects.
            P6Enums.RVSystem rvSystem = 0;
            bool bHeatRecovery_Heating = false;

            float f_theta_i_h_Soll = 0;
            float fTrv = 0;

            P0MonthlyValue fVdot_mech_mth_RV = new P0MonthlyValue();
            P0MonthlyValue feta_WUET_mth = new P0MonthlyValue();
            P0MonthlyValue ftheta_e_j_RV = new P0MonthlyValue();
            P0MonthlyValue ft_rv_mech_mth = new P0MonthlyValue();
            P0MonthlyValue fVdot_mech_ABL_mth = new P0MonthlyValue();
            P0MonthlyValue fQ_w_outg_j_RV = new P0MonthlyValue();

            P0MonthlyValue fQ_x_outg_j_RV = new P0MonthlyValue();

            bool bHeating = false;
            bool bDHW = false;

            // Heating fills the heating inputs and, for a combined pump, merges in the hot-water
            // inputs as well. DHW fills only the hot-water inputs and zeroes the heating-only
            // ones.
            switch (pType)
            {
                case P58Enums.HeatingDHW.Heating:
                    bHeating = true;

                    if (pHeatPump.bCombinedHeatPump)
                    {
                        bDHW = true;
                        // For a combined pump the harsher value of the two data sets wins: the
                        // higher set temperature and run hours, and the lower outdoor temperature.
                        // For example, outdoor -5 for heating and 0 for hot water gives -5. The
                        // hot-water data is also flagged as served by this ventilation heat pump.
                        pOP = (P5OperatingData)pOP_Heating;
                        pOP_dhw = (P8OperatingData)pOP_DHW;
                        ((P8OperatingData)pOP_DHW).bHeatPumpRV = true;

                        rvSystem = pOP.enRVSystem;
                        bHeatRecovery_Heating = pOP.bHeatRecovery;

                        f_theta_i_h_Soll = Math.Max(pOP.ftheta_i_h_soll, pOP_dhw.ftheta_i_h_soll);
                        fTrv = Math.Max(pOP.ft_rv_mech_day, pOP_dhw.ft_rv_mech_day);

                        for (short i = 0; i < P0MonthlyValue.NoOfMonths; i++)
                        {
                            // Supply flow and heat recovery efficiency come from heating only.
                            // Each demand comes from its own data set, so the monthly heating and
                            // hot-water demands stay separate.
                            fVdot_mech_mth_RV[i] = pOP.Monthly[i].fVdot_mech_mth;
                            feta_WUET_mth[i] = pOP.Monthly[i].feta_WUET_mth;
                            ftheta_e_j_RV[i] = Math.Min(pOP.Monthly[i].ftheta_e, pOP_dhw.Monthly[i].ftheta_e);
                            ft_rv_mech_mth[i] = Math.Max(pOP.Monthly[i].ft_rv_mech_mth, pOP_dhw.Monthly[i].ft_rv_mech_mth);
                            fVdot_mech_ABL_mth[i] = Math.Max(pOP.Monthly[i].fVdot_mech_ABL_mth, pOP_dhw.Monthly[i].fVdot_mech_ABL_mth);
                            fQ_w_outg_j_RV[i] = pOP_dhw.Monthly[i].fQ_w_outg;
                            fQ_x_outg_j_RV[i] = pOP.Monthly[i].fQ_x_outg;
                        }
                    }
                    else
                    {
                        pOP = (P5OperatingData)pOP_Heating;

                        rvSystem = pOP.enRVSystem;
                        bHeatRecovery_Heating = pOP.bHeatRecovery;

                        f_theta_i_h_Soll = pOP.ftheta_i_h_soll;
                        fTrv = pOP.ft_rv_mech_day;

                        for (short i = 0; i < P0MonthlyValue.NoOfMonths; i++)
                        {
                            fVdot_mech_mth_RV[i] = pOP.Monthly[i].fVdot_mech_mth;
                            feta_WUET_mth[i] = pOP.Monthly[i].feta_WUET_mth;
                            ftheta_e_j_RV[i] = pOP.Monthly[i].ftheta_e;
                            ft_rv_mech_mth[i] = pOP.Monthly[i].ft_rv_mech_mth;
                            fVdot_mech_ABL_mth[i] = pOP.Monthly[i].fVdot_mech_ABL_mth;
                            // With no hot water, the hot-water demand is zero, so only heating
                            // demand reaches the totals at the end.
                            fQ_w_outg_j_RV[i] = 0;
                            fQ_x_outg_j_RV[i] = pOP.Monthly[i].fQ_x_outg;
                        }
                    }
                    break;

                case P58Enums.HeatingDHW.DHW:
                    bDHW = true;
                    // Hot water alone has no heat recovery share, because the supply flow and
                    // recovery efficiency are zeroed. The hot-water data is still flagged as
                    // served by this heat pump.
                    pOP_dhw = (P8OperatingData)pOP_DHW;
                    ((P8OperatingData)pOP_DHW).bHeatPumpRV = true;

                    rvSystem = pOP_dhw.enRVSystem;
                    bHeatRecovery_Heating = pOP_dhw.bHeatRecovery;

                    f_theta_i_h_Soll = pOP_dhw.ftheta_i_h_soll;
                    fTrv = pOP_dhw.ft_rv_mech_day;

                    for (short i = 0; i < P0MonthlyValue.NoOfMonths; i++)
                    {
                        fVdot_mech_mth_RV[i] = 0;
                        feta_WUET_mth[i] = 0;
                        ftheta_e_j_RV[i] = pOP_dhw.Monthly[i].ftheta_e;
                        ft_rv_mech_mth[i] = pOP_dhw.Monthly[i].ft_rv_mech_mth;
                        fVdot_mech_ABL_mth[i] = pOP_dhw.Monthly[i].fVdot_mech_ABL_mth;
                        fQ_w_outg_j_RV[i] = pOP_dhw.Monthly[i].fQ_w_outg;
                        fQ_x_outg_j_RV[i] = 0;
                    }
                    break;

                default:
                    return;
            }

            // With standard data chosen, the generator's own bin lists are overwritten from the RV
            // system, source type and heat recovery flag. The hot-water list is rebuilt only if
            // hot water is served.
            if ((pHPGenerator.bDataPerBin_Standard == true))
            {
                if (bHeating == true)
                {
                    pHPGenerator.DataPerBinHeating = Standard_DataPerBinRVHeating(rvSystem, pHPGenerator.enumHeatPumpRV, bHeatRecovery_Heating, pHPGenerator.strObjectID, pHPGenerator.strName);
                }
                if (bDHW == true)
                    pHPGenerator.DataPerBinDHW = Standard_DataPerBinRVDHW(rvSystem, pHPGenerator.enumHeatPumpRV, bHeatRecovery_Heating, pHPGenerator.strObjectID, pHPGenerator.strName);
            }

            short noOfClasses = 0;
            // The bin count is the larger of the two lists. The heating loops index
            // DataPerBinHeating only up to its own count.
            noOfClasses = (short)Math.Max(pHPGenerator.DataPerBinHeating.Count, pHPGenerator.DataPerBinDHW.Count);
            // Heating loops stop at this count. The hot-water loops read only index 0, and the
            // final split of heating hours runs over all noOfClasses bins.
            short noOfClassesHeating = (short)pHPGenerator.DataPerBinHeating.Count;
            // The error is reported, and the calculation stops as there are no bins.
            if ((noOfClasses < 1) & (theAdditionalInterfaces.theEvents != null))
                theAdditionalInterfaces.theEvents.TriggerError(pHPGenerator.strObjectID, pHPGenerator.strName, errorTypeCalculator, "P58_Calculator_Error_0010", "Wärmepumpe: keine Datensätze (Temperaturklassen) mit Kennwerten angegeben.", true);
            // The error is raised only when an event sink exists, but the method returns either
            // way.
            if (noOfClasses < 1)
                return;

            // A fresh result array is built on each call, so bins from an earlier run are dropped.
            // There is one entry for every bin of the longer list.
            pHeatPump.bin = new P6ResultsHeatPumpPerBin[noOfClasses];
            for (short j = 0; j < noOfClasses; j++)
            {
                pHeatPump.bin[j] = new P6ResultsHeatPumpPerBin();
            }

            // At most one of these flags is set below. The monthly branches test them in this same
            // order.
            bool bCalcWaermepumpeNH_x = false;
            bool bCalcWaermepumpeLuft_HR = false;
            bool bCalcWaermepumpeVent = false;
            bool bCalcWaermepumpeErdwaermetauscher_NH = false;

            // The first matching case wins, so the order of these tests decides the branch. Demand
            // with Brine lands in Luft_HR, Commercial with Brine in NH_x. Earth is checked only
            // after all the air and brine cases.
            if ((rvSystem == P6Enums.RVSystem.Continous) & (pHPGenerator.enumHeatPumpRV == (short)P6Enums.HeatPumpRV.Air))
            {
                // Continuous with air selects the mode that uses exhaust air volume and the
                // temperature and flow-temperature factors.
                bCalcWaermepumpeVent = true;
            }
            else if ((rvSystem == P6Enums.RVSystem.Demand) & (pHPGenerator.enumHeatPumpRV == (short)P6Enums.HeatPumpRV.Brine))
            {
                bCalcWaermepumpeLuft_HR = true;
            }
            else if (((rvSystem == P6Enums.RVSystem.Demand) & (pHPGenerator.enumHeatPumpRV == (short)P6Enums.HeatPumpRV.Air)) |
                ((rvSystem == P6Enums.RVSystem.Commercial) & (pHPGenerator.enumHeatPumpRV == (short)P6Enums.HeatPumpRV.Brine)))
            {
                bCalcWaermepumpeNH_x = true;
            }
            else if (pHPGenerator.enumHeatPumpRV == (short)P6Enums.HeatPumpRV.Earth)
            {
                bCalcWaermepumpeErdwaermetauscher_NH = true;
            }
            else
            {
                // The method carries on after this error. With no flag set, every per-mode branch
                // below is skipped and the per-bin results keep their new defaults.
                if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pHeatPump.strObjectID, pHeatPump.strName, errorTypeCalculator, "P58_Calculator_Error_0038", true);
            }

            // The monthly generator factor is refreshed from the standard or given values on every
            // call. The reheating factor is needed only when heating is served.
            pHeatPump.ff_ce_WP_mth = Standard_f_ce_WP(pHeatPump.bf_ce_WP_mth_Standard, pHeatPump.ff_ce_WP_mth, pHeatPump.AmbientTemperature.ftheta_i, pHPGenerator.enumHeatPumpRV);
            if (bHeating == true)
            {
                pHeatPump.ff_ce_NH_mth = Standard_f_ce_NH(pHeatPump.bf_ce_NH_mth_Standard, pHeatPump.ff_ce_NH_mth, pHeatPump.AmbientTemperature.ftheta_i, pHeatPump.bReheatingElectric);
            }
            // The temperature factor is taken from the merged set temperature, so a combined pump
            // uses the higher of its two set points.
            pHeatPump.ff_T = theAdditionalInterfaces.theP6MethodParameters.Get_f_T(f_theta_i_h_Soll, false);
            if (bHeating == true)
            {
                pHeatPump.ff_theta = theAdditionalInterfaces.theP6MethodParameters.Get_f_theta(pHeatPump.ftheta_VA);
                pHeatPump.fRatioVolumeFlow = Standard_fRatioVolumeFlow(pHeatPump.bRatioVolumeFlow_Standard, pHeatPump.fRatioVolumeFlow);
                pHeatPump.ff_V = theAdditionalInterfaces.theP6MethodParameters.Get_f_V(pHeatPump.fRatioVolumeFlow);
            }

            for (short i = 0; i < P0MonthlyValue.NoOfMonths; i++)
            {
                // Heat recovery output is counted only for heating, in the Luft_HR or earth modes,
                // when heat recovery is on. It is the product of supply flow, efficiency,
                // temperature difference, monthly run days and daily hours, scaled by the
                // constants. Otherwise it is zero, so the later subtractions take nothing off.
                if (((bHeating == true) & ((bCalcWaermepumpeLuft_HR | bCalcWaermepumpeErdwaermetauscher_NH) & bHeatRecovery_Heating)))
                {
                    pHeatPump.fQ_rv_h_outg_WUET[i] = fVdot_mech_mth_RV[i] * feta_WUET_mth[i] * (f_theta_i_h_Soll - ftheta_e_j_RV[i]) * ft_rv_mech_mth[i] * fTrv * 0.34f / 1000.0f;
                }
                else
                {
                    pHeatPump.fQ_rv_h_outg_WUET[i] = 0;
                }

                // Hot water is worked out before heating in each month, because the heating run
                // time in three modes subtracts ft_on_w[i].
                if (bDHW == true)
                {
                    pHeatPump.fQ_rv_w_outg_max[i] = 0;
                    pHeatPump.ft_on_w_max[i] = 0;
                    // Only the first hot-water data set, index 0, is read, whatever the length of
                    // DataPerBinDHW.
                    for (short j = 0; j < 1; j++)
                    {
                        HPDataBinDHW = (P6HeatGeneratorHeatPumpDataPerBin)pHPGenerator.DataPerBinDHW[j];

                        if (bCalcWaermepumpeVent == true)
                        {
                            pHeatPump.bin[j].ft_on_w_max_i[i] = ft_rv_mech_mth[i] * fTrv;
                            // The hours are scaled by the share of the month outside the heat
                            // pump's off time. For example, in a 30-day month there are 720 hours.
                            // With 720 ventilation hours and 120 off hours this gives (720 - 120)
                            // * 720 / 720 = 600.
                            pHeatPump.bin[j].ft_on_w_max_i[i] = (Utilities.GetDaysPerMonth()[i] * 24 - pHeatPump.t_off_hp[i]) * pHeatPump.bin[j].ft_on_w_max_i[i] / (Utilities.GetDaysPerMonth()[i] * 24);
                            // The maximum hot-water output is the electric power figure times
                            // exhaust flow, temperature factor, COP and available hours, divided
                            // by 1000.
                            pHeatPump.bin[j].fQ_rv_w_outg_max_i[i] = HPDataBinDHW.fp_el_x_WP_i * fVdot_mech_ABL_mth[i] * pHeatPump.ff_T * HPDataBinDHW.fCOP_t_x_i * pHeatPump.bin[j].ft_on_w_max_i[i] / 1000.0f;
                        }
                        else if (bCalcWaermepumpeLuft_HR == true)
                        {
                            // The Luft_HR mode has no hot-water calculation. It raises an error,
                            // and the bin's hot-water values are not set here.
                            if (theAdditionalInterfaces.theEvents != null)
                                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pHeatPump.strObjectID, pHeatPump.strName, errorTypeCalculator, "P58_Calculator_Error_0024", true);
                        }
                        else if (bCalcWaermepumpeNH_x == true)
                        {
                            pHeatPump.bin[j].ft_on_w_max_i[i] = ft_rv_mech_mth[i] * fTrv;
                            pHeatPump.bin[j].ft_on_w_max_i[i] = (Utilities.GetDaysPerMonth()[i] * 24 - pHeatPump.t_off_hp[i]) * pHeatPump.bin[j].ft_on_w_max_i[i] / (Utilities.GetDaysPerMonth()[i] * 24);
                            pHeatPump.bin[j].fQ_rv_w_outg_max_i[i] = HPDataBinDHW.fp_el_x_WP_i * fVdot_mech_ABL_mth[i] * pHeatPump.ff_T * HPDataBinDHW.fCOP_t_x_i * pHeatPump.bin[j].ft_on_w_max_i[i] / 1000.0f;
                        }
                        else if (bCalcWaermepumpeErdwaermetauscher_NH == true)
                        {
                            pHeatPump.bin[j].ft_on_w_max_i[i] = ft_rv_mech_mth[i] * fTrv;
                            pHeatPump.bin[j].ft_on_w_max_i[i] = (Utilities.GetDaysPerMonth()[i] * 24 - pHeatPump.t_off_hp[i]) * pHeatPump.bin[j].ft_on_w_max_i[i] / (Utilities.GetDaysPerMonth()[i] * 24);
                            pHeatPump.bin[j].fQ_rv_w_outg_max_i[i] = HPDataBinDHW.fp_el_x_WP_i * fVdot_mech_ABL_mth[i] * pHeatPump.ff_T * HPDataBinDHW.fCOP_t_x_i * pHeatPump.bin[j].ft_on_w_max_i[i] / 1000.0f;
                        }

                        // The monthly totals are built with += from the zero set before this
                        // loop.
                        pHeatPump.fQ_rv_w_outg_max[i] += pHeatPump.bin[j].fQ_rv_w_outg_max_i[i];
                        pHeatPump.ft_on_w_max[i] += pHeatPump.bin[j].ft_on_w_max_i[i];
                    }

                    if (bCalcWaermepumpeNH_x == true)
                    {
                        // In the NH_x mode the heat recovery output is taken off the hot-water
                        // maximum. The result is then floored at zero.
                        pHeatPump.fQ_rv_w_outg_max[i] = pHeatPump.fQ_rv_w_outg_max[i] - pHeatPump.fQ_rv_h_outg_WUET[i];
                    }
                    pHeatPump.fQ_rv_w_outg_max[i] = Math.Max(0, pHeatPump.fQ_rv_w_outg_max[i]);
                    // If demand exceeds the maximum, the pump runs all its available hours and the
                    // excess goes to remaining. For example, demand 500 and maximum 300 give
                    // output 300 and remaining 200. Otherwise the output equals the demand and the
                    // hours scale with it: demand 150, maximum 300 and 400 hours give 200 hours.
                    if (fQ_w_outg_j_RV[i] > pHeatPump.fQ_rv_w_outg_max[i])
                    {
                        pHeatPump.fQ_rv_w_outg[i] = pHeatPump.fQ_rv_w_outg_max[i];
                        pHeatPump.fQ_w_outg_remaining[i] = Math.Max(0, fQ_w_outg_j_RV[i] - pHeatPump.fQ_rv_w_outg[i]);
                        pHeatPump.ft_on_w[i] = pHeatPump.ft_on_w_max[i];
                    }
                    else if (fQ_w_outg_j_RV[i] <= pHeatPump.fQ_rv_w_outg_max[i])
                    {
                        pHeatPump.fQ_rv_w_outg[i] = fQ_w_outg_j_RV[i];
                        pHeatPump.fQ_w_outg_remaining[i] = 0;
                        // The division is skipped when the maximum is zero, and ft_on_w then keeps
                        // the value it held before.
                        if (pHeatPump.fQ_rv_w_outg_max[i] > 0)
                            pHeatPump.ft_on_w[i] = (float)pHeatPump.fQ_rv_w_outg[i] / pHeatPump.fQ_rv_w_outg_max[i] * pHeatPump.ft_on_w_max[i];
                    }
                }
                if (bHeating == true)
                {
                    // Reset each month because the bin loop below adds onto it.
                    pHeatPump.ft_on_h_max[i] = 0;
                    for (short j = 0; j < noOfClassesHeating; j++)
                    {
                        HPDataBinHeating = (P6HeatGeneratorHeatPumpDataPerBin)pHPGenerator.DataPerBinHeating[j];

                        if (bCalcWaermepumpeVent == true)
                        {
                            // The heating hours are what is left of the ventilation hours after
                            // hot water. For example, 600 hours minus 200 for hot water leaves
                            // 400.
                            pHeatPump.bin[j].ft_on_h_max_i[i] = (ft_rv_mech_mth[i] * fTrv - pHeatPump.ft_on_w[i]);
                        }
                        else if (bCalcWaermepumpeLuft_HR == true)
                        {
                            // In the Luft_HR mode each bin's hours come from the method parameter
                            // table, looked up by bin and month. The hot-water hours are not
                            // subtracted.
                            pHeatPump.bin[j].ft_on_h_max_i[i] = theAdditionalInterfaces.theP6MethodParameters.Get_t_on_h_max_i(j, i);
                        }
                        else if (bCalcWaermepumpeNH_x == true)
                        {
                            pHeatPump.bin[j].ft_on_h_max_i[i] = (ft_rv_mech_mth[i] * fTrv - pHeatPump.ft_on_w[i]);
                        }
                        else if (bCalcWaermepumpeErdwaermetauscher_NH == true)
                        {
                            // The table hours are scaled by the fraction of the month's hours
                            // still free for heating. For example, with 31 days (744 hours), 100
                            // table hours and 372 free hours, the bin gets 50.
                            pHeatPump.bin[j].ft_on_h_max_i[i] = theAdditionalInterfaces.theP6MethodParameters.Get_t_on_h_max_i(j, i) * (ft_rv_mech_mth[i] * fTrv - pHeatPump.ft_on_w[i]) / (24 * Utilities.GetDaysPerMonth(i));
                        }

                        pHeatPump.ft_on_h_max[i] += pHeatPump.bin[j].ft_on_h_max_i[i];
                    }

                    pHeatPump.fQ_rv_h_outg_max[i] = 0;
                    for (short j = 0; j < noOfClassesHeating; j++)
                    {
                        HPDataBinHeating = (P6HeatGeneratorHeatPumpDataPerBin)pHPGenerator.DataPerBinHeating[j];
                        // The ratio of ft_on_h to ft_on_h_max is taken only when the maximum
                        // exceeds the hot-water hours by more than 0.0001. Otherwise zero is used.
                        // The ratio is passed below as a percentage.
                        if ((pHeatPump.ft_on_h_max[i] - pHeatPump.ft_on_w[i]) > 0.0001f)
                            pHeatPump.FC[i] = pHeatPump.ft_on_h[i] / pHeatPump.ft_on_h_max[i];
                        else
                            pHeatPump.FC[i] = 0;

                        if (bCalcWaermepumpeVent == true)
                        {
                            // The Vent and NH_x modes use the temperature and flow-temperature
                            // factors with exhaust air volume. The Luft_HR and earth modes use the
                            // volume ratio and temperature factors with the supply volume, and
                            // pass 1 instead of 0 as the seventh argument.
                            pHeatPump.f_Pint[i] = theAdditionalInterfaces.theP58MethodParameters.Get_f_pl_2011(0, pHeatPump.enumTypeHeatDistribution, pHeatPump.FC[i] * 100, pHeatPump.fWaterContent, pHeatPump.enumFloorHeatingCharacteristic, pHeatPump.fDistancePipes, 0, 0);
                            pHeatPump.bin[j].fCOP_x_Pint_i[i] = pHeatPump.ff_T * pHeatPump.ff_theta * HPDataBinHeating.fepsilon_el_h_WP_i * pHeatPump.f_Pint[i];
                            // Each bin's maximum output is its electric figure times air volume,
                            // part-load COP and bin hours, divided by 1000. The bins' maxima are
                            // summed below.
                            pHeatPump.bin[j].fQ_rv_x_outg_max_i[i] = HPDataBinHeating.fp_el_x_WP_i * fVdot_mech_ABL_mth[i] * pHeatPump.bin[j].fCOP_x_Pint_i[i] * pHeatPump.bin[j].ft_on_h_max_i[i] / 1000.0f;
                        }
                        else if (bCalcWaermepumpeLuft_HR == true)
                        {
                            pHeatPump.f_Pint[i] = theAdditionalInterfaces.theP58MethodParameters.Get_f_pl_2011(0, pHeatPump.enumTypeHeatDistribution, pHeatPump.FC[i] * 100, pHeatPump.fWaterContent, pHeatPump.enumFloorHeatingCharacteristic, pHeatPump.fDistancePipes, 1, 0);
                            pHeatPump.bin[j].fCOP_x_Pint_i[i] = pHeatPump.ff_V * pHeatPump.ff_T * HPDataBinHeating.fepsilon_el_h_WP_i * pHeatPump.f_Pint[i];
                            pHeatPump.bin[j].fQ_rv_x_outg_max_i[i] = HPDataBinHeating.fp_el_x_WP_i * fVdot_mech_mth_RV[i] * pHeatPump.bin[j].fCOP_x_Pint_i[i] * pHeatPump.bin[j].ft_on_h_max_i[i] / 1000.0f;
                        }
                        else if (bCalcWaermepumpeNH_x == true)
                        {
                            pHeatPump.f_Pint[i] = theAdditionalInterfaces.theP58MethodParameters.Get_f_pl_2011(0, pHeatPump.enumTypeHeatDistribution, pHeatPump.FC[i] * 100, pHeatPump.fWaterContent, pHeatPump.enumFloorHeatingCharacteristic, pHeatPump.fDistancePipes, 0, 0);
                            pHeatPump.bin[j].fCOP_x_Pint_i[i] = pHeatPump.ff_T * pHeatPump.ff_theta * HPDataBinHeating.fepsilon_el_h_WP_i * pHeatPump.f_Pint[i];
                            pHeatPump.bin[j].fQ_rv_x_outg_max_i[i] = HPDataBinHeating.fp_el_x_WP_i * fVdot_mech_ABL_mth[i] * pHeatPump.bin[j].fCOP_x_Pint_i[i] * pHeatPump.bin[j].ft_on_h_max_i[i] / 1000.0f;
                        }
                        else if (bCalcWaermepumpeErdwaermetauscher_NH == true)
                        {
                            pHeatPump.f_Pint[i] = theAdditionalInterfaces.theP58MethodParameters.Get_f_pl_2011(0, pHeatPump.enumTypeHeatDistribution, pHeatPump.FC[i] * 100, pHeatPump.fWaterContent, pHeatPump.enumFloorHeatingCharacteristic, pHeatPump.fDistancePipes, 1, 0);
                            pHeatPump.bin[j].fCOP_x_Pint_i[i] = pHeatPump.ff_V * pHeatPump.ff_T * HPDataBinHeating.fepsilon_el_h_WP_i * pHeatPump.f_Pint[i];
                            pHeatPump.bin[j].fQ_rv_x_outg_max_i[i] = HPDataBinHeating.fp_el_x_WP_i * fVdot_mech_mth_RV[i] * pHeatPump.bin[j].fCOP_x_Pint_i[i] * pHeatPump.bin[j].ft_on_h_max_i[i] / 1000.0f;
                        }
                        pHeatPump.fQ_rv_h_outg_max[i] += pHeatPump.bin[j].fQ_rv_x_outg_max_i[i];
                    }

                    if (bCalcWaermepumpeLuft_HR == true)
                    {
                        // In the Luft_HR mode the heat recovery output is deducted from the
                        // heating maximum before it is capped against demand.
                        pHeatPump.fQ_rv_h_outg_max[i] = pHeatPump.fQ_rv_h_outg_max[i] - pHeatPump.fQ_rv_h_outg_WUET[i];
                    }
                    pHeatPump.fQ_rv_h_outg_max[i] = Math.Max(0, pHeatPump.fQ_rv_h_outg_max[i]);
                    // This is the same cap as for hot water. Heating demand above the maximum runs
                    // the full hours and fills fQ_h_outg_remaining. Demand at or below the maximum
                    // scales the hours by demand over maximum.
                    if (fQ_x_outg_j_RV[i] > pHeatPump.fQ_rv_h_outg_max[i])
                    {
                        pHeatPump.fQ_rv_h_outg[i] = pHeatPump.fQ_rv_h_outg_max[i];
                        pHeatPump.fQ_h_outg_remaining[i] = Math.Max(0, fQ_x_outg_j_RV[i] - pHeatPump.fQ_rv_h_outg[i]);
                        pHeatPump.ft_on_h[i] = pHeatPump.ft_on_h_max[i];
                    }
                    else if (fQ_x_outg_j_RV[i] <= pHeatPump.fQ_rv_h_outg_max[i])
                    {
                        pHeatPump.fQ_rv_h_outg[i] = fQ_x_outg_j_RV[i];
                        pHeatPump.fQ_h_outg_remaining[i] = 0;
                        if (pHeatPump.fQ_rv_h_outg_max[i] > 0)
                            pHeatPump.ft_on_h[i] = (float)pHeatPump.fQ_rv_h_outg[i] / pHeatPump.fQ_rv_h_outg_max[i] * pHeatPump.ft_on_h_max[i];
                    }

                    // The heating hours are handed out to the bins in list order, each bin up to
                    // its own maximum. For example, 500 hours over bins with maxima 300, 300 and
                    // 300 give 300, 200 and 0.
                    float ft_on_h_remaining = pHeatPump.ft_on_h[i];
                    for (short j = 0; j < noOfClasses; j++)
                    {
                        pHeatPump.bin[j].ft_on_x_i[i] = Math.Min(ft_on_h_remaining, pHeatPump.bin[j].ft_on_h_max_i[i]);
                        ft_on_h_remaining -= pHeatPump.bin[j].ft_on_x_i[i];
                    }
                }
            }

            // This local array starts at zero each call and adds every bin's regenerative share
            // before it is clamped into the component field.
            float[] fQ_rv_h_reg = new float[12];

            // Electric input is built with += across months and bins, so it is cleared first.
            pHeatPump.fQ_rv_h_f_WP.Reset();
            pHeatPump.fQ_rv_w_f_WP.Reset();
            for (short i = 0; i < P0MonthlyValue.NoOfMonths; i++)
            {
                if (bDHW == true)
                {
                    for (short j = 0; j < 1; j++)
                    {
                        HPDataBinDHW = (P6HeatGeneratorHeatPumpDataPerBin)pHPGenerator.DataPerBinDHW[j];

                        if (bCalcWaermepumpeVent | bCalcWaermepumpeNH_x | bCalcWaermepumpeErdwaermetauscher_NH)
                        {
                            // Hot-water regenerative energy uses COP minus 1, the part beyond the
                            // electric input. It is assigned rather than added, which matches the
                            // single data set read.
                            pHeatPump.fQ_rv_w_reg[i] = HPDataBinDHW.fp_el_x_WP_i * fVdot_mech_ABL_mth[i] * pHeatPump.ft_on_w[i] * (HPDataBinDHW.fCOP_t_x_i - 1) / 1000.0f;
                            pHeatPump.fQ_rv_w_f_WP[i] += HPDataBinDHW.fp_el_x_WP_i * fVdot_mech_ABL_mth[i] * pHeatPump.ft_on_w[i] / 1000.0f;
                        }
                    }
                }

                if (bHeating == true)
                {
                    for (short j = 0; j < noOfClassesHeating; j++)
                    {
                        HPDataBinHeating = (P6HeatGeneratorHeatPumpDataPerBin)pHPGenerator.DataPerBinHeating[j];

                        // As in the output step, the Vent and NH_x modes use exhaust air volume
                        // and the other two use supply volume. Each bin is weighted by its
                        // assigned hours ft_on_x_i.
                        if (bCalcWaermepumpeVent | bCalcWaermepumpeNH_x)
                        {
                            fQ_rv_h_reg[i] += HPDataBinHeating.fp_el_x_WP_i * fVdot_mech_ABL_mth[i] * pHeatPump.bin[j].ft_on_x_i[i] * (pHeatPump.bin[j].fCOP_x_Pint_i[i] - 1) / 1000.0f;
                            pHeatPump.fQ_rv_h_f_WP[i] += HPDataBinHeating.fp_el_x_WP_i * fVdot_mech_ABL_mth[i] * pHeatPump.bin[j].ft_on_x_i[i] / 1000.0f;
                        }
                        else if (bCalcWaermepumpeLuft_HR | bCalcWaermepumpeErdwaermetauscher_NH)
                        {
                            fQ_rv_h_reg[i] += HPDataBinHeating.fp_el_x_WP_i * fVdot_mech_mth_RV[i] * pHeatPump.bin[j].ft_on_x_i[i] * (pHeatPump.bin[j].fCOP_x_Pint_i[i] - 1) / 1000.0f;
                            pHeatPump.fQ_rv_h_f_WP[i] += HPDataBinHeating.fp_el_x_WP_i * fVdot_mech_mth_RV[i] * pHeatPump.bin[j].ft_on_x_i[i] / 1000.0f;
                        }
                    }
                    // Heat recovery output is subtracted from the summed heating regenerative
                    // energy, and the result is floored at zero.
                    pHeatPump.fQ_rv_h_reg[i] = Math.Max(0, fQ_rv_h_reg[i] - pHeatPump.fQ_rv_h_outg_WUET[i]);
                }
            }

            if (bHeating == true)
            {
                // Only for a Commercial RV system is the heating demand the heat pump could not
                // cover assigned to reheating.
                if (rvSystem == P6Enums.RVSystem.Commercial)
                {
                    for (short i = 0; i < P0MonthlyValue.NoOfMonths; i++)
                        pHeatPump.fQ_rv_h_outg_NH[i] = pHeatPump.fQ_h_outg_remaining[i];
                }
            }

            for (short i = 0; i < P0MonthlyValue.NoOfMonths; i++)
            {
                if (bDHW == true)
                {
                    // Generator energy is the monthly factor times delivered output. It is added
                    // onto the energy results, which are not cleared here, so earlier
                    // contributions remain.
                    pHeatPump.fQ_rv_w_g_WP[i] = pHeatPump.ff_ce_WP_mth[i] * pHeatPump.fQ_rv_w_outg[i];
                    pHeatPump.ResultsEnergy.fQ_x[i] += pHeatPump.fQ_rv_w_g_WP[i];
                    pHeatPump.ResultsEnergy.fQ_I_x[i] += pHeatPump.fQ_rv_w_g_WP[i];
                }
                if (bHeating == true)
                {
                    pHeatPump.fQ_rv_h_g_WP[i] = pHeatPump.ff_ce_WP_mth[i] * pHeatPump.fQ_rv_h_outg[i];

                    pHeatPump.ResultsEnergy.fQ_x[i] += pHeatPump.fQ_rv_h_g_WP[i];
                    pHeatPump.ResultsEnergy.fQ_I_x[i] += pHeatPump.fQ_rv_h_g_WP[i];
                    if (rvSystem == P6Enums.RVSystem.Commercial)
                    {
                        pHeatPump.fQ_rv_h_g_NH[i] = pHeatPump.ff_ce_NH_mth[i] * pHeatPump.fQ_rv_h_outg_NH[i];
                    }
                    pHeatPump.ResultsEnergy.fQ_x[i] += pHeatPump.fQ_rv_h_g_NH[i];
                    pHeatPump.ResultsEnergy.fQ_I_x[i] += pHeatPump.fQ_rv_h_g_NH[i];
                }
            }

            for (short i = 0; i < P0MonthlyValue.NoOfMonths; i++)
            {
                // The combined demand is floored at zero. The separate heating and hot-water
                // demands are stored as given.
                pHeatPump.fQ_outg_g[i] = Math.Max(0, fQ_x_outg_j_RV[i] + fQ_w_outg_j_RV[i]);

                pHeatPump.fQ_outg_h_g[i] = fQ_x_outg_j_RV[i];
                pHeatPump.fQ_outg_w_g[i] = fQ_w_outg_j_RV[i];
            }
            return;
        }

        /// <summary>
        /// Any existing hot-water data class is deleted before a new one is added, so a repeated
        /// call leaves a single class of this type. The bins are built from the generator's drive,
        /// type and age.
        /// </summary>
        private void Load_Standard_DataPerBinDHW(P58HeatGeneratorHeatPump pType)
        {
            // This value tags the data class both when deleting and when adding, so both steps act
            // on the same class.
            const short dataClassDHW_WP = 5;

            pType.DeleteDataPerBin(dataClassDHW_WP);
            P58HeatGeneratorHeatPumpDataClass SC = new P58HeatGeneratorHeatPumpDataClass();
            SC.enumTypeOfDataClass = dataClassDHW_WP;
            SC.DataPerBin = Standard_DataPerBinDHW(pType.enumHeatPumpDrive, pType.enumHeatPumpType, pType.sGeneratorAge, pType.strObjectID, pType.strName);
            pType.DataPerBin.Add(SC);
        }
    }
}
