using System;
using System.Collections.Generic;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P2HeatingCooling;

namespace BeldeRen.DIN13370Calculator
{
    /// <summary>
    /// Heat transfer through the ground after DIN EN ISO 13370 for the elements that lie on the
    /// ground (the lower completion of the building): the steady-state coupling coefficient L_s
    /// and the monthly heat flows for heating, for the non-use time and for cooling.
    /// </summary>
    public class Calculator13370LowerCompletion
    {
        /// <summary>
        /// Thermal conductivity (W/(m K)) and heat capacity per volume (J/(m³ K)) of the ground;
        /// the standard's values for clay or silt, used when the ground is not known.
        /// </summary>
        protected internal const float flambda_g = 2.0f;
        protected internal const float frho_c_g = 2.0e6f;

        /// <summary>
        /// Surface resistances of a floor with heat flow downwards and to the outside (m² K/W).
        /// </summary>
        protected internal const float fR_si = 0.17f;
        protected internal const float fR_se = 0.04f;

        /// <summary>
        /// Mean, amplitude and month of the minimum (1 to 12) of the outside temperature.
        /// </summary>
        private float m_ftheta_e_mean;
        private float m_ftheta_e_amplitude;
        private int m_iMonthOfMinimum = 1;

        /// <summary>
        /// Monthly inside temperatures of the zones for heating, heating in the non-use time and
        /// cooling.
        /// </summary>
        private readonly Dictionary<string, float[][]> m_ZoneTemperatures = new Dictionary<string, float[][]>();

        public Calculator13370LowerCompletion()
        {
        }

        /// <summary>
        /// Reads the outside temperatures of the building's climate and sets the steady-state
        /// coupling coefficient of every element on the ground, so that the element checks of
        /// part 2 find L_s.
        /// </summary>
        public void Calclulate_ClimateData13370_Building(DIN18599Building pBuilding)
        {
            P0MonthlyValue lTheta_e = pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures;
            float lMin = float.MaxValue, lMax = float.MinValue, lSum = 0;
            for (int i = 0; i < 12; i++)
            {
                lSum += lTheta_e[i];
                if (lTheta_e[i] < lMin)
                {
                    lMin = lTheta_e[i];
                    m_iMonthOfMinimum = i + 1;
                }
                lMax = Math.Max(lMax, lTheta_e[i]);
            }
            m_ftheta_e_mean = lSum / 12f;
            m_ftheta_e_amplitude = (lMax - lMin) / 2f;

            // a reference building's elements on the ground couple with their reference U-values
            CalculateSteadyStateForAllElements(pBuilding, pBuilding.IsReferenceBuilding);
        }

        /// <summary>
        /// Takes the monthly inside temperatures of every zone from the balances of part 2.
        /// </summary>
        public void Calclulate_ClimateData13370_Zones(DIN18599Building pBuilding)
        {
            m_ZoneTemperatures.Clear();
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                float lSetpoint = lZone.ResultsParameterZone.ftheta_i_h_setpoint > 0 ? lZone.ResultsParameterZone.ftheta_i_h_setpoint : 20f;
                float[][] lTheta = new float[][] { new float[12], new float[12], new float[12] };
                for (int i = 0; i < 12; i++)
                {
                    lTheta[0][i] = InsideTemperature(lZone.P2Results.Q_h_b_a, i, false, lSetpoint);
                    lTheta[1][i] = InsideTemperature(lZone.P2Results.Q_h_b_a, i, true, lTheta[0][i]);
                    lTheta[2][i] = InsideTemperature(lZone.P2Results.Q_c_b_a, i, false, lTheta[0][i]);
                }
                m_ZoneTemperatures[lZone.strObjectID] = lTheta;
            }
        }

