/*
 * Computes a heat pump's monthly heating results: heat to deliver, final energy, auxiliary energy,
 * backup heat and seasonal performance factor. Each month's outgoing heat demand in pOP is split
 * over four temperature bins. Outdoor-air types 0 and 1 split it by heating degree hours; every
 * other type puts it all into bin 0. In bivalent operation the backup share is then removed,
 * starting with the lowest-index bins. Operating hours per bin are capped by heating interruption,
 * the EVU-limited hours and any simultaneous hot-water operation, then turned into final energy
 * through COP, part-load and temperature-spread factors. The steps must run in this order because
 * each one reads bin fields that an earlier step wrote. The method also changes shared state: it
 * lowers pOP's monthly demand by storage heat, resets a linked storage's results, and reads the
 * hot-water bin, so those values must already be filled.
 */
using System;
using System.Linq;
using DIN18599P58Calculator;
using DIN18599DataModel;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;

namespace QuavoNix.P58Calculator2011
{
    internal partial class P58Calc2011Generation : P58CalculatorGeneration
    {
        /// <summary>
        /// Writes all of its results into pHeatPump, its bins and its generator, and may also
        /// change pOP's monthly demand and flow temperature; it returns early with no results when
        /// integrated storage heating has no linked storage.
        /// </summary>
        protected internal override void Calculate_HeatPump_heating(P58HeatGeneratorHeatPumpComponent pHeatPump, P5OperatingData pOP, DIN18599Building pBuilding)
        {
            // The component's generator must be a P58HeatGeneratorHeatPump, or this cast throws
            // before anything is calculated.
            P58HeatGeneratorHeatPump generator = (P58HeatGeneratorHeatPump)pHeatPump.Generator;
            // The day counts are used to turn monthly hour counts into fractions of the month when
            // storage and external heat are spread over the bins.
            int[] daysPerMonth = Utilities.GetDaysPerMonth();
            // Four temperature classes; every bin loop below is bounded by this count, and the
            // last class (index 3) gets the inclusive upper boundary.
            pHeatPump.sn_bin = 04;
            //#Eingaben
            // Eingaben für die Nachheizung
            if (pHeatPump.bIntegratedStorageHeating && !pHeatPump.bQ_h_s_ExternalData && pHeatPump.bQ_h_s_Standard)
            {
                // Datenübernahme aus der Speicherheizung
                P58StorageComponent theStorage = pHeatPump.LinkedStorageHeating;
                // A missing linked storage is reported only when an event sink exists, but the
                // method returns in either case, so no heat pump results are written for this
                // call.
                if (theStorage == null && theAdditionalInterfaces.theEvents != null)
                {
                    // Reports error 11 with the message key against this building and component.
                    theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pHeatPump.strObjectID, pHeatPump.strName, (short)11, "P58_DataModel_Error_0012", true);
                }
                // Stops before any bin is filled, so earlier results on pHeatPump stay as they
                // were.
                if (theStorage == null)
                    return;
                // Takes over the storage's losses month by month.
                theStorage = pHeatPump.LinkedStorageHeating;
                // The storage heat goes into fQ_h_s and is subtracted from the month's outgoing
                // heat demand, so bins and backup only share out what remains; fQ_h_s is later
                // split over the bins as extra heat the pump must produce.
                for (short iMonth = 0; iMonth < 12; iMonth++)
                {
                    pHeatPump.fQ_h_s[iMonth] = theStorage.ResultsEnergy.fQ_x[iMonth];
                    pOP.Monthly[iMonth].fQ_x_outg -= pHeatPump.fQ_h_s[iMonth];
                }
                // Clears the storage's own results once its values have been copied into fQ_h_s.
                theStorage.ResultsEnergy.Reset();
            }

            //Eingaben
            if (pHeatPump.bBivalentOperationHeating)
            {
                // Standardwertsetzung für die Bivalenztemperaturen
                pHeatPump.ftheta_bp = Standard_theta_bp(pHeatPump.ftheta_bp, pHeatPump.btheta_bp_standard);
                // ftheta_HG is reset only for bivalent operation; in monovalent operation the
                // stored value feeds every degree-hour lookup below.
                pHeatPump.ftheta_ltc = Standard_theta_ltc(pHeatPump.ftheta_ltc, pHeatPump.btheta_ltc_standard);
                pHeatPump.ftheta_HG = Standard_theta_t(pHeatPump.ftheta_HG, pHeatPump.bCalculate_theta_HG, pHeatPump, pBuilding, pOP);
            }

            // Motor drive only: fp_rd_mot appears later in the divisor (1 + fp_rd_mot) for the
            // final energy of drive types 1 and 2.
            if (generator.enumHeatPumpDrive == 1)
            {
                generator.fp_rd_mot = base.Standard_p_rd_mot(generator.bp_rd_mot_Standard, generator.fp_rd_mot);
            }
            // Daten DataPerBinHeating im Ausgangszustand
            if (generator.bDataPerBin_Standard)
            {
                // Replaces the bin performance data with standard data chosen by drive, type,
                // air-to-air subtype and generator age, passing the default external-data type.
                generator.DataPerBinHeating = Standard_DataPerBinHeating(generator.enumHeatPumpDrive, generator.enumHeatPumpType, generator.enumAirToAirHeatPumpType, generator.sGeneratorAge, generator.strObjectID, generator.strName, default(P58Enums.HpHeatPumpExternalDataType));
            }

            // fdeltatheta_M is needed later, when drive type 0 compares it with each month's
            // actual temperature spread.
            generator.fdeltatheta_M = Standard_deltatheta_M(generator);

