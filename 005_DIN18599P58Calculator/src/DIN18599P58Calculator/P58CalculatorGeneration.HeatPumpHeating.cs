/*
 * Calculates one heat pump's monthly heating results and writes them back onto the component, its
 * generator and the shared operating data. If a linked integrated storage is used, its monthly
 * output is first moved into the heat pump and taken off the monthly demand. Monthly demand is
 * then split over five temperature bins using heating degree hours. Each bin gets run time,
 * part-load and temperature-corrected COP, final energy and backup heat. Per-bin capacities and
 * COPs must already be filled by the interpolation step before the bin loop. The monthly sums then
 * give auxiliary energy, environmental heat and the seasonal performance factor.
 */
using System;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599Enumerations;
using static DIN18599DataModel.DIN18599Enumerations.P58Enums;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P58HeatingDHWSystems;
using BeldeRen;

namespace DIN18599P58Calculator
{
    internal partial class P58CalculatorGeneration
    {
        #region Heat pump heating
        /// <summary>
        /// Changes pOP.Monthly in place: storage output is subtracted from fQ_x_outg and, for
        /// AIR_WATER_LIQ_WATER, ftheta_VL is overwritten, so running it twice on the same pOP
        /// subtracts the storage twice. Many per-bin and per-month arrays are written only on some
        /// branches, so on the other branches they keep whatever they held before.
        /// </summary>
        protected internal virtual void Calculate_HeatPump_heating(P58HeatGeneratorHeatPumpComponent pHeatPump, P5OperatingData pOP, DIN18599Building pBuilding)
        {
            // Explicit cast: a component whose Generator is not a P58HeatGeneratorHeatPump throws
            // InvalidCastException here.
            P58HeatGeneratorHeatPump pGen = (P58HeatGeneratorHeatPump)pHeatPump.Generator;
            int[] n_days;

            //------------------- Days per month and number of bins -------------------
            n_days = Utilities.GetDaysPerMonth();
            // Every bin loop below runs to sn_bin, so pHeatPump.bin must hold at least five
            // entries.
            pHeatPump.sn_bin = 5;
            P58StorageComponent StorageHeating;
            // Local holder that only carries the storage's auxiliary energy from this step to the
            // auxiliary-energy loop at the end; it stays all zero when the storage branch is
            // skipped.
            P58ResultsComponent ResultsParameters = new P58ResultsComponent();
            //--------Heat provided by integrated storage for heating------------------------------
            if (pHeatPump.bIntegratedStorageHeating && !pHeatPump.bQ_h_s_ExternalData && pHeatPump.bQ_h_s_Standard)
            {
                StorageHeating = ((P58HeatGeneratorHeatPumpComponent)pHeatPump).LinkedStorageHeating;
                if ((P0BaseClass)StorageHeating == null)
                {
                    // The error is raised here and the calculation stops, since the same
                    // storage is read below.
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        // Apart from sn_bin, nothing has been written yet, so the early return
                        // leaves all heat pump results as they were before the call.
                        theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pHeatPump.strObjectID, pHeatPump.strName, 11, "P58_DataModel_Error_0012", true);
                    }
                    return;
                }
                StorageHeating = pHeatPump.LinkedStorageHeating;
                for (short i = 0; i < 12; i++)
                {
                    // Storage output becomes fQ_h_s and is subtracted from the monthly demand, so
                    // the bins only share the rest: 1000 kWh demand with 150 kWh from storage
                    // leaves 850 kWh.
                    pHeatPump.fQ_h_s[i] = StorageHeating.ResultsEnergy.fQ_x[i];
                    ResultsParameters.fQ_x_aux[i] = StorageHeating.ResultsEnergy.fQ_x_aux[i];
                    pOP.Monthly[i].fQ_x_outg -= pHeatPump.fQ_h_s[i];
                }
                // After copying, the storage's own results are cleared, so its heat and auxiliary
                // energy appear only through the heat pump's values.
                StorageHeating.ResultsEnergy.Reset();
            }
            //------Calculation of the heat pump's intermediate temperatures—------------
            if (pGen.bDataPerBin_Standard)
            {
                // Standard per-bin performance data replaces the generator's data only when the
                // standard flag is set; otherwise the supplied data is kept.
                pGen.DataPerBinHeating = Standard_DataPerBinHeating(pGen.enumHeatPumpDrive, pGen.enumHeatPumpType, pGen.enumAbsorptionHeatPumpType, pGen.sGeneratorAge, pGen.strObjectID, pGen.strName, HpHeatPumpExternalDataType.NONE);
            }
            // The spread result feeds the correction factor at the month loop below.
            pGen.fdeltatheta_M = Standard_deltatheta_M(pGen.bdeltatheta_M_Standard, pGen.fdeltatheta_M);

