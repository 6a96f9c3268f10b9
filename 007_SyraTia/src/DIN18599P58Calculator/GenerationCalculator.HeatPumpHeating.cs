/*
 * Calculates the monthly heating results of one heat-pump generator component. It first takes over
 * the losses of an integrated storage and sets the bivalence, cut-off and heating-limit
 * temperatures. It then loads degree-hour and hour tables from the method parameters and spreads
 * the monthly heat demand in pOP over four outside-temperature bins. For each bin it derives
 * capacities, COPs, operating times and backup shares, then sums them into final energy, auxiliary
 * energy, backup heat and seasonal performance factors. The steps must run in the order shown:
 * later sections read per-bin arrays written by earlier ones, and each bin can raise
 * pHeatPump.binDHW values that the bins after it read. The method both reads and writes
 * pOP.Monthly, so its changes to demand and flow temperature are seen by whoever reads pOP
 * afterwards.
 */
using System;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.DIN18599Utilities;
using enumHeatPumpTypeP58 = DIN18599DataModel.DIN18599Enumerations.P58Enums.HpHeatPumpType;
using enumHeatPumpDrive = DIN18599DataModel.DIN18599Enumerations.P58Enums.HpHeatPumpDrive;
using enumControlTypeHeatPumpP58 = DIN18599DataModel.DIN18599Enumerations.HpHeatPumpControlType;
using enumCombinedOperationForAirSourceHeatPump = DIN18599DataModel.DIN18599Enumerations.Hp_CombinedOutput;

namespace DIN18599P58Calculator
{
    internal partial class GenerationCalculator : P58CalculatorGeneration
    {
        /// <summary>
        /// pHeatPump is the component that holds the bins and the results, while pHeatpump
        /// (lower-case p) is its generator that holds the device data; the two names differ only in
        /// case, so check which one a line touches. If an integrated standard storage has no linked
        /// storage, the method returns early and leaves both pOP and the results untouched.
        /// </summary>
        protected internal override void Calculate_HeatPump_heating(P58HeatGeneratorHeatPumpComponent pHeatPump, P5OperatingData pOP, DIN18599Building pBuilding)
        {
            // A direct cast, so a component whose Generator is not a P58HeatGeneratorHeatPump
            // throws here before anything is computed.
            P58HeatGeneratorHeatPump pHeatpump = (P58HeatGeneratorHeatPump)pHeatPump.Generator;

            int[] _DaysPerMonth = Utilities.GetDaysPerMonth();

            // Every bin loop below runs up to sn_bin, so pHeatPump.bin must hold at least four
            // entries.
            pHeatPump.sn_bin = 4;
            // Air-air and air-water count as air source: only they get their own time fractions
            // and temperature bounds per bin, and only they use the air capacity formula.
            bool _bHasAirSource = (pHeatpump.enumHeatPumpType == enumHeatPumpTypeP58.AIR_AIR) || (pHeatpump.enumHeatPumpType == enumHeatPumpTypeP58.AIR_WATER);
            // Every control type other than ON_OFF counts as having an auxiliary heater, which
            // changes the time weights, the capacity limits and the COP rules further down.
            bool _bHasAuxHeater = pHeatpump.enumControlTypeHeatPump != enumControlTypeHeatPumpP58.ON_OFF;
            // For the water-side types (air-water, water-water, brine-water) the capacity factor
            // FC below is a ratio of hours; for air-air it is a ratio of energies.
            bool _bIsPvap1 = (pHeatpump.enumHeatPumpType == enumHeatPumpTypeP58.AIR_WATER) || (pHeatpump.enumHeatPumpType == enumHeatPumpTypeP58.WATER_WATER) || (pHeatpump.enumHeatPumpType == enumHeatPumpTypeP58.BRINE_WATER);
            bool _bIsAirAir = (pHeatpump.enumHeatPumpType == enumHeatPumpTypeP58.AIR_AIR);
            P58ResultsComponent _TempCalc = new P58ResultsComponent();
            P58StorageComponent _TempStorageHeating;

            // Storage losses are taken over only for an integrated storage that uses the standard
            // method and has no external data.
            if (pHeatPump.bIntegratedStorageHeating && !pHeatPump.bQ_h_s_ExternalData)
            {
                if (pHeatPump.bQ_h_s_Standard)
                {
                    _TempStorageHeating = pHeatPump.LinkedStorageHeating;

                    if (_TempStorageHeating == null)
                    {
                        if (theAdditionalInterfaces.theEvents != null)
                            theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pHeatPump.strObjectID, pHeatPump.strName, 11, "P58_DataModel_Error_0012", true);
                        return;
                    }

                    _TempStorageHeating = pHeatPump.LinkedStorageHeating;

                    // For each month, the storage's heat is copied into fQ_h_s and its auxiliary
                    // energy into _TempCalc, and the same heat is subtracted from the generator's
                    // monthly output fQ_x_outg. Every later use of fQ_x_outg therefore sees the
                    // reduced value.
                    for (short m = 0; m < 12; m++)
                    {
                        pHeatPump.fQ_h_s[m] = _TempStorageHeating.ResultsEnergy.fQ_x[m];
                        _TempCalc.fQ_x_aux[m] = _TempStorageHeating.ResultsEnergy.fQ_x_aux[m];
                        pOP.Monthly[m].fQ_x_outg -= pHeatPump.fQ_h_s[m];
                    }

                    // The storage's own results are cleared once they have been taken over by this
                    // generator.
                    _TempStorageHeating.ResultsEnergy.Reset();
                }
            }

            if (pHeatPump.bBivalentOperationHeating)
            {
                // In bivalent mode the bivalence point and the low-temperature cut-off are first
                // passed through their limit helpers. The degree-hour lookups further down use
                // these adjusted values.
                pHeatPump.ftheta_bp = ApplyFrostLimit(pHeatPump.ftheta_bp, pHeatPump.btheta_bp_standard, pHeatPump.bQdot_N_Standard);
                pHeatPump.ftheta_ltc = ApplyBrineFreezeLimit(pHeatPump.ftheta_ltc, pHeatPump.btheta_ltc_standard);
            }

            // The heating-limit temperature theta_HG is fixed here, before EstimateHeatPumpOutput
            // and before every table lookup that takes it as a parameter.
            pHeatPump.ftheta_HG = Standard_theta_t(pHeatPump.ftheta_HG, pHeatPump.bCalculate_theta_HG, pHeatPump, pBuilding, pOP);
            EstimateHeatPumpOutput(pHeatPump, pOP);

            // A heating limit below 8 °C only raises a warning; the calculation goes on with that
            // value.
            if (pHeatPump.ftheta_HG < 8)
                if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pHeatPump.strObjectID, pHeatPump.strName, 30, "P58_Calculator_Warning_0013", "");