        /// <summary>
        /// Monthly heat flows through the ground of every element on the ground (W, positive from
        /// the zone into the ground), for heating, for the non-use time and for cooling, and the
        /// values for July and September of the maximum cooling power.
        /// </summary>
        public void Calclulate_AllConstructionElements_HeatFlow(DIN18599Building pBuilding)
        {
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                float[][] lTheta;
                if (!m_ZoneTemperatures.TryGetValue(lZone.strObjectID, out lTheta))
                {
                    continue;
                }
                foreach (P0ConstructionElement lCE in lZone.ConstructionElements.Values)
                {
                    if (!IsToGround(lCE))
                    {
                        continue;
                    }
                    CalculateHeatFlow(lCE, lCE.HeatTransferToGroundProperty, lTheta);
                    CalculateHeatFlow(lCE, lCE.HeatTransferToGroundProperty_ReferenceBuilding, lTheta);
                }
            }
        }

        /// <summary>
        /// Sets L_s of every element on the ground from its U-value; with pWithReferenceValues the
        /// reference building's coefficient follows from the reference U-value of the element
        /// type (EnEV), otherwise it is the element's own.
        /// </summary>
        protected internal virtual short CalculateSteadyStateForAllElements(DIN18599Building pBuilding, bool pWithReferenceValues)
        {
            short lCount = 0;
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                foreach (P0ConstructionElement lCE in lZone.ConstructionElements.Values)
                {
                    if (!IsToGround(lCE))
                    {
                        continue;
                    }
                    CalculateSteadyState(lCE, lCE.HeatTransferToGroundProperty, lCE.fU_design);
                    float lU_Ref = lCE.fU_design;
                    if (pWithReferenceValues && pBuilding.AdditionalInterfaces != null && pBuilding.AdditionalInterfaces.theEnEV09MethodParameters != null)
                    {
                        // Before a calculation the zone has no results yet; its user profile then
                        // tells the use and the heating set-point.
                        DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions.P10UserProfile lProfile = lZone.BoundaryCondition.UserProfile ?? pBuilding.GetUserProfile(lZone.BoundaryCondition.strUserProfileID);
                        bool lNonResidential = lZone.ResultsParameterZone != null ? lZone.ResultsParameterZone.bIsNonResidentialZone : lProfile != null && lProfile.bIsNonResidential;
                        bool lAbove19 = lZone.ResultsParameterZone != null ? !lZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19 : lProfile == null || lProfile.ftheta_i_h_setpoint >= 19f;
                        float lU, lU_Max;
                        if (!pBuilding.AdditionalInterfaces.theEnEV09MethodParameters.GetRefValueForCe(lCE.enumEnEV09ConstructionElementType,
                            lNonResidential, lAbove19,
                            false, false, false, false, false, out lU, out lU_Max) && lU > 0)
                        {
                            lU_Ref = lU;
                        }
                    }
                    CalculateSteadyState(lCE, lCE.HeatTransferToGroundProperty_ReferenceBuilding, lU_Ref);
                    lCount++;
                }
            }
            return lCount;
        }

        /// <summary>
        /// True for an element whose neighbour is the ground.
        /// </summary>
        protected internal static bool IsToGround(P0ConstructionElement pCE)
        {
            return pCE.enumAdjacentTo == (short)P2Enums.AdjacentTo.Ground;
        }

        /// <summary>
        /// Steady-state coupling coefficient L_s = A U' of a floor on the ground (DIN EN ISO
        /// 13370, 9.1 and 9.3): characteristic dimension B' = A / (0.5 P), equivalent thickness
        /// d_t = w + lambda (R_si + R_f + R_se), where R_si + R_f + R_se is 1/U of the floor
        /// construction. Example: A 100 m², P 40 m, U 0.35 and w 0.3 give B' 5 m, d_t 6.01 m and
        /// (d_t not below B') U' = 2 / (0.457 B' + d_t) = 0.241, so L_s is about 24.1 W/K.
        /// </summary>
        protected internal virtual void CalculateSteadyState(P0ConstructionElement pCE, P2HeatTransmissionCoefficientDIN13370 pResult, float pU)
        {
            float lA = pCE.fA;
            if (lA < 0.0001f || pU < 0.0001f)
            {
                pResult.fL_s = 0;
                return;
            }
            float lB = CharacteristicDimension(pCE);
            float ld_t = EquivalentThickness(pCE, pU) + 0.5f * Math.Max(pCE.DIN13370Ground.fz, 0);
            float lU;
            if (ld_t < lB)
            {
                lU = (float)(2 * flambda_g / (Math.PI * lB + ld_t) * Math.Log(Math.PI * lB / ld_t + 1));
            }
            else
            {
                lU = flambda_g / (0.457f * lB + ld_t);
            }
            pResult.fL_s = lA * lU;
        }

        /// <summary>
        /// Monthly heat flow (DIN EN ISO 13370, annex A): the steady part L_s (theta_i - theta_e)
        /// over the year, less the inside periodic part H_pi and plus the outside periodic part
        /// H_pe, each shifted by its phase in months.
        /// </summary>
        protected internal virtual void CalculateHeatFlow(P0ConstructionElement pCE, P2HeatTransmissionCoefficientDIN13370 pResult, float[][] pTheta_i)
        {
            pResult.Phi_m_heating = new float[12];
            pResult.Phi_m_heating_we = new float[12];
            pResult.Phi_m_cooling = new float[12];
            if (pResult.fL_s < 0.0001f || pCE.fU_design < 0.0001f)
            {
                pResult.fPhi_G_jul = pResult.fPhi_G_sept = 0;
                return;
            }
            float lA = pCE.fA;
            float lP = ExposedPerimeter(pCE);
            float ld_t = EquivalentThickness(pCE, pCE.fU_design);
            // Periodic penetration depth, about 3.2 m for the standard ground.
            double ldelta = Math.Sqrt(3.15e7 * flambda_g / (Math.PI * frho_c_g));
            double lH_pi = lA * flambda_g / ldelta * Math.Sqrt(2.0 / (Math.Pow(1 + ldelta / ld_t, 2) + 1));
            double lH_pe = 0.37 * lP * flambda_g * Math.Log(ldelta / ld_t + 1) * Math.Exp(-Math.Max(pCE.DIN13370Ground.fz, 0) / ldelta);
            double lAlpha = 1.5 - 12 / (2 * Math.PI) * Math.Atan(ld_t / (ld_t + ldelta));
            double lBeta = 1.5 - 0.42 * Math.Log(ldelta / (ld_t + 1));

            float[] lResult;
            for (int lCase = 0; lCase < 3; lCase++)
            {
                float[] lTheta = pTheta_i[lCase];
                float lMean = 0, lMin = float.MaxValue, lMax = float.MinValue;
                for (int i = 0; i < 12; i++)
                {
                    lMean += lTheta[i] / 12f;
                    lMin = Math.Min(lMin, lTheta[i]);
                    lMax = Math.Max(lMax, lTheta[i]);
                }
                float lAmplitude_i = (lMax - lMin) / 2f;
                lResult = lCase == 0 ? pResult.Phi_m_heating : lCase == 1 ? pResult.Phi_m_heating_we : pResult.Phi_m_cooling;
                for (int i = 0; i < 12; i++)
                {
                    int m = i + 1;
                    lResult[i] = (float)(pResult.fL_s * (lMean - m_ftheta_e_mean)
                        - lH_pi * lAmplitude_i * Math.Cos(2 * Math.PI * (m - m_iMonthOfMinimum + lAlpha) / 12)
                        + lH_pe * m_ftheta_e_amplitude * Math.Cos(2 * Math.PI * (m - m_iMonthOfMinimum - lBeta) / 12));
                }
            }
            pResult.fPhi_G_jul = pResult.Phi_m_cooling[6];
            pResult.fPhi_G_sept = pResult.Phi_m_cooling[8];
        }

        /// <summary>
        /// B' = A / (0.5 P).
        /// </summary>
        protected internal static float CharacteristicDimension(P0ConstructionElement pCE)
        {
            return pCE.fA / (0.5f * ExposedPerimeter(pCE));
        }

        /// <summary>
        /// The exposed perimeter; without input that of a square floor of the element's area.
        /// </summary>
        protected internal static float ExposedPerimeter(P0ConstructionElement pCE)
        {
            return pCE.DIN13370Ground.fP > 0.0001f ? pCE.DIN13370Ground.fP : 4f * (float)Math.Sqrt(pCE.fA);
        }

        /// <summary>
        /// d_t = w + lambda / U of the floor construction.
        /// </summary>
        protected internal static float EquivalentThickness(P0ConstructionElement pCE, float pU)
        {
            float lw = pCE.DIN13370Ground.fw > 0.0001f ? pCE.DIN13370Ground.fw : 0.3f;
            return lw + flambda_g / pU;
        }

        /// <summary>
        /// Inside temperature of a month from a balance; the fallback where the zone has none.
        /// </summary>
        private static float InsideTemperature(P2NetEnergyAnnual pBalance, int pMonth, bool pNonUseTime, float pFallback)
        {
            if (pBalance == null)
            {
                return pFallback;
            }
            P2ResultsSinksAndSources lBalance = pNonUseTime ? pBalance.Q_b_mth[pMonth].Q_b_we : pBalance.Q_b_mth[pMonth].Q_b_nutz;
            return lBalance.ftheta_i > 0.0001f ? lBalance.ftheta_i : pFallback;
        }
    }
}
