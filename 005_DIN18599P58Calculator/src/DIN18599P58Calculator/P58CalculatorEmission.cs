using System;
using BeldeRen;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;

namespace DIN18599P58Calculator
{
    /// <summary>
    /// Heat emission of DIN V 18599-5 (heating circuits) and DIN V 18599-6 (heat emitted by the
    /// supply air of residential ventilation): the emission losses Q_h,ce and the auxiliary energy
    /// W_h,ce,aux of each emitter per month. The 2011 and 2018 calculators override
    /// CalculateEmission with the rules of their edition.
    /// </summary>
    public class P58CalculatorEmission
    {
        protected internal AdditionalInterfaces theAdditionalInterfaces;

        protected internal P58CalculatorEmission(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }

        /// <summary>
        /// Emission losses and auxiliary energy of one emitter from its monthly heat demand
        /// (OperatingData.Monthly[i].fQ_h_b, or fQ_rv_b for the supply air of residential
        /// ventilation). Water and electric emitters: eta_h,ce = 1 / (4 - (eta_L + eta_C + eta_B))
        /// and Q_h,ce = (f_Radiant f_int f_hydr / eta_h,ce - 1) Q_h,b. Example: eta_L 0.93,
        /// eta_C 0.93, eta_B 0.95 give eta_h,ce = 0.885, so 1000 kWh demand loses 130 kWh.
        /// </summary>
        protected internal virtual void CalculateEmission(P58EmissionComponent pEmission, DIN18599Building pBuilding)
        {
            pEmission.ResultsEnergy.fQ_x.Reset();
            pEmission.ResultsEnergy.fQ_x_aux.Reset();
            pEmission.ResultsEnergy.fQ_I_x.Reset();

            if (pEmission.Emission is P6HeatAirEmission)
            {
                CalculateEmissionRV((P5HeatEmissionComponent)pEmission, (P6HeatAirEmission)pEmission.Emission);
            }
            else if (pEmission.Emission is P5EmissionData && pEmission is P5HeatEmissionComponent)
            {
                CalculateEmissionHeating((P5HeatEmissionComponent)pEmission, (P5EmissionData)pEmission.Emission, pBuilding);
            }
            pEmission.ResultsEnergy.fQ_x.AddUp();
            pEmission.ResultsEnergy.fQ_x_aux.AddUp();
            pEmission.ResultsEnergy.fQ_I_x.AddUp();
        }

