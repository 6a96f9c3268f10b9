/*
 * Supplies default ("standard") values for a heat generation calculation, and derives collector
 * area, heat pump temperature corrections and sorption heat pump efficiency curves. Most methods
 * share one shape: a boolean flag chooses between a value computed from the generator's type,
 * rated power or age and the value passed in unchanged. Several methods override hooks of the
 * P58CalculatorGeneration base. ApplySolarParameters combines base standard methods with
 * CalculateCollectorArea to fill a solar collector in place. Problems are reported through
 * theAdditionalInterfaces.theEvents only when that event sink is not null, and the affected result
 * is then 0 or left as computed.
 */
using DIN18599DataModel;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using System;
using System.Linq;

namespace DIN18599P58Calculator
{
    internal partial class GenerationCalculator
        : P58CalculatorGeneration
    {
        #region Standardwerte

        /// <summary>
        /// Returns (b + c·Qdot_N^d)/1000, with the three coefficients picked from the boiler type,
        /// subtype and burner or blower type. When pStandard is false, the entered pP_aux_pl is
        /// returned unchanged.
        /// </summary>
        protected internal override float Standard_P_aux_pl(bool pStandard, float pP_aux_pl, short pType, short pTypeAdditional, short pGeneratorAge, float pQdot_N, short pCondensingBurnerType, short pBiomassBurnerType, bool pBiomassBoilerAutomaticNoBufferStorage)
        {
            // These defaults (b=0, c=15, d=0.48) stay in force for any combination the switch does
            // not set explicitly. One case is a StandardLowTemperature boiler whose subtype is not
            // one of the three listed below.
            double b = 0;
            double c = 15;
            double d = 0.48;
            if (pStandard)
            {
                P58Enums.HgBoilerType tBoilerType = (P58Enums.HgBoilerType)pType;
                switch (tBoilerType)
                {
                    case P58Enums.HgBoilerType.StandardLowTemperature:
                        {
                            P58Enums.HgStandardLowTemperatureBoilerType tLowTemperatureBoilerType = (P58Enums.HgStandardLowTemperatureBoilerType)pTypeAdditional;
                            if (
                                (tLowTemperatureBoilerType == P58Enums.HgStandardLowTemperatureBoilerType.ConventionalVerticalFlueGasPipeOrVentilator) ||
                                (tLowTemperatureBoilerType == P58Enums.HgStandardLowTemperatureBoilerType.BoilerWithHorizontalFlueGasPipeAndBuiltInTemperatureControl) ||
                                (tLowTemperatureBoilerType == P58Enums.HgStandardLowTemperatureBoilerType.FanBoilerCoaxialOrNoTemperatureControl)
                                )
                            {
                                // The burner enum comes from pCondensingBurnerType even in this
                                // low-temperature branch; a burner value not listed keeps the
                                // defaults.
                                P58Enums.HceBurnerType tBurnerType = (P58Enums.HceBurnerType)pCondensingBurnerType;
                                switch (tBurnerType)
                                {
                                    case P58Enums.HceBurnerType.OnOff:
                                        {
                                            // With d=1 the result is linear in power. For example,
                                            // Qdot_N=100 gives (20+0.1·100)/1000=0.03, and
                                            // Qdot_N=300 takes the other branch:
                                            // (40+0.2·300)/1000=0.1.
                                            if (pQdot_N < 250)
                                            {
                                                b = 20;
                                                c = 10f / 100;
                                                d = 1;
                                            }
                                            else
                                            {
                                                b = 40;
                                                c = 20f / 100;
                                                d = 1;
                                            }
                                            break;
                                        }
                                    case P58Enums.HceBurnerType.TwoStageModulating:
                                        {
                                            b = 0;
                                            c = 15;
                                            d = 0.48;
                                            break;
                                        }
                                }
                            }
                            break;
                        }
                    case P58Enums.HgBoilerType.Biomass:
                        {
                            // Every biomass case uses d=1, so the result is b plus a linear term.
                            // For example, a pellet on/off unit at Qdot_N=50 gives
                            // (0+1.8·50)/1000=0.09. An unlisted blower type keeps the defaults.
                            switch ((P58Enums.HgBiomassBlowerType)pBiomassBurnerType)
                            {
                                case P58Enums.HgBiomassBlowerType.PelletOn_Off:
                                case P58Enums.HgBiomassBlowerType.WoodChipsOn_Off:
                                    {
                                        b = 0;
                                        c = 18f / 10f;
                                        d = 1;
                                        break;
                                    }
                                case P58Enums.HgBiomassBlowerType.HighPressureFanOn_Off:
                                case P58Enums.HgBiomassBlowerType.HighPressureFanModulating:
                                    {
                                        b = 20;
                                        c = 20f / 10f;
                                        d = 1;
                                        break;
                                    }
                                case P58Enums.HgBiomassBlowerType.LowPressureFanModulating:
                                    {
                                        b = 0;
                                        c = 18f / 10f;
                                        d = 1;
                                        break;
                                    }
                            }
                            break;
                        }
                    case P58Enums.HgBoilerType.Condensing:
                        {
                            b = 0;
                            c = 15;
                            d = 0.48;
                            break;
                        }
                    // With c=0 and d=0 the power term is 0·Qdot_N^0. Math.Pow(x,0) is 1 even for
                    // x=0, so the result is a flat 15/1000=0.015 whatever the rated power.
                    case P58Enums.HgBoilerType.NonCondensing:
                        {
                            b = 15;
                            c = 0;
                            d = 0;
                            break;
                        }
                    case P58Enums.HgBoilerType.StoveWithBoiler:
                    case P58Enums.HgBoilerType.StoveWithBoilerCirculatoryWaterHeating:
                        {
                            b = 0;
                            c = 15;
                            d = 0.48;
                            break;
                        }
                    case P58Enums.HgBoilerType.StoveWithHeatingInserted:
                        {
                            // pTypeAdditional is read with the same subtype enum as the
                            // low-temperature branch. The thresholds and coefficients mirror the
                            // on/off burner case above, and an unlisted subtype keeps the
                            // defaults.
                            P58Enums.HgStandardLowTemperatureBoilerType tLowTemperatureBoilerType = (P58Enums.HgStandardLowTemperatureBoilerType)pTypeAdditional;
                            switch (tLowTemperatureBoilerType)
                            {
                                case P58Enums.HgStandardLowTemperatureBoilerType.NonCondensing_CentralHeatingBoilerToConnectTheHeatingGeneratingInsert:
                                    {
                                        if (pQdot_N < 250)
                                        {
                                            b = 20;
                                            c = 10f / 100;
                                            d = 1;
                                        }
                                        else
                                        {
                                            b = 40;
                                            c = 20f / 100;
                                            d = 1;
                                        }
                                        break;
                                    }
                                case P58Enums.HgStandardLowTemperatureBoilerType.StandardLowTemperatureBoilerWithTwoStageModulatingGasBurnerOrPressureFan:
                                case P58Enums.HgStandardLowTemperatureBoilerType.FanBoiler:
                                    {
                                        b = 0;
                                        c = 15;
                                        d = 0.48;
                                        break;
                                    }
                            }
                            break;
                        }
                    case P58Enums.HgBoilerType.CogenerationChp:
                        {
                            b = 0;
                            c = 15;
                            d = 0.48;
                            break;
                        }
                    default:
                        {
                            b = 0;
                            c = 15;
                            d = 0.48;
                            break;
                        }
                }
                // Computed in double and then cast to float. For the defaults at Qdot_N=100:
                // 100^0.48≈9.12, times 15 ≈136.8, divided by 1000 ≈0.137.
                float tP_aux_pl = (float)(b + c * Math.Pow(pQdot_N, d)) / 1000f;

                return tP_aux_pl;
            }
            else
            {
                // nicht Standard 
                return pP_aux_pl;
            }
        }

        /// <summary>
        /// The standard value depends first on pElectricBoilerControl, then on the biomass blower
        /// type, then on generator age and type. When pStandard is false, the entered pP_aux_SB is
        /// returned.
        /// </summary>
        protected internal override float Standard_P_aux_SB(bool pStandard, float pP_aux_SB, bool pElectricBoilerControl, short pGeneratorAge, float pQdot_N, short pType, short pBiomassBurnerType)
        {
            if (pStandard)
            {
                // Without electric boiler control the standard value is 0 for every generator
                // type.
                if (pElectricBoilerControl)
                {
                    if (pType == (short)P58Enums.HgBoilerType.Biomass)
                    {
                        // For example, a pellet unit at Qdot_N=20 gives (0.2·20+5)/1000=0.009. A
                        // blower type not listed leaves the switch without returning, so control
                        // falls through to the final return of pP_aux_SB.
                        switch ((P58Enums.HgBiomassBlowerType)pBiomassBurnerType)
                        {
                            case P58Enums.HgBiomassBlowerType.PelletOn_Off:
                            case P58Enums.HgBiomassBlowerType.WoodChipsOn_Off:
                                {
                                    return (0.2f * pQdot_N + 5f) / 1000;

                                }
                            case P58Enums.HgBiomassBlowerType.HighPressureFanOn_Off:
                            case P58Enums.HgBiomassBlowerType.HighPressureFanModulating:
                                {
                                    return (0.1f * pQdot_N + 15f) / 1000;
                                }
                            case P58Enums.HgBiomassBlowerType.LowPressureFanModulating:
                                {
                                    return (0.2f * pQdot_N + 5f) / 1000;
                                }
                        }
                    }
                    else if (pGeneratorAge >= 1994)
                    {
                        // Any non-biomass generator aged 1994 or later gets 0.015, so the
                        // condensing check below only separates older generators.
                        return 15f / 1000;
                    }
                    else if (pType == (short)P58Enums.HgBoilerType.Condensing)
                    {
                        return 20f / 1000;
                    }
                    else
                    {
                        return 15f / 1000;
                    }
                }
                else
                {
                    return 0;
                }
            }
            // Reached when pStandard is false or through the biomass fall-through above.
            return pP_aux_SB;
        }

        /// <summary>
        /// Resolves the solar generator and collector fields in place. Collector performance values
        /// come first, then slope and orientation, and the area comes last because only it is
        /// checked for a usable result.
        /// </summary>
        protected void ApplySolarParameters(P58HeatGeneratorSolarComponent pCollector, bool pStandard, bool pEasyMode, float pVWHSPerimeter, float pVWHSArea)
        {
            P58HeatGeneratorSolar tCollector = (P58HeatGeneratorSolar)pCollector.Generator;
            // Each call takes the field's own standard flag and current value and writes the
            // result back over that field. Non-standard fields therefore keep what they had.
            tCollector.feta_0 = base.Standard_eta_0(tCollector.beta_0_Standard, tCollector.feta_0, tCollector.enumCollectorType, tCollector.sGeneratorAge);
            tCollector.fk_1 = base.Standard_k_1(tCollector.bk_1_Standard, tCollector.fk_1, tCollector.enumCollectorType, tCollector.sGeneratorAge);
            tCollector.fk_2 = base.Standard_k_2(tCollector.bk_2_Standard, tCollector.fk_2, tCollector.enumCollectorType, tCollector.sGeneratorAge);
            tCollector.fIAM_50 = base.Standard_IAM_50(tCollector.bIAM_50_Standard, tCollector.fIAM_50, tCollector.enumCollectorType);
            tCollector.fc = base.Standard_c(tCollector.bc_Standard, tCollector.fc, tCollector.enumCollectorType);

            // Slope and orientation live on the component rather than the generator.
            // Standard_Orientation resolves to this class's override.
            pCollector.fSlope = base.Standard_Slope(pCollector.bSlope_Standard, pCollector.fSlope);
            pCollector.fOrientation = Standard_Orientation(pCollector.bOrientation_Standard, pCollector.fOrientation);
            // pStandard is passed in the pOldCollector position, so it picks the coefficient set.
            // bA_c_Standard decides whether the area is computed at all.
            pCollector.fA_c = CalculateCollectorArea(pCollector.bA_c_Standard, pCollector.fA_c, tCollector.enumCollectorType, pCollector.Geometry, pEasyMode, pStandard, pVWHSPerimeter, pVWHSArea);
            // Areas up to 0.001 count as missing. The error is raised, but the method returns
            // normally with fA_c left as computed.
            if (pCollector.fA_c <= 0.001)
            {
                if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(pCollector.strObjectID, pCollector.strName, 31, "P58_Calculator_Error_0009", "Solaranlage: Kollektorfläche A_c nicht angegeben, notwendig für Berechnung.", true);
                }
            }
        }