            // Berechne die gestuften Verlustwärmemengenanteile
            pHeatPump.fHDH_t.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HDH_theta_x_2011(pHeatPump.ftheta_HG, pHeatPump.ftheta_HG, pHeatPump.ftheta_i, true));
            // fHDH_t, filled just above for ftheta_HG, is the divisor for every degree-hour share
            // below. The bivalent arrays hold hour counts and degree hours for the bivalence point
            // ftheta_bp and for ftheta_ltc.
            if (pHeatPump.bBivalentOperationHeating)
            {
                pHeatPump.fn_hours_theta_bp.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_n_theta_x(pHeatPump.ftheta_bp, pHeatPump.ftheta_HG));
                pHeatPump.fn_hours_theta_ltc.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_n_theta_x(pHeatPump.ftheta_ltc, pHeatPump.ftheta_HG));
                pHeatPump.fHDH_theta_ltc.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HDH_theta_x_2011(pHeatPump.ftheta_ltc, pHeatPump.ftheta_HG, pHeatPump.ftheta_i, true));
                pHeatPump.fHDH_theta_bp.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HDH_theta_x_2011(pHeatPump.ftheta_bp, pHeatPump.ftheta_HG, pHeatPump.ftheta_i, true));
            }
            // fHH_t is used only as the divisor that scales bin hours by the interruption hours
            // and by ft_x when t_op_max is formed.
            pHeatPump.fHH_t.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_n_theta_x(98f, 99f));
            if (pHeatPump.bBivalentOperationHeating)
            {
                for (short iMonth = 0; iMonth < 12; iMonth++)
                {
                    // Months with zero total degree hours are skipped to avoid dividing by zero,
                    // so their fp_bu_h keeps whatever value it already had.
                    if (pHeatPump.fHDH_t[iMonth] > 0f)
                    {
                        switch (pHeatPump.enumBackupHeatingMode)
                        {
                            case 0: // "Externer Heizkessel"
                                // The backup covers all degree hours below the bivalence point.
                                // Example: 2000 of 10000 degree hours gives fp_bu_h = 0.2.
                                pHeatPump.fp_bu_h[iMonth] = pHeatPump.fHDH_theta_bp[iMonth] / pHeatPump.fHDH_t[iMonth];
                                break;
                            case 1: // "WP/Modus 1"
                                // The heat pump keeps running below the bivalence point and covers
                                // (theta_i - theta_bp) for each of those hours. Example: theta_i
                                // 20, theta_bp -2, 100 hours, so 2200 is removed; with 3000 and
                                // 10000 degree hours this gives (3000-2200)/10000 = 0.08.
                                pHeatPump.fp_bu_h[iMonth] = (pHeatPump.fHDH_theta_bp[iMonth] - (pHeatPump.ftheta_i - pHeatPump.ftheta_bp) * pHeatPump.fn_hours_theta_bp[iMonth]) / pHeatPump.fHDH_t[iMonth];
                                break;
                            case 2: // "WP/Modus 2"
                                // Like mode 1, but the heat pump's part counts only the hours
                                // between the bivalence point and ftheta_ltc, so more is left to
                                // the backup.
                                pHeatPump.fp_bu_h[iMonth] = (pHeatPump.fHDH_theta_bp[iMonth] - (pHeatPump.ftheta_i - pHeatPump.ftheta_bp) * (pHeatPump.fn_hours_theta_bp[iMonth] - pHeatPump.fn_hours_theta_ltc[iMonth])) / pHeatPump.fHDH_t[iMonth];
                                break;
                            // Any other mode value leaves fp_bu_h for that month unchanged.
                            default:
                                break;
                        }
                    }
                }
            }
            // Types 0 and 1 take their source temperature from air, so the monthly air conditions
            // are prepared before source temperatures are set per bin.
            if (generator.enumHeatPumpType == 1 || generator.enumHeatPumpType == 0)
            {
                for (short iMonth = 0; iMonth < 12; iMonth++)
                {
                    // ft_x is copied into the air-source record before CalcAirSourceTemperature
                    // evaluates it.
                    pHeatPump.AirSourceTemperature.ft_h[iMonth] = (pOP.Monthly[iMonth]).ft_x;
                }
                // Erkennung der Außenluftnutzung und von t_h über die 12 Monate
                base.CalcAirSourceTemperature(pHeatPump.AirSourceTemperature, pBuilding, pHeatPump.bAirSourceIsOutsideTemperature);
                //#Fortluft
                // Wenn eine Lüftungsanlage benutzt wird und ein WÜT vor WP angegeben ist gilt: Lufttemperatur für t_h_dach, t_h_keller und t_h_haupt
                //# jeweils neu mit dem eingestelltem Wärmerückgewinnungsfaktor berechnen
                if (pHeatPump.bHeatExchangerBeforeHeatPump)
                {
                    // The efficiency is indexed by month, so the recovery effect can differ from
                    // one month to the next.
                    pHeatPump.feta_WUET = Standard_eta_WUET(pHeatPump.beta_WUET_Standard, pHeatPump.feta_WUET, pHeatPump.bGroundAirHeatExchange);
                    for (short iMonth = 0; iMonth < 12; iMonth++)
                    {
                        // Air temperature after heat recovery is theta_i - (theta_i - theta_e) *
                        // eta. Example: 20 °C inside, 0 °C outside, eta 0.8 gives 20 - 16 = 4 °C.
                        pHeatPump.ftheta_Fortluft[iMonth] = pHeatPump.AirSourceTemperature.ftheta_i[iMonth] - (pHeatPump.AirSourceTemperature.ftheta_i[iMonth] - pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[iMonth]) * pHeatPump.feta_WUET[iMonth];
                        // Overwriting ftheta_i makes the source-temperature lookup below use the
                        // air after heat recovery.
                        pHeatPump.AirSourceTemperature.ftheta_i[iMonth] = pHeatPump.ftheta_Fortluft[iMonth];
                    }
                }
            }
            // This loop must follow the air-source preparation because Get_theta_Source_i reads
            // AirSourceTemperature.
            for (short i = 0; i < pHeatPump.sn_bin; i++)
            {
                // Each bin's operating point comes from its class index; its source temperature
                // depends on heat pump type and brine source type.
                pHeatPump.bin[i].ftheta_OperatingPoint_i = theAdditionalInterfaces.theP58MethodParameters.Get_theta_OperatingPoint(i);
                // Setze ftheta_source_i für alle Temperaturklassen
                pHeatPump.bin[i].ftheta_source_i = Get_theta_Source_i(generator.enumHeatPumpType, pHeatPump.bin[i], pHeatPump.AirSourceTemperature, generator.enumBrineSourceType);
            }

            // Vorlauftemp
            if (generator.enumHeatPumpType == 1)
            {
                for (short iMonth = 0; iMonth < 12; iMonth++)
                {
                    // Type 1 always gets a flow temperature of 21 for all twelve months,
                    // overwriting pOP; this also changes the f_LG factor computed later.
                    pOP.Monthly[iMonth].ftheta_VL = 21f;
                }
            }
            // Runs after source and flow temperatures are set, because the bin capacities and COP
            // values read further down are not assigned in this method.
            InterpolateAllHeatPumpDataForTemperatureConditions(pHeatPump, generator, pOP);
            //#monatl. Anteile der Wärmemenge
            for (short i = 0; i < pHeatPump.sn_bin; i++)
            {
                // Air types get each class's own hour profile and bounds; other types get one bin
                // spanning from class 0's lower bound to class 3's upper bound.
                if (generator.enumHeatPumpType == 1 || generator.enumHeatPumpType == 0)
                {
                    //#Außenluft-WP
                    pHeatPump.bin[i].ft_i.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_t_i(i));
                    // The lower and upper class bounds set which degree hours and hours fall into
                    // this bin.
                    pHeatPump.bin[i].ftheta_uG = theAdditionalInterfaces.theP58MethodParameters.Get_theta_lower(i);
                    pHeatPump.bin[i].ftheta_oG = theAdditionalInterfaces.theP58MethodParameters.Get_theta_upper(i);
                }
                else if (i == 0)
                {
                    //#brine-to-water, water-to-water
                    pHeatPump.bin[i].ft_i.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_t_i_all());
                    // Bin 0 takes every class's range, so it holds the whole demand for non-air
                    // types.
                    pHeatPump.bin[i].ftheta_uG = theAdditionalInterfaces.theP58MethodParameters.Get_theta_lower(0);
                    pHeatPump.bin[i].ftheta_oG = theAdditionalInterfaces.theP58MethodParameters.Get_theta_upper(3);
                }
                else
                {
                    // Bins 1 to 3 of non-air types get zero hours and the fixed bounds 98 and 99.
                    pHeatPump.bin[i].ft_i.SetConstantValues(0f);
                    pHeatPump.bin[i].ftheta_uG = 98f;
                    pHeatPump.bin[i].ftheta_oG = 99f;
                }

                // Only the upper limit of the last class counts its boundary hours in full; a
                // lower limit shares them with the class below.
                pHeatPump.bin[i].HDH_theta_uG.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HDH_theta_x_2011(pHeatPump.bin[i].ftheta_uG, pHeatPump.ftheta_HG, pHeatPump.ftheta_i, false));
                pHeatPump.bin[i].HDH_theta_oG.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_HDH_theta_x_2011(pHeatPump.bin[i].ftheta_oG, pHeatPump.ftheta_HG, pHeatPump.ftheta_i, (i == (pHeatPump.sn_bin - 1))));
                if (pHeatPump.bBivalentOperationHeating)
                {
                    switch (pHeatPump.enumBackupHeatingMode)
                    {
                        case 0: // "Externer Heizkessel"
                            // External boiler: both bounds are raised to at least ftheta_bp, so
                            // hours below the bivalence point are not counted for the heat pump.
                            // Example: a -10..-5 bin with theta_bp -3 becomes -3..-3.
                            pHeatPump.bin[i].fn_hours_i.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_n_hours_i_2011(Math.Max(pHeatPump.bin[i].ftheta_uG, pHeatPump.ftheta_bp), Math.Max(pHeatPump.bin[i].ftheta_oG, pHeatPump.ftheta_bp), (i == 0), (i == (pHeatPump.sn_bin - 1))));
                            break;
                        case 1: // "WP/Modus 1"
                            // Mode 1 keeps the heat pump running below the bivalence point, so the
                            // full class range counts.
                            pHeatPump.bin[i].fn_hours_i.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_n_hours_i_2011(pHeatPump.bin[i].ftheta_uG, pHeatPump.bin[i].ftheta_oG, (i == 0), (i == (pHeatPump.sn_bin - 1))));
                            break;
                        case 2: // "WP/Modus 2"
                            // Mode 2 cuts the range at ftheta_ltc instead of at the bivalence
                            // point.
                            pHeatPump.bin[i].fn_hours_i.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_n_hours_i_2011(Math.Max(pHeatPump.bin[i].ftheta_uG, pHeatPump.ftheta_ltc), Math.Max(pHeatPump.bin[i].ftheta_oG, pHeatPump.ftheta_ltc), (i == 0), (i == (pHeatPump.sn_bin - 1))));
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Monovalent operation counts the full class range; the first and last bins
                    // are flagged so their open ends are included.
                    pHeatPump.bin[i].fn_hours_i.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_n_hours_i_2011(pHeatPump.bin[i].ftheta_uG, pHeatPump.bin[i].ftheta_oG, (i == 0), (i == (pHeatPump.sn_bin - 1))));
                }

                if (generator.enumHeatPumpType == 1 || generator.enumHeatPumpType == 0)
                {
                    for (short iMonth = 0; iMonth < 12; iMonth++)
                    {
                        // A bin's share is its part of the degree hours; a range with no rise
                        // gives 0. Example: 6000 - 4000 over 10000 gives fw_h_i = 0.2.
                        if (pHeatPump.bin[i].HDH_theta_oG[iMonth] > pHeatPump.bin[i].HDH_theta_uG[iMonth])
                        {
                            pHeatPump.bin[i].fw_h_i[iMonth] = (pHeatPump.bin[i].HDH_theta_oG[iMonth] - pHeatPump.bin[i].HDH_theta_uG[iMonth]) / pHeatPump.fHDH_t[iMonth];
                        }
                        else
                        {
                            pHeatPump.bin[i].fw_h_i[iMonth] = 0f;
                        }
                        // Each bin's heat is the month's outgoing demand times its share, so the
                        // shares of all bins add up to the demand.
                        pHeatPump.bin[i].fQ_h_outg_i[iMonth] = pOP.Monthly[iMonth].fQ_x_outg * pHeatPump.bin[i].fw_h_i[iMonth];
                    }
                }
                else
                {
                    // Non-air types: bin 0 takes the whole monthly demand and the other bins get
                    // none.
                    for (short iMonth = 0; iMonth < 12; iMonth++)
                    {
                        if (i == 0)
                        {
                            pHeatPump.bin[i].fw_h_i[iMonth] = 1f;
                        }
                        else
                        {
                            pHeatPump.bin[i].fw_h_i[iMonth] = 0f;
                        }
                        pHeatPump.bin[i].fQ_h_outg_i[iMonth] = pOP.Monthly[iMonth].fQ_x_outg * pHeatPump.bin[i].fw_h_i[iMonth];
                    }
                }

            }

            // Überführung der Qmono in die Qbiv
            for (short i = 0; i < pHeatPump.sn_bin; i++)
            { //%WP-Temperaturklasse
                // Adds the heat of bins 0..i, removes the month's backup heat and caps the result
                // at this bin's own heat, so the backup is taken out of the lowest-index bins
                // first. Example: bins 100, 300, 400, 200 with backup 200 give 0, 200, 400, 200.
                for (short iMonth = 0; iMonth < 12; iMonth++)
                {    //Monat
                    float tempfQ_monat = 0f;
                    for (short j = 0; j <= i; j++)
                    {
                        tempfQ_monat = tempfQ_monat + pHeatPump.bin[j].fQ_h_outg_i[iMonth];
                    }
                    tempfQ_monat = tempfQ_monat - pHeatPump.fp_bu_h[iMonth] * pOP.Monthly[iMonth].fQ_x_outg;
                    tempfQ_monat = Math.Max(tempfQ_monat, 0f);
                    // Results below 0.005 are set to exactly zero, so tiny values are not carried
                    // further.
                    if (tempfQ_monat < 0.005f)
                    {
                        tempfQ_monat = 0f;
                    }
                    pHeatPump.bin[i].fQ_h_outg_i_star[iMonth] = Math.Min(tempfQ_monat, pHeatPump.bin[i].fQ_h_outg_i[iMonth]);
                }
            }

            // Berechne die operativen Stunden
            for (short i = 0; i < pHeatPump.sn_bin; i++)
            {
                P58ResultsHeatPumpPerBin bin = pHeatPump.bin[i];

                for (short iMonth = 0; iMonth < 12; iMonth++)
                {
                    // Teillastfaktor: f_LG
                    if (pOP.Monthly[iMonth].ftheta_VL == pOP.Monthly[iMonth].ftheta_RL)
                    {
                        // Equal flow and return temperatures would divide by zero, so the factor
                        // is 1 in that case.
                        pHeatPump.f_LG[iMonth] = 1f;
                    }
                    else
                    {
                        // The part of the flow-return spread above the heat pump's maximum flow
                        // temperature is removed. Example: flow 55, return 45, max 50 gives 1 -
                        // 5/10 = 0.5; a flow temperature at or below the maximum gives 1.
                        pHeatPump.f_LG[iMonth] = 1f - (Math.Max(pOP.Monthly[iMonth].ftheta_VL, pHeatPump.ftheta_VL_max_hp) - pHeatPump.ftheta_VL_max_hp) / (pOP.Monthly[iMonth].ftheta_VL - pOP.Monthly[iMonth].ftheta_RL);
                    }
                    // Vorläufige Betriebsstunden ohne Begrenzung durch EVU-Sperrstunden [h]: top_prel
                    // Zuerst Abfrage um NaN zu vermeiden:
                    if (pHeatPump.bin[i].fPhi_g_i_max[iMonth] > 0f)
                    {
                        // Preliminary hours are heat times f_LG divided by capacity. The max, min
                        // and combined capacities each give their own hour count, and a capacity
                        // of zero or less gives 0 hours.
                        pHeatPump.bin[i].t_op_prel_max[iMonth] = pHeatPump.bin[i].fQ_h_outg_i_star[iMonth] * pHeatPump.f_LG[iMonth] / pHeatPump.bin[i].fPhi_g_i_max[iMonth];
                    }
                    else
                    {
                        pHeatPump.bin[i].t_op_prel_max[iMonth] = 0f;
                    }

                    if (pHeatPump.bin[i].fPhi_g_i[iMonth] > 0f)
                    {
                        pHeatPump.bin[i].t_op_prel_min[iMonth] = pHeatPump.bin[i].fQ_h_outg_i_star[iMonth] * pHeatPump.f_LG[iMonth] / pHeatPump.bin[i].fPhi_g_i[iMonth];
                    }
                    else
                    {
                        pHeatPump.bin[i].t_op_prel_min[iMonth] = 0f;
                    }

                    if (pHeatPump.bin[i].fPhi_g_i_combi[iMonth] > 0f)
                    {
                        pHeatPump.bin[i].t_op_prel_combi[iMonth] = pHeatPump.bin[i].fQ_h_outg_i_star[iMonth] * pHeatPump.f_LG[iMonth] / pHeatPump.bin[i].fPhi_g_i_combi[iMonth];
                    }
                    else
                    {
                        pHeatPump.bin[i].t_op_prel_combi[iMonth] = 0f;
                    }
                    //Operative Betriebsstunden beim Heizen unter Berücksichtigung einer Heizungsunterbrechung
                    pHeatPump.bin[i].t_op_max[iMonth] = (bin.fn_hours_i[iMonth] - pHeatPump.t_off_hp[iMonth] * bin.fn_hours_i[iMonth] / pHeatPump.fHH_t[iMonth]) * pOP.Monthly[iMonth].ft_x / pHeatPump.fHH_t[iMonth];
                    //# Versorgung heizen mit EVU-Sperrstunden: top_EVU_max
                    pHeatPump.bin[i].t_op_EVU_max[iMonth] = Math.Min(pHeatPump.bin[i].t_op_max[iMonth], pHeatPump.bin[i].t_op_prel_max[iMonth]);
                    // t_op_max, set above, is the bin's hours minus the interruption share
                    // t_off_hp/fHH_t, scaled by ft_x/fHH_t. Example: 300 h, 100 off, HH 1000, ft_x
                    // 500 give (300-30)*0.5 = 135. Each EVU hour count is its preliminary count
                    // capped at this value.
                    pHeatPump.bin[i].t_op_EVU_min[iMonth] = Math.Min(pHeatPump.bin[i].t_op_max[iMonth], pHeatPump.bin[i].t_op_prel_min[iMonth]);
                    pHeatPump.bin[i].t_op_EVU_combi[iMonth] = Math.Min(pHeatPump.bin[i].t_op_max[iMonth], pHeatPump.bin[i].t_op_prel_combi[iMonth]);

                    // The simultaneous combined case reads the hot-water bin's hours, so the
                    // hot-water calculation must already have filled binDHW. Each bin takes its
                    // fw_h_i share of those hours.
                    if (pHeatPump.bCombinedHeatPump && pHeatPump.enumCombinedOperation == 1)	//#Kombianlage im gleichzeitigen Betrieb
                    {
                        //# Nachrangige Stunden für Trinkwasser und Teilanteile Heizung aus Wärmepumpenauslegung
                        bin.t_w_gen_op_sng_cor[iMonth] = pHeatPump.binDHW.t_w_gen_op_sng[iMonth] * pHeatPump.bin[i].fw_h_i[iMonth];

                        // Erzeuger Heizen im kombinierten Betrieb
                        float t_gen_op_combi_max_i_temp = pHeatPump.binDHW.t_w_gen_op_combi[iMonth] * pHeatPump.bin[i].fw_h_i[iMonth];
                        // Combined hours are the bin's share of the hot-water combined hours,
                        // capped by the EVU combined hours and the available operating hours.
                        bin.t_gen_op_combi_max_i[iMonth] = Math.Min(t_gen_op_combi_max_i_temp, Math.Min(pHeatPump.bin[i].t_op_EVU_combi[iMonth], pHeatPump.bin[i].t_op_max[iMonth]));

                        //# Korrigierte nachrangige Stunden für Heizen aus Wärmepumpenauslegung
                        float CorEVUMin_temp = 0f, t_h_bv_combi_max = 0f, temp = 0f;
                        // If no combined EVU hours exist, all three corrections stay 0 and the
                        // check below uses only the combined and hot-water hours.
                        if (pHeatPump.bin[i].t_op_EVU_combi[iMonth] > 0f)
                        {
                            // Scales EVU_min by the share of combined EVU hours not taken by
                            // combined operation. Example: 20 of 50 used leaves 0.6 * EVU_min.
                            CorEVUMin_temp = (1f - bin.t_gen_op_combi_max_i[iMonth] / pHeatPump.bin[i].t_op_EVU_combi[iMonth]) * pHeatPump.bin[i].t_op_EVU_min[iMonth];
                            // In eckigen Klammern von Gl.{17/3}
                            t_h_bv_combi_max = (1f - bin.t_gen_op_combi_max_i[iMonth] / pHeatPump.bin[i].t_op_EVU_combi[iMonth]) * pHeatPump.bin[i].t_op_EVU_max[iMonth];
                            // WARMWASSER für Heizen mit EVU_min
                            temp = (1f - bin.t_gen_op_combi_max_i[iMonth] / t_gen_op_combi_max_i_temp) * bin.t_w_gen_op_sng_cor[iMonth];
                        }

                        // Gl.{17/3}}
                        if (pHeatPump.bin[i].t_op_max[iMonth] < bin.t_gen_op_combi_max_i[iMonth] + CorEVUMin_temp + bin.t_w_gen_op_sng_cor[iMonth])
                        {
                            // When the available hours cannot hold combined, minimum heating and
                            // hot-water hours together, heating gets what remains, but never below
                            // zero.
                            bin.t_h_gen_op_sng_cor[iMonth] = Math.Max(pHeatPump.bin[i].t_op_max[iMonth] - bin.t_gen_op_combi_max_i[iMonth] - bin.t_w_gen_op_sng_cor[iMonth], 0f);
                        }
                        else
                        {
                            //# EVU max (unter EVU-Bedingungen zu beachtende Stunden) - nachrangige Stunden für Heizen aus Wärmepumpenauslegung
                            float t_h_bv_max_temp = pHeatPump.bin[i].t_op_max[iMonth] - bin.t_gen_op_combi_max_i[iMonth] - bin.t_w_gen_op_sng_cor[iMonth];
                            //Minimum Betriebsstunden Heizen für Niedertarif
                            bin.t_h_gen_op_sng_cor[iMonth] = Math.Min(t_h_bv_max_temp, t_h_bv_combi_max);
                        }

                        // From here on ft_i holds the bin's total operating hours instead of the
                        // hour profile loaded earlier; the part-load, storage-split, auxiliary and
                        // final-energy steps all read this new value.
                        pHeatPump.bin[i].ft_i[iMonth] = bin.t_gen_op_combi_max_i[iMonth] + bin.t_h_gen_op_sng_cor[iMonth];
                        // Restliche Wärmemenge anteilsmäßig aus den Kombistunden und der Teilwämemenge Heizen
                        pHeatPump.bin[i].fQ_h_outg_combi_i[iMonth] = bin.t_gen_op_combi_max_i[iMonth] * pHeatPump.bin[i].fPhi_g_i_combi[iMonth];
                        // Heat from each mode is its hours times the capacity for that mode.
                        pHeatPump.bin[i].fQ_h_outg_sng[iMonth] = bin.t_h_gen_op_sng_cor[iMonth] * pHeatPump.bin[i].fPhi_g_i[iMonth];
                    }
                    else
                    {
                        // Without simultaneous operation, hot-water hours still take up part of
                        // the bin's available hours.
                        bin.t_w_gen_op_sng_cor[iMonth] = pHeatPump.binDHW.t_w_gen_op_sng[iMonth] * pHeatPump.bin[i].fw_h_i[iMonth];

                        float tempfop = pHeatPump.bin[i].t_op_EVU_min[iMonth];
                        float tempguad = pHeatPump.bin[i].t_op_EVU_max[iMonth];

                        // If the available hours are less than EVU_min plus hot-water hours,
                        // heating gets the remaining hours floored at zero; otherwise the
                        // remaining hours capped by EVU_max.
                        if (pHeatPump.bin[i].t_op_max[iMonth] < tempfop + bin.t_w_gen_op_sng_cor[iMonth])
                        {
                            bin.t_h_gen_op_sng_cor[iMonth] = Math.Max(pHeatPump.bin[i].t_op_max[iMonth] - bin.t_w_gen_op_sng_cor[iMonth], 0f);
                        }
                        else
                        {
                            float tempfguad = pHeatPump.bin[i].t_op_max[iMonth] - bin.t_w_gen_op_sng_cor[iMonth];
                            bin.t_h_gen_op_sng_cor[iMonth] = Math.Min(tempfguad, tempguad);
                        }

                        // Without combined operation, total operating hours are the heating hours
                        // and combined heat is 0.
                        pHeatPump.bin[i].ft_i[iMonth] = bin.t_h_gen_op_sng_cor[iMonth];
                        pHeatPump.bin[i].fQ_h_outg_sng[iMonth] = bin.t_h_gen_op_sng_cor[iMonth] * pHeatPump.bin[i].fPhi_g_i[iMonth];
                        pHeatPump.bin[i].fQ_h_outg_combi_i[iMonth] = 0f;
                    }
                }
            }

            // Standard-Temperaturdifferenz deltatheta
            if (generator.enumHeatPumpDrive == 0)
            {
                // Drive type 0 only: fCOP_T_i is assigned here, so for other drives it keeps
                // whatever value it already had. Types 0, 2 and 3 get a correction comparing the
                // month's spread with fdeltatheta_M; type 1 gets factor 1.
                for (short iMonth = 0; iMonth < 12; iMonth++)
                {
                    if (generator.enumHeatPumpType == 0 ||
                        generator.enumHeatPumpType == 2 ||
                        generator.enumHeatPumpType == 3)
                    {
                        pHeatPump.fdeltatheta_B[iMonth] = Get_deltatheta_B(pHeatPump, generator, pOP, iMonth);
                        pHeatPump.ff_deltatheta[iMonth] = theAdditionalInterfaces.theP58MethodParameters.Get_f_deltatheta(pHeatPump.fdeltatheta_B[iMonth], generator.fdeltatheta_M);
                    }
                    else
                    {
                        pHeatPump.ff_deltatheta[iMonth] = 1f;
                    }
                    for (short i = 0; i < pHeatPump.sn_bin; i++)
                    {
                        pHeatPump.bin[i].fCOP_T_i[iMonth] = pHeatPump.bin[i].fCOP_i[iMonth] * pHeatPump.ff_deltatheta[iMonth];
                    }
                }
            }

            // Teillastanteil berechnen
            for (short iMonth = 0; iMonth < 12; iMonth++)
            {
                for (short i = 0; i < pHeatPump.sn_bin; i++)
                {
                    // The load ratio is operating hours over the hours not used for hot water.
                    // Example: 90 / (135 - 15) = 0.75, passed as 75. A bin with no hours gets
                    // ratio 1.
                    if (pHeatPump.bin[i].ft_i[iMonth] > 0f)
                    {
                        pHeatPump.bin[i].fFC_i[iMonth] = pHeatPump.bin[i].ft_i[iMonth] / (pHeatPump.bin[i].t_op_max[iMonth] - pHeatPump.bin[i].t_w_gen_op_sng_cor[iMonth]);
                    }
                    else
                    {
                        pHeatPump.bin[i].fFC_i[iMonth] = 1;
                    }

                    // The part-load factor depends on drive, distribution type, water content,
                    // floor heating data, pipe spacing and heat pump type; fCOP_pint is the
                    // corrected COP times this factor.
                    pHeatPump.bin[i].ff_pl_i[iMonth] = theAdditionalInterfaces.theP58MethodParameters.Get_f_pl_2011(generator.enumHeatPumpDrive, pHeatPump.enumTypeHeatDistribution, pHeatPump.bin[i].fFC_i[iMonth] * 100f, pHeatPump.fWaterContent, pHeatPump.enumFloorHeatingCharacteristic, pHeatPump.fDistancePipes, generator.enumHeatPumpType, generator.enumAirToAirHeatPumpType);
                    pHeatPump.bin[i].fCOP_pint[iMonth] = pHeatPump.bin[i].fCOP_T_i[iMonth] * pHeatPump.bin[i].ff_pl_i[iMonth];
                }
            }

            // Schleife 19
            if (generator.enumHeatPumpDrive == 1)
            {
                // Motor drive reads the gross-to-net calorific value ratio of the component's
                // energy source, or of the building's heating source if that is not found; it
                // multiplies the drive 1/2 final energy.
                P1EnergySource energySource = pBuilding.GetEnergySourceOrDefault(pHeatPump.strEnergySource, pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating);
                pHeatPump.ff_HsHi = energySource.ff_HS_HI;
            }
            // Schleife 20
            for (short i = 0; i < pHeatPump.sn_bin; i++)
            {
                P58ResultsHeatPumpPerBin bin = pHeatPump.bin[i];
                for (short iMonth = 0; iMonth < 12; iMonth++)
                {
                    if (pHeatPump.bIntegratedStorageHeating)
                    {
                        // Storage heat is spread by the bin's share of the month's hours. Example:
                        // 300 kWh * 186 h / (31*24 = 744) = 75 kWh.
                        bin.fQ_h_g_s_i[iMonth] = pHeatPump.fQ_h_s[iMonth] * bin.ft_i[iMonth] / (daysPerMonth[iMonth] * 24f);
                    }
                    // Wärmebedarf Wärmepumpe
                    if (pHeatPump.bQ_h_g_WP_ExternalData)
                    {    //#external data!
                        // External heat pump demand is spread the same way; without external data
                        // the bin gets 0.
                        bin.fQ_h_g_WP_i[iMonth] = pHeatPump.fQ_h_g_WP[iMonth] * bin.ft_i[iMonth] / (daysPerMonth[iMonth] * 24f);
                    }
                    else
                    {
                        bin.fQ_h_g_WP_i[iMonth] = 0f;
                    }

                    // Bedarf gesamt je bin
                    bin.fQ_h_g_i[iMonth] = bin.fQ_h_g_s_i[iMonth] + bin.fQ_h_g_WP_i[iMonth];
                }
            }

            //# Sonstige Hilfsenergie
            if (generator.enumHeatPumpType == 0)
            {
                // Type 0 gets no primary auxiliary power; all other types get a primary flow and
                // its pump power, and every type gets a secondary flow.
                generator.fPhi_prim_aux = 0f;
                generator.fVdot_sek = Standard_Vdot_sek(pHeatPump, generator, pOP);
            }
            else
            {
                generator.fVdot_prim = Standard_Vdot_prim(pHeatPump, generator, pOP);
                generator.fVdot_sek = Standard_Vdot_sek(pHeatPump, generator, pOP);
                generator.fPhi_prim_aux = base.Standard_Phi_aux(generator.bPhi_prim_aux_Standard, generator.fPhi_prim_aux, generator.fdeltap_prim, generator.fVdot_prim, generator.feta_aux);
            }
            // Secondary auxiliary power is set the same way for every type, using the secondary
            // pressure drop and flow.
            generator.fPhi_sek_aux = base.Standard_Phi_aux(generator.bPhi_sek_aux_Standard, generator.fPhi_sek_aux, generator.fdeltap_sek, generator.fVdot_sek, generator.feta_aux);

            // Schleife 21
            pHeatPump.fQ_h_g_aux.Reset();
            // Primary auxiliary power counts only during heating hours, secondary power during all
            // operating hours; negative sums are floored at zero. The monthly totals start from
            // the reset just above.
            for (short i = 0; i < pHeatPump.sn_bin; i++)
            {
                P58ResultsHeatPumpPerBin bin = pHeatPump.bin[i];
                for (short iMonth = 0; iMonth < 12; iMonth++)
                {
                    bin.W_h_gen[iMonth] = generator.fPhi_prim_aux * bin.t_h_gen_op_sng_cor[iMonth] + generator.fPhi_sek_aux * bin.ft_i[iMonth];
                    bin.W_h_gen[iMonth] = Math.Max(bin.W_h_gen[iMonth], 0f);
                    pHeatPump.fQ_h_g_aux[iMonth] += bin.W_h_gen[iMonth];
                }
            }

            // AddUp is called once the twelve monthly aux values are final.
            pHeatPump.fQ_h_g_aux.AddUp();
            // Final energy totals are cleared before bins are added to them.
            pHeatPump.fQ_h_f_1.Reset();
            for (short i = 0; i < pHeatPump.sn_bin; i++)
            {
                P58ResultsHeatPumpPerBin bin = pHeatPump.bin[i];
                for (short iMonth = 0; iMonth < 12; iMonth++)
                {
                    // Energiebedarf Wärmepumpe zum Heizen je bin
                    // Monovalenter Betrieb: WP deckt die Endenergiebedarf
                    if (generator.enumHeatPumpDrive == 1 || generator.enumHeatPumpDrive == 2)
                    {
                        // Drive types 1 and 2 use only single-mode heat, minus the recovered share
                        // of auxiliary energy, divided by COP_sin_i, scaled by fHsHi and divided
                        // by (1 + fp_rd_mot).
                        bin.fQ_h_f_1_i[iMonth] = ((bin.fQ_h_outg_sng[iMonth]) - pHeatPump.fk_rd_g * bin.W_h_gen[iMonth]) / (bin.fCOP_sin_i[iMonth]) * pHeatPump.ff_HsHi / (1f + generator.fp_rd_mot);
                    }
                    else
                    {
                        float t_i_t0 = 0f;
                        // t_i_t0 is the combined share of all hours. Example: heating 100,
                        // combined 50, hot water 50 gives 0.25; with no hours it stays 0.
                        if (bin.t_h_gen_op_sng_cor[iMonth] + bin.t_gen_op_combi_max_i[iMonth] + bin.t_w_gen_op_sng_cor[iMonth] > 0f)
                        {
                            t_i_t0 = bin.t_gen_op_combi_max_i[iMonth] / (bin.t_h_gen_op_sng_cor[iMonth] + bin.t_gen_op_combi_max_i[iMonth] + bin.t_w_gen_op_sng_cor[iMonth]);
                        }
                        if (bin.ft_i[iMonth] > 0f)
                        {
                            // Electric drive: heat from each mode, plus that mode's share of the
                            // storage and external demand by hours, minus its share of recovered
                            // auxiliary energy, divided by COP_pint.
                            bin.fQ_h_f_1_i[iMonth] = ((bin.fQ_h_outg_sng[iMonth]) + bin.fQ_h_g_i[iMonth] * (bin.t_h_gen_op_sng_cor[iMonth] / bin.ft_i[iMonth]) - (1 - t_i_t0) * pHeatPump.fk_rd_g * bin.W_h_gen[iMonth]) / bin.fCOP_pint[iMonth] + ((bin.fQ_h_outg_combi_i[iMonth]) + bin.fQ_h_g_i[iMonth] * (bin.t_gen_op_combi_max_i[iMonth] / bin.ft_i[iMonth]) - t_i_t0 * pHeatPump.fk_rd_g * bin.W_h_gen[iMonth]) / bin.fCOP_pint[iMonth];
                        }
                        else
                        {
                            // A bin with no operating hours has no final energy; skipping it also
                            // avoids dividing by ft_i.
                            bin.fQ_h_f_1_i[iMonth] = 0f;
                        }
                    }
                    // Bin final energy adds into the monthly total that feeds fQ_h_f.
                    pHeatPump.fQ_h_f_1[iMonth] += bin.fQ_h_f_1_i[iMonth];

                }
            }

            pHeatPump.fQ_h_f_1.AddUp();
            // Both backup totals are cleared, so fQ_h_f_bu stays zero unless the backup is
            // integrated.
            pHeatPump.fQ_h_outg_bu.Reset();
            pHeatPump.fQ_h_f_bu.Reset();
            for (short iMonth = 0; iMonth < 12; iMonth++)
            {
                // Wärmemenge Nachheizung
                for (short i = 0; i < pHeatPump.sn_bin; i++)
                {
                    P58ResultsHeatPumpPerBin bin = pHeatPump.bin[i];
                    // Backup heat per bin is the bin's heat that neither single nor combined
                    // operation covered.
                    bin.fQ_h_outg_bu_i[iMonth] = bin.fQ_h_outg_i[iMonth] - bin.fQ_h_outg_sng[iMonth] - bin.fQ_h_outg_combi_i[iMonth];
                    pHeatPump.fQ_h_outg_bu[iMonth] += bin.fQ_h_outg_bu_i[iMonth];

                }
                // wärmemenge nicht engpassabhängiger Betrieb (Wärmeerzeuger wird nicht durch Engpass limitiert betrieben)
                pHeatPump.fQ_h_outg_bu[iMonth] = Math.Max(pHeatPump.fQ_h_outg_bu[iMonth], pHeatPump.fp_bu_h[iMonth] * pOP.Monthly[iMonth].fQ_x_outg);
                // An integrated backup needs final energy equal to its heat, one to one; an
                // external backup adds nothing here.
                if (pHeatPump.bIntegratedBackupSystemHeating)
                {
                    pHeatPump.fQ_h_f_bu[iMonth] = pHeatPump.fQ_h_outg_bu[iMonth];
                }
            }
            pHeatPump.fQ_h_outg_bu.AddUp();
            pHeatPump.fQ_h_f_bu.AddUp();
            // Warns when a monovalent heat pump leaves more than 5 % of the annual demand
            // uncovered. Example: 1200 of 20000 exceeds 1000 and raises warning 30.
            if (!pHeatPump.bBivalentOperationHeating && pHeatPump.fQ_h_outg_bu.fValue > 0.05f * pOP.fQ_x_outg && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pHeatPump.strObjectID, pHeatPump.strName, (short)30, "P58_Calculator_Warning_0003", "Wärmepumpe: monovalenter Betrieb reicht nicht aus, es ist eine Nachheizung vorzusehen."); // "keine Nachheizung, jedoch monovalenter Betrieb reicht nicht aus
            }

            for (short iMonth = 0; iMonth < 12; iMonth++)
            {
                // Zusammenstellung der Energiebedarfswerte für Heizung
                pHeatPump.fQ_h_f[iMonth] = pHeatPump.fQ_h_f_1[iMonth] + pHeatPump.fQ_h_f_bu[iMonth];

                // Backup heat is subtracted from the input heat only for bivalent operation with
                // an external backup.
                float tempQaux = pHeatPump.fQ_h_outg_bu[iMonth];
                if (!pHeatPump.bBivalentOperationHeating || pHeatPump.bIntegratedBackupSystemHeating)
                {
                    tempQaux = 0f;
                }
                // fQ_h_g is read as it stands, since this method does not assign it; a negative
                // input heat is clipped to zero.
                pHeatPump.fQ_h_in[iMonth] = pOP.Monthly[iMonth].fQ_x_outg - pHeatPump.fQ_h_f[iMonth] + pHeatPump.fQ_h_g[iMonth] - tempQaux;
                if (pHeatPump.fQ_h_in[iMonth] < 0f)
                {
                    pHeatPump.fQ_h_in[iMonth] = 0f;
                }
            }
            // Berechnung der Jahresarbeitszahl SPF_h
            float sum_Q_out_nb = 0f;
            float sum_nw = 0f;
            for (short iMonth = 0; iMonth < 12; iMonth++)
            {
                // Months with no final or auxiliary energy are left out of both the monthly factor
                // and the annual sums, so their fSPF_h stays unchanged.
                if (pHeatPump.fQ_h_f[iMonth] + pHeatPump.fQ_h_g_aux[iMonth] > 0f)
                {
                    float fQ_h_outg_temp;
                    // Heat is counted in full unless an external backup exists; then its backup
                    // heat is removed, since that heat is not in this final energy.
                    if (!pHeatPump.bBivalentOperationHeating || pHeatPump.bIntegratedBackupSystemHeating)
                    {
                        fQ_h_outg_temp = pOP.Monthly[iMonth].fQ_x_outg;
                    }
                    else
                    {
                        fQ_h_outg_temp = pOP.Monthly[iMonth].fQ_x_outg - pHeatPump.fQ_h_outg_bu[iMonth];
                    }

                    // Monthly factor is heat over final plus auxiliary energy. Example: 1500 /
                    // (400 + 100) = 3.0.
                    pHeatPump.fSPF_h[iMonth] = fQ_h_outg_temp / (pHeatPump.fQ_h_f[iMonth] + pHeatPump.fQ_h_g_aux[iMonth]);

                    sum_Q_out_nb = sum_Q_out_nb + fQ_h_outg_temp;
                    sum_nw = sum_nw + pHeatPump.fQ_h_f[iMonth] + pHeatPump.fQ_h_g_aux[iMonth];
                }
            }

            // The annual factor is a ratio of sums rather than a mean of monthly factors; with no
            // energy in any month it is not assigned.
            if (sum_nw > 0f)
            {
                pHeatPump.fSPF_h.fValue = sum_Q_out_nb / sum_nw;
            }

            for (short iMonth = 0; iMonth < 12; iMonth++)
            {
                // Die vom Heizungssystem Nutzseitig benötigte oder Technisch erzeugte Energie, bewertet mit einem Jahreswirkungsgrad (Hilfsenergie ist nicht enthalten)
                pHeatPump.ResultsEnergy.fQ_x[iMonth] = pHeatPump.fQ_h_g[iMonth];
                // fQ_x and fQ_I_x both take fQ_h_g, and fQ_x_aux takes the monthly auxiliary
                // energy.
                pHeatPump.ResultsEnergy.fQ_x_aux[iMonth] = pHeatPump.fQ_h_g_aux[iMonth];
                pHeatPump.ResultsEnergy.fQ_I_x[iMonth] = pHeatPump.fQ_h_g[iMonth];

                // Für Erzeugeraufwandszahlen, etc.
                pHeatPump.fQ_outg_g[iMonth] = (float)Math.Max(0f, pOP.Monthly[iMonth].fQ_x_outg + pOP.Monthly[iMonth].fQ_w_outg);
                // fQ_outg_g adds heating and hot-water demand, floored at zero; fQ_outg_h_g keeps
                // heating only.
                pHeatPump.fQ_outg_h_g[iMonth] = (pOP.Monthly[iMonth].fQ_x_outg);
            }
        }
    }
}
