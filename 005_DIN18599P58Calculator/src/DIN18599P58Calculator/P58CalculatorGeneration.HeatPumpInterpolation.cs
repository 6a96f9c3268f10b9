using System;
using System.Collections;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599MethodParameters;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using static DIN18599DataModel.DIN18599Enumerations.P58Enums;

namespace DIN18599P58Calculator
{
    /// <summary>
    /// Standard values of generators (nominal output, boiler efficiencies, heated storage), the
    /// source temperature of air heat pumps, the performance data of heat pumps at the monthly
    /// operating conditions and the hot-water heat pump.
    /// </summary>
    internal partial class P58CalculatorGeneration
    {
        /// <summary>
        /// Oversizing of a generator sized from the maximum load.
        /// </summary>
        protected internal const float fOversizing = 1.5f;

        /// <summary>
        /// Nominal output of a generator (kW): with standard values the maximum heating load
        /// times the oversizing, for hot water 0.42 (Q_w,b,d / 0.036)^0.7 (a combination boiler
        /// 24 kW), for a generator serving both the sum (sequential) or the larger (parallel) of
        /// the two. Example: 10 kW heating load gives 15 kW.
        /// </summary>
        protected internal virtual float Standard_Qdot_N(bool pStandard, float pQdot_N, HeatingDHW pType, float pQdot_h_max, short pGeneratorAge,
            float pQ_w_b_d, bool pCombinedHeatingDHW, short pMultiProcessPrinciple, bool pCombinedBoiler)
        {
            if (!pStandard)
            {
                return pQdot_N;
            }
            float lQdot_h = 0, lQdot_w = 0;
            if (pType == HeatingDHW.HEATING || pCombinedHeatingDHW)
            {
                lQdot_h = pQdot_h_max;
                if (!pCombinedHeatingDHW)
                {
                    return lQdot_h * fOversizing;
                }
            }
            if (pType == HeatingDHW.DHW || pCombinedHeatingDHW)
            {
                lQdot_w = pCombinedBoiler ? 24f : 0.42f * (float)Math.Pow(pQ_w_b_d / 0.036f, 0.7);
                if (!pCombinedHeatingDHW)
                {
                    return lQdot_w * fOversizing;
                }
            }
            if (pMultiProcessPrinciple == (short)HcgwMultiProcessPrinciple.parallel)
            {
                return fOversizing * Math.Max(lQdot_h, lQdot_w);
            }
            return fOversizing * (lQdot_h + lQdot_w);
        }

        /// <summary>
        /// Nominal output of a directly heated storage (kW) from its volume: 0.04 kW per litre
        /// (a plain value where no output is given; 150 l give 6 kW).
        /// </summary>
        protected internal virtual float Standard_Qdot_N_HeatedStorage(bool pStandard, float pQdot_N, float pV_s)
        {
            return pStandard ? 0.04f * pV_s : pQdot_N;
        }

        /// <summary>
        /// Boiler efficiency at nominal load: from the flue-gas loss q_A where it is given
        /// (1 - q_A/100), otherwise (A + B log Q_N) / 100 with A and B of the boiler type and age.
        /// </summary>
        protected internal virtual float Standard_eta_k_100(bool pStandard, float peta_k_100, short pBoilerType, short pBoilerTypeAdditional,
            short pGeneratorAge, float pQdot_N, bool pq_A_alternative, float pq_A)
        {
            if (pq_A_alternative)
            {
                return 1f - pq_A / 100f;
            }
            if (!pStandard)
            {
                return peta_k_100;
            }
            float lQ = Math.Max(pQdot_N, 0.01f);
            return (theAdditionalInterfaces.theP58MethodParameters.Get_eta_k_100_A(pBoilerType, pBoilerTypeAdditional, pGeneratorAge)
                + theAdditionalInterfaces.theP58MethodParameters.Get_eta_k_100_B(pBoilerType, pBoilerTypeAdditional, pGeneratorAge) * (float)Math.Log10(lQ)) / 100f;
        }

        /// <summary>
        /// Boiler efficiency at part load: (C + D log Q_N) / 100 with C and D of the boiler type
        /// and age.
        /// </summary>
        protected internal virtual float Standard_eta_k_pl(bool pStandard, float peta_k_pl, short pBoilerType, short pBoilerTypeAdditional,
            short pGeneratorAge, float pQdot_N)
        {
            if (!pStandard)
            {
                return peta_k_pl;
            }
            float lQ = Math.Max(pQdot_N, 0.01f);
            return (theAdditionalInterfaces.theP58MethodParameters.Get_eta_k_pl_C(pBoilerType, pBoilerTypeAdditional, pGeneratorAge)
                + theAdditionalInterfaces.theP58MethodParameters.Get_eta_k_pl_D(pBoilerType, pBoilerTypeAdditional, pGeneratorAge) * (float)Math.Log10(lQ)) / 100f;
        }

