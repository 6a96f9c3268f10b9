/*
 * Turns generator performance data into monthly energy figures for heating and domestic hot water
 * (DHW), and supplies the default per-bin data and temperatures that the heat pump calculation
 * falls back on. For sorption gas heat pumps, efficiency and auxiliary-power curves, either
 * standard or taken from the generator type's bins, are interpolated at one operating temperature.
 * They then give fuel input, generation losses and auxiliary energy per month.
 * Calculate_SorptionGasHeatPump_DHW writes T_w_Pn_day and fQ_outg_w_g on the generator, and
 * Calculate_SorptionGasHeatPump reads both, so the heating result depends on the DHW method having
 * run first. Other helpers build standard COP and capacity bins for electric and gas-engine heat
 * pumps, derive DHW COP and capacity from heating bins, and return default source, turn-off and
 * limit temperatures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599Utilities = DIN18599DataModel.DIN18599Utilities;
using static DIN18599DataModel.DIN18599Enumerations.P58Enums;
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599P58Calculator;
namespace QuavoNix.P58Calculator2011
{
    /// <summary>
    /// This class provides specified functionality to calculate the production system (generation) 
    /// according to standard DIN 18599 part 5 and 8,
    /// valid for national calculation methods (Germany) from 2009 on. 
    /// </summary>
    partial class P58Calc2011Generation : P58CalculatorGeneration
    {
        #region private methods
        /// <summary>
        /// Derives the DHW COP and output of an electric heat pump from its heating bins. The bins
        /// are grouped per sink temperature. For each source bin, COP and output are interpolated
        /// across the sinks at the DHW supply temperature. The resulting curves over source
        /// temperature are then evaluated at each month's source temperature from pHeatPump.binDHW.
        /// </summary>
        private void Standard_COP_DHWfromHeating(P58HeatGeneratorHeatPumpComponent pHeatPump, IBPArrayList pHeatPumpPerBin, P8OperatingData pOP, bool pOutputCapacityIsRelative, bool bIsCombi)
        {
            P58HeatGeneratorHeatPumpDataPerBin litem;
            IBPArrayList larray1;
            bool btest = false;


            // The interpolation target is this storage temperature plus 5, capped at the heat
            // pump's maximum flow temperature.
            Single ftheta_W_i = theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m_storage(); //HS_BWP,S,NORM;

            P58ResultsHeatPumpPerBinDHW lbinDHW = pHeatPump.binDHW;

            // take apart perSink data
            System.Collections.ArrayList larraySinks = GetDataPerBinPerSink(pHeatPumpPerBin);
            // ndata is the number of sink groups; with none there is nothing to interpolate, so
            // the DHW bin arrays are left untouched.
            Int32 ndata = larraySinks.Count;
            if (ndata == 0)
                return;

            // With a single sink, the point arrays still get two entries, and the only point is
            // copied into the second. This gives the interpolation a flat line, so COP and output
            // are the same at any sink temperature.
            if (ndata == 1)
            {
                ndata = 2;
                btest = true;
            }
            DIN18599Utilities.s21DPoint[] PCOPination = new DIN18599Utilities.s21DPoint[ndata];
            DIN18599Utilities.s21DPoint[] pGenerationination = new DIN18599Utilities.s21DPoint[ndata];
            System.Collections.ArrayList larraysCOPSink;
            System.Collections.ArrayList larraysGenerationSink;
            larraysCOPSink = new System.Collections.ArrayList();
            larraysGenerationSink = new System.Collections.ArrayList();

            // Bins per sink, by integer division: 12 bins over 3 sinks gives 4. Every sink list
            // must hold at least this many entries, because each one is indexed with j below.
            Int32 nitems = pHeatPumpPerBin.Count / larraySinks.Count;
            if (nitems == 0)
                nitems = 1;

            DIN18599Utilities.s21DPoint[] Values_COP = new DIN18599Utilities.s21DPoint[nitems];
            DIN18599Utilities.s21DPoint[] Values_Generation = new DIN18599Utilities.s21DPoint[nitems];

            // j walks the source-temperature bins. For each j, one (sink temperature, value) point
            // is collected from every sink group.
            for (short j = 0; j < nitems; j++)
            {
                Int32 nCounter;
                if (btest)
                {
                    nCounter = 1;
                }
                else
                {
                    nCounter = ndata;
                }
                for (short i = 0; i < nCounter; i++)
                {
                    larray1 = (IBPArrayList)larraySinks[i];
                    litem = (P58HeatGeneratorHeatPumpDataPerBin)larray1[j];
                    PCOPination[i].fx = litem.ftheta_sink_i;
                    PCOPination[i].fy = litem.fCOP_i;
                    pGenerationination[i].fx = litem.ftheta_sink_i;
                    // Relative capacities are scaled by the nominal output fQdot_N, so that both
                    // branches store an absolute output.
                    if (pOutputCapacityIsRelative == true)
                        pGenerationination[i].fy = litem.fPhi_g_rel_i * pHeatPump.fQdot_N;
                    else
                        pGenerationination[i].fy = litem.fPhi_g_rel_i;

                    // The source temperature is overwritten for each sink and the last sink's
                    // value is kept, so bin j is assumed to share one source temperature across
                    // all sinks.
                    Values_COP[j].fx = litem.ftheta_source_i;
                    Values_Generation[j].fx = litem.ftheta_source_i;
                }

                if (btest)
                {
                    PCOPination[1] = PCOPination[0];
                    pGenerationination[1] = pGenerationination[0];
                }

                // Example: sinks at 35, 45 and 55 with a storage temperature of 50 are evaluated
                // at 55. If ftheta_VL_max_hp is 52, they are evaluated at 52 instead, using the
                // values interpolated or extrapolated between the sink points.
                Values_COP[j].fy = DIN18599Utilities.Interpolation.InterAndExtrapolateArray(PCOPination, Math.Min(ftheta_W_i + 5f, pHeatPump.ftheta_VL_max_hp));
                Values_Generation[j].fy = DIN18599Utilities.Interpolation.InterAndExtrapolateArray(pGenerationination, Math.Min(ftheta_W_i + 5f, pHeatPump.ftheta_VL_max_hp));

            }

            // The single curve is wrapped in a list; only element 0 is read in the monthly loop.
            larraysCOPSink.Add(Values_COP);
            larraysGenerationSink.Add(Values_Generation);

            for (short j = 0; j < 12; j++)
            {
                //y from interpolation refers to the temperature of the source.
                // The Array is filtered for the biggest sink (see GetHeatPumpSinks)

                if (bIsCombi)
                {
                    // Combined operation fills the combi arrays and stand-alone DHW fills the
                    // single arrays, each interpolated at that month's source temperature.
                    lbinDHW.fCOP_combi_i[j] = DIN18599Utilities.Interpolation.InterAndExtrapolateArray((DIN18599Utilities.s21DPoint[])(larraysCOPSink[0]), lbinDHW.ftheta_source_i[j]);
                    lbinDHW.P_gen_combi[j] = DIN18599Utilities.Interpolation.InterAndExtrapolateArray((DIN18599Utilities.s21DPoint[])(larraysGenerationSink[0]), lbinDHW.ftheta_source_i[j]);
                }
                else
                {
                    lbinDHW.fCOP_sin_i[j] = DIN18599Utilities.Interpolation.InterAndExtrapolateArray((DIN18599Utilities.s21DPoint[])(larraysCOPSink[0]), lbinDHW.ftheta_source_i[j]);
                    lbinDHW.P_gen_sng[j] = DIN18599Utilities.Interpolation.InterAndExtrapolateArray((DIN18599Utilities.s21DPoint[])(larraysGenerationSink[0]), lbinDHW.ftheta_source_i[j]);
                }
            }
        }

        /// <summary>
        /// Uses one efficiency and one pair of auxiliary powers, read from curves at the
        /// heating-circuit temperature, and applies them to every month. This gives fuel input,
        /// losses and auxiliary energy for heating.
        /// </summary>
        protected internal override void Calculate_SorptionGasHeatPump(P58HeatGeneratorSorptionHeatPumpComponent pGenerator, P5OperatingData lopP5, P5HeatGenerationUnit hunit, DIN18599Building pBuilding)
        {
            P58HeatGeneratorSorptionHeatPump lType = pBuilding.GetHeatGeneratorSorptionHeatPump(pGenerator.strGeneratorID);

            DIN18599Utilities.s21DPoint[] peata_w_Test = null;
            DIN18599Utilities.s21DPoint[] pP_w_gen_aux_Test = null;
            DIN18599Utilities.s21DPoint[] pP_w_gen_aux_P0_Test = null;
            // Fills the three (temperature, value) curves either from the method parameters or
            // from the type's heating bins. For standard data, this call also resets the type's
            // absolute/relative flag checked below.
            Standard_Bins_SorptionHeatPump(ref peata_w_Test, ref pP_w_gen_aux_Test, ref pP_w_gen_aux_P0_Test, lType, pGenerator);


            // All three curves are evaluated at this single temperature, so the monthly results
            // differ only through the monthly loads and hours.
            Single ftheta_WV_m = lopP5.ftheta_HK_A;
            pGenerator.fEta_h_op_a = DIN18599Utilities.Interpolation.InterpolateNonAequidistantArray(peata_w_Test, ftheta_WV_m);

            for (Int32 j = 0; j < 12; j++)
            {
                // Fuel equals delivered heat times ff_HsHi divided by efficiency, and the loss is
                // fuel minus delivered heat. Example: 1000 delivered, ff_HsHi 1.1, efficiency 0.9
                // gives 1222.2 fuel and 222.2 loss.
                pGenerator.Qh_f[j] = lopP5.Monthly[j].fQ_x_outg * pGenerator.ff_HsHi / pGenerator.fEta_h_op_a;
                pGenerator.ResultsEnergy.fQ_x[j] = pGenerator.Qh_f[j] - lopP5.Monthly[j].fQ_x_outg;
            }
            // AddUp runs only after all twelve months are written.
            pGenerator.Qh_f.AddUp();

            pGenerator.fPh_gen_aux_av = DIN18599Utilities.Interpolation.InterpolateNonAequidistantArray(pP_w_gen_aux_Test, ftheta_WV_m);
            pGenerator.fP_aux_P0 = DIN18599Utilities.Interpolation.InterpolateNonAequidistantArray(pP_w_gen_aux_P0_Test, ftheta_WV_m);

            // Relative auxiliary power is scaled by the maximum heating load. Example: 0.01 times
            // 20 gives 0.2. The P0 value is used as interpolated, with no such scaling.
            if( ! lType.bAbsoluteValueForPh_gen_aux_av ) {
                pGenerator.fPh_gen_aux_av = pGenerator.fPh_gen_aux_av * lopP5.fQdot_x_max;
            }

            for (Int32 j = 0; j < 12; j++)
            {
                // Operating auxiliary power applies to heating hours minus the DHW full-load hours
                // that fall on days of use. Standby power applies to the rest of the month's
                // hours. Example with 31 days: 400 heating hours, 1 DHW hour per day and 365 days
                // of use give 400 − 31 = 369 operating hours, plus 744 − 400 = 344 standby hours.
                // T_w_Pn_day comes from Calculate_SorptionGasHeatPump_DHW.
                pGenerator.Qh_aux[j] = pGenerator.fPh_gen_aux_av * (lopP5.Monthly[j].ft_h_rL - pGenerator.T_w_Pn_day[j] *
                Utilities.GetDaysPerMonth()[j] * lopP5.fd_nutz_a / 365) + pGenerator.fP_aux_P0 * (24 * Utilities.GetDaysPerMonth()[j] - lopP5.Monthly[j].ft_h_rL);

                pGenerator.ResultsEnergy.fQ_I_x[j] = 0f;
                pGenerator.ResultsEnergy.fQ_x_aux[j] = pGenerator.Qh_aux[j];

                // The total output adds the DHW output stored by the DHW method to the heating
                // output, replacing the DHW-only value that method wrote into fQ_outg_g.
                pGenerator.fQ_outg_g[j] = lopP5.Monthly[j].fQ_x_outg + 
                        pGenerator.fQ_outg_w_g[j];
                pGenerator.fQ_outg_h_g[j] = lopP5.Monthly[j].fQ_x_outg;
            }

            pGenerator.Qh_aux.AddUp();
        }

        /// <summary>
        /// Computes DHW fuel, losses and auxiliary energy for a sorption heat pump. It also stores
        /// the daily full-load hours T_w_Pn_day that the heating method later reads. lopP5 may be
        /// null, for a DHW-only case.
        /// </summary>
        protected internal override void Calculate_SorptionGasHeatPump_DHW(P58HeatGeneratorSorptionHeatPumpComponent pGenerator, P8OperatingData lopP8, DIN18599Building pBuilding, P5OperatingData lopP5)
        {
            P58HeatGeneratorSorptionHeatPump lType = pBuilding.GetHeatGeneratorSorptionHeatPump(pGenerator.strGeneratorID);

            Single fEta_aw = 0;
            Single fPrimary_PaW0 = 0;
            Single fPrimary_PaW0P0 = 0;

            Single mfQdot_x_max_m = 0f;

            P0MonthlyValue mfd_h_rB = new P0MonthlyValue();

            // Without heating data, the maximum heating load and the monthly heating days stay 0.
            // Standby hours then count over all days of use.
            if (lopP5 != null)
            {
                mfQdot_x_max_m = lopP5.fQdot_x_max;
                for (int i = 0; i < 12; i++)
                {
                    mfd_h_rB[i] = lopP5.Monthly[i].fd_h_rB;
                }
            }
            Standard_Bins_SorptionHeatPump_DHW(ref fEta_aw, ref fPrimary_PaW0, ref fPrimary_PaW0P0, lType);

            pGenerator.fEta_w_op_a = fEta_aw;
            // The nominal output returned here replaces fQdot_N and becomes the divisor for the
            // daily full-load hours below.
            pGenerator.fQdot_N = Standard_Qdot_N(
                pGenerator.bQdot_N_Standard,
                pGenerator.fQdot_N,
                HeatingDHW.DHW,
                mfQdot_x_max_m,
                2014,
                lopP8.fQ_w_b_d,
                false, 0, false);

            for (Int32 j = 0; j < 12; j++)
            {
                // Daily full-load hours equal monthly DHW output divided by nominal output times
                // days of use. Example: 60 over (2 × 30) gives 1 h per day. A zero divisor gives
                // an infinite or NaN float rather than an exception.
                pGenerator.T_w_Pn_day[j] = lopP8.Monthly[j].fQ_w_outg / (pGenerator.fQdot_N * lopP8.Monthly[j].fd_nutz);
                // Fuel equals DHW output times ff_HsHi divided by efficiency. With the default
                // efficiency of 1, the loss is just the ff_HsHi surplus, for example 100 → 110
                // fuel and a loss of 10 at ff_HsHi 1.1.
                pGenerator.Qw_f[j] = lopP8.Monthly[j].fQ_w_outg * pGenerator.ff_HsHi / fEta_aw;
                pGenerator.ResultsEnergyDHW.fQ_x[j] = pGenerator.Qw_f[j] - lopP8.Monthly[j].fQ_w_outg;
            }

            pGenerator.Qw_f.AddUp();
            // Averaging runs after the monthly values are set. The loop below reads only the
            // twelve monthly entries.
            pGenerator.T_w_Pn_day.AddUpAverage();

            for (Int32 j = 0; j < 12; j++)
            {
                // Operating auxiliary energy equals power times full-load hours times days of use.
                // Standby energy covers the remaining hours of each day, but only on days of use
                // without heating operation. Example with the defaults: 2 h per day, 30 days of
                // use and 20 heating days give 0.012 × 2 × 30 + 0.02 × 22 × 10 = 0.72 + 4.4.
                pGenerator.Qw_aux[j] = fPrimary_PaW0 * pGenerator.T_w_Pn_day[j] * lopP8.Monthly[j].fd_nutz + fPrimary_PaW0P0 * (24 - pGenerator.T_w_Pn_day[j]) * Math.Max(0f, lopP8.Monthly[j].fd_nutz - mfd_h_rB[j]);
                pGenerator.ResultsEnergyDHW.fQ_I_x[j] = 0f;
                pGenerator.ResultsEnergyDHW.fQ_x_aux[j] = pGenerator.Qw_aux[j];
                // Both output fields hold the DHW output. Calculate_SorptionGasHeatPump later
                // reads fQ_outg_w_g and overwrites fQ_outg_g with the heating-plus-DHW sum.
                pGenerator.fQ_outg_g[j] = lopP8.Monthly[j].fQ_w_outg;
                pGenerator.fQ_outg_w_g[j] = lopP8.Monthly[j].fQ_w_outg;
            }

            pGenerator.Qw_aux.AddUp();
        }

        /// <summary>
        /// Returns a single efficiency and two auxiliary powers for DHW, as scalars rather than
        /// curves, through the ref parameters.
        /// </summary>
        private void Standard_Bins_SorptionHeatPump_DHW(ref Single fEta_w_a,
            ref Single fP_w_gen_aux,
            ref Single fP_aux_P0,
            P58HeatGeneratorSorptionHeatPump pGeneratorType)
        {

            // Standard data, or a type with no DHW bins, gets the fixed defaults: efficiency 1,
            // operating auxiliary 0.012 and standby 0.02.
            if (pGeneratorType.bDataPerBin_Standard || pGeneratorType.DataPerBinDHW.Count == 0)
            {
                fEta_w_a = 1f;
                fP_w_gen_aux = 0.012f;
                fP_aux_P0 = 0.02f;
            }
            else
            {
                // Only the first DHW bin is read; any further bins are ignored.
                fEta_w_a = ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pGeneratorType.DataPerBinDHW[0]).feta_x_op_a;
                fP_w_gen_aux = ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pGeneratorType.DataPerBinDHW[0]).fPx_gen_aux_av;
                fP_aux_P0 = ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pGeneratorType.DataPerBinDHW[0]).fPaux_P0;
            }
        }

        /// <summary>
        /// 
        /// Procedure to take apart the Bins of the sorption heat pump acquired from the external DIN18599UI program
        /// </summary>
        /// <param name="pEta_Test">Array for the service conditions for heating operation</param>
        /// <param name="pP_h_gen_aux_Test">Array for absolute of heat-related, electrical power consumption of auxiliary equipment for heating operation</param>
        /// <param name="pP_h_gen_aux_P0_Test">Array for absolute of heat-related, electrical power consumption of auxiliary equipment (P0) for heating operation</param>
        /// <param name="pGeneratorType">P58HeatGeneratorSorptionHeatPump</param>
        ///  HP_TYPE_SORPT_NAT_PERFORM
        protected void Standard_Bins_SorptionHeatPump(ref DIN18599Utilities.s21DPoint[] pEta_Test,
            ref DIN18599Utilities.s21DPoint[] pP_h_gen_aux_Test,
            ref DIN18599Utilities.s21DPoint[] pP_h_gen_aux_P0_Test,
            P58HeatGeneratorSorptionHeatPump pGeneratorType,
            P58HeatGeneratorSorptionHeatPumpComponent pGenerator)
        {

            // Standard data comes from the method parameters with bIsAirSource set to false. The
            // type is then flagged as relative, which is a side effect on the shared type object
            // that makes Calculate_SorptionGasHeatPump scale the auxiliary power by the maximum
            // load.
            if (pGeneratorType.bDataPerBin_Standard == true)
            {
                // if using the standard, the data per bin are declared as Point2Ds with the point being the chilled water and 
                // cooling water temperatures
                theAdditionalInterfaces.theP58MethodParameters.Get_eta_Paux_SorptionHeatpump(ref pEta_Test, ref pP_h_gen_aux_Test, ref pP_h_gen_aux_P0_Test, bIsAirSource : false);

                // As here allways the relative data is used, no switch should be needed here, else:
                // THIS SWITCH HAS TO MATCH the setting on the StandardDataSource on the DIN18599UI! Not easy to handle...
                pGeneratorType.bAbsoluteValueForPh_gen_aux_av = false;

            }
            else
            {
                // One point per heating bin; an empty bin list yields zero-length curves.
                pEta_Test = new DIN18599Utilities.s21DPoint[pGeneratorType.DataPerBinHeating.Count];
                pP_h_gen_aux_Test = new DIN18599Utilities.s21DPoint[pGeneratorType.DataPerBinHeating.Count];
                pP_h_gen_aux_P0_Test = new DIN18599Utilities.s21DPoint[pGeneratorType.DataPerBinHeating.Count];

                for (int i = 0; i < pGeneratorType.DataPerBinHeating.Count; i++)
                {
                    // Each point's x value is the mean of the bin's test flow and return
                    // temperatures, for example (55 + 45) / 2 = 50. All three curves share these x
                    // values.
                    pEta_Test[i].fx = ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pGeneratorType.DataPerBinHeating[i]).ftheta_VA_Test +
                        ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pGeneratorType.DataPerBinHeating[i]).ftheta_RA_Test;
                    pEta_Test[i].fx = pEta_Test[i].fx / 2;
                    pEta_Test[i].fy = ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pGeneratorType.DataPerBinHeating[i]).feta_x_op_a;
                    pP_h_gen_aux_Test[i].fx = ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pGeneratorType.DataPerBinHeating[i]).ftheta_VA_Test +
                        ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pGeneratorType.DataPerBinHeating[i]).ftheta_RA_Test;
                    pP_h_gen_aux_Test[i].fx = pP_h_gen_aux_Test[i].fx / 2;
                    pP_h_gen_aux_Test[i].fy = ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pGeneratorType.DataPerBinHeating[i]).fPx_gen_aux_av;
                    pP_h_gen_aux_P0_Test[i].fx = ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pGeneratorType.DataPerBinHeating[i]).ftheta_VA_Test +
                        ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pGeneratorType.DataPerBinHeating[i]).ftheta_RA_Test;
                    pP_h_gen_aux_P0_Test[i].fx = pP_h_gen_aux_P0_Test[i].fx / 2;
                    pP_h_gen_aux_P0_Test[i].fy = ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pGeneratorType.DataPerBinHeating[i]).fPaux_P0;
                }
            }

            return;
        }

        /// <summary>
        /// Definition of heat pump sink temperature for a full-load period
        /// derivated from 'E3P_BWP_bivalenz_P5'
        /// </summary>
        ///HP_BWP_DELTA_TD_VL_RL
        private Single Get_deltatheta_B(P58HeatGeneratorHeatPumpComponent pHeatPump, P58HeatGeneratorHeatPump lType, P5OperatingData pOP, Int32 iMonth)
        {
            // The result simplifies algebraically. Both cw and fdeltatheta_M cancel, leaving
            // lf_theta_VL_test × (ftheta_VA − ftheta_RA) / fQdot_x_max; for example, 10 × 20 / 50
            // = 4. A zero spread makes the divisor infinite and the result 0. A zero maximum load
            // makes it infinite.
            Single lf_theta_VL_test = Get_fPTheta_VL_Test(lType, pHeatPump, iMonth);

            // Specific heat capacity of water in J/(kg·K). It cancels out of the returned value.
            Single lcw = 4190f; //HS_BWP,S,SPEZ,C;
            Single ldm = lType.fdeltatheta_M;

            //'dwp_maxTemp berechnen (Gleichung der Anf-erschl ash3) 
            Single lDWP_TD_Nenn = (1000f * lf_theta_VL_test) / (lcw * ldm);

            //in die Einheit Watt umrechnen 
            Single lq_hk_a_max = (pOP.fQdot_x_max * 1000f) / (lcw *
                (pOP.Configuration.ftheta_VA - pOP.Configuration.ftheta_RA));

            //heizlast-abhängige temperaturabweichung 
            return lDWP_TD_Nenn / lq_hk_a_max * lType.fdeltatheta_M;
        }

        /// <summary>
        /// Variable der standardbemessung gemäß tabelle A.3 (einträge aus tabelle 13 norm-2006) 
        /// </summary>
        ///HP_BWP_DATEN_WPL_LEER
        protected internal override IBPArrayList Standard_DataPerBinHeating(short pHeatPumpDrive, short pHeatPumpType, short pAirToAirType, short pGeneratorAge, string pObjectID, string pObjectName, HpHeatPumpExternalDataType enControlTypeHeatPump = HpHeatPumpExternalDataType.enExternalModulation)
        {

            // r is used only as the air-to-air type argument for the gas-engine table lookups.
            short r = pAirToAirType;
            IBPArrayList retval = new IBPArrayList();
            P58HeatGeneratorHeatPumpDataPerBin lbin;
            Int32 narr = 0;
            // Defaults to one sink. For a drive that matches no branch, larraySinks stays empty,
            // no data is fetched and an empty list is returned.
            Int32 nSinks = 1;
            System.Collections.ArrayList larraySinks = new System.Collections.ArrayList();
            string sHeatpumpType = "";

            // find out about the number of sinks
            if (pHeatPumpDrive == (short)HpHeatPumpDrive.enElectrical)
            {
                sHeatpumpType = "ElectricDrivenHeatPump, ";
                // The method parameters add the sink temperatures to larraySinks. Their count
                // decides how many COP and capacity blocks are fetched.
                theAdditionalInterfaces.theP58MethodParameters.GetHeatPumpSinks(pHeatPumpType, pAirToAirType, pHeatPumpDrive, larraySinks);
                nSinks = larraySinks.Count;
                sHeatpumpType += HpHeatPumpType.GetName(pHeatPumpType);

                // The error is raised only when an events interface exists. In either case the
                // method carries on and returns an empty list.
                if (nSinks == 0)
                {
                    if (theAdditionalInterfaces.theEvents != null)
                        theAdditionalInterfaces.theEvents.TriggerError(pObjectID, pObjectName, (short)eCalcMessageErrorSeverity.Error, "P58_Calculator_Error_0011", "Wärmepumpe: Standardwerte Elektrowärmepumpe nicht verfügbar für diesen Quellen-/Senkentyp, nur für Luft-Wasser, Sole-Wasser, Wasser-Wasser und Außenluft-Raumluft.", true);
                }
            }
            else if (pHeatPumpDrive == (short)HpHeatPumpDrive.enEngine)
            {

                sHeatpumpType = "GasEngineDrivenHeatPump, ";
                if (pHeatPumpType == (short)HpHeatPumpGasEngineType.enair_Water)
                {
                    // Gas-engine air-to-water uses three fixed sink temperatures. Air-to-air uses
                    // one. Other types report an error and, having no sinks, produce no bins.
                    nSinks = 3;
                    larraySinks.Add((Single)40);
                    larraySinks.Add((Single)50);
                    larraySinks.Add((Single)55);
                    sHeatpumpType += "AirToWater";
                }
                else if (pHeatPumpType == (short)HpHeatPumpGasEngineType.enair_Air)
                {
                    nSinks = 1;
                    larraySinks.Add((Single)20);
                    sHeatpumpType += "AirToAir";
                }
                else
                {
                    if (theAdditionalInterfaces.theEvents != null)
                        theAdditionalInterfaces.theEvents.TriggerError(pObjectID, pObjectName, (short)eCalcMessageErrorSeverity.Error, "P58_Calculator_Error_0014", "Wärmepumpe: Standardwerte gasmotorangetriebene Wärmepumpe nicht verfügbar für diesen Quellen-/Senkentyp, nur für Luft-Luft, Luft-Wasser und Luft-Luft.", true);
                }
            }
            else if (pHeatPumpDrive == (short)HpHeatPumpDrive.enAbsorption)
            {
                // Absorption heat pumps get only an error here. Their data comes through the
                // sorption type handled above.
                if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(pObjectID, pObjectName, (short)eCalcMessageErrorSeverity.Error, "P58_Calculator_Error_0014", "Wärmepumpe: Bitte den Typ \"P58HeatGeneratorSorptionHeatPump\" für Absorptionswärmepumpen verwenden.", true);
            }

            System.Collections.ArrayList larraysCOPSink = new System.Collections.ArrayList();
            System.Collections.ArrayList larraysGenerationSink = new System.Collections.ArrayList();
            System.Collections.ArrayList larraysSourceSink = new System.Collections.ArrayList();

            if (pHeatPumpDrive == (short)HpHeatPumpDrive.enElectrical)
            {
                for (int i = 0; i < nSinks; i++)
                {
                    // Each sink appends its COP values, capacity values and source temperatures to
                    // three lists in parallel. The source list therefore repeats once per sink and
                    // stays index-aligned with the other two.
                    theAdditionalInterfaces.theP58MethodParameters.GetHeatPumpCOPorPhi(pHeatPumpType, pAirToAirType, pGeneratorAge, false, (float)larraySinks[i], larraysCOPSink);
                    theAdditionalInterfaces.theP58MethodParameters.GetHeatPumpCOPorPhi(pHeatPumpType, pAirToAirType, pGeneratorAge, true, (float)larraySinks[i], larraysGenerationSink);
                    theAdditionalInterfaces.theP58MethodParameters.GetHeatPumpSources(pHeatPumpType, pAirToAirType, larraysSourceSink);
                }
            }
            else if (larraySinks.Count > 0)
            {
                // Gas-engine data: the first sink's lists are taken as returned, and each further
                // sink's data is appended in the same order.
                larraysCOPSink = theAdditionalInterfaces.theP58MethodParameters.Get_COP_i_allBins(pHeatPumpDrive, pHeatPumpType, r, (float)larraySinks[0], pGeneratorAge);
                larraysGenerationSink = theAdditionalInterfaces.theP58MethodParameters.Get_Phi_g_i_allBins(pHeatPumpDrive, pHeatPumpType, r, (float)larraySinks[0]);
                larraysSourceSink = theAdditionalInterfaces.theP58MethodParameters.Get_theta_source_i_allBins(pHeatPumpDrive, pHeatPumpType, r);
                for (int i = 1; i < nSinks; i++)
                {
                    larraysCOPSink.AddRange(theAdditionalInterfaces.theP58MethodParameters.Get_COP_i_allBins(pHeatPumpDrive, pHeatPumpType, r, (float)larraySinks[i], pGeneratorAge));
                    larraysGenerationSink.AddRange(theAdditionalInterfaces.theP58MethodParameters.Get_Phi_g_i_allBins(pHeatPumpDrive, pHeatPumpType, r, (float)larraySinks[i]));
                    larraysSourceSink.AddRange(theAdditionalInterfaces.theP58MethodParameters.Get_theta_source_i_allBins(pHeatPumpDrive, pHeatPumpType, r));
                }
            }

            // One bin is built per COP entry. The capacity and source lists must hold at least as
            // many entries.
            narr = larraysCOPSink.Count;

            for (Int32 i = 0; i < narr; i++)
            {
                lbin = new P58HeatGeneratorHeatPumpDataPerBin();
                // The ID is the index followed by a literal 1, so bin 3 becomes
                // "StandardBoundaryBin31".
                lbin.strObjectID = "StandardBoundaryBin" + i.ToString() + 1.ToString();
                lbin.strName = "Standardwerte Leistung und Leistungszahl Wärmepumpe, Klasse " + i.ToString() + "(PumpType: " + sHeatpumpType + ")";
                lbin.fCOP_i = (float)larraysCOPSink[i];
                lbin.fPhi_g_rel_i = (float)larraysGenerationSink[i];
                lbin.ftheta_source_i = (float)larraysSourceSink[i];
                // Sinks are assigned in equal blocks, assuming each sink contributed the same
                // number of entries and there are at most three sinks. Example: 30 entries over 3
                // sinks give indices 0–9 → 40, 10–19 → 50, 20–29 → 55. With one sink, every index
                // falls in the first block.
                if (i < narr / nSinks)
                {
                    lbin.ftheta_sink_i = (float)larraySinks[0];
                }
                else if (i < 2 * narr / nSinks)
                {
                    lbin.ftheta_sink_i = (float)larraySinks[1];
                }
                else
                {
                    lbin.ftheta_sink_i = (float)larraySinks[2];
                }
                retval.Add(lbin);
            }

            return retval;
        }
        /// <summary>
        /// just the standard parameters for DIN 18599 Table A.4 for DHW
        /// it only makes sense for the heat pump types BrineToWater, WaterToWater and AirTOWater, AirToAir
        /// to call this function for the electric heat pump
        /// </summary>
        /// <returns>Bin with the perfromance data</returns>
        protected internal override IBPArrayList Standard_DataPerBinDHW(short pHeatPumpDrive, short pHeatPumpType, short pGeneratorAge, string pObjectID, string pObjectName)
        {
            // Always returns exactly one bin. Unsupported drives or types still get a bin with
            // only the sink temperature and fP_es_i set, plus a name.
            IBPArrayList retval = new IBPArrayList();
            string sHeatpumpType = "";

            P58HeatGeneratorHeatPumpDataPerBin lbin = new P58HeatGeneratorHeatPumpDataPerBin();
            //mfsink vs mfsource2 berichtigt: mfSink ist bei wasser-wasser wp mit 10°C hinreichend genau
            lbin.ftheta_sink_i = 50;
            lbin.fP_es_i = 49;

            if (pHeatPumpDrive == (short)HpHeatPumpDrive.enElectrical)
            {
                // Every supported electric type shares COP 3.06 and relative capacity 1; only the
                // source temperature differs: 0 for brine, 10 for water, 7 for air.
                if (pHeatPumpType == (short)HpHeatPumpElectricDrivenHeatPumpType.enBrineToWater)
                {
                    sHeatpumpType += "BrineToWater";
                    lbin.fCOP_w_t_i = 3.06f;
                    lbin.fPhi_g_rel_i = 1f;
                    lbin.ftheta_source_i = 0;
                }
                else if (pHeatPumpType == (short)HpHeatPumpElectricDrivenHeatPumpType.enWaterToWater)
                {
                    sHeatpumpType += "WaterToWater";
                    lbin.fCOP_w_t_i = 3.06f;
                    lbin.fPhi_g_rel_i = 1f;

                    lbin.ftheta_source_i = 10f;
                }
                else if (pHeatPumpType == (short)HpHeatPumpElectricDrivenHeatPumpType.enAirToWater)  
                {
                    sHeatpumpType += "AirToWater";
                    lbin.fCOP_w_t_i = 3.06f;
                    lbin.fPhi_g_rel_i = 1f;
                    lbin.ftheta_source_i = 7f;
                }
                else if (pHeatPumpType == (short)HpHeatPumpElectricDrivenHeatPumpType.enAirToAir)
                {
                    sHeatpumpType += "AirToAir";
                    lbin.fCOP_w_t_i = 3.06f;
                    lbin.fPhi_g_rel_i = 1f;
                    lbin.ftheta_source_i = 7f;
                }
                else
                {
                    if (theAdditionalInterfaces.theEvents != null)
                        theAdditionalInterfaces.theEvents.TriggerError(pObjectID, pObjectName, (short)eCalcMessageErrorSeverity.Error, "P58_Calculator_Error_0011", "Wärmepumpe: Standardwerte Elektrowärmepumpe nicht verfügbar für diesen Quellen-/Senkentyp, nur für Luft-Wasser, Sole-Wasser und Wasser-Wasser.", true);
                }
            }
            //Gas engine driven heat pump or sorption heat pump not available.
            else if (pHeatPumpDrive == (short)HpHeatPumpDrive.enEngine)
            {
                // Gas-engine and absorption drives report an error when an events interface
                // exists, and still fall through to add the partly filled bin.
                sHeatpumpType = "GasEngineDrivenHeatPump, ";
                if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(pObjectID, pObjectName, (short)eCalcMessageErrorSeverity.Error, "P58_Calculator_Error_0012", "Wärmepumpe: Standardwerte gasmotorbetrieben Wärmepumpe nicht verfügbar.", true);
            }
            else if (pHeatPumpDrive == (short)HpHeatPumpDrive.enAbsorption)
            {
                sHeatpumpType = "AbsorptionHeatPump, ";
                if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(pObjectID, pObjectName, (short)eCalcMessageErrorSeverity.Error, "P58_Calculator_Error_0013", "Wärmepumpe: Standardwerte Absorptionswärmepumpe nicht verfügbar.", true);
            }
            lbin.strObjectID = "StandardBoundaryBin1";
            lbin.strName = "Standardwerte Leistung und Leistungszahl Wärmepumpe, Klasse 1 (PumpType: " + sHeatpumpType + ")";
            retval.Add(lbin);
            return retval;
        }
        /// <summary>
        /// BerechnungSTheta_t
        /// default temperature of heat pump turnoff
        /// </summary>
        private Single Standard_theta_t(Single ptheta_t, bool bCalculate, P58HeatGeneratorHeatPumpComponent pHeatPump, DIN18599Building pBuilding, P5OperatingData pOp)
        {
            Single retval;

            // When no calculation is requested, the given turn-off temperature is returned
            // unchanged and fbeta_h_hp_a is not touched.
            if (bCalculate == false)
            {
                retval = ptheta_t;
                return retval;
            }

            //DIN 18599 8:2007 equation (194)
            Int32 ilw = -12;
            // The set-point is truncated to an integer for the loop bounds and the array size,
            // while the load formula below uses the exact value. The array holds one entry per
            // integer outdoor temperature from −12 up to the set-point minus 1; a set-point of 20
            // gives 32 entries.
            Int32 mfTheta_WP_soll = (Int32)(pOp.ftheta_i_h_soll); //HS_BWP,SOLL;
            Single mfQ_h_a_max_m = pOp.fQdot_x_max; //mfQdot_Heiz_auslegung_m
            // mfymin,mfy
            Single[] lq_hk_a_mat = new Single[mfTheta_WP_soll - ilw];
            //Telem,Tl,i
            Single[] lf1breaksa = theAdditionalInterfaces.theP58MethodParameters.Get_n_year_hours_i(ilw, mfTheta_WP_soll);
            Single ldum = 0.0f;
            // The heating load is assumed linear: full load at −12 and zero at the set-point. Each
            // step's load is weighted by the hours returned for that temperature, with negative
            // products clipped to 0.
            for (Int32 i = ilw; i < mfTheta_WP_soll; i++)
            {
                lq_hk_a_mat[i - ilw] = ((pOp.ftheta_i_h_soll - i) / (pOp.ftheta_i_h_soll - ilw) * mfQ_h_a_max_m);
                ldum = ldum + System.Math.Max(0.0f, lq_hk_a_mat[i - ilw] * lf1breaksa[i - ilw]);
            }
            //fbeta_h_hp_a
            pHeatPump.fbeta_h_hp_a = (pOp.fQ_x_outg / ldum);

            // The load fraction fbeta_h_hp_a, stored on the heat pump, places the turn-off point
            // between the set-point and −12. Example: set-point 20 and fraction 0.5 give 20 − 0.5
            // × 32 = 4; a fraction of 1 gives 20. Math.Round rounds halves to even, so 4.5 becomes
            // 4.
            retval = (Single)(Math.Round((Double)(mfTheta_WP_soll - (1f - pHeatPump.fbeta_h_hp_a) * (mfTheta_WP_soll - ilw))));
            return retval;
        }

        /// <param name="pBrineSourceType">0 if downhellprobe, 1 if horizontal probe</param>
        /// HP_BWP_THETA_SOURCE_I_SOURCETYPE_MONAT
        protected P0MonthlyValue Get_theta_Source_i(short pHeatPumpType, P58ResultsHeatPumpPerBin pBin, P0AmbientTemperature pAirSourceTemperature, short pBrineSourceType)
        {
            // Returns twelve monthly source temperatures chosen by heat pump type. Unknown types
            // get a new P0MonthlyValue with nothing imported.
            P0MonthlyValue thetaSrc = new P0MonthlyValue();
            switch (pHeatPumpType)
            {
                // Both air-source types copy the given monthly ambient temperatures.
                case (short)HpHeatPumpElectricDrivenHeatPumpType.enAirToAir:
                    for (short m = 0; m < 12; m++)
                    {

                        thetaSrc[m] = pAirSourceTemperature.ftheta_i[m];
                    }
                    return thetaSrc;

                case (short)HpHeatPumpElectricDrivenHeatPumpType.enAirToWater:
                    for (short m = 0; m < 12; m++)
                    {

                        thetaSrc[m] = pAirSourceTemperature.ftheta_i[m];
                    }
                    return thetaSrc;
                case (short)HpHeatPumpElectricDrivenHeatPumpType.enBrineToWater:
                    //brine

                    if (pBrineSourceType == (short)HpHeatPumpBrineSourceType.enBrineDownholeProbe)
                    {
                        // Downhole probes use their own monthly brine table; any other brine
                        // source type uses the general brine table.
                        thetaSrc.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_theta_Brine_Downhole_m());
                    }
                    else
                    {
                        thetaSrc.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_theta_Brine_m());
                    }
                    return thetaSrc;
                case (short)HpHeatPumpElectricDrivenHeatPumpType.enWaterToWater:
                    // Water-to-water uses the ground-water monthly temperatures.
                    thetaSrc.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_theta_GroundWater_m());
                    return thetaSrc;
                      default:  return thetaSrc;
            }
        }

        /// <summary>
        /// Standard primary energy related temperature level of the brine (source) fluid in the heat pump 
        /// </summary>
        ///HP_BWP_THETA_P_B
        private Single Standard_theta_bp(Single ptheta_pb, bool bStandard)
        {
            // The standard case returns a fixed −2; otherwise the given value is returned
            // unchanged.
            if (bStandard)
            {
                return -2;
            }
            else
            {
                return ptheta_pb;
            }
        }

        /// <summary>
        /// The standard case returns a fixed −10; otherwise the given value is returned unchanged.
        /// </summary>
        private Single Standard_theta_ltc(Single ptheta_ltc, bool bStandard)
        {
            if (bStandard == true)
            {
                return -10;
            }
            else
            {
                return ptheta_ltc;
            }
        }


        #endregion
    }
}
