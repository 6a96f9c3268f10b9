/*
 * Computes monthly generator losses, recoverable losses and auxiliary energy for boilers serving
 * domestic hot water, for district heating stations serving heating or hot water, and for manually
 * loaded biomass boilers serving heating. Each Calculate_ method first calls its Parameter_
 * counterpart. That call resolves characteristic values onto the component and, for district and
 * biomass generators, writes them back into the generator parameter object. The twelve-month loop
 * then reads those fields, so the two steps cannot be swapped. The combined boiler path reuses the
 * boiler DHW calculation, moves its monthly results onto the linked DHW generator and unit sums,
 * and then clears the boiler's own results.
 */
using System;
using System.Linq;

namespace DIN18599P58Calculator
{
    internal partial class P58CalculatorGeneration
    {
        #region Boiler
        /// <summary>
        /// Runs Calculate_Boiler_DHW, then copies each month's loss, auxiliary energy, recoverable
        /// loss and outgoing heat onto the linked DHW generator. It adds them to the DHW unit's
        /// monthly sums and finally clears the boiler's results, so afterwards the DHW generator
        /// and unit hold these values.
        /// </summary>
        private void Calculate_Boiler_CombinedHeatingDHW(DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorBoilerComponent pBoiler,
            DIN18599DataModel.P58HeatingDHWSystems.P8OperatingData pOP,
            DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit pDHWUnit)
        {
            // The explicit cast throws an InvalidCastException when the generator found under
            // strLinkedGeneratorDHWID is of another type, so the linked ID must point to a
            // generator linked to heating.
            DIN18599DataModel.P58HeatingDHWSystems.P8DHWGeneratorLinkedToHeating pDHWGenerator = (DIN18599DataModel.P58HeatingDHWSystems.P8DHWGeneratorLinkedToHeating)pDHWUnit.GetGenerator(pBoiler.strLinkedGeneratorDHWID);

            // The DHW generator takes the boiler's energy source, because the energy it reports is
            // produced by that boiler.
            pDHWGenerator.strEnergySource = pBoiler.strEnergySource;

            // Must run before the loop, which copies the monthly arrays this call fills.
            Calculate_Boiler_DHW(pBoiler, pOP);

            pDHWGenerator.AmbientTemperature = pBoiler.AmbientTemperature;

            for (short sm = 0; sm < 12; sm++)
            {
                // Transform results into energy sums, replacing the missing monthly sums by transforming losses into use

                pDHWGenerator.ResultsEnergy.fQ_x[sm] = pBoiler.ResultsEnergy.fQ_x[sm];
                pDHWGenerator.ResultsEnergy.fQ_x_aux[sm] = pBoiler.ResultsEnergy.fQ_x_aux[sm];
                pDHWGenerator.ResultsEnergy.fQ_I_x[sm] = pBoiler.ResultsEnergy.fQ_I_x[sm];
                // The boiler's outgoing heat is copied here and zeroed a few lines below, so the
                // DHW share is carried only by the DHW generator.
                pDHWGenerator.fQ_outg_g[sm] = pBoiler.fQ_outg_g[sm];
                // This value comes from pOP, while the f_in sum below uses the unit's own
                // OperatingData.
                pDHWGenerator.fQ_outg_w_g[sm] = pOP.Monthly[sm].fQ_w_outg;

                pBoiler.fQ_outg_g[sm] = 0;

                // The sums use +=, so values already present in the unit's monthly results are
                // kept and this boiler's share is added to them.
                pDHWUnit.ResultsEnergy.Monthly[sm].fQ_w.g += pBoiler.ResultsEnergy.fQ_x[sm];
                pDHWUnit.ResultsEnergy.Monthly[sm].fQ_w_aux.g_aux += pBoiler.ResultsEnergy.fQ_x_aux[sm];
                // Input to generation is loss plus outgoing heat: a month with 50 kWh loss and 400
                // kWh outgoing heat raises f_in by 450 kWh.
                pDHWUnit.ResultsEnergy.Monthly[sm].fQ_w.f_in += pBoiler.ResultsEnergy.fQ_x[sm];
                pDHWUnit.ResultsEnergy.Monthly[sm].fQ_w.f_in += pDHWUnit.OperatingData.Monthly[sm].fQ_w_outg;
            }
            // Set all entires of monthly results to zero
            pBoiler.ResultsEnergy.Reset();

            // Runs after all twelve months have been added, so the unit's totals include this
            // boiler's contributions.
            pDHWUnit.ResultsEnergy.AddUpMonth();
        }