        /// <summary>
        /// Monthly temperature of the air a heat pump takes its heat from: the outside air, or
        /// the room air of the building (the zones' heating temperatures weighted by their
        /// floor area).
        /// </summary>
        protected internal virtual void CalcAirSourceTemperature(P0AmbientTemperature pAmbient, DIN18599Building pBuilding, bool pOutsideAir)
        {
            P0MonthlyValue lTheta_e = pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures;
            if (pOutsideAir)
            {
                pAmbient.ftheta_i.ImportFloatArray(lTheta_e.fValues);
                return;
            }
            float[] lSum = new float[12];
            float lArea = 0;
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                if (!lZone.ResultsParameterZone.IsHeated)
                {
                    continue;
                }
                lArea += lZone.ResultsParameterZone.fA_NGF;
                for (int i = 0; i < 12; i++)
                {
                    lSum[i] += lZone.ResultsParameterZone.fA_NGF * lZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.ftheta_i;
                }
            }
            for (int i = 0; i < 12; i++)
            {
                pAmbient.ftheta_i[i] = lArea > 0 ? lSum[i] / lArea : 20f;
            }
            pAmbient.ftheta_i.AddUpAverage();
        }

        /// <summary>
        /// COP and heat output of every temperature class and month from the performance data of
        /// the heat pump: for the flow temperature of the month the data of the nearest sink
        /// temperatures are interpolated over the source temperature of the class. A relative
        /// output is scaled by the nominal output of the operating data.
        /// </summary>
        protected internal virtual void InterpolateHeatPumpDataForTemperatureConditions(IBPArrayList pDataPerBin, P58ResultsHeatPumpPerBin[] pBin,
            P58OperatingData pOP, bool pOutputCapacityIsRelative)
        {
            ArrayList lPerSink = GetDataPerBinPerSink(pDataPerBin);
            if (lPerSink.Count == 0)
            {
                return;
            }
            foreach (P58ResultsHeatPumpPerBin lBin in pBin)
            {
                if (lBin.fCOP_i == null)
                {
                    lBin.fCOP_i = new float[12];
                }
                for (int i = 0; i < 12; i++)
                {
                    float lSink = Math.Max(pOP.Monthly[i].ftheta_VL, Heatpump_GetInterpolationMinTemperature());
                    float lCOP, lPhi;
                    InterpolateOverSinks(lPerSink, lSink, lBin.ftheta_source_i[i], out lCOP, out lPhi);
                    lBin.fCOP_i[i] = lCOP;
                    lBin.fPhi_g_i[i] = pOutputCapacityIsRelative ? lPhi * pOP.fQdot_N : lPhi;
                }
            }
        }

        /// <summary>
        /// COP and output at a sink and a source temperature: linear between the two sink
        /// temperatures around pSink, each over the source temperature; outside the data the
        /// nearest values.
        /// </summary>
        private static void InterpolateOverSinks(ArrayList pPerSink, float pSink, float pSource, out float pCOP, out float pPhi)
        {
            IBPArrayList lLower = null, lUpper = null;
            float lSinkLower = float.MinValue, lSinkUpper = float.MaxValue;
            foreach (IBPArrayList lData in pPerSink)
            {
                float lSink = ((P58HeatGeneratorHeatPumpDataPerBin)lData[0]).ftheta_sink_i;
                if (lSink <= pSink && lSink > lSinkLower) { lSinkLower = lSink; lLower = lData; }
                if (lSink >= pSink && lSink < lSinkUpper) { lSinkUpper = lSink; lUpper = lData; }
            }
            lLower = lLower ?? lUpper;
            lUpper = lUpper ?? lLower;
            float lCOPLower, lPhiLower, lCOPUpper, lPhiUpper;
            InterpolateOverSources(lLower, pSource, out lCOPLower, out lPhiLower);
            InterpolateOverSources(lUpper, pSource, out lCOPUpper, out lPhiUpper);
            float lWeight = lSinkUpper > lSinkLower && lSinkUpper < float.MaxValue && lSinkLower > float.MinValue ? (pSink - lSinkLower) / (lSinkUpper - lSinkLower) : 0;
            pCOP = lCOPLower + (lCOPUpper - lCOPLower) * lWeight;
            pPhi = lPhiLower + (lPhiUpper - lPhiLower) * lWeight;
        }