        /// <summary>
        /// Uses the first DHW bin as reference and computes monthly Carnot correction factors from
        /// it. These scale the reference COP and output capacity into the per-month single and
        /// combined results of pHeatPump.binDHW.
        /// </summary>
        protected internal override void CalculateCorrectionWithFixedExergeticEfficiency(P58HeatGeneratorHeatPumpComponent pHeatPump, float pQdot_w_max)
        {
            P58HeatGeneratorHeatPump tHPParameters = (P58HeatGeneratorHeatPump)pHeatPump.Generator;

            // The DHW sink temperature is the lower of the heat pump's upper temperature limit and
            // the storage temperature.
            float theta_w_m_storage = theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m_storage();
            float theta_k = theAdditionalInterfaces.theP58MethodParameters.Get_theta_k();
            float ftheta_upper_hp = ((P58HeatGeneratorHeatPump)pHeatPump.Generator).ftheta_upper_hp;

            P58ResultsHeatPumpPerBinDHW tResults = pHeatPump.binDHW;
            // Only bin 0 of DHW data is read; its sink, source, COP and capacity serve as
            // reference for all twelve months.
            P58HeatGeneratorHeatPumpDataPerBin tHPParametersPart = (P58HeatGeneratorHeatPumpDataPerBin)tHPParameters.DataPerBinDHW[0];

            // The bin-0 sink must exceed its source. Otherwise this Carnot COP is 0, and the float
            // division into ff_T_g_i yields infinity or NaN.
            pHeatPump.fCOP_C_standard_g_i = this.CalculateCarnotCop(tHPParametersPart.ftheta_sink_i, tHPParametersPart.ftheta_source_i);

            for (short i = 0; i < 12; i++)
            {
                // Enforces a temperature lift of at least 10 K. For example, with sink 50 and
                // source 45 the Carnot COP is taken for 55 and 45: 328.15/10≈32.8, instead of for
                // a 5 K lift.
                if (Math.Min(ftheta_upper_hp, theta_w_m_storage) - tResults.ftheta_source_i[i] >= 10)
                {
                    tResults.fCOP_C_eff_g_i[i] = this.CalculateCarnotCop(Math.Min(ftheta_upper_hp, theta_w_m_storage), tResults.ftheta_source_i[i]);
                }
                else
                {
                    tResults.fCOP_C_eff_g_i[i] = this.CalculateCarnotCop(tResults.ftheta_source_i[i] + 10, tResults.ftheta_source_i[i]);
                }
                // ff_T_g_i is the ratio of the monthly to the reference Carnot COP. The same
                // factor scales both the COP and the capacity below.
                tResults.ff_T_g_i[i] = tResults.fCOP_C_eff_g_i[i] / pHeatPump.fCOP_C_standard_g_i;

                tResults.fCOP_sin_i[i] = tHPParametersPart.fCOP_w_t_i * tResults.ff_T_g_i[i];

                // Relative capacity values are multiplied by pQdot_w_max to become absolute;
                // absolute ones are used as stored.
                if (tHPParameters.bOutputCapacityIsRelative)
                {
                    tResults.P_gen_sng[i] = tHPParametersPart.fPhi_g_rel_i * tResults.ff_T_g_i[i] * pQdot_w_max;
                }
                else
                {
                    tResults.P_gen_sng[i] = tHPParametersPart.fPhi_g_rel_i * tResults.ff_T_g_i[i];
                }
                // Combined results are copied from the single-operation ones. Each heat output is
                // capacity times COP.
                tResults.P_gen_combi[i] = tResults.P_gen_sng[i];
                tResults.fCOP_combi_i[i] = tResults.fCOP_sin_i[i];
                tResults.Phi_gen_combi_corr[i] = tResults.P_gen_combi[i] * tResults.fCOP_combi_i[i];
                tResults.Phi_gen_sng_corr[i] = tResults.P_gen_sng[i] * tResults.fCOP_sin_i[i];
            }
        }