        /// <summary>
        /// Fills the boiler's monthly DHW arrays: full-load hours per day, standby loss, full-load
        /// loss, recoverable loss and auxiliary energy. It reads bAtmosphericGasBoiler,
        /// bCombinedBoiler and the efficiency, standby and auxiliary values set by
        /// Parameter_BoilerHeatingDHW, which is why that call comes first.
        /// </summary>
        protected internal virtual void Calculate_Boiler_DHW(DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorBoilerComponent pBoiler,
            DIN18599DataModel.P58HeatingDHWSystems.P8OperatingData pOP)
        {
            // [A.3.5.2]
            Parameter_BoilerHeatingDHW(pBoiler);

            // Optional (could be varied from 35°C to 70°C) mean temperature of the boiler water (and the mean temperature in all radiators)
            if (pBoiler.bCombinedBoiler || pOP.fz <= 0)
            {
                // Combined boilers, and any case without positive fz hours, use a fixed mean
                // boiler temperature of 40 °C.
                pBoiler.ftheta_g_m = 40;
            }
            else
            {
                // Time-weighted mean of 50 °C for fz hours and 40 °C for the rest of the day: fz =
                // 6 gives (300 + 720) / 24 = 42.5 °C, and fz = 24 gives 50 °C.
                pBoiler.ftheta_g_m = (50 * pOP.fz + 40 * (24 - pOP.fz)) / 24;
            }

            // Each month is computed on its own; a month that fails the guard below writes
            // nothing, so its array entries keep whatever they held before. Standby loss and
            // standby auxiliary power are charged only for usage days outside the heating days
            // (d_nutz minus d_h_rB, clamped at zero). Full-load loss and full-load auxiliary power
            // run over all usage days. Recoverable losses take 0.5 of the standby factor for
            // atmospheric gas boilers and 0.75 for all other boilers.
            for (short sm = 0; sm < 12; sm++)
            {
                // A zero efficiency, usage-day count, nominal power or outgoing heat makes the
                // product zero and skips the month, which keeps the later divisions by fQdot_N,
                // fd_nutz and feta_k_Pn from dividing by zero. Full-load hours per day are
                // outgoing heat over nominal power times usage days: 300 kWh at 20 kW over 30 days
                // gives 0.5 h. The standby factor scales q_B70 linearly from a 50 K test
                // difference, so 40 °C boiler water at 20 °C ambient gives 0.4 × q_B70.
                if (pBoiler.feta_k_Pn * pOP.Monthly[sm].fd_nutz * pBoiler.fQdot_N * pOP.Monthly[sm].fQ_w_outg > 0)
                {
                    // [A.3.5.2.0]
                    pBoiler.ft_w_100[sm] = pOP.Monthly[sm].fQ_w_outg / (pBoiler.fQdot_N * pOP.Monthly[sm].fd_nutz);

                    // [A.3.5.2.1]
                    pBoiler.fq_B_theta_w[sm] = pBoiler.fq_B70 * (float)Math.Max(0, pBoiler.ftheta_g_m - pBoiler.AmbientTemperature.ftheta_i[sm]) / (70 - 20);
                    // Daily standby loss is the standby factor times nominal input (fQdot_N /
                    // feta_k_Pn) times the hours per usage day not spent at full load, converted
                    // with ff_HsHi.
                    pBoiler.fQ_B_w[sm] = pBoiler.fq_B_theta_w[sm] * pBoiler.fQdot_N / pBoiler.feta_k_Pn * (pOP.ft_nutz_d - pBoiler.ft_w_100[sm]) * pBoiler.ff_HsHi;

                    // [A.3.5.2.4]
                    pBoiler.fQ_w_g_100[sm] = (pBoiler.ff_HsHi - pBoiler.feta_k_Pn) / pBoiler.feta_k_Pn * pOP.Monthly[sm].fQ_w_outg / pOP.Monthly[sm].fd_nutz;

                    //[A.3.5.2.7]
                    pBoiler.ResultsEnergy.fQ_x[sm] = pBoiler.fQ_w_g_100[sm] * pOP.Monthly[sm].fd_nutz + pBoiler.fQ_B_w[sm] * (float)Math.Max(0, pOP.Monthly[sm].fd_nutz - pOP.Monthly[sm].fd_h_rB);

                    //[A.3.5.2.6]
                    pBoiler.fQ_outg_g[sm] = pOP.Monthly[sm].fQ_w_outg;

                    // just fill in this value (although the results are in the DHW-generator)
                    pBoiler.fQ_outg_w_g[sm] = pOP.Monthly[sm].fQ_w_outg;

                    // [A.3.5.2.5]
                    if (pBoiler.bAtmosphericGasBoiler)
                    {
                        // Atmospheric Gasboiler
                        pBoiler.fq_s_theta_w[sm] = 0.5f * pBoiler.fq_B_theta_w[sm];
                    }
                    else
                    {
                        // Other non-Atmospheric boilers
                        pBoiler.fq_s_theta_w[sm] = 0.75f * pBoiler.fq_B_theta_w[sm];
                    }

                    //[A.3.5.2.8]
                    pBoiler.ResultsEnergy.fQ_I_x[sm] = pBoiler.fq_s_theta_w[sm] * pBoiler.fQdot_N / pBoiler.feta_k_Pn * ((pOP.ft_nutz_d - pBoiler.ft_w_100[sm]) * (float)Math.Max(0, pOP.Monthly[sm].fd_nutz - pOP.Monthly[sm].fd_h_rB) + pBoiler.ft_w_100[sm] * pOP.Monthly[sm].fd_nutz);

                    //[A.3.5.2.9]
                    pBoiler.ResultsEnergy.fQ_x_aux[sm] = pBoiler.fP_aux_Pn * pBoiler.ft_w_100[sm] * pOP.Monthly[sm].fd_nutz + pBoiler.fP_aux_P0 * (24 - pBoiler.ft_w_100[sm]) * (float)Math.Max(0, pOP.Monthly[sm].fd_nutz - pOP.Monthly[sm].fd_h_rB);
                }
            }
        }