        private static void InterpolateOverSources(IBPArrayList pData, float pSource, out float pCOP, out float pPhi)
        {
            s2DPoint[] lCOP = new s2DPoint[pData.Count];
            s2DPoint[] lPhi = new s2DPoint[pData.Count];
            for (int i = 0; i < pData.Count; i++)
            {
                P58HeatGeneratorHeatPumpDataPerBin lPoint = (P58HeatGeneratorHeatPumpDataPerBin)pData[i];
                lCOP[i] = new s2DPoint(lPoint.ftheta_source_i, lPoint.fCOP_i);
                lPhi[i] = new s2DPoint(lPoint.ftheta_source_i, lPoint.fPhi_g_rel_i);
            }
            Array.Sort(lCOP, (a, b) => a.fx.CompareTo(b.fx));
            Array.Sort(lPhi, (a, b) => a.fx.CompareTo(b.fx));
            pCOP = Interpolate(lCOP, pSource);
            pPhi = Interpolate(lPhi, pSource);
        }

        private static float Interpolate(s2DPoint[] pPoints, float px)
        {
            if (px <= pPoints[0].fx) return pPoints[0].fy;
            for (int i = 1; i < pPoints.Length; i++)
            {
                if (px <= pPoints[i].fx)
                {
                    float lSpan = pPoints[i].fx - pPoints[i - 1].fx;
                    return lSpan > 0 ? pPoints[i - 1].fy + (pPoints[i].fy - pPoints[i - 1].fy) * (px - pPoints[i - 1].fx) / lSpan : pPoints[i].fy;
                }
            }
            return pPoints[pPoints.Length - 1].fy;
        }

        /// <summary>
        /// Hot water from a heat pump (DIN V 18599-8): the share of the heating-up above the heat
        /// pump's upper temperature comes from the backup heater, the rest from the heat pump
        /// with the COP of the month; the electricity (fQ_w_f) is the heat over the COP, the
        /// rest of the heat is environmental heat (fQ_w_in). With standard
        /// data the performance data of hot water are the standard ones.
        /// </summary>
        protected internal virtual void Calculate_HeatPump_DHW(P58HeatGeneratorHeatPumpComponent pHeatPump, P8OperatingData pOP, DIN18599Building pBuilding)
        {
            P58HeatGeneratorHeatPump lType = (P58HeatGeneratorHeatPump)pHeatPump.Generator;
            if (lType.bDataPerBin_Standard || lType.DataPerBinDHW.Count == 0)
            {
                lType.DataPerBinDHW.Clear();
                foreach (P58HeatGeneratorHeatPumpDataPerBin lPoint in Standard_DataPerBinDHW(lType.enumHeatPumpDrive, lType.enumHeatPumpType, lType.sGeneratorAge, lType.strObjectID, lType.strName))
                {
                    lType.DataPerBinDHW.Add(lPoint);
                }
            }
            if (pHeatPump.bQdot_N_Standard && pHeatPump.fQdot_N < 0.0001f)
            {
                pHeatPump.fQdot_N = pOP.fQdot_N;
            }
            if (lType.enumHeatPumpType == HpHeatPumpType.AIR_LIQ_LIQ_WATER || lType.enumHeatPumpType == HpHeatPumpType.AIR_WATER_LIQ_WATER)
            {
                CalcAirSourceTemperature(pHeatPump.AirSourceTemperature, pBuilding, pHeatPump.bAirSourceIsOutsideTemperature);
            }
            else
            {
                pHeatPump.AirSourceTemperature.ftheta_i.SetConstantValues(((P58HeatGeneratorHeatPumpDataPerBin)lType.DataPerBinDHW[0]).ftheta_source_i);
            }

            CalculateCorrectionWithFixedExergeticEfficiency(pHeatPump, pHeatPump.fQdot_N);

            float lTheta_w = pOP.ftheta_w_m > 0.0001f ? pOP.ftheta_w_m : theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m_storage();
            float lTheta_cold = theAdditionalInterfaces.theP58MethodParameters.Get_theta_k();
            float lTheta_upper = lType.ftheta_upper_hp > 0.0001f ? lType.ftheta_upper_hp : lTheta_w;
            float lBackupShare = lTheta_w > lTheta_cold ? Math.Max(lTheta_w - Math.Min(lTheta_upper, lTheta_w), 0) / (lTheta_w - lTheta_cold) : 0;
            float lOut = 0, lIn = 0;
            for (int i = 0; i < 12; i++)
            {
                float lQ_w_outg = pOP.Monthly[i].fQ_w_outg;
                pHeatPump.fQ_w_outg_bu[i] = lQ_w_outg * lBackupShare;
                pHeatPump.fQ_outg_w_WP[i] = lQ_w_outg - pHeatPump.fQ_w_outg_bu[i];
                float lCOP = pHeatPump.fCOP_w[i];
                // electricity (the heat pump's and that of an integrated backup heater) and the
                // environmental heat, under the names the final energy reads
                pHeatPump.fQ_w_f_1[i] = lCOP > 0 ? pHeatPump.fQ_outg_w_WP[i] / lCOP : 0;
                pHeatPump.fQ_w_f_bu[i] = pHeatPump.bIntegratedBackupSystemDHW ? pHeatPump.fQ_w_outg_bu[i] : 0;
                pHeatPump.fQ_w_f[i] = pHeatPump.fQ_w_f_1[i] + pHeatPump.fQ_w_f_bu[i];
                pHeatPump.fQ_w_in[i] = pHeatPump.fQ_outg_w_WP[i] - pHeatPump.fQ_w_f_1[i];
                pHeatPump.fQ_w_g[i] = 0;
                pHeatPump.fQ_outg_w_g[i] = lQ_w_outg;
                pHeatPump.ResultsEnergyDHW.fQ_x[i] = 0;
                lOut += pHeatPump.fQ_outg_w_WP[i];
                lIn += pHeatPump.fQ_w_f_1[i];
            }
            pHeatPump.fQ_w_in.AddUp();
            pHeatPump.fQ_w_outg_bu.AddUp();
            pHeatPump.fQ_outg_w_WP.AddUp();
            pHeatPump.fSPF_w.fValue = lIn > 0 ? lOut / lIn : 0;
        }