        /// <summary>
        /// Water, electric, air and hall heating emitters.
        /// </summary>
        protected internal virtual void CalculateEmissionHeating(P5HeatEmissionComponent pEmission, P5EmissionData pData, DIN18599Building pBuilding)
        {
            P5OperatingData lOP = pEmission.OperatingData;
            short lType = pData.enumEmissionType;

            // the exponent of the emitters' heat output: floor heating 1.1, all others 1.3
            lOP.fn = lType == (short)EmissionType.WaterFloor ? 1.1f : 1.3f;

            // hydraulic balance of the first heating distribution of the circuit
            P5HeatDistribution lDistribution = GetHeatDistribution(pEmission, pBuilding);
            pData.ff_hydr = lDistribution != null ? theAdditionalInterfaces.theP58MethodParameters.Get_ff_hydr(lDistribution.enumHydraulicBalance) : 1f;
            if (lType == (short)EmissionType.Electric)
            {
                pData.ff_hydr = 1f;
            }
            pData.ff_Radiant = 1f;
            pData.ff_int = pData.bIntermittent ? Get_f_int(lType) : 1f;

            switch (lType)
            {
                case (short)EmissionType.WaterRadiator:
                    P5HeatEmissionWaterRadiator lRadiator = (P5HeatEmissionWaterRadiator)pData;
                    // over-temperature of the radiator against 20 °C room air, e.g. 70/55 °C: 42.5 K
                    pEmission.fTemperatureRise = lOP.Configuration != null ? (lOP.Configuration.ftheta_VA + lOP.Configuration.ftheta_RA) / 2f - 20f : 42.5f;
                    float lEta_L1 = lDistribution != null && lDistribution.enNetworkType == HdNetworkType.SinglePipeSystem && lRadiator.bSinglePipeIsNotRenewed
                        ? theAdditionalInterfaces.theP58MethodParameters.Get_eta_L1_Radiator_SinglePipeSystems(pEmission.fTemperatureRise)
                        : theAdditionalInterfaces.theP58MethodParameters.Get_eta_L1_Radiator(pEmission.fTemperatureRise);
                    lRadiator.feta_L = (lEta_L1 + theAdditionalInterfaces.theP58MethodParameters.Get_eta_L2_Radiator(lRadiator.enumPositionCircuit)) / 2f;
                    lRadiator.feta_C = theAdditionalInterfaces.theP58MethodParameters.Get_eta_C_Radiator(lRadiator.enumControlType);
                    lRadiator.feta_B = theAdditionalInterfaces.theP58MethodParameters.Get_eta_B_Radiator();
                    lRadiator.feta_h_ce = Eta_h_ce(lRadiator.feta_L, lRadiator.feta_C, lRadiator.feta_B);
                    break;
                case (short)EmissionType.WaterFloor:
                    P5HeatEmissionWaterPanel lPanel = (P5HeatEmissionWaterPanel)pData;
                    lPanel.feta_L = theAdditionalInterfaces.theP58MethodParameters.Get_eta_L_PanelHeating(lPanel.enumConstructionSystem);
                    lPanel.feta_C = theAdditionalInterfaces.theP58MethodParameters.Get_eta_C_PanelHeating(lPanel.enumMediumType, lPanel.enumControlType);
                    lPanel.feta_B = (theAdditionalInterfaces.theP58MethodParameters.Get_eta_B1_PanelHeating(lPanel.enumConstructionSystem)
                        + theAdditionalInterfaces.theP58MethodParameters.Get_eta_B2_PanelHeating(lPanel.enumInsulationLevel)) / 2f;
                    lPanel.feta_h_ce = Eta_h_ce(lPanel.feta_L, lPanel.feta_C, lPanel.feta_B);
                    break;
                case (short)EmissionType.Electric:
                    P5HeatEmissionElectric lElectric = (P5HeatEmissionElectric)pData;
                    lElectric.feta_h_ce = theAdditionalInterfaces.theP58MethodParameters.Get_eta_h_ce_ElectricHeating(lElectric.enumPositionCircuit, lElectric.enumElectricType, lElectric.enumControlType);
                    break;
                case (short)EmissionType.HeatingApplied:
                    P5HeatEmissionAir lAir = (P5HeatEmissionAir)pData;
                    lAir.feta_h_ce = theAdditionalInterfaces.theP58MethodParameters.Get_eta_h_ce_Air(lAir.enumHeaterType, lAir.enumControlVariable, lAir.enumPerformance);
                    break;
                case (short)EmissionType.HeatingHall:
                    CalculateEfficiencyHall((P5HeatEmissionHall)pData);
                    break;
                case (short)EmissionType.TABS:
                    P5HeatEmissionTABS lTABS = (P5HeatEmissionTABS)pData;
                    lTABS.feta_h_ce = theAdditionalInterfaces.theP58MethodParameters.Get_eta_h_ce_TABS(lTABS.enumControlType);
                    break;
                default:
                    pData.feta_h_ce = 1f;
                    break;
            }

            float lFactor = pData.feta_h_ce > 0 ? pData.ff_Radiant * pData.ff_int * pData.ff_hydr / pData.feta_h_ce - 1f : 0f;
            for (short i = 0; i < 12; i++)
            {
                pEmission.ResultsEnergy.fQ_x[i] = Math.Max(0f, lFactor * lOP.Monthly[i].fQ_h_b);
            }

            CalculateAuxiliaryHeating(pEmission, pData, pBuilding);
        }