        /// <summary>
        /// This function handles all steps before the special calculations for the boiler DHW [A.3.5.2].
        /// It gets the Standard (DIN-metrics) values of the boiler parameters and checks which type of boiler this is.
        /// </summary>
        /// <param name="pBoiler">CalculationComponent containing the boiler</param>
        protected internal virtual void Parameter_BoilerHeatingDHW(DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorBoilerComponent pBoiler)
        {
            // The explicit cast requires the component's generator to be a P58HeatGeneratorBoiler.
            // The switch must run before the Standard_ lookups, because bBiomassBoilerAutomatic
            // and the condensing flags feed Standard_beta_k_pl and the factor G and H lookups.
            DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorBoiler pBoilerParam = (DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorBoiler)pBoiler.Generator;

            // [A.3.5.2.9]
            switch (pBoilerParam.enumBoilerType)
            {
                // Flags here are only ever set to true, except for the condensing pair, so a flag
                // not touched for this type keeps whatever value the component already holds.
                case DIN18599DataModel.DIN18599Enumerations.P58Enums.BoilerType.AtmosphericGasBoiler:
                    pBoiler.bAtmosphericGasBoiler = true;
                    break;
                // Nothing is set, so in Calculate_Boiler_DHW this type takes the 0.75
                // recoverable-loss share and the fz-based mean temperature.
                case DIN18599DataModel.DIN18599Enumerations.P58Enums.BoilerType.NonAtmosphericGasBoiler:
                    break;
                case DIN18599DataModel.DIN18599Enumerations.P58Enums.BoilerType.GasCondBoiler:
                    // The burner type decides between gas and liquid-fuel condensing; any other
                    // additional type leaves both flags unchanged.
                    if (pBoilerParam.enumBoilerTypeAdditional == DIN18599DataModel.DIN18599Enumerations.P58Enums.CondensingBurnerType.ModulatingGasBurner || pBoilerParam.enumBoilerTypeAdditional == DIN18599DataModel.DIN18599Enumerations.P58Enums.CondensingBurnerType.TwoStepGasBurner)
                    {
                        pBoiler.bCondensingBoilerGas = true;
                        pBoiler.bCondensingBoilerLiquid = false;
                    }
                    else if (pBoilerParam.enumBoilerTypeAdditional == DIN18599DataModel.DIN18599Enumerations.P58Enums.CondensingBurnerType.ModulatingOilBurner || pBoilerParam.enumBoilerTypeAdditional == DIN18599DataModel.DIN18599Enumerations.P58Enums.CondensingBurnerType.TwoStepOilBurner)
                    {
                        pBoiler.bCondensingBoilerGas = false;
                        pBoiler.bCondensingBoilerLiquid = true;
                    }
                    break;
                // bCombinedBoiler fixes the mean boiler water temperature at 40 °C in
                // Calculate_Boiler_DHW.
                case DIN18599DataModel.DIN18599Enumerations.P58Enums.BoilerType.CombinedBoiler:
                    pBoiler.bCombinedBoiler = true;
                    break;
                case DIN18599DataModel.DIN18599Enumerations.P58Enums.BoilerType.CombinedBoilerCondensing:
                    pBoiler.bCombinedBoiler = true;
                    if (pBoilerParam.enumBoilerTypeAdditional == DIN18599DataModel.DIN18599Enumerations.P58Enums.CondensingBurnerType.ModulatingGasBurner || pBoilerParam.enumBoilerTypeAdditional == DIN18599DataModel.DIN18599Enumerations.P58Enums.CondensingBurnerType.TwoStepGasBurner)
                    {
                        pBoiler.bCondensingBoilerGas = true;
                        pBoiler.bCondensingBoilerLiquid = false;
                    }
                    else if (pBoilerParam.enumBoilerTypeAdditional == DIN18599DataModel.DIN18599Enumerations.P58Enums.CondensingBurnerType.ModulatingOilBurner || pBoilerParam.enumBoilerTypeAdditional == DIN18599DataModel.DIN18599Enumerations.P58Enums.CondensingBurnerType.TwoStepOilBurner)
                    {
                        pBoiler.bCondensingBoilerGas = false;
                        pBoiler.bCondensingBoilerLiquid = true;
                    }
                    break;
                // bBiomassBoilerAutomatic is passed to Standard_beta_k_pl below; boiler types not
                // listed in the switch set no flag at all.
                case DIN18599DataModel.DIN18599Enumerations.P58Enums.BoilerType.ChipBiomassBoiler:
                    pBoiler.bBiomassBoilerAutomatic = true;
                    break;
            }

            // Calculate the donminal efficiency
            pBoiler.feta_k_Pn = Standard_eta_k_100(pBoiler.beta_k_Pn_Standard, pBoilerParam.feta_k_100,
                pBoilerParam.enumBoilerType, pBoilerParam.enumBoilerTypeAdditional, pBoilerParam.sGeneratorAge, pBoiler.fQdot_N,
                pBoilerParam.bq_A_alternative, pBoilerParam.fq_A);
            // Reported only for the alternative exhaust-loss input and only when an event sink is
            // attached. The method does not stop, so the non-positive efficiency is kept; with the
            // other factors positive, the guard in Calculate_Boiler_DHW then skips every month.
            if (pBoilerParam.bq_A_alternative && pBoiler.feta_k_Pn <= 0 && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pBoiler.strObjectID, pBoiler.strName, (Int16)DIN18599DataModel.DIN18599Enumerations.P58Enums.BoilerErrors.eta_kPn_under0, "P58_Calculator_Error_0018", "Standardkessel: Eingabe Abgasverlust zu hoch, d.h. führt zu Kesselwirkungsgrad <= 0.", true);
            }
            // Calculate the partial load efficiency
            pBoiler.feta_k_Pint = Standard_eta_k_pl(pBoiler.beta_k_Pint_Standard, pBoilerParam.feta_k_pl,
                pBoilerParam.enumBoilerType, pBoilerParam.enumBoilerTypeAdditional, pBoilerParam.sGeneratorAge, pBoiler.fQdot_N);
            // Calculate the q_B_70
            pBoiler.fq_B70 = Standard_q_B_70(pBoiler.bq_B70_Standard, pBoilerParam.fq_B70,
                pBoilerParam.enumBoilerType, pBoilerParam.enumBoilerTypeAdditional, pBoilerParam.sGeneratorAge, pBoiler.fQdot_N);
            // Calculate P_aux,N
            pBoiler.fP_aux_Pn = Standard_P_aux_100(pBoiler.bP_aux_Pn_Standard, pBoilerParam.fP_aux_100,
                pBoilerParam.enumBoilerType, pBoilerParam.enumBoilerTypeAdditional, pBoilerParam.sGeneratorAge, pBoiler.fQdot_N,
                pBoilerParam.enumCondensingBurnerType, pBoilerParam.enumBiomassBurnerType,
                pBoiler.bBiomassBoilerAutomaticNoBufferStorage);
            // Calculate P_aux,pl
            pBoiler.fP_aux_Pint = Standard_P_aux_pl(pBoiler.bP_aux_pint_Standard, pBoilerParam.fP_aux_pl,
                pBoilerParam.enumBoilerType, pBoilerParam.enumBoilerTypeAdditional, pBoilerParam.sGeneratorAge, pBoiler.fQdot_N,
                pBoilerParam.enumCondensingBurnerType, pBoilerParam.enumBiomassBurnerType,
                pBoiler.bBiomassBoilerAutomaticNoBufferStorage);
            // Calculate P_aux,P0
            pBoiler.fP_aux_P0 = Standard_P_aux_SB(pBoiler.bP_aux_P0_Standard, pBoilerParam.fP_aux_SB,
                pBoilerParam.bElectricBoilerControl, pBoilerParam.sGeneratorAge, pBoiler.fQdot_N,
                pBoilerParam.enumBoilerType, pBoilerParam.enumBiomassBurnerType);