        protected float CalculatePlaceholderFactor(float pValue1, float pValue2, float pValue3, float pValue4, float pValue5)
        {
            return 0;
        }

        protected float CalculateCarnotCop(float pTheta_sink, float pTheta_source)
        {
            // This calculation returns the Left Hand Side of DIN/TR4108-6 Equation (G.41)

            // The calculation returns 0 when temperature_hot = temperature_cold because the equation requires division by zero.
            if (pTheta_sink > pTheta_source)
            {
                // Sink temperature is turned from Celsius to kelvin by adding 273.15; the
                // difference is the same in either scale. For example, sink 50 and source 10 give
                // 323.15/40≈8.08. A sink below the source also returns 0.
                return (pTheta_sink + 273.15f) / (pTheta_sink - pTheta_source);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Computes a standard collector area from a power law of floor area, or returns pA_c when
        /// pStandard is false. Unlisted collector types give 0.
        /// </summary>
        public float CalculateCollectorArea(bool pStandard, float pA_c, short pCollectorType, P0Geometry pGeometry, bool pEasyMode, bool pOldCollector, float VWHSPerimeter, float VWHSArea)
        {
            float tA_c = 0;
            if (pStandard)
            {
                // Easy mode replaces net floor area with VWHSPerimeter·VWHSArea/15 but uses the
                // same coefficients as the old-collector branch below.
                if (pEasyMode)
                {
                    if (pOldCollector)
                    {
                        switch (pCollectorType)
                        {
                            case (short)P58Enums.HgCollectorType.FlatPlateLiquidAntiReflectionGlazing:
                                {
                                    // For example, VWHSPerimeter·VWHSArea=1500 gives 100,
                                    // 100^0.8≈39.81, and 0.095·39.81≈3.78.
                                    tA_c = 0.095f * (float)Math.Pow((VWHSPerimeter * VWHSArea / 15), 0.8f);
                                    break;
                                }
                            case (short)P58Enums.HgCollectorType.VacuumLiquid:
                                {
                                    tA_c = 0.07f * (float)Math.Pow((VWHSPerimeter * VWHSArea / 15), 0.8f);
                                    break;
                                }
                            default:
                                {
                                    tA_c = 0;
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // Easy mode supports only the pOldCollector case. Otherwise an error is
                        // reported and the area stays 0.
                        if (theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerError(null, null, null, 31, "P58_Calculator_Error_0031", true);
                        }
                    }
                }
                else
                {
                    // A near-zero floor area only raises a non-blocking warning, and the
                    // calculation continues. Math.Pow(0,0.8) is 0, so the area then comes out 0.
                    if (pGeometry.fA_NGF < 0.0001f)
                    {
                        if (theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerError("", "", "", 0, "P0_DataModel_Warning_0013", "A_NGF des Versorgungsbereichs", false);
                        }
                    }
                    if (pOldCollector)
                    {
                        switch (pCollectorType)
                        {
                            case (short)P58Enums.HgCollectorType.FlatPlateLiquidAntiReflectionGlazing:
                                {
                                    // For example, A_NGF=100 gives 100^0.8≈39.81, so a flat-plate
                                    // collector gets 3.78 and a vacuum collector 0.07·39.81≈2.79.
                                    tA_c = 0.095f * (float)Math.Pow(pGeometry.fA_NGF, 0.8f);
                                    break;
                                }
                            case (short)P58Enums.HgCollectorType.VacuumLiquid:
                                {
                                    tA_c = 0.07f * (float)Math.Pow(pGeometry.fA_NGF, 0.8f);
                                    break;
                                }
                            default:
                                {
                                    tA_c = 0;
                                    break;
                                }
                        }
                    }
                    else
                    {
                        switch (pCollectorType)
                        {
                            // Coefficients are twice those of the old-collector branch: A_NGF=100
                            // gives 0.19·39.81≈7.56 for flat-plate and 0.14·39.81≈5.57 for vacuum.
                            case (short)P58Enums.HgCollectorType.FlatPlateLiquidAntiReflectionGlazing:
                                {
                                    tA_c = 0.19f * (float)Math.Pow(pGeometry.fA_NGF, 0.8f);
                                    break;
                                }
                            case (short)P58Enums.HgCollectorType.VacuumLiquid:
                                {
                                    tA_c = 0.14f * (float)Math.Pow(pGeometry.fA_NGF, 0.8f);
                                    break;
                                }
                            default:
                                {
                                    tA_c = 0;
                                    break;
                                }
                        }
                    }
                }
            }
            else
            {
                tA_c = pA_c;
            }
            return tA_c;
        }

        /// <summary>
        /// The standard value is the same for every month: 0.59 with ground-air heat exchange, 0.53
        /// without.
        /// </summary>
        protected internal override P0MonthlyValue Standard_eta_WUET(bool pStandard, P0MonthlyValue pInput, bool pGroundAirHeatExchange)
        {
            // A new object is built on each call. The non-standard path returns the caller's
            // pInput object itself, so later changes to either are shared.
            P0MonthlyValue tValue = new P0MonthlyValue();

            if (pStandard)
            {
                if (pGroundAirHeatExchange)
                {
                    tValue.SetConstantValues(0.59f);
                }
                else
                {
                    tValue.SetConstantValues(0.53f);
                }

                return tValue;
            }
            else
            {
                // nicht standard
                return pInput;
            }
        }

        /// <summary>
        /// The standard temperature difference depends on generator age: 5 from 2010 on, 10 before.
        /// It is only available when the per-bin data is also standard; otherwise an error is
        /// raised and 0 is returned.
        /// </summary>
        public float GetDeltaThetaM(P58HeatGeneratorHeatPump pParameters)
        {
            // Standardwert

            if (pParameters.bdeltatheta_M_Standard)
            {
                if (pParameters.bDataPerBin_Standard)
                {
                    if (pParameters.sGeneratorAge >= 2010)
                    {
                        return 5;
                    }
                    else
                    {
                        return 10;
                    }
                }
                else
                {
                    // Error
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError("", pParameters.strObjectID, pParameters.strName, 31, "P58_Calculator_Error_0032", true);
                    }

                    return 0;
                }
            }
            else
            {
                // not standard
                return pParameters.fdeltatheta_M;
            }
        }

        /// <summary>
        /// Sizes the rated power from the maximum heating load and/or a daily DHW demand. The
        /// result is scaled by 1.1 for generators from 2012 on and by 1.5 for older ones. When
        /// pStandard is false, pQdot_N is returned.
        /// </summary>
        protected internal override float Standard_Qdot_N(bool pStandard, float pQdot_N, P58Enums.HeatingDHW pType, float pQdot_h_max, short pGeneratorAge, float pQ_w_b_d, bool pCombinedHeatingDHW, short pMultiProcessPrinciple, bool pCombinedBoiler)
        {
            float tQdot_N_heating = 0;
            float tQdot_N_DHW = 0;
            float tMultiProcessPrinciple = 0;
            if (pStandard)
            {
                if (pGeneratorAge >= 2012)
                {
                    tMultiProcessPrinciple = 1.1f;
                }
                else
                {
                    tMultiProcessPrinciple = 1.5f;
                }

                // For a pure heating generator aged 2015 with pQdot_h_max=10, the result is
                // 10·1.1=11.
                if (pType == P58Enums.HeatingDHW.Heating || pCombinedHeatingDHW)
                {
                    tQdot_N_heating = pQdot_h_max;
                    if (!pCombinedHeatingDHW)
                    {
                        return tQdot_N_heating * tMultiProcessPrinciple;
                    }
                }
                // If pType is neither heating nor DHW and the system is not combined, the else
                // after this block returns 0.
                if (pType == P58Enums.HeatingDHW.DHW || pCombinedHeatingDHW)
                {
                    if (pCombinedBoiler)
                    {
                        tQdot_N_DHW = 24;
                    }
                    else
                    {
                        // For example, pQ_w_b_d=3.6 gives 3.6/0.036=100, 100^0.7≈25.12, and
                        // 0.42·25.12≈10.55. A combined boiler uses a fixed 24 instead.
                        tQdot_N_DHW = 0.42f * (float)Math.Pow((double)(pQ_w_b_d / 0.036f), 0.7);
                    }
                    if (!pCombinedHeatingDHW)
                    {
                        return tQdot_N_DHW * tMultiProcessPrinciple;
                    }
                }
                else return 0;

                // Combined systems merge both loads. Parallel takes the larger and sequential the
                // sum: heating 10 and DHW 10.55 at factor 1.1 give 11.6 or 22.7. Any other
                // principle returns 0.
                if (pMultiProcessPrinciple == (short)P58Enums.HcgwMultiProcessPrinciple.parallel)
                {
                    return (float)Math.Max(tQdot_N_heating, tQdot_N_DHW) * tMultiProcessPrinciple;
                }
                else if (pMultiProcessPrinciple == (short)P58Enums.HcgwMultiProcessPrinciple.sequential)
                {
                    return tMultiProcessPrinciple * (tQdot_N_heating + tQdot_N_DHW);
                }
                return 0;
            }
            return pQdot_N;
        }

        /// <summary>
        /// The standard part-load ratio is 0.3 whether or not the biomass boiler is automatic.
        /// </summary>
        protected internal override float Standard_beta_k_pl(bool pStandard, float pbeta_k_pl, bool pBiomassBoilerAutomatic)
        {
            if (pStandard)
            {
                return 0.3f;
            }
            return pbeta_k_pl;
        }

        #region Wärmepumpen



        /// <summary>
        /// Builds a monthly efficiency curve over load ratio fbeta_h from fEta_h_op_a and fixed
        /// factor tables, then evaluates it for each of the twelve months by interpolation.
        /// Air-water units get a six-point curve whose first point depends on minimum power. Other
        /// types get a fixed six-point curve corrected by the gap between an interpolated
        /// temperature and the monthly outdoor temperature.
        /// </summary>
        private P0MonthlyValue CalculateSorptionEfficiencyCurve(P58HeatGeneratorSorptionHeatPumpComponent pHeatPump, P58HeatGeneratorSorptionHeatPump pHP, P5OperatingData pOperatingData)
        {
            s21DPoint[] tPoints = new s21DPoint[6];

            P0MonthlyValue tBoy = new P0MonthlyValue();

            if (pHP.enumHeatPumpType == (short)P58Enums.enumHeatPumpType.AirWater)
            {

                float[] b = new float[] { 0.3f, 0.39f, 0.48f, 0.63f, 1.0f };
                float tEta_h_op = pHeatPump.fEta_h_op_a;
                float[] tfactors;

                // The flatter factor set is used when per-bin data is standard or when fP_n_WP is
                // at most 0.3 of fQdot_N.
                if (pHP.bDataPerBin_Standard || ((pHP.fP_n_WP / pHeatPump.fQdot_N) <= 0.3f))
                {
                    tfactors = new float[] { 1.01f, 0.98f, 0.95f, 0.91f, 0.88f };
                }
                else
                {
                    tfactors = new float[] { 1.08f, 1.02f, 0.95f, 0.85f, 0.81f };
                }

                // The first point sits at the minimum power ratio. For example, fQdot_N=10,
                // fP_int_lower=2 and efficiency 1.2 give x=0.2 and
                // y=1.15·1.2·(1−(2−1.3)/10)≈1.283.
                tPoints[0].fx = pHP.fP_int_lower / pHeatPump.fQdot_N;
                tPoints[0].fy = 1.15f * tEta_h_op * (1 - ((pHP.fP_int_lower - 0.13f * pHeatPump.fQdot_N) / pHeatPump.fQdot_N));

                for (short i = 0; i < 5; i++)
                {
                    tPoints[i + 1].fx = b[i];
                    // The point at full load (x=1.0) is not allowed below 0.98, whatever the
                    // factor times efficiency gives.
                    if (i == 4)
                    {
                        // nach DIN TR 4108-6:2012-08, 259
                        tPoints[i + 1].fy = Math.Max(tfactors[i] * tEta_h_op, 0.98f);
                    }
                    else
                    {
                        tPoints[i + 1].fy = tfactors[i] * tEta_h_op;
                    }
                }
                for (short i = 0; i < 12; i++)
                {
                    // Months at or below the minimum power ratio take the first point's value
                    // instead of interpolating.
                    if (pHeatPump.fbeta_h[i] <= (pHP.fP_int_lower / pHeatPump.fQdot_N))
                    {
                        tBoy[i] = tPoints[0].fy;
                    }
                    else
                    {
                        tBoy[i] = Interpolation.InterpolateNonAequidistantArray(tPoints, pHeatPump.fbeta_h[i]);
                    }
                }
            }
            else
            {
                float[] b = new float[] { 0.13f, 0.30f, 0.39f, 0.48f, 0.63f, 1.0f };
                float tEta_h_op = pHeatPump.fEta_h_op_a;
                s21DPoint[] tPoints_add = new s21DPoint[6];
                float[] tfactors;
                float[] tthetas;

                // Brine-water gets its own tables. Every other type in this branch, including
                // water-water and exhaust air, uses the second set.
                if (pHP.enumHeatPumpType == (short)P58Enums.enumHeatPumpType.BrineWater)
                {
                    tfactors = new float[] { 0.95f, 0.98f, 1.0f, 1.02f, 1.04f, 1.0f };
                    tthetas = new float[] { 16.2f, 10.9f, 8.4f, 5.7f, 1.2f, 0f };
                }
                else
                {
                    tfactors = new float[] { 0.85f, 0.95f, 1.01f, 1.04f, 1.09f, 1.05f };
                    tthetas = new float[] { 9f, 8f, 7f, 6f, 5f, 4f };
                }

                // Both curves share the load ratios in b. The second maps load ratio to the
                // temperature that the correction compares against.
                for (short i = 0; i < 6; i++)
                {
                    tPoints[i].fx = b[i];
                    tPoints[i].fy = tfactors[i] * tEta_h_op;
                    tPoints_add[i].fx = b[i];
                    tPoints_add[i].fy = tthetas[i];
                }
                for (short i = 0; i < 12; i++)
                {
                    float tTheta_e = pOperatingData.Monthly[i].ftheta_e;
                    // Water-water replaces the outdoor temperature by 1.5+0.15·theta_e. For
                    // example, an outdoor 10 °C becomes 3.
                    if (pHP.enumHeatPumpType == (short)P58Enums.enumHeatPumpType.WaterWater)
                    {
                        // Annäherung auf Grund fehlender Monatswerte

                        tTheta_e = 1.5f + 1.5f * pOperatingData.Monthly[i].ftheta_e / 10f;
                    }
                    float FSoll_add;
                    if (pHP.enumHeatPumpType == (short)P58Enums.enumHeatPumpType.ExhaustAirWater)
                    {
                        FSoll_add = 0;
                    }
                    else
                    {
                        // For example, at load 0.39 a brine-water unit interpolates 8.4. With
                        // theta_e=5 the correction is (8.4−5)·0.01=0.034, so efficiency is
                        // multiplied by 0.966. Exhaust air skips this correction.
                        FSoll_add = ((Interpolation.InterpolateNonAequidistantArray(tPoints_add, pHeatPump.fbeta_h[i]) - tTheta_e) * 0.01f);
                    }

                    // Loads at or below 0.13 use the first point's efficiency, still with the
                    // temperature correction applied.
                    if (pHeatPump.fbeta_h[i] <= b[0])
                    {
                        tBoy[i] = tPoints[0].fy * (1 - FSoll_add);
                    }
                    else
                    {
                        tBoy[i] = Interpolation.InterpolateNonAequidistantArray(tPoints, pHeatPump.fbeta_h[i]) * (1 - FSoll_add);
                    }
                }
            }
            return tBoy;
        }
        #endregion

        /// <summary>
        /// The standard primary flow is fQdot_N/3.33 for water-water and fQdot_N/3.49 otherwise.
        /// For example, 10 gives about 3.0 or 2.87. When the flag is not set, the stored fVdot_prim
        /// is returned.
        /// </summary>
        protected internal override float Standard_Vdot_prim(P58HeatGeneratorHeatPumpComponent pPump, P58HeatGeneratorHeatPump lType, P5OperatingData pOP)
        {
            if (lType.bVdot_prim_Standard)
            {
                if (lType.enumHeatPumpType == (short)P58Enums.enumHeatPumpType.WaterWater)
                {
                    return pPump.fQdot_N / 3.33f;
                }
                else
                {
                    return pPump.fQdot_N / 3.49f;
                }
            }
            return lType.fVdot_prim;
        }

        protected internal override float Standard_Vdot_sek(P58HeatGeneratorHeatPumpComponent pPump, P58HeatGeneratorHeatPump lType, P5OperatingData pOP)
        {
            if (lType.bVdot_sek_Standard)
            {
                // The cast throws InvalidCastException unless pOP is a P5OperatingDataMonth. A
                // zero fdeltatheta_HK makes the float division yield infinity.
                float tDtheta = ((P5OperatingDataMonth)(pOP)).fdeltatheta_HK;

                // For example, fQdot_N=10 and a 10 K difference give 10/11.5≈0.87.
                return pPump.fQdot_N / (1.15f * tDtheta);
            }
            return lType.fVdot_sek;
        }

        #endregion

        #region Solakollektoren
        /// <summary>
        /// The standard orientation is a fixed −45; otherwise the entered orientation is returned.
        /// </summary>
        protected internal override float Standard_Orientation(bool pStandard, float pOrientation)
        {
            if (pStandard)
            {
                return -45;
            }
            else
            {
                return pOrientation;
            }
        }
        #endregion
    }
}