        /// <summary>
        /// Efficiency of hall heating: the stratification efficiency eta_L by room height, the
        /// control efficiency eta_C and the efficiency of the specific heat loss through the
        /// floor eta_B (floor heating).
        /// </summary>
        protected internal virtual void CalculateEfficiencyHall(P5HeatEmissionHall pHall)
        {
            float lRoomHeight = Math.Max(pHall.fRoomHeight, 4f);
            short lAirDistribution = 0, lOutlet = 0, lFloorType = 0;
            if (pHall is P5HeatEmissionHallWarmAirHeating)
            {
                lAirDistribution = ((P5HeatEmissionHallWarmAirHeating)pHall).enumAirDistributionType;
                lOutlet = ((P5HeatEmissionHallWarmAirHeating)pHall).enumPositionAirOutlet;
            }
            if (pHall is P5HeatEmissionHallFloorHeating)
            {
                lFloorType = ((P5HeatEmissionHallFloorHeating)pHall).enumFloorHeatingInsulationLevel;
            }
            pHall.feta_L = theAdditionalInterfaces.theP58MethodParameters.Get_eta_L_HallHeating(pHall.enumHallEmissionType, lAirDistribution, lOutlet, lRoomHeight);
            if (pHall.feta_L <= 0)
            {
                pHall.feta_L = 1f;
            }
            pHall.feta_C = theAdditionalInterfaces.theP58MethodParameters.Get_eta_C_HallHeating(pHall.enumControlType);
            pHall.feta_B = pHall.enumHallEmissionType == (short)HallHeatingType.FloorHeating
                ? theAdditionalInterfaces.theP58MethodParameters.Get_eta_B_HallHeating(pHall.enumHallEmissionType, lFloorType)
                : 1f;
            pHall.feta_h_ce = Eta_h_ce(pHall.feta_L, pHall.feta_C, pHall.feta_B);
        }

        /// <summary>
        /// Auxiliary energy of the emitters: electric actuators all day on the heating days,
        /// fans and pumps during the heating hours ft_h_rL (Wh to kWh), and for hall heating a
        /// share of the heat demand (radiant heaters and indirectly heated warm air, in per
        /// cent), which heats the zone as an internal source.
        /// </summary>
        protected internal virtual void CalculateAuxiliaryHeating(P5HeatEmissionComponent pEmission, P5EmissionData pData, DIN18599Building pBuilding)
        {
            P5OperatingData lOP = pEmission.OperatingData;
            if (pData is P5HeatEmissionAuxiliary)
            {
                P5HeatEmissionAuxiliary lAux = (P5HeatEmissionAuxiliary)pData;
                lAux.fP_C = Standard_P_C(lAux.bP_C_Standard, lAux.fP_C, lAux.enumActuatorType);
                lAux.fP_V = Standard_P_V(lAux.bP_V_Standard, lAux.fP_V, lAux.enumFanSystemType);
                lAux.fP_P = Standard_P_P(lAux.bP_P_Standard, lAux.fP_P, lAux.fQdot_LH);
                int[] lDays = Utilities.GetDaysPerMonth();
                for (short i = 0; i < 12; i++)
                {
                    float lHeatingDays = lOP.Monthly[i].fd_h_rB > 0 ? Math.Min(lOP.Monthly[i].fd_h_rB, lDays[i]) : lDays[i];
                    short lUnits = lAux.enumActuatorType == (short)ActuatorType.ThermalActuatorPessimisticDesign ? lAux.sNumUnits : lAux.sNumControls;
                    lAux.fQ_C[i] = lAux.fP_C * lUnits * lHeatingDays * 24f / 1000f;
                    lAux.fQ_VP[i] = (lAux.fP_V * lAux.sNumFans + lAux.fP_P * lAux.sNumPumps) * lOP.Monthly[i].ft_h_rL / 1000f;
                    pEmission.ResultsEnergy.fQ_x_aux[i] = lAux.fQ_C[i] + lAux.fQ_VP[i];
                }
            }
            else if (pData is P5HeatEmissionHall)
            {
                P5HeatEmissionHall lHall = (P5HeatEmissionHall)pData;
                float lShare = 0;
                if (lHall is P5HeatEmissionHallRadiantHeating)
                {
                    lShare = theAdditionalInterfaces.theP58MethodParameters.Get_P_h_aux_HallRadiant(((P5HeatEmissionHallRadiantHeating)lHall).enumRadiantType, lOP.fQdot_x_max < 50f) / 100f;
                }
                else if (lHall is P5HeatEmissionHallWarmAirHeating)
                {
                    lShare = theAdditionalInterfaces.theP58MethodParameters.Get_P_h_ce_aux_HallAir(lHall.bHeatingDirect ? (short)0 : (short)1, lHall.fRoomHeight) / 100f;
                }
                lHall.ff_h_ce_aux = lShare;
                P0Zone lZone = pBuilding.GetZone(pEmission.strIDLink);
                for (short i = 0; i < 12; i++)
                {
                    pEmission.ResultsEnergy.fQ_x_aux[i] = lShare * lOP.Monthly[i].fQ_h_b;
                    pEmission.ResultsEnergy.fQ_I_x[i] = lZone != null ? pEmission.ResultsEnergy.fQ_x_aux[i] : 0f;
                }
            }
        }