            // Calculate beta_k_pl
            pBoiler.fbeta_k_pl = Standard_beta_k_pl(pBoiler.bbeta_k_pl_Standard, pBoilerParam.fbeta_k_pl, pBoiler.bBiomassBoilerAutomatic);

            // Calcualte theta_g_test_100
            pBoiler.ftheta_g_test_100 = theAdditionalInterfaces.theP58MethodParameters.Get_theta_g_test_100(pBoilerParam.enumBoilerType);
            // Calcualte theta_g_test_Pl
            pBoiler.ftheta_g_test_pl = theAdditionalInterfaces.theP58MethodParameters.Get_theta_g_test_pl(pBoilerParam.enumBoilerType);

            // Select the Factor G used in [A.3.6.2.3]
            pBoiler.fFaktor_G = theAdditionalInterfaces.theP58MethodParameters.Get_Factor_G(pBoilerParam.enumBoilerType, pBoiler.bCondensingBoilerLiquid, pBoiler.bCondensingBoilerGas);

            // Select the Factor H used in [A.3.6.2.3]
            pBoiler.fFaktor_H = theAdditionalInterfaces.theP58MethodParameters.Get_Factor_H(pBoilerParam.enumBoilerType, pBoiler.bCondensingBoilerLiquid, pBoiler.bCondensingBoilerGas);
        }
        #endregion