        /// <summary>
        /// COP and heat output of the hot-water heat pump per month, corrected from the standard
        /// point of its performance data with a fixed exergetic efficiency: the COP follows the
        /// ratio of the Carnot COP at the month's source and storage temperature to that at the
        /// standard point (the sink at least 10 K above the source). A relative output is scaled
        /// by pQdot_w_max.
        /// </summary>
        protected internal virtual void CalculateCorrectionWithFixedExergeticEfficiency(P58HeatGeneratorHeatPumpComponent pHeatPump, float pQdot_w_max)
        {
            P58HeatGeneratorHeatPump lType = (P58HeatGeneratorHeatPump)pHeatPump.Generator;
            P58HeatGeneratorHeatPumpDataPerBin lStandard = (P58HeatGeneratorHeatPumpDataPerBin)lType.DataPerBinDHW[0];
            float lTheta_sink = theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m_storage();
            if (lType.ftheta_upper_hp > 0.0001f)
            {
                lTheta_sink = Math.Min(lType.ftheta_upper_hp, lTheta_sink);
            }
            pHeatPump.fCOP_C_standard_g_i = CarnotCOP(lStandard.ftheta_sink_i, lStandard.ftheta_source_i);
            for (int i = 0; i < 12; i++)
            {
                float lSource = pHeatPump.AirSourceTemperature.ftheta_i[i];
                float lCarnot = CarnotCOP(Math.Max(lTheta_sink, lSource + 10), lSource);
                float lRatio = pHeatPump.fCOP_C_standard_g_i > 0 ? lCarnot / pHeatPump.fCOP_C_standard_g_i : 1;
                pHeatPump.fCOP_w[i] = lStandard.fCOP_w_t_i * lRatio;
                pHeatPump.fPhi_w[i] = lStandard.fPhi_g_rel_i * lRatio * (lType.bOutputCapacityIsRelative ? pQdot_w_max : 1);
            }
        }

        /// <summary>
        /// Carnot COP of a sink and a source temperature in °C; 0 where the sink is not warmer.
        /// </summary>
        private static float CarnotCOP(float ptheta_sink, float ptheta_source)
        {
            return ptheta_sink > ptheta_source ? (ptheta_sink + 273.15f) / (ptheta_sink - ptheta_source) : 0;
        }