            if (pGen.enumHeatPumpDrive == HpHeatPumpDrive.COMPRESSION_MOTOR)
            {
                // fp_rd_mot is read only by the engine-driven final-energy formula further down.
                pGen.fp_rd_mot = Standard_p_rd_mot(pGen.bp_rd_mot_Standard, pGen.fp_rd_mot);
            }

            // Total heating degree hours per month up to the heating limit ftheta_HG; this is the
            // denominator of every share below, and months where it is zero get no bin shares or
            // backup share.
            pHeatPump.fHDH_t.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HDH_theta_x(pHeatPump.ftheta_HG, pHeatPump.ftheta_HG, pHeatPump.ftheta_i));
            // If bivalent operation mode then calculate the fractions of heating hours lower and higher than the bivalent points.
            if (pHeatPump.bBivalentOperationHeating)
            {

                // Hours and degree hours below the bivalent point and below the lower cut-off
                // temperature, needed only for the backup shares of bivalent operation.
                pHeatPump.fn_hours_theta_bp.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_n_theta_x(pHeatPump.ftheta_bp, pHeatPump.ftheta_HG));
                pHeatPump.fn_hours_theta_ltc.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_n_theta_x(pHeatPump.ftheta_ltc, pHeatPump.ftheta_HG));
                pHeatPump.fHDH_theta_ltc.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HDH_theta_x(pHeatPump.ftheta_ltc, pHeatPump.ftheta_HG, pHeatPump.ftheta_i));
                pHeatPump.fHDH_theta_bp.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HDH_theta_x(pHeatPump.ftheta_bp, pHeatPump.ftheta_HG, pHeatPump.ftheta_i));
            }


            if (pHeatPump.bBivalentOperationHeating)
            {
                for (short c = 0; c < 12; c++)
                {
                    if (pHeatPump.fHDH_t[c] > 0)
                    {
                        if (pHeatPump.enumBackupHeatingMode == Hp_BackupHeatingMode.IN_PARALLEL)
                        {
                            // In parallel mode the backup share is the fraction of degree hours
                            // below the cut-off temperature, e.g. 500 / 10000 = 0.05.
                            pHeatPump.fp_bu_h[c] = pHeatPump.fHDH_theta_ltc[c] / pHeatPump.fHDH_t[c];
                        }
                        else if (pHeatPump.enumBackupHeatingMode == Hp_BackupHeatingMode.REPLACE_BELOW_BIV)
                        {
                            // Degree hours below the bivalent point minus the rectangle (θi − θbp)
                            // × hours, which leaves the degree hours counted from θbp: θi 20, θbp
                            // −2, 100 h, 2500 → 2500 − 2200 = 300, and / 60000 = 0.005.
                            pHeatPump.fp_bu_h[c] = (pHeatPump.fHDH_theta_bp[c] - (pHeatPump.ftheta_i - pHeatPump.ftheta_bp) * pHeatPump.fn_hours_theta_bp[c]) / pHeatPump.fHDH_t[c];
                        }
                        else if (pHeatPump.enumBackupHeatingMode == Hp_BackupHeatingMode.ALTERNATING)
                        {
                            // As in the replace mode, but the rectangle uses only the hours
                            // between the cut-off and the bivalent point (n_bp − n_ltc).
                            pHeatPump.fp_bu_h[c] = (pHeatPump.fHDH_theta_bp[c] - (pHeatPump.ftheta_i - pHeatPump.ftheta_bp) * (pHeatPump.fn_hours_theta_bp[c] - pHeatPump.fn_hours_theta_ltc[c])) / pHeatPump.fHDH_t[c];
                        }
                    }
                }
            }
            // Air-source types take the monthly outside temperature as the source base;
            // CalcAirSourceTemperature then fills AirSourceTemperature.ftheta_i.
            if (pGen.enumHeatPumpType == HpHeatPumpType.AIR_LIQ_LIQ_WATER || pGen.enumHeatPumpType == HpHeatPumpType.AIR_WATER_LIQ_WATER)
            {
                for (short c = 0; c < 12; c++)
                {
                    pHeatPump.AirSourceTemperature.ft_h[c] = (float)(pOP.Monthly[c].ft_x);
                }
                CalcAirSourceTemperature(pHeatPump.AirSourceTemperature, pBuilding, pHeatPump.bAirSourceIsOutsideTemperature);
                // get intermediate temperatures if there is a heat exchanger between outside and heat pump
                if (pHeatPump.bHeatExchangerBeforeHeatPump)
                {
                    pHeatPump.feta_WUET = Standard_eta_WUET(pHeatPump.beta_WUET_Standard, pHeatPump.feta_WUET, pHeatPump.bGroundAirHeatExchange);
                    for (short c = 0; c < 12; c++)
                    {
                        // Air temperature after the heat exchanger: θi − (θi − θe) × η, e.g. 20 −
                        // (20 − 0) × 0.6 = 8 °C, which then replaces the source temperature.
                        pHeatPump.ftheta_Fortluft[c] = pHeatPump.AirSourceTemperature.ftheta_i[c] - (pHeatPump.AirSourceTemperature.ftheta_i[c] - pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[c]) * (pHeatPump.feta_WUET[c]);
                        pHeatPump.AirSourceTemperature.ftheta_i[c] = pHeatPump.ftheta_Fortluft[c];
                    }
                }
            }

            for (short c = 0; c < pHeatPump.sn_bin; c++)
            {
                // Each bin gets its fixed operating-point temperature and a source temperature
                // that depends on the heat pump type.
                pHeatPump.bin[c].ftheta_OperatingPoint_i = theAdditionalInterfaces.theP58MethodParameters.Get_theta_OperatingPoint(c);
                pHeatPump.bin[c].ftheta_source_i = Get_theta_Source_i(pGen.enumHeatPumpType, pHeatPump.bin[c], pHeatPump.AirSourceTemperature);
            }
            // set flow temperature to 21°C for AIR_WAT_LIQ_WAT heat pumps
            if (pGen.enumHeatPumpType == HpHeatPumpType.AIR_WATER_LIQ_WATER)
            {
                for (short c = 0; c < 12; c++)
                {
                    // The shared flow temperature is overwritten for all months before
                    // interpolation, so the interpolation and any later reader of pOP see 21 °C.
                    pOP.Monthly[c].ftheta_VL = 21;
                }
            }
            
            // Interpolate the heat pump data for the temperature conditions
            InterpolateHeatPumpDataForTemperatureConditions(pGen.DataPerBinHeating, pHeatPump.bin, pOP, pGen.bOutputCapacityIsRelative);

            // Month-indexed accumulators over all bins, starting at zero for each call.
            float[] fw_h_i_sum = new float[12];
            float[] fHDH_theta_sum = new float[12];
            float[] fw_h_i_int = new float[12];
            float[] fQ_h_outg_sum = new float[12];

            for (short c = 0; c < pHeatPump.sn_bin; c++)
            {
                //----------- Calculation of energy required in every bin------------
                pHeatPump.bin[c].ft_i.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_t_i(c));
                // Bin limits and the degree hours at each limit; their difference is the degree
                // hours that fall inside the bin.
                pHeatPump.bin[c].ftheta_uG = theAdditionalInterfaces.theP58MethodParameters.Get_theta_lower(c);
                pHeatPump.bin[c].ftheta_oG = theAdditionalInterfaces.theP58MethodParameters.Get_theta_upper(c);
                pHeatPump.bin[c].HDH_theta_uG.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HDH_theta_x(pHeatPump.bin[c].ftheta_uG, pHeatPump.ftheta_HG, pHeatPump.ftheta_i));
                pHeatPump.bin[c].HDH_theta_oG.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HDH_theta_x(pHeatPump.bin[c].ftheta_oG, pHeatPump.ftheta_HG, pHeatPump.ftheta_i));

                for (short d = 0; d < 12; d++)
                {
                    bool bMonthOutOfBin = false; //true if bin lies completely below the backup temperature
                    bool bMonthInBin = false; //true if bivalent_temp is between bin intervals
                    if (pHeatPump.fHDH_t[d] > 0)
                    {
                        // Unadjusted bin share, floored at 0 and kept so that a bin trimmed for
                        // bivalent operation can later get back its full demand, e.g. (8000 −
                        // 6000) / 10000 = 0.2.
                        fHDH_theta_sum[d] = (float)Math.Max(0, (pHeatPump.bin[c].HDH_theta_oG[d] - pHeatPump.bin[c].HDH_theta_uG[d]) / pHeatPump.fHDH_t[d]);
                        fw_h_i_int[d] += fHDH_theta_sum[d];
                        if (pHeatPump.bBivalentOperationHeating)
                        {
                            if (pHeatPump.enumBackupHeatingMode == Hp_BackupHeatingMode.IN_PARALLEL || pHeatPump.enumBackupHeatingMode == Hp_BackupHeatingMode.ALTERNATING)
                            {      // the next adjustments is only necessary if backup mode is in parlallel or alternating
                                // The bin lies wholly below the cut-off, so the lower limit is
                                // raised to the upper one and the heat pump share becomes zero.
                                if (pHeatPump.bin[c].ftheta_oG <= pHeatPump.ftheta_ltc)
                                {   // below backuptemperature --> always bivalent
                                    pHeatPump.bin[c].HDH_theta_uG[d] = pHeatPump.bin[c].HDH_theta_oG[d];
                                    bMonthOutOfBin = true;
                                }
                                else if (pHeatPump.bin[c].ftheta_uG <= pHeatPump.ftheta_ltc && pHeatPump.ftheta_ltc <= pHeatPump.bin[c].ftheta_oG)
                                {   // bivalent temperature (ltc) inside of bin --> bivalent part monthly
                                    // The cut-off lies inside the bin, so only the degree hours
                                    // between the cut-off and the upper limit count for the heat
                                    // pump.
                                    pHeatPump.bin[c].HDH_theta_uG[d] = pHeatPump.fHDH_theta_ltc[d];
                                    bMonthInBin = true;
                                }
                            }
                        }

                        if (pHeatPump.bin[c].HDH_theta_oG[d] > pHeatPump.bin[c].HDH_theta_uG[d])
                        {
                            // Only a positive span gives a share; otherwise the share is zero.
                            pHeatPump.bin[c].fw_h_i[d] = (pHeatPump.bin[c].HDH_theta_oG[d] - pHeatPump.bin[c].HDH_theta_uG[d]) / pHeatPump.fHDH_t[d];
                        }
                        else
                        {
                            pHeatPump.bin[c].fw_h_i[d] = 0;
                        }
                        fw_h_i_sum[d] += pHeatPump.bin[c].fw_h_i[d];
                        // Bin demand is the monthly demand times the bin share, e.g. 850 × 0.2 =
                        // 170 kWh.
                        pHeatPump.bin[c].fQ_h_outg_i[d] = pOP.Monthly[d].fQ_x_outg * pHeatPump.bin[c].fw_h_i[d];
                        fQ_h_outg_sum[d] += pHeatPump.bin[c].fQ_h_outg_i[d];
                    }

                    // Bins with no positive capacity get no run time or heat pump output written
                    // here.
                    if (pHeatPump.bin[c].fPhi_g_i[d] > 0)
                    {
                        // Run time is demand over capacity, capped at the bin's hours: 170 kWh at
                        // 10 kW gives 17 h, below 40 h. When the cap applies, the uncovered rest
                        // becomes backup heat below.
                        pHeatPump.bin[c].ft_ON_h_g_i[d] = Math.Min(pHeatPump.bin[c].fQ_h_outg_i[d] / pHeatPump.bin[c].fPhi_g_i[d], pHeatPump.bin[c].ft_i[d]);
                        pHeatPump.bin[c].fQ_h_outg_WP_i[d] = pHeatPump.bin[c].ft_ON_h_g_i[d] * pHeatPump.bin[c].fPhi_g_i[d];
                        if (bMonthOutOfBin)
                        {
                            // The heat pump delivers nothing in this bin, and the bin demand is
                            // reset to the unadjusted share so the whole bin goes to backup; the
                            // month sum is corrected by removing the old value and adding the new
                            // one.
                            pHeatPump.bin[c].fQ_h_outg_WP_i[d] = 0;
                            fQ_h_outg_sum[d] -= pHeatPump.bin[c].fQ_h_outg_i[d];
                            pHeatPump.bin[c].fQ_h_outg_i[d] = pOP.Monthly[d].fQ_x_outg * fHDH_theta_sum[d];
                            fQ_h_outg_sum[d] += pHeatPump.bin[c].fQ_h_outg_i[d];
                        }
                        if (bMonthInBin)
                        {
                            fQ_h_outg_sum[d] -= pHeatPump.bin[c].fQ_h_outg_i[d];
                            // Heat pump output stays as computed from the trimmed share, but the
                            // bin demand goes back to the full share, so the part below the
                            // cut-off turns into backup heat.
                            pHeatPump.bin[c].fQ_h_outg_i[d] = pOP.Monthly[d].fQ_x_outg * fHDH_theta_sum[d];
                            fQ_h_outg_sum[d] += pHeatPump.bin[c].fQ_h_outg_i[d];
                        }
                    }
                }//end for month loop
            }//end for bin loop

            for (short c = 0; c < 12; c++)//---------Procedure depends on type of heat pump : WAT - WAT / AIR - WAT / Soil - WAT / Water - WAT / WAT-AIR-----------------
            {
                if (pGen.enumHeatPumpType == HpHeatPumpType.AIR_LIQ_LIQ_WATER || pGen.enumHeatPumpType == HpHeatPumpType.GRD_LIQ_LIQ_WATER || pGen.enumHeatPumpType == HpHeatPumpType.WAT_LIQ_LIQ_WATER)
                {
                    // Only liquid-to-water types correct the COP for the actual heating circuit
                    // spread against the generator's spread; all other types use a factor of 1.
                    pHeatPump.fdeltatheta_B[c] = pOP.Monthly[c].fdeltatheta_HK;
                    pHeatPump.ff_deltatheta[c] = theAdditionalInterfaces.theP58MethodParameters.Get_f_deltatheta(
                        pHeatPump.fdeltatheta_B[c],
                        pGen.fdeltatheta_M);
                }
                else
                {
                    pHeatPump.ff_deltatheta[c] = 1;
                }
                for (short o = 0; o < pHeatPump.sn_bin; o++)
                {
                    // Temperature-corrected COP for every bin in this month.
                    pHeatPump.bin[o].fCOP_T_i[c] = pHeatPump.bin[o].fCOP_i[c] * pHeatPump.ff_deltatheta[c];
                }
            }//end month loop
            //Calculation of part load
            for (short c = 0; c < 12; c++)//monat
            {
                for (short d = 0; d < pHeatPump.sn_bin; d++)//Klasse
                {
                    if (pHeatPump.bin[d].ft_i[c] > 0)
                    {
                        // Load fraction is run time over bin hours, at most 1 because run time was
                        // capped, e.g. 17 / 40 = 0.425; it is passed to Get_f_pl as a percentage
                        // (42.5).
                        pHeatPump.bin[d].fFC_i[c] = pHeatPump.bin[d].ft_ON_h_g_i[c] / pHeatPump.bin[d].ft_i[c];
                    }
                    else
                    {
                        pHeatPump.bin[d].fFC_i[c] = 0;
                    }
                    pHeatPump.bin[d].ff_pl_i[c] = theAdditionalInterfaces.theP58MethodParameters.Get_f_pl(
                        pGen.enumHeatPumpDrive,
                        pHeatPump.enumTypeHeatDistribution,
                        pHeatPump.bin[d].fFC_i[c] * 100,
                        pHeatPump.fWaterContent,
                        pHeatPump.enumFloorHeatingCharacteristic,
                        pHeatPump.fDistancePipes);
                    // Part-load COP combines the temperature correction and the part-load factor.
                    pHeatPump.bin[d].fCOP_pint[c] = pHeatPump.bin[d].fCOP_T_i[c] * pHeatPump.bin[d].ff_pl_i[c];
                }
            }
            if (pGen.enumHeatPumpDrive == HpHeatPumpDrive.COMPRESSION_MOTOR)//GAS- or Engine_heat_pump
            {
                // Engine-driven pumps need the energy source's Hs/Hi ratio; the building's
                // electrical energy source is passed as the default.
                P1EnergySource EnergySource = pBuilding.GetEnergySourceOrDefault(pHeatPump.strEnergySource,
                    pBuilding.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy);
                pHeatPump.ff_HsHi = EnergySource.ff_HS_HI;
            }
            //Set consumed energy/heat flows of monthly heatpump to 0
            pHeatPump.fQ_outg_h_WP.Reset();
            // These monthly totals are built with += in the loop below, so they must start at
            // zero.
            pHeatPump.fQ_h_f_1.Reset();
            pHeatPump.fQ_h_g.Reset();
            pHeatPump.fQ_h_outg_bu.Reset();
            Array.Clear(pHeatPump.ft_ON_h_aux, 0, pHeatPump.ft_ON_h_aux.Length);
            for (short d = 0; d < pHeatPump.sn_bin; d++)
            {
                for (short c = 0; c < 12; c++)
                {
                    // Without combined operation, with parallel combined operation, or for
                    // AIR_WATER_LIQ_WATER, all heat goes through the single-mode path and the
                    // combined share is zero; in the other cases the combined fields are not set
                    // here.
                    if (!pHeatPump.bCombinedHeatPump || pHeatPump.enumCombinedOperation == Hp_CombinedOutput.PARALLEL || pGen.enumHeatPumpType == HpHeatPumpType.AIR_WATER_LIQ_WATER)
                    {//no combi/parallel operation
                        pHeatPump.bin[d].fCOP_sin_i[c] = pHeatPump.bin[d].fCOP_pint[c];
                        pHeatPump.bin[d].fQ_h_outg_sng[c] = pHeatPump.bin[d].fQ_h_outg_WP_i[c];
                        pHeatPump.bin[d].fCOP_combi_i[c] = pHeatPump.bin[d].fCOP_pint[c];
                        pHeatPump.bin[d].fQ_h_outg_combi_i[c] = 0;
                    }
                    // Both COPs must be positive; other bins add nothing to the monthly sums and
                    // avoid a division by zero below.
                    if (pHeatPump.bin[d].fCOP_sin_i[c] * pHeatPump.bin[d].fCOP_combi_i[c] > 0)
                    {//Heat pump in operation
                        //Heat provided from integrated storage and ext. heating - during heat pump is running first.
                        if (pHeatPump.bIntegratedStorageHeating)
                        {
                            // Monthly storage heat is spread over the bin by its share of the
                            // month's hours, e.g. 150 kWh × 40 h / 720 h ≈ 8.3 kWh.
                            pHeatPump.bin[d].fQ_h_g_s_i[c] = pHeatPump.fQ_h_s[c] * pHeatPump.bin[d].ft_i[c] / (n_days[c] * 24);
                        }
                        if (pHeatPump.bQ_h_g_WP_ExternalData)
                        {
                            // External generator heat is spread over the bin by the same hour
                            // ratio.
                            pHeatPump.bin[d].fQ_h_g_WP_i[c] = pHeatPump.fQ_h_g_WP[c] * pHeatPump.bin[d].ft_i[c] / (n_days[c] * 24);
                        }
                        pHeatPump.bin[d].fQ_h_g_i[c] = pHeatPump.bin[d].fQ_h_g_s_i[c] + pHeatPump.bin[d].fQ_h_g_WP_i[c];
                        //backup system
                        pHeatPump.bin[d].fQ_h_outg_bu_i[c] = Math.Max(pHeatPump.bin[d].fQ_h_outg_i[c] - pHeatPump.bin[d].fQ_h_outg_WP_i[c], pHeatPump.fp_bu_h[c] * pHeatPump.bin[d].fQ_h_outg_i[c]);
                        //check if backup exists, if not trigger a warning if the backup share exceeds 5 %
                        if (!pHeatPump.bBivalentOperationHeating)
                        {//no backupsystem     
                            // Threshold of 5 % of bin demand, e.g. 8.5 kWh for 170 kWh.
                            float fExcessHeat = pHeatPump.bin[d].fQ_h_outg_i[c] * 0.05f;
                            if (pHeatPump.bin[d].fQ_h_outg_bu_i[c] > fExcessHeat)
                            {
                                if (theAdditionalInterfaces.theEvents != null)
                                {
                                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pHeatPump.strObjectID, pHeatPump.strName, 30, "P58_Calculator_Warning_0003", "Wärmepumpe: monovalenter Betrieb reicht nicht aus, es ist eine Nachheizung vorzusehen.");
                                }
                            }
                            else
                            {
                                // A shortfall at or below the threshold is dropped and not counted
                                // as backup heat.
                                pHeatPump.bin[d].fQ_h_outg_bu_i[c] = 0;
                            }
                        }


                        if (pGen.enumHeatPumpDrive == HpHeatPumpDrive.ELECTRICAL || pGen.enumHeatPumpDrive == HpHeatPumpDrive.HEAT_HEAT_EXCHANGER)          //electric or heat heatpump
                        {
                            // Final energy for electric or heat-driven pumps: the single-mode and
                            // combined parts each divide output, plus their fp_h_combi share of
                            // storage or external heat, minus k_rd_g × W, by their own COP.
                            pHeatPump.bin[d].fQ_h_f_1_i[c] = (pHeatPump.bin[d].fQ_h_outg_sng[c] + (1 - pHeatPump.fp_h_combi[c]) * pHeatPump.bin[d].fQ_h_g_i[c] - (1 - pHeatPump.fp_h_combi[c]) * pHeatPump.fk_rd_g * pHeatPump.bin[d].W_h_gen[c]) / pHeatPump.bin[d].fCOP_sin_i[c] +
                                                             (pHeatPump.bin[d].fQ_h_outg_combi_i[c] + pHeatPump.fp_h_combi[c] * pHeatPump.bin[d].fQ_h_g_i[c] - pHeatPump.fp_h_combi[c] * pHeatPump.fk_rd_g * pHeatPump.bin[d].W_h_gen[c]) / pHeatPump.bin[d].fCOP_combi_i[c];
                        }
                        else if (pGen.enumHeatPumpDrive == HpHeatPumpDrive.COMPRESSION_MOTOR)      //engine heat pump
                        {
                            // Engine-driven final energy divides by the single-mode COP, scales by
                            // Hs/Hi and divides by (1 + p_rd_mot).
                            pHeatPump.bin[d].fQ_h_f_1_i[c] = (pHeatPump.bin[d].fQ_h_outg_sng[c] + pHeatPump.bin[d].fQ_h_g_i[c] - pHeatPump.fk_rd_g * pHeatPump.bin[d].W_h_gen[c]) / pHeatPump.bin[d].fCOP_sin_i[c] * pHeatPump.ff_HsHi / (1 + pGen.fp_rd_mot);
                        }
                        // Monthly totals over all operating bins; the summed run time later sets
                        // the auxiliary energy.
                        pHeatPump.fQ_h_f_1[c] += pHeatPump.bin[d].fQ_h_f_1_i[c];
                        pHeatPump.fQ_h_g[c] += pHeatPump.bin[d].fQ_h_g_i[c];
                        pHeatPump.fQ_h_outg_bu[c] += pHeatPump.bin[d].fQ_h_outg_bu_i[c];
                        pHeatPump.ft_ON_h_aux[c] += pHeatPump.bin[d].ft_ON_h_g_i[c];
                        pHeatPump.fQ_outg_h_WP[c] += pHeatPump.bin[d].fQ_h_outg_WP_i[c];
                    }
                }
            }//end/ bin loop
            // Bestimmung Hilfsenergie
            if (pGen.enumHeatPumpType == HpHeatPumpType.AIR_LIQ_LIQ_WATER)
            {
                // This type has no primary auxiliary power, and its primary flow is not
                // recalculated.
                pGen.fPhi_prim_aux = 0;
                pGen.fVdot_sek = Standard_Vdot_sek(pHeatPump, pGen, pOP);
            }
            else
            {
                pGen.fVdot_prim = Standard_Vdot_prim(pHeatPump, pGen, pOP);
                pGen.fVdot_sek = Standard_Vdot_sek(pHeatPump, pGen, pOP);
                // Standard_Phi_aux returns either a standard value from pressure drop, flow and
                // efficiency or the given power, depending on the flag.
                pGen.fPhi_prim_aux = Standard_Phi_aux(pGen.bPhi_prim_aux_Standard, pGen.fPhi_prim_aux,
                    pGen.fdeltap_prim, pGen.fVdot_prim, pGen.feta_aux);
            }
            pGen.fPhi_sek_aux = Standard_Phi_aux(pGen.bPhi_sek_aux_Standard, pGen.fPhi_sek_aux,
                pGen.fdeltap_sek, pGen.fVdot_sek, pGen.feta_aux);
            float SPF_Numerator = 0;
            float SPF_Denominator = 0;
            for (short c = 0; c < 12; c++)//12mal month
            {
                // Auxiliary energy is the primary plus secondary auxiliary power times the month's
                // summed run time.
                pHeatPump.fQ_h_g_aux[c] = (pGen.fPhi_prim_aux + pGen.fPhi_sek_aux) * pHeatPump.ft_ON_h_aux[c];
                if (pHeatPump.bIntegratedStorageHeating && !pHeatPump.bQ_h_s_ExternalData && pHeatPump.bQ_h_s_Standard)
                {
                    // Storage auxiliary energy is added under the same condition that copied it at
                    // the start.
                    pHeatPump.fQ_h_g_aux[c] += ResultsParameters.fQ_x_aux[c];
                }
                //only if integrated backup system
                if (pHeatPump.bIntegratedBackupSystemHeating)
                {
                    // Backup final energy equals backup heat only for an integrated backup;
                    // otherwise fQ_h_f_bu keeps its current value.
                    pHeatPump.fQ_h_f_bu[c] = pHeatPump.fQ_h_outg_bu[c];
                }
                pHeatPump.fQ_h_f[c] = pHeatPump.fQ_h_f_1[c] + pHeatPump.fQ_h_f_bu[c];
                pHeatPump.fQ_h_in[c] = pOP.Monthly[c].fQ_x_outg - pHeatPump.fQ_h_f[c] + pHeatPump.fQ_h_g[c];
                // Environmental heat is demand minus backup heat and final energy plus storage or
                // external heat, floored at 0 just below.
                pHeatPump.fQ_h_in[c] = pOP.Monthly[c].fQ_x_outg - pHeatPump.fQ_h_outg_bu[c] - pHeatPump.fQ_h_f[c] + pHeatPump.fQ_h_g[c];
                if (pHeatPump.fQ_h_in[c] < 0)
                {
                    pHeatPump.fQ_h_in[c] = 0;
                }
                if (pHeatPump.fQ_h_f[c] + pHeatPump.fQ_h_g_aux[c] > 0)
                {
                    // Monthly SPF is demand over final plus auxiliary energy; months with a zero
                    // denominator keep their earlier value and are left out of the annual sums.
                    pHeatPump.fSPF_h[c] = pOP.Monthly[c].fQ_x_outg / (pHeatPump.fQ_h_f[c] + pHeatPump.fQ_h_g_aux[c]);
                    SPF_Numerator += pOP.Monthly[c].fQ_x_outg;
                    SPF_Denominator += pHeatPump.fQ_h_f[c] + pHeatPump.fQ_h_g_aux[c];
                }
                //Output Generator
                pHeatPump.ResultsEnergy.fQ_x[c] = pHeatPump.fQ_h_g[c];
                pHeatPump.ResultsEnergy.fQ_x_aux[c] = pHeatPump.fQ_h_g_aux[c];
                pHeatPump.ResultsEnergy.fQ_I_x[c] = pHeatPump.fQ_h_g[c];
                // Total generator output adds heating and hot-water demand, floored at 0.
                pHeatPump.fQ_outg_g[c] = (float)Math.Max(0, pOP.Monthly[c].fQ_x_outg + pOP.Monthly[c].fQ_w_outg);
                pHeatPump.fQ_outg_h_g[c] = pOP.Monthly[c].fQ_x_outg;
                pHeatPump.fQ_outg_w_g[c] = pOP.Monthly[c].fQ_w_outg;
            }//month loop
            if (SPF_Denominator > 0)
            {
                // The annual SPF is the ratio of the summed values, not the mean of the monthly
                // SPFs: 10000 kWh over 3000 kWh gives 3.33.
                pHeatPump.fSPF_h.fValue = SPF_Numerator / SPF_Denominator;
            }
        }
        #endregion //Heatpump heating

        /// <summary>
        /// Virtual, so a derived calculator can supply another minimum temperature; the base value
        /// is 30.
        /// </summary>
        protected virtual float Heatpump_GetInterpolationMinTemperature()
        {
            return 30f;
        }
    }
}