        #region District heating
        /// <summary>
        /// Computes the station's monthly loss from a loss coefficient and the gap between station
        /// mean temperature and ambient temperature. The loss is shared out by outgoing heat for
        /// heating and by days for DHW. Nominal power is copied to fphi_DS before
        /// Parameter_DistrictHeatingDHW runs, because that method needs it for fH_DS.
        /// </summary>
        protected internal virtual void Calculate_District_heating_DHW(DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorDistrictComponent pDistrict,
            DIN18599DataModel.P58HeatingDHWSystems.P58OperatingData pOP, DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW pType)
        {
            // The array created here is replaced by the one GetDaysPerMonth returns.
            int[] pDaysPerMonth = new int[12];
            pDaysPerMonth = DIN18599DataModel.DIN18599Utilities.Utilities.GetDaysPerMonth();
            DIN18599DataModel.P58HeatingDHWSystems.P5OperatingData operatingDataHeating;
            DIN18599DataModel.P58HeatingDHWSystems.P8OperatingData operatingDataDHW;

            // Nominal power of the district heating station [A.3.4.2.2]
            pDistrict.fphi_DS = pDistrict.fQdot_N;

            // Set the secondary temperature (which is then used in the calculation)
            switch (pType)
            {
                // For heating, the secondary temperature is the same every month, taken from
                // ftheta_HK_A; pOP must then be a P5OperatingData, or the cast throws.
                case DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW.Heating:
                    operatingDataHeating = (DIN18599DataModel.P58HeatingDHWSystems.P5OperatingData)pOP;
                    pDistrict.Theta_sek_DS.SetConstantValues(operatingDataHeating.ftheta_HK_A);
                    break;
                // For DHW, the secondary temperature is the storage mean temperature; for a pType
                // other than Heating or DHW, Theta_sek_DS is left as it was.
                case DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW.DHW:
                    pDistrict.Theta_sek_DS.SetConstantValues(theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m_storage());
                    break;
            }

            // All parameterized entries (except theta_sek...) are handled in A 3.4.2
            Parameter_DistrictHeatingDHW(pDistrict, pDistrict.Theta_sek_DS);

            // Besides the loss, every month sets recoverable losses to zero and auxiliary energy
            // to 10 when control sits inside the station, else 0. For a pType other than Heating
            // or DHW, only these two values are written.
            for (short sm = 0; sm < 12; sm++)
            {
                // Heat outgoing = mean temperature difference * amount of dispensed hot water [A.3.4.2.1]
                // Factor between both energy demands [A.3.4.2.6]
                switch (pType)
                {

                    case DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW.Heating:
                        operatingDataHeating = (DIN18599DataModel.P58HeatingDHWSystems.P5OperatingData)pOP;

                        // H_DS × (Theta_DS − theta_i) is weighted by the month's share of yearly
                        // outgoing heat. With H_DS = 2, Theta_DS = 60 °C, theta_i = 20 °C and a
                        // month holding 1500 of 10000 kWh, the loss is 80 × 0.15 = 12.
                        pDistrict.ResultsEnergy.fQ_x[sm] = pDistrict.fH_DS * (pDistrict.Theta_DS[sm] - pDistrict.AmbientTemperature.ftheta_i[sm]) * operatingDataHeating.Monthly[sm].fQ_x_outg / operatingDataHeating.fQ_x_outg;

                        // Not monthly values but heat amount, no ratio with days required
                        pDistrict.fQ_outg_g[sm] = operatingDataHeating.Monthly[sm].fQ_x_outg;
                        // In the heating case, heating-only outgoing heat equals total outgoing
                        // heat.
                        pDistrict.fQ_outg_h_g[sm] = operatingDataHeating.Monthly[sm].fQ_x_outg;
                        break;
                    case DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW.DHW:
                        operatingDataDHW = (DIN18599DataModel.P58HeatingDHWSystems.P8OperatingData)pOP;

                        // DHW has no monthly heat shares, so the loss is split by calendar days.
                        // The float product is formed first, so 80 × 31 / 365 gives about 6.79
                        // rather than an integer result.
                        pDistrict.ResultsEnergy.fQ_x[sm] = pDistrict.fH_DS * (pDistrict.Theta_DS[sm] - pDistrict.AmbientTemperature.ftheta_i[sm]) * pDaysPerMonth[sm] / 365;

                       // Heat outgoing = amount of dispensed energy [A.3.4.2.5]
                        pDistrict.fQ_outg_g[sm] = operatingDataDHW.Monthly[sm].fQ_w_outg;
                        // Heat outgoing of the generator [A.3.2.1]
                        pDistrict.fQ_outg_w_g[sm] = operatingDataDHW.Monthly[sm].fQ_w_outg;
                        break;
                }

                // No heat recovery in a heating station
                pDistrict.ResultsEnergy.fQ_I_x[sm] = 0;

                // Auxiliary energy [A.3.4.2.7]
                if (pDistrict.bControlInsideStation)
                {
                    // Control inside the station
                    pDistrict.ResultsEnergy.fQ_x_aux[sm] = 10;
                }
                else
                {
                    // Control outside the station, assume that control is within the energy source
                    pDistrict.ResultsEnergy.fQ_x_aux[sm] = 0;
                }
            }
        }