        /// <summary>
        /// Supply air of residential ventilation as heat emitter (DIN V 18599-6): the losses of
        /// the reheating with the emission efficiency eta_rv,ce, none without reheating, and the
        /// auxiliary energy of the controls during the ventilation hours.
        /// </summary>
        protected internal virtual void CalculateEmissionRV(P5HeatEmissionComponent pEmission, P6HeatAirEmission pData)
        {
            P5OperatingData lOP = pEmission.OperatingData;
            pData.ff_int = lOP.ft_x_op_d > 0 && lOP.ft_x_op_d < 24 ? 0.97f : 1f;
            pData.ff_Radiant = 1f;
            pData.ff_hydr = 1f;
            pData.fP_C_rv = theAdditionalInterfaces.theP6MethodParameters.Get_P_C_rv();
            if (pData.feta_rv_ce == null || pData.feta_rv_ce.Length < 12)
            {
                pData.feta_rv_ce = new float[12];
            }
            bool lReheating = lOP.RVConfiguration != null && lOP.RVConfiguration.bReheating;
            for (short i = 0; i < 12; i++)
            {
                float lSupply = lOP.RVConfiguration != null ? lOP.RVConfiguration.ftheta_L_m_Zuluft[i] : lOP.Monthly[i].ftheta_i;
                pData.feta_rv_ce[i] = theAdditionalInterfaces.theP6MethodParameters.Get_eta_rv_ce(pData.enumControlType, pData.enumAirVent,
                    lOP.bHeatRecovery, lReheating, lSupply, lOP.Monthly[i].ftheta_i);
                pEmission.ResultsEnergy.fQ_x[i] = lReheating && pData.feta_rv_ce[i] > 0
                    ? Math.Max(0f, (pData.ff_Radiant * pData.ff_int * pData.ff_hydr / pData.feta_rv_ce[i] - 1f) * lOP.Monthly[i].fQ_rv_b)
                    : 0f;
                pEmission.ResultsEnergy.fQ_x_aux[i] = pData.bCalculateAuxiliaryEnergy
                    ? pData.sNumControls * pData.fP_C_rv * lOP.Monthly[i].ft_rv_mech_mth * lOP.ft_rv_mech_day / 1000f
                    : 0f;
            }
        }

        /// <summary>
        /// Factor for intermittent operation: radiators and electric heaters 0.97, floor heating
        /// and TABS 0.98, others 1.
        /// </summary>
        protected internal virtual float Get_f_int(short pEmissionType)
        {
            switch (pEmissionType)
            {
                case (short)EmissionType.WaterRadiator:
                case (short)EmissionType.Electric:
                    return 0.97f;
                case (short)EmissionType.WaterFloor:
                case (short)EmissionType.TABS:
                    return 0.98f;
                default:
                    return 1f;
            }
        }