        /// <summary>
        /// Standard performance data of a heat pump of a residential ventilation system for
        /// heating: one point per temperature class with source temperature, electric power
        /// and coefficient of performance of DIN V 18599-6, with or without heat recovery before
        /// the heat pump.
        /// </summary>
        protected internal virtual IBPArrayList<P6HeatGeneratorHeatPumpDataPerBin> Standard_DataPerBinRVHeating(P6Enums.RVSystem pSystem,
            short pHeatPumpRV, bool pHeatRecovery, string pObjectID, string pObjectName)
        {
            IBPArrayList<P6HeatGeneratorHeatPumpDataPerBin> lData = new IBPArrayList<P6HeatGeneratorHeatPumpDataPerBin>();
            for (int lBin = 0; lBin < 3; lBin++)
            {
                lData.Add(new P6HeatGeneratorHeatPumpDataPerBin
                {
                    strObjectID = pObjectID + "_StandardBinHeating" + lBin,
                    strName = pObjectName + ", Standardwerte Heizung Klasse " + lBin,
                    enDataType = (short)HpHeatPumpDataClassType.HEATING_MEDIUM,
                    ftheta_source_i = theAdditionalInterfaces.theP6MethodParameters.Get_theta_source_h_WP(lBin),
                    fp_el_x_WP_i = theAdditionalInterfaces.theP6MethodParameters.Get_p_el_h_WP(pHeatRecovery, lBin),
                    fepsilon_el_h_WP_i = theAdditionalInterfaces.theP6MethodParameters.Get_epsilon_el_h_WP(pHeatRecovery, lBin),
                });
            }
            return lData;
        }

        /// <summary>
        /// Standard performance data of a ventilation heat pump for hot water: one point at the
        /// sink temperature of hot water with the values of the middle temperature class.
        /// </summary>
        protected internal virtual IBPArrayList<P6HeatGeneratorHeatPumpDataPerBin> Standard_DataPerBinRVDHW(P6Enums.RVSystem pSystem,
            short pHeatPumpRV, bool pHeatRecovery, string pObjectID, string pObjectName)
        {
            IBPArrayList<P6HeatGeneratorHeatPumpDataPerBin> lData = new IBPArrayList<P6HeatGeneratorHeatPumpDataPerBin>();
            lData.Add(new P6HeatGeneratorHeatPumpDataPerBin
            {
                strObjectID = pObjectID + "_StandardBinDHW",
                strName = pObjectName + ", Standardwerte Trinkwarmwasser",
                enDataType = (short)HpHeatPumpDataClassType.DHW,
                ftheta_sink_i = 50f,
                ftheta_source_i = theAdditionalInterfaces.theP6MethodParameters.Get_theta_source_h_WP(1),
                fp_el_x_WP_i = theAdditionalInterfaces.theP6MethodParameters.Get_p_el_h_WP(pHeatRecovery, 1),
                fepsilon_el_h_WP_i = theAdditionalInterfaces.theP6MethodParameters.Get_epsilon_el_h_WP(pHeatRecovery, 1),
            });
            return lData;
        }
    

        /// <summary>
        /// Heat output and COP of the temperature classes in use (sn_bin) at the month's
        /// conditions from the heating performance data of the heat pump (see
        /// InterpolateHeatPumpDataForTemperatureConditions). A heat pump with one set of
        /// performance data runs with the same output and COP at full load, in combined
        /// operation and in heating-only operation.
        /// </summary>
        protected internal virtual void InterpolateAllHeatPumpDataForTemperatureConditions(P58HeatGeneratorHeatPumpComponent pHeatPump, P58HeatGeneratorHeatPump pGenerator, P58OperatingData pOP)
        {
            P58ResultsHeatPumpPerBin[] lBins = new P58ResultsHeatPumpPerBin[pHeatPump.sn_bin];
            Array.Copy(pHeatPump.bin, lBins, lBins.Length);
            InterpolateHeatPumpDataForTemperatureConditions(pGenerator.DataPerBinHeating, lBins, pOP, pGenerator.bOutputCapacityIsRelative);
            foreach (P58ResultsHeatPumpPerBin lBin in lBins)
            {
                lBin.fPhi_g_i_max = (float[])lBin.fPhi_g_i.fValues.Clone();
                lBin.fPhi_g_i_combi = (float[])lBin.fPhi_g_i.fValues.Clone();
                lBin.fCOP_sin_i = (float[])lBin.fCOP_i.Clone();
                lBin.fCOP_combi_i = (float[])lBin.fCOP_i.Clone();
            }
        }

        /// <summary>
        /// Heat output of the heat pump at the test conditions of a month: the largest full-load
        /// output of its temperature classes in the month.
        /// </summary>
        protected internal virtual float Get_fPTheta_VL_Test(P58HeatGeneratorHeatPump pGenerator, P58HeatGeneratorHeatPumpComponent pHeatPump, int pMonth)
        {
            float lPhi = 0;
            for (int i = 0; i < pHeatPump.sn_bin; i++)
            {
                if (pHeatPump.bin[i].fPhi_g_i_max != null)
                {
                    lPhi = Math.Max(lPhi, pHeatPump.bin[i].fPhi_g_i_max[pMonth]);
                }
            }
            return lPhi;
        }
    }
}