        /// <summary>
        /// Looks up primary temperature, D_DS and B_DS for the station type and writes them into
        /// the generator parameter object. It then derives fH_DS and the monthly mean station
        /// temperature on the component. fH_DS grows with the cube root of power: B_DS = 0.5 and 27
        /// kW give 0.5 × 3 = 1.5.
        /// </summary>
        protected internal void Parameter_DistrictHeatingDHW(DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorDistrictComponent pDistrict, DIN18599DataModel.P0GeneralModel.P0MonthlyValue ptheta_sekDS)
        {
            DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorDistrict pDistrictParam = (DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorDistrict)pDistrict.Generator;

            // [A.3.4.2.3]
            pDistrictParam.ftheta_prim_DS = theAdditionalInterfaces.theP58MethodParameters.Get_theta_prim_DS(pDistrictParam.enumStationType);
            // [A.3.4.2.4]
            pDistrictParam.fD_DS = theAdditionalInterfaces.theP58MethodParameters.Get_D_DS(pDistrictParam.enumStationType);
            // [A.3.4.2.5]
            pDistrictParam.fB_DS = theAdditionalInterfaces.theP58MethodParameters.Get_B_DS(pDistrictParam.enumStationType, pDistrictParam.enumInsulationLevel);

            // [A.3.4.2.2]
            pDistrict.fH_DS = pDistrictParam.fB_DS * (float)Math.Pow((double)pDistrict.fphi_DS, 1.0f / 3.0f);

            // [A.3.4.2.1]
            for (short sm = 0; sm < 12; sm++)
            {
                // The mean station temperature mixes primary and secondary temperature with weight
                // D_DS: D_DS = 0.5, 105 °C primary and 55 °C secondary give 80 °C.
                pDistrict.Theta_DS[sm] = pDistrictParam.fD_DS * pDistrictParam.ftheta_prim_DS + (1 - pDistrictParam.fD_DS) * ptheta_sekDS[sm];
            }
        }
        #endregion