            CalculateStandard_Qdot_N_HP(pHeatPump, pOP);

            // The motor factor is set only for electric drives. For other drives fp_rd_mot keeps
            // its stored value and is still used in the final-energy scaling and in fQ_rd_mot_g.
            if (pHeatpump.enumHeatPumpDrive == enumHeatPumpDrive.electric)
                pHeatpump.fp_rd_mot = base.Standard_p_rd_mot(pHeatpump.bp_rd_mot_Standard, pHeatpump.fp_rd_mot);

            // Standard bin data replaces any entered per-bin data for heating.
            if (pHeatpump.bDataPerBin_Standard)
                pHeatpump.DataPerBinHeating = CreateStandardHeatingBins(pHeatpump.enumHeatPumpDrive, pHeatpump.enumHeatPumpType, pHeatpump.enumAirToAirHeatPumpType,
                    pHeatpump.sGeneratorAge, pHeatpump.strObjectID, pHeatpump.strName, pHeatpump.enControlTypeHeatPump);

            pHeatpump.fdeltatheta_M = GetDeltaThetaM(pHeatpump);

            // Both arrays are loaded from the same table. fHDH_t is later reset and rebuilt as the
            // sum of the per-bin DH_bin values.
            pHeatPump.fHDH_theta_HG.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HP2018_HDH(pHeatPump.ftheta_HG, pHeatPump.ftheta_HG));
            pHeatPump.fHDH_t.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HP2018_HDH(pHeatPump.ftheta_HG, pHeatPump.ftheta_HG));

            if (pHeatPump.bBivalentOperationHeating)
            {
                // Hours and degree hours below the bivalence point and below the cut-off
                // temperature, by month. Only the bivalent backup-share formulas read these.
                pHeatPump.fn_hours_theta_bp.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HP2018_HH(pHeatPump.ftheta_bp));
                pHeatPump.fn_hours_theta_ltc.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HP2018_HH(pHeatPump.ftheta_ltc));
                pHeatPump.fHDH_theta_ltc.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HP2018_HDH(pHeatPump.ftheta_ltc, pHeatPump.ftheta_HG));
                pHeatPump.fHDH_theta_bp.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HP2018_HDH(pHeatPump.ftheta_bp, pHeatPump.ftheta_HG));
            }

            // fHH_t holds the monthly heating hours up to theta_HG. It is the divisor for the time
            // weights, the combined-operation time and the time-based capacity factor.
            pHeatPump.fHH_t.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HP2018_HHTk(pHeatPump.ftheta_HG));

            if (_bHasAirSource)
            {
                // The monthly values ft_x from the operating data are copied into the source
                // record before the air source temperature is calculated from them.
                for (short m = 0; m < 12; m++)
                    pHeatPump.AirSourceTemperature.ft_h[m] = pOP.Monthly[m].ft_x;

                base.CalcAirSourceTemperature(pHeatPump.AirSourceTemperature, pBuilding, pHeatPump.bAirSourceIsOutsideTemperature);

                if (pHeatPump.bHeatExchangerBeforeHeatPump)
                {
                    pHeatPump.feta_WUET = Standard_eta_WUET(pHeatPump.beta_WUET_Standard, pHeatPump.feta_WUET, pHeatPump.bGroundAirHeatExchange);

                    for (short m = 0; m < 12; m++)
                    {
                        // With a heat exchanger ahead of the heat pump, the source air becomes the
                        // cooled exhaust air. For example, with theta_i 20, outside 0 and eta 0.6,
                        // the result is 20 − 20 × 0.6 = 8, which replaces theta_i for that month.
                        pHeatPump.ftheta_Fortluft[m] = pHeatPump.AirSourceTemperature.ftheta_i[m] - ((pHeatPump.AirSourceTemperature.ftheta_i[m] - (pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[m])) * pHeatPump.feta_WUET[m]);
                        pHeatPump.AirSourceTemperature.ftheta_i[m] = pHeatPump.ftheta_Fortluft[m];
                    }

                }
            }

            // Each bin gets its operating-point temperature from the method parameters and a
            // source temperature for that point.
            for (short n = 0; n < pHeatPump.sn_bin; n++)
            {
                pHeatPump.bin[n].ftheta_OperatingPoint_i = theAdditionalInterfaces.theP58MethodParameters.Get_theta_OperatingPoint(n);
                pHeatPump.bin[n].ftheta_source_i = GetMonthlySourceTemperature(pHeatpump.enumHeatPumpType, pHeatPump.bin[n],
                                                                               pHeatPump.AirSourceTemperature, pHeatpump.enumBrineSourceType, pHeatPump.bThetaSource_Standard, pHeatPump.fThetaSource);
            }

            // Air-air units get a fixed flow temperature of 21 for every month. This is written
            // into the shared pOP before the bin calculation, and it also feeds the
            // flow-temperature factor f_LG further down.
            if (pHeatpump.enumHeatPumpType == enumHeatPumpTypeP58.AIR_AIR)
            {
                for (short m = 0; m < 12; m++)
                    pOP.Monthly[m].ftheta_VL = 21f;
            }

            CalculateHeatPumpBins(pHeatPump, pHeatpump, pOP);

            for (short m = 0; m < 12; m++)
            {
                // Only the water-side types get a correction for the difference between their
                // actual and rated temperature spread. Air-air keeps a factor of 1.
                if ((pHeatpump.enumHeatPumpType == enumHeatPumpTypeP58.AIR_WATER) || (pHeatpump.enumHeatPumpType == enumHeatPumpTypeP58.BRINE_WATER) || (pHeatpump.enumHeatPumpType == enumHeatPumpTypeP58.WATER_WATER))
                {
                    pHeatPump.fdeltatheta_B[m] = CalculateDeltaTheta(pHeatPump, pHeatpump, pOP, m);
                    pHeatPump.ff_deltatheta[m] = theAdditionalInterfaces.theP58MethodParameters.Get_f_deltatheta(pHeatPump.fdeltatheta_B[m], pHeatpump.fdeltatheta_M);
                }
                else
                    pHeatPump.ff_deltatheta[m] = 1f;     //only AIR_AIR change

                for (short n = 0; n < pHeatPump.sn_bin; n++)
                {
                    // COP and capacity are scaled by the same factor, so P_cor_cal (capacity over
                    // COP) is not changed by it. For example, with factor 0.95, COP 4 and capacity
                    // 10: COP_T 3.8, capacity 9.5, P_cor_cal 2.5. fPhi_g_i is overwritten in
                    // place, so its earlier value is lost.
                    pHeatPump.bin[n].fCOP_T_i[m] = pHeatPump.bin[n].fCOP_i[m] * pHeatPump.ff_deltatheta[m];
                    pHeatPump.bin[n].fPhi_g_i[m] = pHeatPump.bin[n].fPhi_g_i[m] * pHeatPump.ff_deltatheta[m];
                    pHeatPump.bin[n].P_cor_cal[m] = pHeatPump.bin[n].fPhi_g_i[m] / pHeatPump.bin[n].fCOP_T_i[m];
                }
            }

            for (short n = 0; n < pHeatPump.sn_bin; n++)
            {

                P58ResultsHeatPumpPerBin _TempBin = pHeatPump.bin[n];

                // Air sources get their own time fraction and temperature band in each bin. For
                // every other source, bin 0 covers the whole range, from the lower bound of bin 0
                // to the upper bound of bin 3, with all the time. Bins 1 to 3 then get zero time
                // and the fixed bounds 98 and 99.
                if (_bHasAirSource)
                {
                    _TempBin.ft_i.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_t_i(n));
                    _TempBin.ftheta_uG = theAdditionalInterfaces.theP58MethodParameters.Get_theta_lower(n);
                    _TempBin.ftheta_oG = theAdditionalInterfaces.theP58MethodParameters.Get_theta_upper(n);
                }
                else if (n == 0)
                {
                    _TempBin.ft_i.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_t_i_all());
                    _TempBin.ftheta_uG = theAdditionalInterfaces.theP58MethodParameters.Get_theta_lower(0);
                    _TempBin.ftheta_oG = theAdditionalInterfaces.theP58MethodParameters.Get_theta_upper(3);
                }
                else
                {
                    _TempBin.ft_i.SetConstantValues(0);
                    _TempBin.ftheta_uG = 98;
                    _TempBin.ftheta_oG = 99;
                }
            }

            for (short n = 0; n < pHeatPump.sn_bin; n++)
            {
                P58ResultsHeatPumpPerBin _TempBin = pHeatPump.bin[n];

                // The last argument marks the last bin, so the degree-hour lookup can treat the
                // edge of the range separately.
                _TempBin.HDH_theta_uG.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HDH_theta_x_2018(_TempBin.ftheta_uG, pHeatPump.ftheta_HG, pHeatPump.ftheta_i, n == pHeatPump.sn_bin - 1));
                _TempBin.HDH_theta_oG.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HDH_theta_x_2018(_TempBin.ftheta_oG, pHeatPump.ftheta_HG, pHeatPump.ftheta_i, n == pHeatPump.sn_bin - 1));

                // The bin factors m and n from the helpers are used both in the bin tables (H_bin,
                // DH_bin) and as divisors in the backup-share formulas below.
                _TempBin.fm = GetBinUpperFactor(pHeatPump, n);
                _TempBin.fn = GetBinLowerFactor(pHeatPump, n);
                _TempBin.DH_theta_uG.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HP2018_DH(_TempBin.ftheta_uG, pHeatPump.ftheta_HG, 20));
                _TempBin.H_bin.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HP2018_Hbin(_TempBin.ftheta_uG, _TempBin.ftheta_oG, pHeatPump.ftheta_HG, _TempBin.fm, _TempBin.fn));
                _TempBin.DH_bin.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HP2018_DHbin(_TempBin.ftheta_uG, _TempBin.ftheta_oG, pHeatPump.ftheta_HG, _TempBin.ftheta_OperatingPoint_i, _TempBin.fm, _TempBin.fn));

                if (pHeatPump.bBivalentOperationHeating)
                {
                    // The backup mode is 0 for parallel operation and 1 or 2 for alternative
                    // operation. Any other value matches no case and leaves fKappa_bu_h as it was.
                    switch (pHeatPump.enumBackupHeatingMode)
                    {
                        case 0:     //parallel operation
                            for (short m = 0; m < 12; m++)
                            {
                                // Parallel operation: the backup share is 0 when the bivalence
                                // point lies below the bin. Inside the bin it counts degree hours
                                // from the bin's lower edge up to the bivalence point. Above the
                                // bin it counts the whole bin. Each result is divided by the total
                                // degree hours below theta_HG.
                                if (pHeatPump.fHDH_theta_HG[m] < 1e-4f)			//zero division protection if Kelvin degree hours theta_HG are zero
                                    _TempBin.fKappa_bu_h[m] = 0;
                                else
                                {
                                    if (pHeatPump.ftheta_bp < _TempBin.ftheta_uG)
                                        _TempBin.fKappa_bu_h[m] = 0;
                                    else if (pHeatPump.ftheta_bp <= _TempBin.ftheta_oG)
                                        _TempBin.fKappa_bu_h[m] = (pHeatPump.fHDH_theta_bp[m] - _TempBin.HDH_theta_uG[m] + _TempBin.DH_theta_uG[m] / _TempBin.fm) / pHeatPump.fHDH_theta_HG[m];
                                    else
                                        _TempBin.fKappa_bu_h[m] = (_TempBin.HDH_theta_oG[m] - _TempBin.HDH_theta_uG[m] + _TempBin.DH_theta_uG[m] / _TempBin.fm) / pHeatPump.fHDH_theta_HG[m];
                                }
                            }
                            break;
                        case 1:     //alternative operation
                        case 2:     //alternative mode
                            // Tables local to this bin for alternative operation.
                            // _TempBin_HDH_theta_uG comes from Get_HP2018_H and is a different
                            // quantity from _TempBin.HDH_theta_uG.
                            P0MonthlyValue _TempBin_fn_hours_theta_bp = new P0MonthlyValue();
                            P0MonthlyValue _TempBin_fn_hours_theta_uG = new P0MonthlyValue();
                            P0MonthlyValue _TempBin_HDH_theta_uG = new P0MonthlyValue();
                            P0MonthlyValue _TempBin_fn_hours_theta_oG = new P0MonthlyValue();
                            P0MonthlyValue _TempBin_HDH_theta_oG = new P0MonthlyValue();

                            _TempBin_fn_hours_theta_bp.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HP2018_HH(pHeatPump.ftheta_bp));
                            _TempBin_fn_hours_theta_uG.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HP2018_HH(_TempBin.ftheta_uG));
                            _TempBin_HDH_theta_uG.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HP2018_H(_TempBin.ftheta_uG));
                            _TempBin_fn_hours_theta_oG.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HP2018_HH(_TempBin.ftheta_oG));
                            _TempBin_HDH_theta_oG.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HP2018_H(_TempBin.ftheta_oG));

                            for (short m = 0; m < 12; m++)
                            {
                                // Alternative operation takes the same degree hours as the
                                // parallel case and subtracts the hours in the band multiplied by
                                // (set indoor temperature − bivalence point).
                                if (pHeatPump.ftheta_bp < _TempBin.ftheta_uG)
                                    _TempBin.fKappa_bu_h[m] = (0);
                                else if (pHeatPump.ftheta_bp <= _TempBin.ftheta_oG)
                                    _TempBin.fKappa_bu_h[m] = (pHeatPump.fHDH_theta_bp[m] - _TempBin.HDH_theta_uG[m] + _TempBin.DH_theta_uG[m] / _TempBin.fm -
                                                                        (pOP.ftheta_i_h_soll - pHeatPump.ftheta_bp) * (_TempBin_fn_hours_theta_bp[m] - _TempBin_fn_hours_theta_uG[m] +
                                                                        _TempBin_HDH_theta_uG[m] / _TempBin.fm)) / pHeatPump.fHDH_theta_HG[m];
                                else
                                {
                                    // When the bivalence point lies above the bin, the bin's
                                    // DH_bin minus the same kind of hour term is used. A negative
                                    // result, or a NaN from a zero divisor, fails the >= 0 test
                                    // and becomes 0.
                                    _TempBin.fKappa_bu_h[m] = (_TempBin.DH_bin[m] - (pOP.ftheta_i_h_soll - pHeatPump.ftheta_bp) * (_TempBin_fn_hours_theta_oG[m] - _TempBin_fn_hours_theta_uG[m] + _TempBin_HDH_theta_uG[m] / _TempBin.fm - (1f - (1f / _TempBin.fn)) * _TempBin_HDH_theta_oG[m])) / pHeatPump.fHDH_theta_HG[m];
                                    if (!(_TempBin.fKappa_bu_h[m] >= 0))
                                        _TempBin.fKappa_bu_h[m] = 0;
                                }
                            }

                            // Mode 2 adds a further share for temperatures below the cut-off
                            // theta_ltc, using the same three cases relative to the bin bounds.
                            if (pHeatPump.enumBackupHeatingMode == 2)		//alternative mode IAB 2011: at bivalence temperatures below min temperature of the heat pump addition due to resistant heater
                                for (short m = 0; m < 12; m++)
                                {
                                    if (pHeatPump.ftheta_ltc < _TempBin.ftheta_uG)
                                        _TempBin.fKappa_bu_h[m] += (0);
                                    else if (pHeatPump.ftheta_ltc <= _TempBin.ftheta_oG)
                                        _TempBin.fKappa_bu_h[m] += (pOP.ftheta_i_h_soll - pHeatPump.ftheta_bp) * (pHeatPump.fn_hours_theta_ltc[m] - _TempBin_fn_hours_theta_uG[m] + _TempBin_HDH_theta_uG[m] / _TempBin.fm) / pHeatPump.fHDH_theta_HG[m];
                                    else
                                        _TempBin.fKappa_bu_h[m] += (pOP.ftheta_i_h_soll - pHeatPump.ftheta_bp) * _TempBin.H_bin[m] / pHeatPump.fHDH_theta_HG[m];
                                }

                            break;
                    }
                }
                else
                {
                    // In monovalent operation each bin gets its hours from the table (with first-
                    // and last-bin flags), and the backup share is 0 in every month.
                    _TempBin.fn_hours_i.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_n_hours_i_2011(_TempBin.ftheta_uG, _TempBin.ftheta_oG, n == 0, n == pHeatPump.sn_bin - 1));
                    _TempBin.fKappa_bu_h.SetConstantValues(0);
                }
            }

            //HDH by bins (i)
            pHeatPump.fHDH_t.Reset();
            // From here on, fHDH_t is the sum of DH_bin over all bins, so the weights DH_bin /
            // fHDH_t below add up to 1 in any month where that sum is positive.
            for (int n = 0; n < pHeatPump.sn_bin; n++)
            {
                P58ResultsHeatPumpPerBin _TempBin = pHeatPump.bin[n];

                for (int m = 0; m < 12; m++)
                    pHeatPump.fHDH_t[m] += _TempBin.DH_bin[m];
            }

            //Backup heating point values
            for (int n = 0; n < pHeatPump.sn_bin; n++)
            {
                P58ResultsHeatPumpPerBin _TempBin = pHeatPump.bin[n];

                for (int m = 0; m < 12; m++)
                {
                    if (pHeatPump.fHDH_t[m] > 0)
                    {
                        // The backup share may not exceed the bin's share of degree hours, so the
                        // heat-pump weight fw_h_i is never negative. For example, with DH_bin 300
                        // and fHDH_t 1200 the share is 0.25: a kappa of 0.3 is cut to 0.25 and the
                        // weight becomes 0.
                        if (_TempBin.fKappa_bu_h[m] > _TempBin.DH_bin[m] / pHeatPump.fHDH_t[m])		//(IAB2011 - bug 01152016-10): Kappa_bu higher than heating requirement
                            _TempBin.fKappa_bu_h[m] = _TempBin.DH_bin[m] / pHeatPump.fHDH_t[m];
                        _TempBin.fw_h_i[m] = _TempBin.DH_bin[m] / pHeatPump.fHDH_t[m] - _TempBin.fKappa_bu_h[m];
                    }
                    else
                        _TempBin.fw_h_i[m] = (0);

                    // Time weight of the bin. With an auxiliary heater the bin hours are divided
                    // by the calendar hours of the month (744 for 31 days); without one they are
                    // divided by the heating hours fHH_t. Months with no ft_x get 0.
                    if (pOP.Monthly[m].ft_x > 0)
                    {
                        if (_bHasAuxHeater)
                            _TempBin.w_time_i[m] = _TempBin.H_bin[m] / (Utilities.GetDaysPerMonth((short)m) * 24);
                        else
                            _TempBin.w_time_i[m] = _TempBin.H_bin[m] / pHeatPump.fHH_t[m];
                    }
                    else
                        _TempBin.w_time_i[m] = 0;
                }

                //Output Only
                if (pHeatpump.enumHeatPumpType == enumHeatPumpTypeP58.AIR_AIR || pHeatpump.enumHeatPumpType == enumHeatPumpTypeP58.AIR_WATER)
                {
                    for (short m = 0; m < 12; m++)
                        _TempBin.fQ_h_outg_i[m] = pOP.Monthly[m].fQ_x_outg * _TempBin.fw_h_i[m];
                }
                else
                {
                    for (short m = 0; m < 12; m++)
                    {
                        if (n == 0)
                        {
                            if (pHeatPump.bBivalentOperationHeating)
                                _TempBin.fw_h_i[m] = 1 - _TempBin.fKappa_bu_h[m];
                            else
                                _TempBin.fw_h_i[m] = (1);
                        }
                        else
                            _TempBin.fw_h_i[m] = (0);

                        _TempBin.fQ_h_outg_i[m] = pOP.Monthly[m].fQ_x_outg * _TempBin.fw_h_i[m];
                    }
                }
            }

            for (short n = 0; n < pHeatPump.sn_bin; n++)
            {
                P58ResultsHeatPumpPerBin _TempBin = pHeatPump.bin[n];

                // Without an auxiliary heater, both capacity limits equal the corrected capacity.
                // With one, every bin is based on bin 0's capacity, which is cloned so that it can
                // be read while the bins are written.
                if (!_bHasAuxHeater)
                {
                    _TempBin.Phi_hp_thetaSource_max.ImportP0MonthlyValue(_TempBin.fPhi_g_i);
                    _TempBin.Phi_hp_thetaSource_min.ImportP0MonthlyValue(_TempBin.fPhi_g_i);
                }
                else
                {
                    P0MonthlyValue _TempBin_fPhi_g_i_bin0 = pHeatPump.bin[0].fPhi_g_i.CloneThis();

                    for (short m = 0; m < 12; m++)
                    {
                        if (_bHasAirSource)
                            _TempBin.Phi_hp_thetaSource_max[m] = _TempBin_fPhi_g_i_bin0[m] / 0.9f * (1 + 0.035f * (_TempBin.ftheta_OperatingPoint_i + 7f)); //DIN4701-10 C.2.1.2
                        else
                            _TempBin.Phi_hp_thetaSource_max[m] = _TempBin_fPhi_g_i_bin0[m] / 0.8f;
                        _TempBin.Phi_hp_thetaSource_min[m] = _TempBin.Phi_hp_thetaSource_max[m] * 0.2f; //at 20% Partload
                    }
                }

                for (short m = 0; m < 12; m++)
                {
                    // Load ratio beta*: with an auxiliary heater it is 0.9 for the first air bin,
                    // 0.6 for the other air bins and 0.8 for other sources; without one it is 1.
                    if (_bHasAuxHeater)
                    {
                        if (_bHasAirSource)
                            _TempBin.beta_star_hp_thetaSource[m] = n == 0 ? 0.9f : 0.6f;
                        else
                            _TempBin.beta_star_hp_thetaSource[m] = 0.8f;
                    }
                    else
                        _TempBin.beta_star_hp_thetaSource[m] = 1f;

                    // At a load ratio of 0.8 or more the maximum COP is the corrected COP; below
                    // it, 0.4 is taken off. The minimum COP is a further 0.2 lower, but only with
                    // an auxiliary heater.
                    if (_TempBin.beta_star_hp_thetaSource[m] >= 0.8f) //at nominal output
                    {
                        _TempBin.COP_hp_thetaSource_max[m] = _TempBin.fCOP_T_i[m];
                        if (_bHasAuxHeater)
                            _TempBin.COP_hp_thetaSource_min[m] = _TempBin.COP_hp_thetaSource_max[m] - 0.2f; //at 80% Partload; -0.2 DIN4701-10 2013-07 C3.1.2
                        else
                            _TempBin.COP_hp_thetaSource_min[m] = _TempBin.COP_hp_thetaSource_max[m];
                    }
                    else
                    {
                        _TempBin.COP_hp_thetaSource_max[m] = _TempBin.fCOP_T_i[m] - 0.4f; //DIN4701-10 2013-07 C3.1.3
                        if (_bHasAuxHeater)
                            _TempBin.COP_hp_thetaSource_min[m] = _TempBin.COP_hp_thetaSource_max[m] - 0.2f; //At 80% Partload; -0.2 DIN4701-10 2013-07 C3.1.3
                        else
                            _TempBin.COP_hp_thetaSource_min[m] = _TempBin.COP_hp_thetaSource_max[m];
                    }

                    // Effective COP and load ratio: without an auxiliary heater they are used
                    // unchanged. With one and a load ratio of at least 0.8, the COP rises by 0.2
                    // and the load ratio is set to 0.6. Otherwise both stay as they are.
                    if (!_bHasAuxHeater)
                    {
                        _TempBin.COP_hp_thetaSource[m] = _TempBin.fCOP_T_i[m]; //without Heating Rod
                        _TempBin.beta_hp_thetaSource[m] = _TempBin.beta_star_hp_thetaSource[m];
                    }
                    else if (_TempBin.beta_star_hp_thetaSource[m] >= 0.8f) //DIN 4701-10 2013-07 C3.1.2; no Heating Rod
                    {
                        _TempBin.COP_hp_thetaSource[m] = _TempBin.fCOP_T_i[m] + 0.2f; //DIN4701-10 2013-07 C.3.1.2
                        _TempBin.beta_hp_thetaSource[m] = 0.6f;
                    }
                    else //DIN 4701-10 2013-07 C3.2.3 without Heating Rod
                    {
                        _TempBin.COP_hp_thetaSource[m] = _TempBin.fCOP_T_i[m];
                        _TempBin.beta_hp_thetaSource[m] = _TempBin.beta_star_hp_thetaSource[m];
                    }
                }
            }

            for (int n = 0; n < pHeatPump.sn_bin; n++)
            {
                P58ResultsHeatPumpPerBin _TempBin = pHeatPump.bin[n];

                for (int m = 0; m < 12; m++)
                {
                    // f_LG is the share of demand the heat pump can carry when the flow
                    // temperature exceeds its maximum. With VL 60, RL 40 and a maximum of 55, f_LG
                    // = 1 − 5/20 = 0.75; with VL at or below the maximum it is 1. When VL equals
                    // RL it is set to 0, which avoids a division by zero. The value is the same
                    // for every bin and is recomputed in each bin.
                    if (pOP.Monthly[m].ftheta_VL == pOP.Monthly[m].ftheta_RL)
                        pHeatPump.f_LG[m] = 0;
                    else
                        pHeatPump.f_LG[m] = 1 - ((Math.Max(pOP.Monthly[m].ftheta_VL, pHeatPump.ftheta_VL_max_hp) - pHeatPump.ftheta_VL_max_hp) / (pOP.Monthly[m].ftheta_VL - pOP.Monthly[m].ftheta_RL));

                    float _days = Utilities.GetDaysPerMonth((short)m) * 24;
                    // Blocked operating hours of the bin: the result equals t_off_hp × H_bin /
                    // hours of the month.
                    _TempBin.delta_t_op_EVU[m] = pHeatPump.t_off_hp[m] * _TempBin.H_bin[m] / _days * (Utilities.GetDaysPerMonth((short)m) * 24) / _days; //IAB2011 (p.109)
                    // Hot-water-only run time of the bin, as its time-weighted share of the DHW
                    // bin value.
                    _TempBin.t_w_gen_op_sng[m] = pHeatPump.binDHW.t_w_gen_op_sng[m] * _TempBin.w_time_i[m]; //IAB2011 (p.109)

                    float t_gen_op_combi_max_sng_cor, rule;
                    // In combined priority mode, the combined run time is the smallest of the DHW
                    // combined time weighted by fw_h_i, the hot-water-only time, and the bin's
                    // heating hours minus blocked hours.
                    if (pHeatPump.bCombinedHeatPump && pHeatPump.enumCombinedOperation == enumCombinedOperationForAirSourceHeatPump.Priority)
                    {
                        t_gen_op_combi_max_sng_cor = pHeatPump.binDHW.t_w_gen_op_combi[m] * _TempBin.fw_h_i[m];
                        //IAB2011 (p.109)
                        rule = pOP.Monthly[m].fQ_x_outg * pHeatPump.f_LG[m] / _TempBin.Phi_hp_thetaSource_max[m];
                        _TempBin.t_gen_op_combi[m] = Math.Min(t_gen_op_combi_max_sng_cor, Math.Min(_TempBin.t_w_gen_op_sng[m], _TempBin.H_bin[m] * pOP.Monthly[m].ft_x / pHeatPump.fHH_t[m] - _TempBin.delta_t_op_EVU[m]));
                        //IAB2016: max(,) removed to avoid potentially insensible results by water heater operation
                        if (pHeatPump.binDHW.t_w_gen_op_combi[m] < _TempBin.t_gen_op_combi[m]) //IAB2016: take modified value for next BIN
                            pHeatPump.binDHW.t_w_gen_op_combi[m] = _TempBin.t_gen_op_combi[m];
                        _TempBin.fQ_h_outg_combi_i[m] = _TempBin.t_gen_op_combi[m] * _TempBin.fPhi_g_i_max[m]; //IAB2014 (p.111)
                    }
                    else
                    {
                        // Without combined priority operation all combined times and outputs are
                        // 0, and the hot-water correction below adds nothing.
                        _TempBin.t_gen_op_combi[m] = 0;
                        _TempBin.fQ_h_outg_combi_i[m] = 0;
                        rule = t_gen_op_combi_max_sng_cor = 0;
                    }

                    // Hot-water time after correction: the part of the weighted combined time that
                    // was not used for combined operation moves to hot-water-only operation.
                    _TempBin.t_w_gen_op_sng_cor[m] = _TempBin.t_w_gen_op_sng[m] + t_gen_op_combi_max_sng_cor - _TempBin.t_gen_op_combi[m];
                    // Heating-only time left in the bin: bin hours minus blocked, combined and
                    // hot-water times. When fHH_t is not positive, the field keeps whatever value
                    // it already held.
                    if (pHeatPump.fHH_t[m] > 0)
                        _TempBin.t_h_gen_op_sng_cor[m] = (_TempBin.H_bin[m] * Utilities.GetDaysPerMonth((short)m) * 24 / (Utilities.GetDaysPerMonth((short)m) * 24)) - _TempBin.delta_t_op_EVU[m] - _TempBin.t_gen_op_combi[m] - _TempBin.t_w_gen_op_sng_cor[m];
                    _TempBin.fQ_h_outg_sin_max[m] = _TempBin.Phi_hp_thetaSource_max[m] * _TempBin.t_h_gen_op_sng_cor[m]; //IAB2014 (p.112)
                    _TempBin.fQ_h_outg_sin_min[m] = _TempBin.Phi_hp_thetaSource_min[m] * _TempBin.t_h_gen_op_sng_cor[m];
                    // Preliminary heating-only output: the bin's share of demand, limited by f_LG,
                    // minus what the maximum capacity delivers during combined time, and never
                    // below 0.
                    _TempBin.fQ_h_outg_sng_prel[m] = Math.Max(((_TempBin.fQ_h_outg_i[m] * pHeatPump.f_LG[m]) - (_TempBin.Phi_hp_thetaSource_max[m] * _TempBin.t_gen_op_combi[m]) /*IAB2014 (p.112)*/), 0);

                    //Partload
                    if (_TempBin.fQ_h_outg_sng_prel[m] < _TempBin.fQ_h_outg_sin_min[m])
                        _TempBin.t_h_gen_op_sng[m] = _TempBin.fQ_h_outg_sng_prel[m] / _TempBin.Phi_hp_thetaSource_min[m];
                    else
                        _TempBin.t_h_gen_op_sng[m] = _TempBin.t_h_gen_op_sng_cor[m];

                    _TempBin.t_h_gen_op[m] = _TempBin.t_h_gen_op_sng[m] + _TempBin.t_gen_op_combi[m];
                    // Capacity used: 0 when there is no run time, the minimum when the run time
                    // was shortened, otherwise the capacity needed to deliver the output, capped
                    // at the maximum.
                    if (_TempBin.t_h_gen_op_sng[m] == 0)
                        _TempBin.Phi_hp_thetaSource_sng[m] = 0;
                    else if (_TempBin.t_h_gen_op_sng[m] < _TempBin.t_h_gen_op_sng_cor[m])
                        _TempBin.Phi_hp_thetaSource_sng[m] = _TempBin.Phi_hp_thetaSource_min[m];
                    else
                        _TempBin.Phi_hp_thetaSource_sng[m] = Math.Min(_TempBin.Phi_hp_thetaSource_max[m], _TempBin.fQ_h_outg_sng_prel[m] / _TempBin.t_h_gen_op_sng[m]);
                    _TempBin.fQ_h_outg_sng[m] = _TempBin.Phi_hp_thetaSource_sng[m] * _TempBin.t_h_gen_op_sng[m]; //IAB2014 (p.112)
                }
            }

            for (short m = 0; m < 12; m++)
            {
                float _temp_Q = 0;
                float _temp_Qmax = 0;

                for (short n = 0; n < pHeatPump.sn_bin; n++)
                {
                    P58ResultsHeatPumpPerBin _TempBin = pHeatPump.bin[n];

                    // AddUp sets fValue to the annual total of the bin's output. It is
                    // recalculated in every month pass, and bins whose annual output is 0 are left
                    // out of the capacity factor.
                    _TempBin.fQ_h_outg_i.AddUp(); //IAB2014 (p.113)

                    if (_TempBin.fQ_h_outg_i.fValue != 0)
                    {
                        if (_bIsPvap1)
                        {
                            // Water-side types add up run times here: FC = (combined + heating run
                            // time) / (fHH_t − blocked − hot-water time). Air-air instead divides
                            // the delivered output by the maximum possible output.
                            _temp_Q += (_TempBin.t_gen_op_combi[m] + _TempBin.t_h_gen_op_sng[m]);
                            _temp_Qmax += (_TempBin.delta_t_op_EVU[m] + _TempBin.t_w_gen_op_sng_cor[m]);
                        }
                        else
                        {
                            _temp_Q += _TempBin.fQ_h_outg_sng[m];
                            _temp_Qmax += _TempBin.fQ_h_outg_sin_max[m];
                        }
                    }
                }

                if (_bIsPvap1)
                    _temp_Qmax = pHeatPump.fHH_t[m] - _temp_Qmax; //IAB2014

                // A near-zero denominator gives FC = 0 instead of a division by zero.
                if (Math.Abs(_temp_Qmax) >= 1e-4f)
                    pHeatPump.FC[m] = _temp_Q / _temp_Qmax;
                else
                    pHeatPump.FC[m] = 0;

                //Partload
                pHeatPump.f_Pint[m] = theAdditionalInterfaces.theP58MethodParameters.Get_f_pl_2018(pHeatpump.enumHeatPumpDrive, pHeatPump.enumTypeHeatDistribution, pHeatPump.FC[m] * 100, pHeatpump.enumHeatPumpType, pHeatpump.enumAirToAirHeatPumpType);

                for (short n = 0; n < pHeatPump.sn_bin; n++)
                {
                    P58ResultsHeatPumpPerBin _TempBin = pHeatPump.bin[n];

                    // Air-air always uses the maximum COP. Other types use the minimum COP unless
                    // FC is practically 1.
                    if (_bIsAirAir)
                        _TempBin.fCOP_pint[m] = pHeatPump.f_Pint[m] * _TempBin.COP_hp_thetaSource_max[m];
                    else
                    {
                        if (pHeatPump.FC[m] < 0.9999f)
                            _TempBin.fCOP_pint[m] = pHeatPump.f_Pint[m] * _TempBin.COP_hp_thetaSource_min[m];
                        else
                            _TempBin.fCOP_pint[m] = pHeatPump.f_Pint[m] * _TempBin.COP_hp_thetaSource_max[m];
                    }
                }
            }

            //Output heat
            pHeatPump.fQ_outg_h_g.Reset();
            pHeatPump.fQ_h_g.Reset();

            for (short m = 0; m < 12; m++)
            {
                for (short n = 0; n < pHeatPump.sn_bin; n++)
                {
                    P58ResultsHeatPumpPerBin _TempBin = pHeatPump.bin[n];

                    pHeatPump.fQ_outg_h_g[m] += _TempBin.fQ_h_outg_combi_i[m] + _TempBin.fQ_h_outg_sng[m];
                }
            }

            if (pHeatpump.enumHeatPumpDrive == enumHeatPumpDrive.electric)
            {
                // Hs/Hi is taken from the energy source only for electric drives. For gas drives
                // it keeps its stored value, which is still applied below.
                P1EnergySource energySource = pBuilding.GetEnergySourceOrDefault(pHeatPump.strEnergySource, pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating);
                pHeatPump.ff_HsHi = energySource.ff_HS_HI;
            }

            //Connected loads
            if (pHeatpump.enumHeatPumpType == enumHeatPumpTypeP58.AIR_WATER)
                pHeatpump.fPhi_prim_aux = 0;
            else
            {
                pHeatpump.fVdot_prim = Standard_Vdot_prim(pHeatPump, pHeatpump, pOP);
                pHeatpump.fPhi_prim_aux = base.Standard_Phi_aux(pHeatpump.bPhi_prim_aux_Standard, pHeatpump.fPhi_prim_aux, pHeatpump.fdeltap_prim, pHeatpump.fVdot_prim, pHeatpump.feta_aux);
            }

            pHeatpump.fVdot_sek = Standard_Vdot_sek(pHeatPump, pHeatpump, pOP);
            pHeatpump.fPhi_sek_aux = base.Standard_Phi_aux(pHeatpump.bPhi_sek_aux_Standard, pHeatpump.fPhi_sek_aux, pHeatpump.fdeltap_sek, pHeatpump.fVdot_sek, pHeatpump.feta_aux);

            pHeatPump.fQ_h_g_aux.Reset();
            pHeatPump.fW_gen_aux_sec = 0;

            for (int n = 0; n < pHeatPump.sn_bin; n++)
            {
                P58ResultsHeatPumpPerBin _TempBin = pHeatPump.bin[n];

                for (int m = 0; m < 12; m++)
                {
                    // The primary pump runs only during heating-only time, while the secondary
                    // pump runs during the whole heating time (heating-only plus combined).
                    // Negative values are clamped to 0.
                    _TempBin.W_h_gen[m] = (pHeatpump.fPhi_prim_aux * _TempBin.t_h_gen_op_sng[m]) + (pHeatpump.fPhi_sek_aux * _TempBin.t_h_gen_op[m]);
                    _TempBin.W_h_gen[m] = Math.Max(_TempBin.W_h_gen[m], 0);
                    pHeatPump.fQ_h_g_aux[m] += _TempBin.W_h_gen[m];
                    pHeatPump.fW_gen_aux_sec += Math.Max(pHeatpump.fPhi_sek_aux * (_TempBin.t_h_gen_op[m]), 0);
                }
            }

            pHeatPump.fQ_h_g_aux.AddUp();

            pHeatPump.fQ_h_f_1.Reset();
            pHeatPump.fQ_outg_h_WP.Reset();

            for (int n = 0; n < pHeatPump.sn_bin; n++)
            {
                P58ResultsHeatPumpPerBin _TempBin = pHeatPump.bin[n];

                for (int m = 0; m < 12; m++)
                {
                    float w_comb = 0;

                    // w_comb is the share of the combined maximum time in the bin's total run
                    // time. It stays 0 when that total is not positive, which avoids a division by
                    // zero.
                    float _TempBin_fQ_h_outg_i_cor_sum = _TempBin.t_gen_op_combi[m] + _TempBin.t_h_gen_op_sng[m] + _TempBin.t_w_gen_op_sng_cor[m];
                    if (_TempBin_fQ_h_outg_i_cor_sum > 0) //1. IAB2016. changed by 2. IAB2016. 2000426-32
                    {
                        w_comb = _TempBin.t_gen_op_combi_max_i[m] / _TempBin_fQ_h_outg_i_cor_sum;
                    }

                    // Final energy of the bin: the heating-only output minus the recoverable
                    // auxiliary heat fk_rd_g × W_h_gen, plus half of the combined output minus its
                    // share of that auxiliary heat, all divided by the part-load COP. Bins with no
                    // time fraction ft_i give 0.
                    if (_TempBin.ft_i[m] > 0)
                        _TempBin.fQ_h_f_1_i[m] = (((_TempBin.fQ_h_outg_sng[m] - ((1f - w_comb) * pHeatPump.fk_rd_g * _TempBin.W_h_gen[m]))
                                                    / _TempBin.fCOP_pint[m]) + ((_TempBin.fQ_h_outg_combi_i[m] / 2) - (w_comb * pHeatPump.fk_rd_g * _TempBin.W_h_gen[m])) / _TempBin.fCOP_pint[m]);
                    else
                        _TempBin.fQ_h_f_1_i[m] = (0);

                    // Electric and gas drives are converted by Hs/Hi and divided by (1 + motor
                    // factor). The next step multiplies fQ_h_f_1 by fp_rd_mot to get the motor
                    // heat fQ_rd_mot_g.
                    if (pHeatpump.enumHeatPumpDrive == enumHeatPumpDrive.electric || pHeatpump.enumHeatPumpDrive == enumHeatPumpDrive.gas)
                        _TempBin.fQ_h_f_1_i[m] *= pHeatPump.ff_HsHi / (1 + pHeatpump.fp_rd_mot);

                    pHeatPump.fQ_outg_h_WP[m] += _TempBin.fQ_h_outg_sng[m] + _TempBin.fQ_h_outg_combi_i[m];
                    pHeatPump.fQ_h_f_1[m] += _TempBin.fQ_h_f_1_i[m];
                }
            }
            pHeatPump.fQ_h_f_1.AddUp();
            pHeatpump.fQ_rd_mot_g = pHeatPump.fQ_h_f_1 * pHeatpump.fp_rd_mot;
            pHeatPump.fQ_h_outg_bu.Reset();
            pHeatPump.fQ_h_f_bu.Reset();

            for (short m = 0; m < 12; m++)
            {
                float _temp_fQ_outg_h_WP = 0;

                for (short n = 0; n < pHeatPump.sn_bin; n++)
                {
                    P58ResultsHeatPumpPerBin _TempBin = pHeatPump.bin[n];

                    _temp_fQ_outg_h_WP += _TempBin.fQ_h_outg_sng[m] + _TempBin.fQ_h_outg_combi_i[m];
                }

                // Backup heat is the monthly demand minus everything the heat pump delivers in all
                // bins. It counts as final energy of this component only when the backup is
                // integrated; otherwise fQ_h_f_bu stays at 0 after its reset.
                pHeatPump.fQ_h_outg_bu[m] = pOP.Monthly[m].fQ_x_outg - _temp_fQ_outg_h_WP;

                if (pHeatPump.bIntegratedBackupSystemHeating)
                    pHeatPump.fQ_h_f_bu[m] = pHeatPump.fQ_h_outg_bu[m];
            }

            pHeatPump.fQ_h_outg_bu.AddUp();
            pHeatPump.fQ_h_f_bu.AddUp();

            //IAB2011, 6.3.1, p.98. if active backup was calculated in p1, this check is not necessary
            if (!pHeatPump.bBivalentOperationHeating)
            {
                // A monovalent heat pump whose backup heat exceeds 1% of the annual demand (200
                // kWh for 20,000 kWh) raises a warning, but only in the last iteration.
                if ((pHeatPump.fQ_h_outg_bu.fValue > 0.01f * pOP.fQ_x_outg) && bLastIteration)
                {
                    if (theAdditionalInterfaces.theEvents != null)
                        theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pHeatPump.strObjectID, pHeatPump.strName, 30, "P58_Calculator_Warning_0003", "Wärmepumpe: monovalenter Betrieb reicht nicht aus. Bitte prüfen Sie die Heizgrenztemperatur und die Leistung der Wärmepumpe, oder welchseln Sie in bivalenten Betrieb.");
                }
            }

            for (short m = 0; m < 12; m++)
            {
                // Final energy is the heat-pump final energy plus the integrated backup. Input
                // heat is the demand minus the backup and the final energy, clamped at 0.
                pHeatPump.fQ_h_f[m] = pHeatPump.fQ_h_f_1[m] + pHeatPump.fQ_h_f_bu[m];
                pHeatPump.fQ_h_in[m] = pOP.Monthly[m].fQ_x_outg - pHeatPump.fQ_h_outg_bu[m] - pHeatPump.fQ_h_f_1[m] + pHeatPump.fQ_h_g[m];

                if (pHeatPump.fQ_h_in[m] < 0)
                    pHeatPump.fQ_h_in[m] = 0;
            }
            pHeatPump.fQ_h_in.AddUp();

            float XX = 0, YY = 0;

            for (short m = 0; m < 12; m++)
            {
                // Months with no final or auxiliary energy get no SPF. When the operation is
                // bivalent and the backup is not integrated, the backup heat is left out of the
                // numerator.
                if ((pHeatPump.fQ_h_f[m] + pHeatPump.fQ_h_g_aux[m]) > 0)
                {
                    float E_h_big;
                    if (pHeatPump.bBivalentOperationHeating && !pHeatPump.bIntegratedBackupSystemHeating)
                        E_h_big = pOP.Monthly[m].fQ_x_outg - pHeatPump.fQ_h_outg_bu[m];
                    else
                        E_h_big = pOP.Monthly[m].fQ_x_outg;

                    pHeatPump.fSPF_h[m] = E_h_big / (pHeatPump.fQ_h_f[m] + pHeatPump.fQ_h_g_aux[m]);

                    XX += E_h_big;
                    YY += pHeatPump.fQ_h_f[m] + pHeatPump.fQ_h_g_aux[m];
                }
            }

            // The annual SPF is a ratio of sums, not an average of monthly values. For example,
            // months of 1000/250 and 500/200 give 1500/450 = 3.33, not 3.25.
            if (YY > 0)
                pHeatPump.fSPF_h.fValue = XX / YY;

            for (short m = 0; m < 12; m++)
            {
                pHeatPump.ResultsEnergy.fQ_x[m] = pHeatPump.fQ_h_g[m];
                pHeatPump.ResultsEnergy.fQ_x_aux[m] = pHeatPump.fQ_h_g_aux[m];
                pHeatPump.ResultsEnergy.fQ_I_x[m] = pHeatPump.fQ_h_g[m];
                // Total generator output is heating plus hot-water output, never below 0. The
                // heating output reported here is the full monthly demand, after any storage
                // subtraction made at the start of the method.
                pHeatPump.fQ_outg_g[m] = (float)Math.Max(0, pOP.Monthly[m].fQ_x_outg + pOP.Monthly[m].fQ_w_outg);
                pHeatPump.fQ_outg_h_g[m] = pOP.Monthly[m].fQ_x_outg;
            }
        }
    }
}