        /// <summary>
        /// Emission efficiency from the partial efficiencies: 1 / (4 - (eta_L + eta_C + eta_B));
        /// 1 when all three are 1.
        /// </summary>
        public static float Eta_h_ce(float peta_L, float peta_C, float peta_B)
        {
            return 1f / (4f - (peta_L + peta_C + peta_B));
        }

        /// <summary>
        /// Electric power of one actuator (W): the table value of the actuator type, or the
        /// entered value.
        /// </summary>
        protected internal virtual float Standard_P_C(bool pStandard, float pP_C, short pActuatorType)
        {
            return pStandard ? theAdditionalInterfaces.theP58MethodParameters.Get_P_C(pActuatorType) : pP_C;
        }

        /// <summary>
        /// Electric power of one fan of the emitter (W): the table value of the fan system, or the
        /// entered value.
        /// </summary>
        protected internal virtual float Standard_P_V(bool pStandard, float pP_V, short pFanSystemType)
        {
            return pStandard ? theAdditionalInterfaces.theP58MethodParameters.Get_P_V(pFanSystemType) : pP_V;
        }

        /// <summary>
        /// Electric power of one emitter pump (W): 1 % of the emitter's design heat output
        /// Qdot_LH (kW, so 10 W per kW), at least 25 W for a pump that is present; or the
        /// entered value.
        /// </summary>
        protected internal virtual float Standard_P_P(bool pStandard, float pP_P, float pQdot_LH)
        {
            return pStandard ? Math.Max(25f, 10f * pQdot_LH) : pP_P;
        }

        /// <summary>
        /// The first heating distribution of the circuit the emitter belongs to, or null.
        /// </summary>
        protected internal P5HeatDistribution GetHeatDistribution(P58EmissionComponent pEmission, DIN18599Building pBuilding)
        {
            if (string.IsNullOrEmpty(pEmission.strParentID))
            {
                return null;
            }
            P58Circuit lCircuit = pBuilding.GetCircuit(pEmission.strParentID) as P58Circuit;
            if (lCircuit == null || lCircuit.Distributions.Count == 0)
            {
                return null;
            }
            return lCircuit.Distributions[0] as P5HeatDistribution;
        }

        /// <summary>
        /// Temperature difference of the embedding of hall heating (K): the loss of the floor
        /// embedding of a hall floor heating (eta_B as in CalculateEfficiencyHall, none for the
        /// other hall types), as the temperature difference that gives the same loss,
        /// (1 / eta_B - 1) times the mean difference between room and outside temperature of the
        /// months with heat demand. Example: eta_B 0.95 and a mean difference of 12 K give 0.63 K.
        /// </summary>
        protected internal virtual float EmbeddedHallTemperature(P5HeatEmissionComponent pEmission)
        {
            P5HeatEmissionHallFloorHeating lFloor = pEmission.Emission as P5HeatEmissionHallFloorHeating;
            if (lFloor == null || lFloor.enumHallEmissionType != (short)HallHeatingType.FloorHeating)
            {
                return 0f;
            }
            float lEta_B = theAdditionalInterfaces.theP58MethodParameters.Get_eta_B_HallHeating(lFloor.enumHallEmissionType, lFloor.enumFloorHeatingInsulationLevel);
            float lSum = 0f;
            int lMonths = 0;
            for (short i = 0; i < 12; i++)
            {
                if (pEmission.OperatingData.Monthly[i].fQ_h_b > 0f)
                {
                    lSum += pEmission.OperatingData.Monthly[i].ftheta_i - pEmission.OperatingData.Monthly[i].ftheta_e;
                    lMonths++;
                }
            }
            if (lEta_B <= 0f || lMonths == 0)
            {
                return 0f;
            }
            return (1f / lEta_B - 1f) * lSum / lMonths;
        }
    }
}