        #region Biomass Manually
        /// <summary>
        /// Computes monthly heating loss, recoverable loss and auxiliary energy of a manually
        /// loaded biomass boiler. It works from how often the boiler must be filled per day, how
        /// much of the demand full fills cover at storage efficiency, and the extra cycling losses
        /// at operating efficiency. DHW outgoing heat enters these ratios, but the loss is charged
        /// only on the heating outgoing heat.
        /// </summary>
        private void Calculate_BiomassManually_heating(DIN18599DataModel.P58HeatingDHWSystems.P5HeatGeneratorBiomassManuallyComponent pBoiler, DIN18599DataModel.P58HeatingDHWSystems.P5OperatingData pOP, DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
        {
            int[] pDaysPerMonth = new int[12];
            pDaysPerMonth = DIN18599DataModel.DIN18599Utilities.Utilities.GetDaysPerMonth();
            // The explicit cast requires the generator to be a
            // P5HeatGeneratorBiomassManuallyLoaded; the parameter values read below are the ones
            // Parameter_BiomassManually has just resolved into it.
            DIN18599DataModel.P58HeatingDHWSystems.P5HeatGeneratorBiomassManuallyLoaded pBoilerParam = (DIN18599DataModel.P58HeatingDHWSystems.P5HeatGeneratorBiomassManuallyLoaded)pBoiler.Generator;

            // Recomputed in every qualifying month from geometry only, so it has the same value in
            // each month.
            float fx_Z_max = 0;

            // [A.3.6.3]
            Parameter_BiomassManually(pBoiler, pOP.fQdot_x_max);

            // [A.3.6.3.1]
            for (short sm = 0; sm < 12; sm++)
            {
                // A zero efficiency, heating-day count, z_HK_m or minimum power skips the month,
                // and so does a storage maximum no higher than the circuit temperature. This keeps
                // the later divisions by fd_h_rB, fz_HK_m, fQdot_N_min and the temperature
                // difference away from zero; skipped months keep their earlier array contents.
                if (pBoilerParam.feta_GZ * pOP.Monthly[sm].fd_h_rB * (pBoilerParam.ftheta_h_s_max - pOP.Monthly[sm].ftheta_HK) * pBoilerParam.fz_HK_m * pBoiler.fQdot_N_min > 0)
                {
                    // Parameter for the standard boiler
                    // Calculate the ratio between capacity of the boiler and the maximal needed capacity [A.3.6.1.1]
                    fx_Z_max = Standard_Ratio_A(pBoiler.bGeometry_Standard, pBoiler.fA_Auf / (pBoiler.Geometry.fL * pBoiler.Geometry.fB * pBoiler.Geometry.sn_G));

                    // ratio between cycle frequency and max. capacity [A.3.6.3.1.1]
                    pBoiler.ff_ce[sm] = 0.25f * pOP.Monthly[sm].fQ_x_b / (pOP.Monthly[sm].fQ_x_outg + pOP.Monthly[sm].fQ_w_outg) * (pBoiler.fQdot_N_max * (1 - pBoilerParam.fz_HK_m) / pOP.fQdot_x_max - fx_Z_max);
                    // A negative value, which occurs when the maximum power share minus fx_Z_max
                    // is below zero, is clamped to zero so that cycling never lowers the loss.
                    if (pBoiler.ff_ce[sm] < 0)
                    {
                        pBoiler.ff_ce[sm] = 0;
                    }

                    // ratio between heating demand and min. power in the boiler [A.3.6.3.1.2]
                    pBoiler.ff_Qdot[sm] = (pOP.Monthly[sm].fQdot_d_in + pOP.Monthly[sm].fQ_w_outg / (24 * pOP.Monthly[sm].fd_h_rB * pBoilerParam.fz_HK_m)) / pBoiler.fQdot_N_min;
                    // Checked for the first month only, so at most one warning is raised per call;
                    // the calculation goes on with the value as it is.
                    if (sm == 0 && pBoiler.ff_Qdot[sm] > 1 && theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pBoiler.strObjectID, pBoiler.strName, (Int16)DIN18599DataModel.DIN18599Enumerations.P58Enums.BoilerWarnings.f_Qdot_greater1, "P58_Calculator_Warning_0004", "Handbeschickter Biomasseerzeuger: f_Qdot[0] > 1. Die angegebene Leistung ist nicht ausreichend. fQdot_N_min muss angepasst (erhöht) werden.");
                    }

                    // Filling volume of the boiler buffer storage and boiler [A.3.6.3.1.3]
                    pBoiler.fx_Z[sm] = 25165.201f * pBoilerParam.fz_HK_m * pBoiler.fQdot_N_min * (1 - pBoiler.ff_Qdot[sm]) * pBoiler.ff_Qdot[sm] / ((pBoiler.fV_S_HK + pBoiler.fV_HK) * (pBoilerParam.ftheta_h_s_max - pOP.Monthly[sm].ftheta_HK));
                    // When f_Qdot exceeds 1, the factor (1 − f_Qdot) turns fx_Z negative, and this
                    // lower bound of 1 takes over.
                    if (pBoiler.fx_Z[sm] < 1)
                    {
                        pBoiler.fx_Z[sm] = 1;
                    }

                    // ratio between max. storage power and heating demand of the boiler [A.3.6.3.1.4]
                    pBoiler.ff_Q_GZ[sm] = pBoiler.fx_Z[sm] * pBoiler.fQ_N_GZ / ((pOP.Monthly[sm].fQ_x_outg + pOP.Monthly[sm].fQ_w_outg) / pOP.Monthly[sm].fd_h_rB);
                    // Capping at 1 keeps the weight (1 − f_Q_GZ) of the operating-efficiency term
                    // non-negative. The loss is (f_Q_GZ × HsHi / eta_GZ + (1 − f_Q_GZ + f_ce) ×
                    // HsHi / eta_Betrieb − 1) × heating outgoing heat. With 0.6, 1.08, 0.8, 0.1
                    // and 0.75, that is 0.81 + 0.72 − 1 = 0.53 of the outgoing heat, all of which
                    // is then counted as recoverable.
                    if (pBoiler.ff_Q_GZ[sm] > 1)
                    {
                        pBoiler.ff_Q_GZ[sm] = 1;
                    }

                    // Calculate heating demand [A.3.6.3.2]
                    pBoiler.ResultsEnergy.fQ_x[sm] = (pBoiler.ff_Q_GZ[sm] * pBoiler.ff_HsHi / pBoilerParam.feta_GZ + (1 - pBoiler.ff_Q_GZ[sm] + pBoiler.ff_ce[sm]) * pBoiler.ff_HsHi / pBoilerParam.feta_Betrieb - 1) * pOP.Monthly[sm].fQ_x_outg;

                    // Calculate heat outgoing [A.3.6.3.2]
                    pBoiler.fQ_outg_g[sm] = pOP.Monthly[sm].fQ_x_outg;

                    // Heat outgoing (Only heating) [A.3.6.3.3]
                    pBoiler.fQ_outg_h_g[sm] = pOP.Monthly[sm].fQ_x_outg;

                    // Heat recovery [A.3.6.3.4]
                    pBoiler.ResultsEnergy.fQ_I_x[sm] = pBoiler.ResultsEnergy.fQ_x[sm];

                    // Auxiliary energy [A.3.6.3.5]
                    if (pBoilerParam.enumBiomassControl != DIN18599DataModel.DIN18599Enumerations.P58Enums.BiomassControl.TwoPointControl)
                    {
                        // Auxiliary energy is the fill energy per heating day plus electricity at
                        // ff_el_Betrieb for the heat not delivered by fills. That uncovered heat
                        // is total outgoing heat minus fx_Z × Q_N_GZ over the calendar days. With
                        // TwoPointControl this value is not written here.
                        pBoiler.ResultsEnergy.fQ_x_aux[sm] = pBoiler.fx_Z[sm] * pBoiler.fQ_aux_GZ * pOP.Monthly[sm].fd_h_rB + (pOP.Monthly[sm].fQ_x_outg + pOP.Monthly[sm].fQ_w_outg - pBoiler.fx_Z[sm] * pBoiler.fQ_N_GZ * pDaysPerMonth[sm]) * pBoiler.ff_el_Betrieb;
                        // The uncovered heat turns negative when fills supply more than the
                        // demand, so the result is clamped at zero.
                        if (pBoiler.ResultsEnergy.fQ_x_aux[sm] < 0)
                        {
                            pBoiler.ResultsEnergy.fQ_x_aux[sm] = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves each characteristic value through its Standard_ method and stores the result
        /// back into the same field, so later calls see resolved values. eta_GZ uses eta_Betrieb,
        /// and the minimum power, fill energy, fill auxiliary energy and operating electricity all
        /// use the maximum power resolved before them. Reordering these lines would feed unresolved
        /// values forward.
        /// </summary>
        private void Parameter_BiomassManually(DIN18599DataModel.P58HeatingDHWSystems.P5HeatGeneratorBiomassManuallyComponent pBoiler, float pQdot_h_max)
        {
            DIN18599DataModel.P58HeatingDHWSystems.P5HeatGeneratorBiomassManuallyLoaded pBoilerParam = (DIN18599DataModel.P58HeatingDHWSystems.P5HeatGeneratorBiomassManuallyLoaded)pBoiler.Generator;

            pBoilerParam.feta_Betrieb = Standard_eta_Betrieb(pBoilerParam.beta_Betrieb_Standard, pBoilerParam.feta_Betrieb);
            pBoilerParam.feta_GZ = Standard_eta_GZ(pBoilerParam.beta_GZ_Standard, pBoilerParam.feta_GZ, pBoilerParam.feta_Betrieb);
            pBoilerParam.fz_HK_m = Standard_z_HK_m(pBoilerParam.bz_HK_m_Standard, pBoilerParam.fz_HK_m);
            pBoilerParam.ftheta_h_s_max = Standard_theta_h_s_max(pBoilerParam.btheta_h_s_max_Standard, pBoilerParam.ftheta_h_s_max);
            // Maximum power is derived from the maximum heat load the caller passes in,
            // pOP.fQdot_x_max.
            pBoiler.fQdot_N_max = Standard_Qdot_N_max(pBoiler.bQdot_N_max_Standard, pBoiler.fQdot_N_max, pQdot_h_max);
            pBoiler.fQdot_N_min = Standard_Qdot_N_min(pBoiler.bQdot_N_min_Standard, pBoiler.fQdot_N_min, pBoiler.fQdot_N_max);
            pBoiler.fQ_N_GZ = Standard_Q_N_GZ(pBoiler.bQ_N_GZ_Standard, pBoiler.fQ_N_GZ, pBoiler.fQdot_N_max);
            pBoiler.fQ_aux_GZ = Standard_Q_aux_GZ(pBoiler.bQ_aux_GZ_Standard, pBoiler.fQ_aux_GZ, pBoiler.fQdot_N_max, pBoilerParam.enumBiomassControl);
            pBoiler.ff_el_Betrieb = Standard_f_el_Betrieb(pBoiler.bf_el_Betrieb_Standard, pBoiler.ff_el_Betrieb, pBoiler.fQdot_N_max, pBoilerParam.enumBiomassControl);
            // Circuit volume is derived from the component geometry, which the standard ratio in
            // the heating calculation also reads.
            pBoiler.fV_HK = Standard_V_HK(pBoiler.bV_HK_Standard, pBoiler.fV_HK, pBoiler.Geometry);
        }

        #endregion
    }
}
