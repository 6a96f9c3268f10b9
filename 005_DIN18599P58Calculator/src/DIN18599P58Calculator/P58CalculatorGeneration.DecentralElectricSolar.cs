/*
 * Computes monthly generation results for decentral fuel, hall, electric and solar heating
 * generators, and for solar, decentral electric and heated-storage DHW generators. Each method
 * casts the component's Generator to its concrete generator type and loops over 12 months. For
 * each month it fills ResultsEnergy.fQ_x, fQ_I_x and fQ_x_aux, and copies delivered heat from the
 * operating data into fQ_outg_g and fQ_outg_h_g or fQ_outg_w_g. The solar methods either use
 * external simulation values capped by monthly demand, or derive an annual yield from collector
 * parameters and spread it over the months with the f_M factors. In the second path
 * Parameter_Solar runs first, because the yield formulas read the eta_0, k_1, k_2, IAM_50, c,
 * slope, orientation and A_c values it fills.
 */
using System;
using System.Linq;

using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;


namespace DIN18599P58Calculator
    {
    /// <summary>
    /// Calculation of generation
    /// </summary>
    internal partial class P58CalculatorGeneration
        {
        #region Heating

        #region Fuel
        /// <summary>
        /// Monthly loss is a fixed fraction of fQ_x_b, chosen by generator type and, for boilers,
        /// by whether sGeneratorAge exceeds 1985. For example, a gas boiler in a chimney with
        /// sGeneratorAge 1990 and fQ_x_b = 1000 gives a loss of 0.34 × 1000 = 340.
        /// </summary>
        protected virtual void Calculate_FuelDecentral_heating(P58HeatGeneratorComponent pGenerator, P5OperatingData pOP)
            {
            // The explicit cast throws InvalidCastException if the component holds a different
            // generator type.
            P5HeatGeneratorFuelDecentral pHeatGeneratorFuelDecentral = (P5HeatGeneratorFuelDecentral)pGenerator.Generator;

            for (short ii = 0; ii < 12; ii++)
                {
                // The switch sits inside the month loop, so an unrecognised type raises the error
                // once per month, twelve times in all.
                switch (pHeatGeneratorFuelDecentral.enumFuelDecentralType)
                    {
                    case (short)P5HeatGeneratorFuelDecentral.enumTypeFuelDecentral.Chimney_oilboiler:       // Oil-fired boiler in chimney
                    case (short)P5HeatGeneratorFuelDecentral.enumTypeFuelDecentral.Chimney_gasboiler:       // Gas-fired boiler in chimney
                        if (pHeatGeneratorFuelDecentral.sGeneratorAge > 1985)       // if construction year greater 1985
                            {
                            pGenerator.ResultsEnergy.fQ_x[ii] = 0.34f * pOP.Monthly[ii].fQ_x_b;
                            }
                        else
                            {
                            pGenerator.ResultsEnergy.fQ_x[ii] = 0.40f * pOP.Monthly[ii].fQ_x_b;
                            }
                        break;
                    case (short)P5HeatGeneratorFuelDecentral.enumTypeFuelDecentral.Wallflame_oilboiler:     // Oil-fired boiler with integrated flue
                        if (pHeatGeneratorFuelDecentral.sGeneratorAge > 1985)       // if construction year greater 1985
                            {
                            pGenerator.ResultsEnergy.fQ_x[ii] = 0.40f * pOP.Monthly[ii].fQ_x_b;
                            }
                        else
                            {
                            pGenerator.ResultsEnergy.fQ_x[ii] = 0.47f * pOP.Monthly[ii].fQ_x_b;
                            }
                        break;
                    case (short)P5HeatGeneratorFuelDecentral.enumTypeFuelDecentral.Oven:            // Tiled stove (design before 1970)
                        pGenerator.ResultsEnergy.fQ_x[ii] = 0.55f * pOP.Monthly[ii].fQ_x_b;
                        break;
                    case (short)P5HeatGeneratorFuelDecentral.enumTypeFuelDecentral.Wood_oven:       // Wood-fired stove with flue gas flap
                        pGenerator.ResultsEnergy.fQ_x[ii] = 0.60f * pOP.Monthly[ii].fQ_x_b;
                        break;
                    // For an unknown type fQ_x of that month is not written and keeps whatever
                    // value it held before.
                    default:
                        this.theAdditionalInterfaces.theEvents.TriggerError(pGenerator.strObjectID, pGenerator.strName, 11, "P58_DataModel_Error_0021",
                                                            "", true);
                        break;
                    }
                // Whatever the type, recoverable and auxiliary energy are zeroed and delivered
                // heating heat is mirrored into both output arrays.
                pGenerator.ResultsEnergy.fQ_I_x[ii] = 0;
                pGenerator.ResultsEnergy.fQ_x_aux[ii] = 0;
                pGenerator.fQ_outg_g[ii] = pOP.Monthly[ii].fQ_x_outg;
                pGenerator.fQ_outg_h_g[ii] = pOP.Monthly[ii].fQ_x_outg;
                }
            return;
            }
        #endregion

        #region Deck hall decentral
        /// <summary>
        /// For none the results stay untouched, and any value not handled by the switch returns
        /// without writing results.
        /// </summary>
        internal protected virtual void Calculate_HallDecentral_heating(P58HeatGeneratorComponent pGenerator, P5OperatingData pOP)
            {
            P5HeatGeneratorHallHeatingDecentral pHS_Hall = (P5HeatGeneratorHallHeatingDecentral)pGenerator.Generator;

            switch (pHS_Hall.enumHallDecentralType)
                {
                case (short)P5HeatGeneratorHallHeatingDecentral.enumTypeHallDecentral.none:
                    break;

                case (short)P5HeatGeneratorHallHeatingDecentral.enumTypeHallDecentral.DirectHallHeating:
                case (short)P5HeatGeneratorHallHeatingDecentral.enumTypeHallDecentral.InductionHallHeating:

                    // pDirekt refers to the same generator object as pHS_Hall, since both come
                    // from the same cast.
                    P5HeatGeneratorHallHeatingDecentral pDirekt = (P5HeatGeneratorHallHeatingDecentral)pGenerator.Generator;
                    // The factor is looked up from the nominal heat output class and stored on the
                    // generator, so it stays visible after the call. The loss then scales
                    // delivered heat fQ_x_outg, not fQ_x_b as in the fuel method.
                    pHS_Hall.ff = this.theAdditionalInterfaces.theP58MethodParameters.Get_f_HallHeating(pDirekt.enumNominalHeatOutput);

                    for (short ii = 0; ii < 12; ii++)
                        {
                        pGenerator.ResultsEnergy.fQ_x[ii] = pHS_Hall.ff * pOP.Monthly[ii].fQ_x_outg;
                        pGenerator.ResultsEnergy.fQ_I_x[ii] = 0;
                        pGenerator.ResultsEnergy.fQ_x_aux[ii] = 0;
                        pGenerator.fQ_outg_g[ii] = pOP.Monthly[ii].fQ_x_outg;
                        pGenerator.fQ_outg_h_g[ii] = pOP.Monthly[ii].fQ_x_outg;
                        }

                    break;
                case (short)P5HeatGeneratorHallHeatingDecentral.enumTypeHallDecentral.Airheater:

                    // The exhaust air flow is taken as 10 times the peak load fQdot_x_max, with
                    // heat capacity 0.361 and exhaust temperature 18. For example, fQdot_x_max 50,
                    // theta_e 3 and t_h_rL 720 give 500 × 0.361 × 15 × 720 / 1000 = 1949.4.
                    pHS_Hall.fV_Abluft_spez = 10 * pOP.fQdot_x_max;
                    pHS_Hall.fc_p_Abluft = 0.361f;
                    pHS_Hall.ftheta_Abluft = 18f;

                    for (short ii = 0; ii < 12; ii++)
                        {
                        // The result is not clamped, so a month with theta_e above 18 yields a
                        // negative loss.
                        pGenerator.ResultsEnergy.fQ_x[ii] = pHS_Hall.fV_Abluft_spez * pHS_Hall.fc_p_Abluft * (pHS_Hall.ftheta_Abluft - pOP.Monthly[ii].ftheta_e) * pOP.Monthly[ii].ft_h_rL / 1000;
                        pGenerator.ResultsEnergy.fQ_I_x[ii] = 0;
                        // Auxiliary energy for the air heater is 0.06 % of fQ_x_b.
                        pGenerator.ResultsEnergy.fQ_x_aux[ii] = 0.0006f * pOP.Monthly[ii].fQ_x_b;
                        pGenerator.fQ_outg_g[ii] = pOP.Monthly[ii].fQ_x_outg;
                        pGenerator.fQ_outg_h_g[ii] = pOP.Monthly[ii].fQ_x_outg;
                        }

                    break;
                default:

                    return;
                }
            }

        #endregion

        #region Electric
        /// <summary>
        /// Direct electric heating writes only fQ_x = 0 and leaves fQ_I_x and fQ_x_aux as they
        /// were. An electric boiler loses 11 % and a heat pump 9 % of delivered heat, for example
        /// 0.11 × 500 = 55. Unlisted types write no results, but the delivered-heat arrays are
        /// still filled.
        /// </summary>
        private void Calculate_Electric_heating(P58HeatGeneratorComponent pGenerator, P5OperatingData pOP)
            {
            P5HeatGeneratorElectric pHS_Electric = (P5HeatGeneratorElectric)pGenerator.Generator;

            for (short ii = 0; ii < 12; ii++)
                {
                switch (pHS_Electric.enumElectricType)
                    {
                    case (short)P5HeatGeneratorElectric.enumTypeElectric.DirectElectricHeating:
                        pGenerator.ResultsEnergy.fQ_x[ii] = 0;
                        break;

                    case (short)P5HeatGeneratorElectric.enumTypeElectric.ElectricBoiler:
                        pGenerator.ResultsEnergy.fQ_x[ii] = 0.11f * pOP.Monthly[ii].fQ_x_outg;
                        pGenerator.ResultsEnergy.fQ_I_x[ii] = 0;
                        pGenerator.ResultsEnergy.fQ_x_aux[ii] = 0;
                        break;

                    case (short)P5HeatGeneratorElectric.enumTypeElectric.ElectricHeatPump:
                        pGenerator.ResultsEnergy.fQ_x[ii] = 0.09f * pOP.Monthly[ii].fQ_x_outg;
                        pGenerator.ResultsEnergy.fQ_I_x[ii] = 0;
                        pGenerator.ResultsEnergy.fQ_x_aux[ii] = 0;
                        break;
                    }

                pGenerator.fQ_outg_g[ii] = pOP.Monthly[ii].fQ_x_outg;
                pGenerator.fQ_outg_h_g[ii] = pOP.Monthly[ii].fQ_x_outg;
                }
            return;
            }
        #endregion

        #region Solar

        /// <summary>
        /// Calculate the solar generator participation for heating
        /// </summary>
        /// <param name="pSolar"></param>
        /// <param name="pOP"></param>
        /// <param name="pBuilding"></param>
        internal protected virtual void Calculate_Solar_heating(P58HeatGeneratorSolarComponent pSolar, P5OperatingData pOP, DIN18599Building pBuilding)
            {
            // The method has two paths: external simulation data when usable, otherwise the
            // standard correlation. A shared final loop then writes results from fQ_h_sol.
            P58HeatGeneratorSolar pGenerator = (P58HeatGeneratorSolar)pSolar.Generator;

            if (pSolar.ExternalDataFromSimulation_Heating != null)
                pSolar.ExternalDataFromSimulation_Heating.AddUp();

            // The external path is taken only if the data exist and their fValue, read after
            // AddUp, is positive.
            if ((pSolar.ExternalDataFromSimulation_Heating != null) && (pSolar.ExternalDataFromSimulation_Heating.fValue > 0))
                {
                for (short ii = 0; ii < 12; ii++)
                    {
                    // Each month's solar share is capped by that month's delivered heat. For
                    // example, external 300 against demand 200 gives 200. DHW values are capped
                    // the same way when external DHW data exist.
                    pSolar.fQ_h_sol[ii] = Math.Min(pSolar.ExternalDataFromSimulation_Heating[ii], pOP.Monthly[ii].fQ_x_outg);
                    if (pSolar.ExternalDataFromSimulation_DHW != null)
                        pSolar.fQ_w_sol[ii] = Math.Min(pSolar.ExternalDataFromSimulation_DHW[ii], pOP.Monthly[ii].fQ_w_outg);
                    }
                }
            else
                {
                int[] iDaysPerMonth = new int[12];
                iDaysPerMonth = Utilities.GetDaysPerMonth();

                // Standard Values
                Parameter_Solar(pSolar, pOP.bIsNonResidential);

                // The reference storage volume is 70 l per m² of collector, so A_c = 10 gives 700
                // l.
                pSolar.fV_sol_ref = pSolar.fA_c * 70;	//Reference volume [l]

                // Specific storage loss is UA per litre: the heating storage alone, or both
                // storages summed for a common storage. For example, (1.5 + 1.0) / (300 + 200) =
                // 0.005. Zero volume or another storage type leaves fUA_s_total unchanged. The
                // linked storages must be non-null here or member access throws
                // NullReferenceException.
                switch (pSolar.enumStorageType)
                    {
                    case (short)P58StorageTypeEnum.Heating:
                        if (pSolar.LinkedStorageHeating.fV_s > 0)
                            {
                            pSolar.fUA_s_total = pSolar.LinkedStorageHeating.fUA_sb_s / pSolar.LinkedStorageHeating.fV_s;
                            }
                        break;
                    case (short)P58StorageTypeEnum.Common:
                        if ((pSolar.LinkedStorageHeating.fV_s + pSolar.LinkedStorageDHW.fV_s) > 0)
                            {
                            pSolar.fUA_s_total = (pSolar.LinkedStorageHeating.fUA_sb_s + pSolar.LinkedStorageDHW.fUA_sb_s) / (pSolar.LinkedStorageHeating.fV_s + pSolar.LinkedStorageDHW.fV_s);
                            }
                        break;
                    }

                // Annual DHW demand comes from the linked DHW unit, which must be set on this
                // path.
                pSolar.fQ_w_outg_a = pSolar.LinkedDHWUnit.OperatingData.fQ_w_outg;

                for (short ii = 1; ii <= 12; ii++)
                    {
                    pSolar.fQ_outg_g[ii - 1] = (float)Math.Max(0, pOP.Monthly[ii - 1].fQ_x_outg + pSolar.LinkedDHWUnit.OperatingData.Monthly[ii - 1].fQ_w_outg);
                    }

                // The DHW share f_K_w is computed annually and per month, for example 3000 / (3000
                // + 9000) = 0.25. Months with zero total get 0. fslr is collector area per unit of
                // total demand. With zero annual demand, f_K_w and fslr keep their previous
                // values.
                if ((pSolar.fQ_w_outg_a + pOP.fQ_x_outg) > 0)
                    {
                    pSolar.f_K_w.fValue = pSolar.fQ_w_outg_a / (pSolar.fQ_w_outg_a + pOP.fQ_x_outg);
                    for (int ii = 0; ii < 12; ii++)
                        {
                        if ((pSolar.LinkedDHWUnit.OperatingData.Monthly[ii].fQ_w_outg + pOP.Monthly[ii].fQ_x_outg) > 0)
                            {
                            pSolar.f_K_w.fValues[ii] = pSolar.LinkedDHWUnit.OperatingData.Monthly[ii].fQ_w_outg / ((pSolar.LinkedDHWUnit.OperatingData.Monthly[ii].fQ_w_outg) + pOP.Monthly[ii].fQ_x_outg);
                            }
                        else
                            {
                            pSolar.f_K_w.fValues[ii] = 0;
                            }
                        }
                    pSolar.fslr = pSolar.fA_c / (pSolar.fQ_w_outg_a + pOP.fQ_x_outg);
                    }

                // fQ_sys is the annual system yield, taken from external input or from a linear
                // collector-parameter formula times A_c. An enumSolarSize other than Standard or
                // Exact leaves fQ_sys unchanged.
                if (pSolar.bQ_sys_ExternalData)
                    {
                    pSolar.fQ_sys = pSolar.fQ_sys_External;
                    }
                else
                    {
                    if (pSolar.enumSolarSize == (short)P58HeatGeneratorSolarComponentEnumSolarSize.Standard)
                        pSolar.fQ_sys = ((199 * pGenerator.feta_0 - 16.3f * pGenerator.fk_1 - 500 * pGenerator.fk_2 + 133 * pGenerator.fIAM_50 - 0.59f * pGenerator.fc - 23.5f) * pSolar.fA_c);
                    else if (pSolar.enumSolarSize == (short)P58HeatGeneratorSolarComponentEnumSolarSize.Exact)
                        pSolar.fQ_sys = ((355 * pGenerator.feta_0 - 26.8f * pGenerator.fk_1 - 992 * pGenerator.fk_2 + 221 * pGenerator.fIAM_50 - 0.655f * pGenerator.fc) * pSolar.fA_c);
                    }
                // Standard looks ff_slr up from fslr and the annual DHW share. Exact uses a log
                // formula, for example fslr 0.000833 gives ln ≈ −7.09 and ff_slr ≈ −2.9 + 4.25 =
                // 1.35. fslr = 0 makes Math.Log return negative infinity, so ff_slr becomes
                // positive infinity.
                if (pSolar.enumSolarSize == (short)P58HeatGeneratorSolarComponentEnumSolarSize.Standard)
                    pSolar.ff_slr = theAdditionalInterfaces.theP58MethodParameters.Get_f_slr(pSolar.fslr, pSolar.f_K_w.fValue);
                else if (pSolar.enumSolarSize == (short)P58HeatGeneratorSolarComponentEnumSolarSize.Exact)
                    pSolar.ff_slr = -2.9f - 0.6f * (float)Math.Log(pSolar.fslr);

                // Hilfsgrößen Leitungsverlust
                if (pSolar.enumSolarSize == (short)P58HeatGeneratorSolarComponentEnumSolarSize.Standard)
                    {
                    // The storage loss ratio compares UA per litre (divided by 1000) with a
                    // reference term built from annual DHW demand and the reference volume.
                    // ff_s_loss then falls by 0.07 per unit of that ratio from 1.07.
                    pSolar.fR_s_loss = pSolar.fUA_s_total / 1000f / ((0.0447f * (float)(Math.Sqrt(pSolar.fQ_w_outg_a)) + 0.14f * (float)Math.Sqrt(pSolar.fV_sol_ref)) / (0.10187f * (pSolar.fQ_w_outg_a) + pSolar.fV_sol_ref));
                    pSolar.ff_s_loss = 1.07f - (0.07f * pSolar.fR_s_loss);
                    }
                else if (pSolar.enumSolarSize == (short)P58HeatGeneratorSolarComponentEnumSolarSize.Exact)
                    pSolar.ff_s_loss = 1;

                // This factor is looked up from collector slope and orientation with the P5 table.
                pSolar.ff_NA = theAdditionalInterfaces.theP58MethodParameters.Get_f_NA_P5(pSolar.fSlope, pSolar.fOrientation);

                // ftheta_h is the mean of flow and return design temperatures, for example (55 +
                // 45) / 2 = 50. It feeds the temperature factor lookup together with fslr.
                pSolar.ftheta_h = (pOP.Configuration.ftheta_VA + pOP.Configuration.ftheta_RA) / 2f;
                pSolar.ff_h_T = theAdditionalInterfaces.theP58MethodParameters.Get_f_h_T(pSolar.ftheta_h, pSolar.fslr);

                // The annual collector yield is the product of all five factors, and the next line
                // clamps it at zero.
                pSolar.fQ_K_sol_a = (pSolar.fQ_sys * pSolar.ff_NA * pSolar.ff_slr * pSolar.ff_s_loss * pSolar.ff_h_T);
                pSolar.fQ_K_sol_a = (float)Math.Max(0, pSolar.fQ_K_sol_a);

                // Monthly yield is the annual yield times the P5 distribution factor f_M. It is
                // split by the monthly DHW share, so fQ_w_sol + fQ_h_sol equals fQ_K_sol each
                // month.
                pSolar.ff_M.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_f_M_P5());
                for (int ii = 0; ii < 12; ii++)
                    {
                    pSolar.fQ_K_sol[ii] = (pSolar.ff_M[ii] * pSolar.fQ_K_sol_a);
                    pSolar.fQ_w_sol[ii] = pSolar.fQ_K_sol[ii] * pSolar.f_K_w.fValues[ii];
                    pSolar.fQ_h_sol[ii] = pSolar.fQ_K_sol[ii] * (1 - pSolar.f_K_w.fValues[ii]);
                    }
                }

            // Both paths end here: fQ_x holds the solar heating contribution and the delivered
            // arrays reflect heating and DHW demand. Auxiliary energy is either 5 % of solar heat,
            // or 0.001 × pump power × run time, for example 0.001 × 50 × 200 = 10.
            for (short ii = 1; ii <= 12; ii++)
                {
                pSolar.ResultsEnergy.fQ_x[ii - 1] = pSolar.fQ_h_sol[ii - 1];
                pSolar.fQ_outg_g[ii - 1] = pOP.Monthly[ii - 1].fQ_x_outg;
                pSolar.fQ_outg_h_g[ii - 1] = pOP.Monthly[ii - 1].fQ_x_outg;
                pSolar.fQ_outg_w_g[ii - 1] = pOP.Monthly[ii - 1].fQ_w_outg;
                if (pGenerator.bQ_w_g_aux_Standard == true)
                    {
                    pSolar.ResultsEnergy.fQ_x_aux[ii - 1] = 0.05f * pSolar.fQ_h_sol[ii - 1];
                    }
                else
                    {
                    pSolar.ResultsEnergy.fQ_x_aux[ii - 1] = 0.0010f * pSolar.fP_P_sol * pSolar.ft_P_sol[ii - 1];

                    }
                }
            return;
            }

        #endregion

        #endregion


        #region DHW

        /// <summary>
        /// Calculate the solar generator participation for DHW
        /// </summary>
        /// <param name="pSolar"></param>
        /// <param name="pOP"></param>
        /// <param name="pBuilding"></param>
        /// <param name="bCombinedHeatingDHW"></param>
        internal protected virtual void Calculate_Solar_DHW(P58HeatGeneratorSolarComponent pSolar, P8OperatingData pOP, DIN18599Building pBuilding, bool bCombinedHeatingDHW = false)
            {
            // The DHW method has the same two-path structure as the heating method but uses P8
            // operating data, DHW-specific coefficients and the DHW storage.
            P58HeatGeneratorSolar pGenerator = (P58HeatGeneratorSolar)pSolar.Generator;

            if (pSolar.ExternalDataFromSimulation_DHW != null)
                pSolar.ExternalDataFromSimulation_DHW.AddUp();

            // In the external path each month's solar DHW share is capped by that month's
            // delivered DHW heat.
            if ((pSolar.ExternalDataFromSimulation_DHW != null) && (pSolar.ExternalDataFromSimulation_DHW.fValue > 0))
                {
                for (short ii = 0; ii < 12; ii++)
                    pSolar.fQ_w_sol[ii] = Math.Min(pSolar.ExternalDataFromSimulation_DHW[ii], pOP.Monthly[ii].fQ_w_outg);

                }
            else
                {
                int[] iDaysPerMonth = new int[12];
                iDaysPerMonth = Utilities.GetDaysPerMonth();

                // Standard Storage for Information
                P58StorageComponent TheStorage = pSolar.LinkedStorageDHW;

                // Collector parameters and A_c are filled before the yield formula reads them,
                // with the flag set to true.
                Parameter_Solar(pSolar, true);

                if (pSolar.bQ_sys_ExternalData)
                    {
                    pSolar.fQ_sys = pSolar.fQ_sys_External;
                    }
                else
                    {
                    // The Standard DHW coefficients differ from the heating ones (271 vs 199,
                    // constant −20.7), while the Exact formula is the same in both methods.
                    if (pSolar.enumSolarSize == (short)P58HeatGeneratorSolarComponentEnumSolarSize.Standard)
                        pSolar.fQ_sys = ((271 * pGenerator.feta_0 - 18.8f * pGenerator.fk_1 - 653 * pGenerator.fk_2 + 172 * pGenerator.fIAM_50 - 0.792f * pGenerator.fc - 20.7f) * pSolar.fA_c);
                    else if (pSolar.enumSolarSize == (short)P58HeatGeneratorSolarComponentEnumSolarSize.Exact)
                        pSolar.fQ_sys = ((355 * pGenerator.feta_0 - 26.8f * pGenerator.fk_1 - 992 * pGenerator.fk_2 + 221 * pGenerator.fIAM_50 - 0.655f * pGenerator.fc) * pSolar.fA_c);
                    }

                // Jahresdaten min. 12 Monate
                // hier mittlerer Wert 
                if (pSolar.enumSolarSize == (short)P58HeatGeneratorSolarComponentEnumSolarSize.Standard)
                    {
                    // ff_slr is written only for positive annual DHW demand and otherwise keeps
                    // its previous value. For example, A_c 6 and demand 3000 give ln(0.002) ≈
                    // −6.215 and ff_slr ≈ −2.73 + 3.73 = 1.0.
                    if (pOP.fQ_w_outg > 0)
                        pSolar.ff_slr = -2.73f - 0.6f * (float)Math.Log(pSolar.fA_c / pOP.fQ_w_outg);

                    // The auxiliary volume factor drops with auxiliary volume per demand, for
                    // example 1.12 − 2.36 × 150 / 3000 = 1.002. Without an auxiliary volume it
                    // stays at 1.12.
                    if (TheStorage.fV_s_aux > 0)
                        pSolar.ff_s_V_aux = 1.12f - 2.36f * TheStorage.fV_s_aux / pOP.fQ_w_outg;
                    else
                        pSolar.ff_s_V_aux = 1.12f;

                    // Auxiliary Value: Solar storages
                    if (pOP.fQ_w_outg * TheStorage.fV_s_aux > 0)
                        pSolar.ff_s_loss = 1.22f - 0.464f * (float)Math.Sqrt(pOP.fQ_w_outg) * TheStorage.fq_B_s / TheStorage.fV_s_aux;
                    else
                        pSolar.ff_s_loss = 1.22f;

                    }
                else if (pSolar.enumSolarSize == (short)P58HeatGeneratorSolarComponentEnumSolarSize.Exact)
                    {
                    // Exact sizing writes no storage corrections: both factors are set to 1.
                    if (pOP.fQ_w_outg > 0)
                        {
                        pSolar.ff_slr = -2.9f - 0.6f * (float)Math.Log(pSolar.fA_c / pOP.fQ_w_outg);
                        }

                    pSolar.ff_s_V_aux = 1;
                    pSolar.ff_s_loss = 1;
                    }

                // Empirical value:
                if ((pOP.ft_nutz_d * (TheStorage.ftheta_w_m - TheStorage.ftheta_k) * TheStorage.feta_s) > 0)
                    {
                    pSolar.fV_Re_f = (pOP.fQ_w_b_d * 0.95f * 860) / (pOP.ft_nutz_d * (TheStorage.ftheta_w_m - TheStorage.ftheta_k) * TheStorage.feta_s);
                    }

                // This factor is looked up from collector slope and orientation with the P8 table,
                // not the P5 one used for heating.
                pSolar.ff_NA = theAdditionalInterfaces.theP58MethodParameters.Get_f_NA_P8(pSolar.fSlope, pSolar.fOrientation);

                //annual need of generation of "DHW generations controlled for solar participation
                pSolar.fQ_w_s_a = 0;
                // The annual storage term sums the linked DHW storage's monthly fQ_x. Those
                // storage results therefore need to be computed before this method runs.
                for (short ii = 0; ii < 12; ii++)
                    pSolar.fQ_w_s_a += TheStorage.ResultsEnergy.fQ_x[ii];

                // The annual solar DHW contribution is the factor product plus the storage term,
                // clamped at zero on the next line.
                pSolar.fQ_w_sol_a = (pSolar.fQ_sys * pSolar.ff_NA * pSolar.ff_slr * pSolar.ff_s_V_aux * pSolar.ff_s_loss) + pSolar.fQ_w_s_a;
                pSolar.fQ_w_sol_a = (float)Math.Max(0, pSolar.fQ_w_sol_a);

                // The annual value is spread over the months with the P8 distribution factors.
                pSolar.ff_M.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_f_M_P8());
                for (int ii = 0; ii < 12; ii++)
                    {
                    pSolar.fQ_w_sol[ii] = pSolar.ff_M[ii] * pSolar.fQ_w_sol_a;
                    }
                }

            // Results and auxiliary energy follow the same rules as the heating final loop, here
            // based on fQ_w_sol.
            for (short ii = 1; ii <= 12; ii++)
                {
                pSolar.ResultsEnergy.fQ_x[ii - 1] = pSolar.fQ_w_sol[ii - 1];
                pSolar.fQ_outg_g[ii - 1] = pOP.Monthly[ii - 1].fQ_w_outg;
                pSolar.fQ_outg_w_g[ii - 1] = pOP.Monthly[ii - 1].fQ_w_outg;
                if (pGenerator.bQ_w_g_aux_Standard == true)
                    pSolar.ResultsEnergy.fQ_x_aux[ii - 1] = (float)0.05 * pSolar.fQ_w_sol[ii - 1];
                else
                    pSolar.ResultsEnergy.fQ_x_aux[ii - 1] = (float)0.0010 * pSolar.fP_P_sol * pSolar.ft_P_sol[ii - 1];
                }

            return;
            }

        #endregion

        /// <summary>
        /// Special parameters for solar generation
        /// </summary>
        /// <param name="pSolar"></param>
        /// <param name="pIsNonResidential">Flag if it is non-residential building --> in that case use other A_c</param>
        protected internal void Parameter_Solar(P58HeatGeneratorSolarComponent pSolar, bool pIsNonResidential)
            {
            // Each Standard_* helper receives the standard flag and the current value, and its
            // return value is written back to the same field. A_c also depends on collector type,
            // geometry and the residential flag. An A_c of 0.001 or less raises error 31 only when
            // an event sink exists, and the method returns normally either way.
            P58HeatGeneratorSolar pGenerator = (P58HeatGeneratorSolar)pSolar.Generator;

            // k1 und k2 section coefficients and influence coefficient called here (Table P52.XI in 18599-5 not needed)  
            pGenerator.feta_0 = Standard_eta_0(pGenerator.beta_0_Standard, pGenerator.feta_0, pGenerator.enumCollectorType, pGenerator.sGeneratorAge);
            pGenerator.fk_1 = Standard_k_1(pGenerator.bk_1_Standard, pGenerator.fk_1, pGenerator.enumCollectorType, pGenerator.sGeneratorAge);
            pGenerator.fk_2 = Standard_k_2(pGenerator.bk_2_Standard, pGenerator.fk_2, pGenerator.enumCollectorType, pGenerator.sGeneratorAge);
            pGenerator.fIAM_50 = Standard_IAM_50(pGenerator.bIAM_50_Standard, pGenerator.fIAM_50, pGenerator.enumCollectorType);
            pGenerator.fc = Standard_c(pGenerator.bc_Standard, pGenerator.fc, pGenerator.enumCollectorType);

            pSolar.fSlope = Standard_Slope(pSolar.bSlope_Standard, pSolar.fSlope);
            pSolar.fOrientation = Standard_Orientation(pSolar.bOrientation_Standard, pSolar.fOrientation);
            pSolar.fA_c = Standard_A_c(pSolar.bA_c_Standard, pSolar.fA_c, pGenerator.enumCollectorType, pSolar.Geometry, pIsNonResidential);

            if (pSolar.fA_c <= 0.001)
                {
                if (this.theAdditionalInterfaces.theEvents != null)
                    this.theAdditionalInterfaces.theEvents.TriggerError(pSolar.strObjectID, pSolar.strName, (short)31, "P58_Calculator_Error_0009",
                                                        "Solaranlage: Kollektorfläche A_c nicht angegeben, notwendig für Berechnung.", true);
                }
            }

        #region DHW

        /// <summary>
        /// Calculate decentral electrical generator participation for DHW
        /// </summary>
        /// <param name="pGenerator"></param>
        /// <param name="pOP"></param>
        protected internal virtual void Calculate_Electric_DHW(P58HeatGeneratorComponent pGenerator, P8OperatingData pOP)
            {
            // The DHW loss is zero for sGeneratorAge above 1980, otherwise 1 % of delivered DHW
            // heat, for example 0.01 × 400 = 4. Recoverable and auxiliary energy are always zero.
            for (int ii = 0; ii < 12; ii++)
                {
                if (pGenerator.Generator.sGeneratorAge > 1980)
                    pGenerator.ResultsEnergy.fQ_x[ii] = 0;
                else
                    pGenerator.ResultsEnergy.fQ_x[ii] = 0.01f * pOP.Monthly[ii].fQ_w_outg;

                pGenerator.ResultsEnergy.fQ_I_x[ii] = 0;
                pGenerator.ResultsEnergy.fQ_x_aux[ii] = 0;
                pGenerator.fQ_outg_g[ii] = pOP.Monthly[ii].fQ_w_outg;
                pGenerator.fQ_outg_w_g[ii] = pOP.Monthly[ii].fQ_w_outg;
                }
            return;
            }

        /// <summary>
        /// The daily full-load loss is (f_HsHi − eta) / eta × Q / d, so the monthly loss simplifies
        /// to (f_HsHi − eta) / eta × Q. For example, f 1.11, eta 0.9 and Q 300 give 0.21 / 0.9 ×
        /// 300 = 70. The whole loss is also recorded as recoverable.
        /// </summary>
        private void Calculate_HeatedStorage_DHW(DIN18599DataModel.P58HeatingDHWSystems.P8DHWGeneratorHeatedStorageComponent pGenerator,
                                                                                P8OperatingData pOP, DIN18599Building pBuilding)
            {
            P8DHWGeneratorHeatedStorage pDHWHeatedStorage = (P8DHWGeneratorHeatedStorage)pGenerator.Generator;

            // The storage is located through the parent DHW unit and the linked storage ID. Its
            // volume feeds the standard nominal heat output.
            P58StorageComponent pStorage = pBuilding.GetUnitDHW(pGenerator.strParentUnitID).GetStorage(pGenerator.strLinkedStorageID);

            pGenerator.fQdot_N = Standard_Qdot_N_HeatedStorage(pGenerator.bQdot_N_Standard, pGenerator.fQdot_N, pStorage.fV_s);
            pDHWHeatedStorage.feta_k_100 = Standard_eta_k_100_HeatedStorage(pDHWHeatedStorage.beta_k_100_Standard, pDHWHeatedStorage.feta_k_100);

            for (int ii = 0; ii < 12; ii++)
                {
                // When eta or fd_nutz is zero, fQ_w_g_100 for that month keeps its previous value,
                // and the loss on the next line is built from it.
                if (pDHWHeatedStorage.feta_k_100 * pOP.Monthly[ii].fd_nutz > 0)
                    {
                    pGenerator.fQ_w_g_100[ii] = (pGenerator.ff_HsHi - pDHWHeatedStorage.feta_k_100) / pDHWHeatedStorage.feta_k_100 * pOP.Monthly[ii].fQ_w_outg / pOP.Monthly[ii].fd_nutz;
                    }
                pGenerator.ResultsEnergy.fQ_x[ii] = pGenerator.fQ_w_g_100[ii] * pOP.Monthly[ii].fd_nutz;
                pGenerator.ResultsEnergy.fQ_I_x[ii] = pGenerator.ResultsEnergy.fQ_x[ii];
                pGenerator.ResultsEnergy.fQ_x_aux[ii] = 0;
                pGenerator.fQ_outg_g[ii] = pOP.Monthly[ii].fQ_w_outg;
                pGenerator.fQ_outg_w_g[ii] = pOP.Monthly[ii].fQ_w_outg;
                }
            }

        #endregion
        }
    }
