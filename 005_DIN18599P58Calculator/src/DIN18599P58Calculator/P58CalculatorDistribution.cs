using DIN18599DataModel;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using BeldeRen;
using System;
using System.Linq;

namespace DIN18599P58Calculator
{
    /// <summary>
    /// Calculator for 18599-5 and 18599-8 distribution
    /// </summary>
    class P58CalculatorDistribution
    {
        /// <summary>
        /// Functionality for certain variable to normalize them to the 18599 standard (only used by the wizard)
        /// </summary>
        internal AdditionalInterfaces theAdditionalInterfaces;

        /// <summary>
        /// Constructor of the distribution calculator
        /// </summary>
        /// <param name="pAdditionalInterfaces">Functionality for certain variable to normalize them to the 18599 standard (only used by the wizard)</param>
        protected internal P58CalculatorDistribution(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }

        /// <summary>
        /// Calculate distribution branch
        /// </summary>
        /// <param name="pDistribution">distribution component</param>
        /// <param name="pOperatingData">operating data</param>
        /// <param name="pGeometry">geometry of the building</param>
        protected internal void CalculateDistribution(P58Distribution pDistribution, P58OperatingData pOperatingData, P0Geometry pGeometry)
        {
            switch (pDistribution.enTypeOfDistribution)
            {
                case P58Enums.HeatingDHW.DHW:
                    P8OperatingData operatingdatadhw = (P8OperatingData)pOperatingData;
                    P8DHWDistribution distributiondhw = (P8DHWDistribution)pDistribution;
                    // The circulation temperature spread is stored here because CalculatePump
                    // reads it later to size the DHW circulation flow. CalculateDistribution has
                    // to run before CalculatePump for DHW, or that value is missing.
                    distributiondhw.fdeltatheta_z = theAdditionalInterfaces.theP58MethodParameters.Get_deltatheta_z();
                    // the pipes add their design heat flow to it; each pass starts from zero
                    distributiondhw.fQdot_w_d = 0;
                    // z has to be set before the on and off hours below, because both are derived
                    // from it.
                    distributiondhw.fz = Standard_z(distributiondhw.bz_Standard, distributiondhw.fz, operatingdatadhw.ft_nutz_d, operatingdatadhw.bIsNonResidential, pGeometry, HasMFH(distributiondhw, operatingdatadhw));
                    if (distributiondhw.enumCirculation == P8DHWdistributionCirculation.No || distributiondhw.enDistributionType == P58Enums.HdDistributionType.Decentral)
                    {
                        distributiondhw.ft_Nutz_T = 24.0F;
                    }
                    else if (distributiondhw.enumCirculation == P8DHWdistributionCirculation.IntermittentCirculation || distributiondhw.enumCirculation == P8DHWdistributionCirculation.PermanentCirculation)
                    {
                        // The circulation runtime z splits the day into z hours with circulation
                        // on and 24 - z hours with it off. The pipe loss formulas in CalculatePipe
                        // rely on both parts adding up to 24. If z is larger than 24, the off part
                        // turns negative.
                        distributiondhw.ft_Nutz_T_circOn = distributiondhw.fz;
                        distributiondhw.ft_Nutz_T_circOff = 24.0F - distributiondhw.fz;
                        distributiondhw.ft_Nutz_T = 24.0F;
                    }
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Determines whether for the given zone relation is contained in a MFH
        /// </summary>
        /// <param name="pDistribution">P8DHWDistribution component</param>
        /// <param name="pOperatingData">P8 operation data</param>
        /// <returns>Returns whether for the given zone relation is contained in a MFH</returns>
        private Boolean HasMFH(P8DHWDistribution pDistribution, P8OperatingData pOperatingData)
        {
            foreach (P0ZoneRelation zr in pOperatingData.ZoneRelationDHW)
            {
                P0Zone zone = pDistribution.Building.GetZone(zr.strZoneID);
                if (zone.IsMFH())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Calculate pipes. Include normalization of 18599 values.
        /// </summary>
        /// <param name="pPipe">pipe component</param>
        /// <param name="pDistribution">distribution</param>
        /// <param name="pOperatingData">operating data</param>
        /// <param name="pBuilding">building</param>
        /// <param name="pA_NGF">Net floor area</param>
        protected internal virtual void CalculatePipe(P58CircuitPipeComponent pPipe, P58Distribution pDistribution, P58OperatingData pOperatingData, DIN18599Building pBuilding, Single pA_NGF)
        {
            // The usable area is summed over all zones of the building. A zone without a usable
            // area contributes its net floor area instead, so the default lengths in the 4701
            // variants are never based on a zero area when any floor area exists.
            Single fA_N = 0;
            foreach (P0Zone zone in pBuilding.Zones.Values)
            {
                fA_N += zone.ResultsParameterZone.fA_N;
                if (zone.ResultsParameterZone.fA_N == 0)
                {
                    fA_N += zone.ResultsParameterZone.fA_NGF;
                }
            }


            switch (pDistribution.enTypeOfDistribution)
            {

                #region heating
                case P58Enums.HeatingDHW.Heating:
                    {
                        P5OperatingData operatingDataP5 = (P5OperatingData)pOperatingData;
                        P5HeatDistribution distribution = (P5HeatDistribution)pDistribution;

                        pPipe.fU = Standard_U(pPipe.bU_Standard, pPipe.Pipe.fU, pPipe.enumPipeType, pPipe.enumPositionType, pPipe.Pipe.enumPipeInsulation, pA_NGF);
                        pPipe.fL = Standard_L(pPipe.bL_Standard, pPipe.fL, pPipe.Geometry, pPipe.enumPipeType, distribution.enumNetworkType, pPipe.enumPositionType, pPipe.bL_StandardCalculate4107, fA_N);


                        for (Int16 i = 0; i < (Int16)12; i++)
                        {

                            // The monthly heating loss is U * L * max(0, flow temperature -
                            // ambient) * operating hours / 1000. For example, U = 0.2, L = 50 m,
                            // 50 K and 600 h give 300 kWh. A pipe in surroundings warmer than the
                            // water gives no loss.
                            pPipe.ResultsEnergy.fQ_x[i] = pPipe.fU * pPipe.fL * (Single)Math.Max(0.0, operatingDataP5.Monthly[i].ftheta_HK - pPipe.AmbientTemperature.ftheta_i[i]) * operatingDataP5.Monthly[i].ft_h_rL / 1000.0F;

                            // nur für delta U-Wert nach 4.4 hinsichtlich außenliegenden, genutzten Räumen
                            if (pPipe.Pipe.enumPipeInsulation == P58CircuitPipe.PipeInsulation.ExternalWall20m)
                            {
                                Single fU_outerWall = theAdditionalInterfaces.theP58MethodParameters.Get_U_Pipe_OuterWall_Usable(pPipe.Pipe.enumPipeInsulation);
                                pPipe.ResultsEnergy.fQ_I_x[i] = fU_outerWall * pPipe.fL * (Single)Math.Max(0.0, operatingDataP5.Monthly[i].ftheta_HK - pPipe.AmbientTemperature.ftheta_i[i]) * operatingDataP5.Monthly[i].ft_h_rL / 1000.0F;
                            }
                            else
                            {
                                pPipe.ResultsEnergy.fQ_I_x[i] = pPipe.ResultsEnergy.fQ_x[i];
                            }

                            pPipe.ResultsEnergy.fQ_x_aux[i] = 0.0F;
                        }
                    }
                    break;
                #endregion heating

                #region dhw
                case P58Enums.HeatingDHW.DHW:
                    {
                        // operating data dhw and distribution dhw to calculate network heat flows
                        P8OperatingData operatingdatadhw = (P8OperatingData)pOperatingData;
                        P8DHWDistribution distributiondhw = (P8DHWDistribution)pDistribution;

                        Single A_NGFsum = 0;

                        foreach (P0ZoneRelation zr in operatingdatadhw.ZoneRelationDHW)
                        {
                            A_NGFsum = A_NGFsum + pBuilding.GetZone(zr.strZoneID).ResultsParameterZone.fA_NGF;
                        }

                        // For DHW the floor area is the sum over the zones linked to DHW operation
                        // only. The incoming pA_NGF is still passed to the U calculation.
                        pPipe.Geometry.fA_NGF = A_NGFsum;
                        // The number of decentral units has to be known before the pipe length,
                        // because the standard length for decentral systems scales with it.
                        pPipe.sn_decentral = Standard_n_decentral(pPipe.bn_decentral_Standard, pPipe.sn_decentral, distributiondhw.enumDistributionType, pPipe.Geometry.fA_NGF);

                        pPipe.fU = Standard_U(pPipe.bU_Standard, pPipe.Pipe.fU, pPipe.enumPipeType, pPipe.enumPositionType, pPipe.Pipe.enumPipeInsulation, pA_NGF);
                        pPipe.fL = Standard_L_DHW(pPipe.bL_Standard, pPipe.fL, pPipe.Geometry, distributiondhw.enumDistributionType, pPipe.enumPipeType, distributiondhw.enumCirculation, pPipe.bSharedInstallation, pPipe.enumDHWDecentralType, pPipe.sn_decentral, pPipe.bL_StandardCalculate4107, pPipe.bSharedInstallation, fA_N);

                        // This is the design heat flow of the pipe against a fixed water
                        // temperature of 57.5 °C. It is added to the distribution total that
                        // CalculatePump later turns into a circulation volume flow. That makes all
                        // pipes of a distribution have to be calculated before its pump.
                        Single fQ_w_d = pPipe.fU * pPipe.fL * (57.5F - operatingdatadhw.ftheta_i_h_soll);

                        // Branch pipes are left out of the design heat flow, but their monthly
                        // losses below still count.
                        if (pPipe.enumPipeType != P58CircuitPipe.DHWPipeType.Branch)   // stubbing not part of distribution loss Qdot_w_d
                        {
                            distributiondhw.fQdot_w_d += fQ_w_d;
                        }

                        pPipe.ftheta_w_m = theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m(pPipe.fU); ;
                        pPipe.ftheta_w_m_circOff = theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m_circOff(pPipe.fU);
                        pPipe.ftheta_w_m_circOn = theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m_circOn();

                        for (Int16 i = 0; i < (Int16)12; i++)
                        {
                            if (distributiondhw.enumCirculation == P8DHWdistributionCirculation.No || distributiondhw.enumDistributionType == P8DHWdistributiontype.Decentral || pPipe.enumPipeType == P58CircuitPipe.DHWPipeType.Branch)    // no circulation, decentral, stubbing
                            {
                                pPipe.ResultsEnergy.fQ_x[i] = 0.001F * pPipe.fU * pPipe.fL * (pPipe.ftheta_w_m - pPipe.AmbientTemperature.ftheta_i[i]) * distributiondhw.ft_Nutz_T * operatingdatadhw.Monthly[i].fd_nutz;
                            }
                            else if (distributiondhw.enumCirculation == P8DHWdistributionCirculation.IntermittentCirculation || distributiondhw.enumCirculation == P8DHWdistributionCirculation.PermanentCirculation)
                            {
                                // With circulation, the hours with circulation running use the
                                // full loss factor and the hours with circulation off use half of
                                // it (0.0005 against 0.001). The off hours are 24 - z, as set in
                                // CalculateDistribution.
                                pPipe.ResultsEnergy.fQ_x[i] = 0.001F * pPipe.fU * pPipe.fL * (pPipe.ftheta_w_m_circOn - pPipe.AmbientTemperature.ftheta_i[i]) * distributiondhw.ft_Nutz_T_circOn * operatingdatadhw.Monthly[i].fd_nutz + 0.0005F * pPipe.fU * pPipe.fL * (pPipe.ftheta_w_m_circOff - pPipe.AmbientTemperature.ftheta_i[i]) * distributiondhw.ft_Nutz_T_circOff * operatingdatadhw.Monthly[i].fd_nutz;
                            }

                            // Part, that hat to be added to heat emission losses & Part, that is not part of these because it not in a conditioned room
                            if (pPipe.Pipe.enumPipeInsulation == P58CircuitPipe.PipeInsulation.ExternalWall20m)               // for the calculation of thermal transmittance U for peripheral rooms, see 4.4.
                            {
                                Single fU_outerWall = theAdditionalInterfaces.theP58MethodParameters.Get_U_Pipe_OuterWall_Usable(pPipe.Pipe.enumPipeInsulation);

                                if (distributiondhw.enumCirculation == P8DHWdistributionCirculation.No || distributiondhw.enumDistributionType == P8DHWdistributiontype.Decentral)    // no circulation, decentral
                                {
                                    pPipe.ResultsEnergy.fQ_I_x[i] = 0.001F * fU_outerWall * pPipe.fL * (pPipe.ftheta_w_m - pPipe.AmbientTemperature.ftheta_i[i]) * distributiondhw.ft_Nutz_T * operatingdatadhw.Monthly[i].fd_nutz;
                                }
                                else if (distributiondhw.enumCirculation == P8DHWdistributionCirculation.IntermittentCirculation || distributiondhw.enumCirculation == P8DHWdistributionCirculation.PermanentCirculation)
                                {
                                    pPipe.ResultsEnergy.fQ_I_x[i] = 0.001F * fU_outerWall * pPipe.fL * (pPipe.ftheta_w_m_circOn - pPipe.AmbientTemperature.ftheta_i[i]) * distributiondhw.ft_Nutz_T_circOn * operatingdatadhw.Monthly[i].fd_nutz + 0.0005F * fU_outerWall * pPipe.fL * (pPipe.ftheta_w_m_circOff - pPipe.AmbientTemperature.ftheta_i[i]) * distributiondhw.ft_Nutz_T_circOff * operatingdatadhw.Monthly[i].fd_nutz;
                                }
                            }
                            else
                            {
                                pPipe.ResultsEnergy.fQ_I_x[i] = pPipe.ResultsEnergy.fQ_x[i];
                            }

                            // The clamp happens only after the usable share has been copied. A
                            // negative monthly loss can therefore still reach fQ_I_x and fQ_x_aux,
                            // while fQ_x never goes below zero.
                            pPipe.ResultsEnergy.fQ_x[i] = (Single)Math.Max(0.0, pPipe.ResultsEnergy.fQ_x[i]);


                            // With permanent circulation the loss share that would count as usable
                            // heat is moved into the auxiliary heat slot and the usable share is
                            // set to zero. This keeps the energy balance consistent.
                            if (distributiondhw.enumCirculation == P8DHWdistributionCirculation.PermanentCirculation)  // setting special auxiliary heat energy needed for energy balance case: permanent circulation without demand filter 
                            {
                                pPipe.ResultsEnergy.fQ_x_aux[i] = pPipe.ResultsEnergy.fQ_I_x[i];
                                pPipe.ResultsEnergy.fQ_I_x[i] = 0F;
                            }
                            else
                            {
                                pPipe.ResultsEnergy.fQ_x_aux[i] = 0F;
                            }
                        }
                    }
                    break;
                #endregion dhw

                #region ventilation
                case P58Enums.HeatingDHW.RV:
                    {
                        P5OperatingData operatingDataP5 = (P5OperatingData)pOperatingData;
                        P6HeatAirDistribution distribution = (P6HeatAirDistribution)pDistribution;
                        P6CircuitPipeComponent pipe = (P6CircuitPipeComponent)pPipe;
                        bool bInside = false;
                        // A duct next to unconditioned space, the exterior or the ground layer
                        // lies outside the envelope. For any ambient type not listed here it stays
                        // outside.
                        if (pPipe.AmbientTemperature.enumAmbientType == AmbientTypes.UnconditionedSpace)
                        {
                            bInside = false;
                        }
                        else if (pPipe.AmbientTemperature.enumAmbientType == AmbientTypes.Exterior)
                        {
                            bInside = false;
                        }
                        else if (pPipe.AmbientTemperature.enumAmbientType == AmbientTypes.GroundLayer)
                        {
                            bInside = false;
                        }
                        else if (pPipe.AmbientTemperature.enumAmbientType == AmbientTypes.Month || pPipe.AmbientTemperature.enumAmbientType == AmbientTypes.Year || pPipe.AmbientTemperature.enumAmbientType == AmbientTypes.Zone)
                        {
                            // For month, year or zone ambient types, the averaged inside
                            // temperature decides the position. Above 17 °C the duct counts as
                            // inside. The average has to be computed before fValue is read.
                            pPipe.AmbientTemperature.ftheta_i.AddUpAverage();
                            if (pPipe.AmbientTemperature.ftheta_i.fValue > 17.0F)
                            {
                                bInside = true;
                            }
                            else
                            {
                                bInside = false;
                            }
                        }
                        pPipe.fU = Standard_U_rv(pPipe.bU_Standard, pPipe.Pipe.fU, pPipe.enumPipeType, pPipe.Pipe.enumPipeInsulation, bInside);
                        pPipe.fL = Standard_L_rv(pPipe.bL_Standard, pPipe.fL, pPipe.Geometry, pPipe.enumPipeType, pipe.enumDuctType, bInside, operatingDataP5.fV);
                        #region calculation of the fraction of the ducts in the unheated space (f_a)
                        // A duct outside the envelope takes its full loss, and one inside takes 15
                        // %.
                        if (!bInside)
                        {
                            pipe.ff_a = 1.0F;
                        }
                        else
                        {
                            pipe.ff_a = 0.15F;
                        }
                        #endregion
                        for (Int16 i = 0; i < (Int16)12; i++)
                        {
                            Single thetaMedium = 0.0F;
                            // Supply ducts use the mean supply-air temperature, and every other
                            // duct type uses the mean exhaust-air temperature.
                            if (pipe.enumDuctType == P6CircuitPipe.DuctType.Air)
                            {
                                thetaMedium = operatingDataP5.RVConfiguration.ftheta_L_m_Zuluft[i];
                            }
                            else
                            {
                                thetaMedium = operatingDataP5.RVConfiguration.ftheta_L_m_Abluft[i];
                            }
                            // The hours are monthly operating days times daily hours, and negative
                            // temperature differences are clamped to zero.
                            pipe.ResultsEnergy.fQ_x[i] = pipe.fU * pipe.fL * (Single)Math.Max(0.0, thetaMedium - pipe.AmbientTemperature.ftheta_i[i]) * pipe.ff_a * operatingDataP5.Monthly[i].ft_rv_mech_mth * operatingDataP5.ft_rv_mech_day / 1000.0F;
                            pipe.ResultsEnergy.fQ_I_x[i] = pipe.ResultsEnergy.fQ_x[i];
                            pipe.ResultsEnergy.fQ_x_aux[i] = 0.0F;
                        }
                    }
                    break;
                default: break;
                #endregion ventilation
            }
        }

        /// <summary>
        /// Calculate pump. Include normalization of 18599 values.
        /// </summary>
        /// <param name="pPump">pump component</param>
        /// <param name="pDistribution">distribution</param>
        /// <param name="pOperatingData">operating data</param>
        protected internal virtual void CalculatePump(P58CircuitPumpComponent pPump, P58Distribution pDistribution, P58OperatingData pOperatingData)
        {
            switch (pDistribution.enTypeOfDistribution)
            {

                #region heating
                case P58Enums.HeatingDHW.Heating:
                    {
                        P5OperatingData operatingDataP5 = (P5OperatingData)pOperatingData;
                        P5HeatDistribution distribution = (P5HeatDistribution)pDistribution;

                        // The design volume flow is Qdot_max / (1.15 * spread). With 20 kW and a
                        // spread of 20 K this gives 0.87. If the spread is zero or less, the
                        // previous value of fVdot_A is kept.
                        if (operatingDataP5.fdeltatheta_HK > 0)
                        {
                            pPump.fVdot_A = operatingDataP5.fQdot_x_max / (1.15F * operatingDataP5.fdeltatheta_HK);
                        }

                        // An extra pressure loss of 25 is added only when the exponent is between
                        // 0 and 1.2. Otherwise the existing value of fdeltap_FBH is kept.
                        if (operatingDataP5.fn > 0 && operatingDataP5.fn < 1.2F)
                        {
                            pPump.fdeltap_FBH = 25.0F;
                        }

                        // The scaling pressure loss depends on fVdot_A, so it has to come after
                        // the flow is set.
                        pPump.fdeltap_WE = Standard_deltap_WE(pPump.bdeltap_WE_Standard, pPump.fdeltap_WE, pPump.bWaterContentLess150mL, operatingDataP5.fQdot_x_max, pPump.fVdot_A);

                        switch (distribution.enumNetworkType)
                        {
                            case P5HeatingcircuitNetworktype.Central_unarmored_distribution:
                                {
                                    // The load factor rises linearly with the mass flow ratio; at
                                    // a ratio of 1 it is 9.3.
                                    pPump.ff_Sch = 8.6F * pPump.fMassFlowRateRatio + 0.7F;
                                    // The extra length l_d feeds into L_max, so it has to be set
                                    // before Standard_L_max. For network types not covered here,
                                    // the stored values are kept.
                                    pPump.fl_d = pPump.Geometry.fL + pPump.Geometry.fB;
                                    break;
                                }
                            case P5HeatingcircuitNetworktype.Decentral_interconnected:
                                {
                                    pPump.ff_Sch = 1.0F;
                                    pPump.fl_d = 10.0F;
                                    break;
                                }
                        }

                        pPump.fL_max = Standard_L_max(pPump.bL_max_Standard, pPump.fL_max, pPump.Geometry, pPump.fl_d);
                        // Pressure head = 0.13 per metre of L_max + 2 + underfloor + scaling.
                        // Hydraulic power = 0.2778 * head * flow. For example, L_max = 100 gives a
                        // head of 15; with a flow of 0.87 the hydraulic power is about 3.6.
                        pPump.fdeltap = 0.13F * pPump.fL_max + 2.0F + pPump.fdeltap_FBH + pPump.fdeltap_WE;
                        pPump.fP_hydr = 0.2778F * pPump.fdeltap * pPump.fVdot_A;

                        if (pPump.bHydraulicBalance == false)
                        {
                            pPump.ff_Abgl = 1.1F;
                        }
                        else
                        {
                            pPump.ff_Abgl = 1F;
                        }

                        pPump.fC1 = theAdditionalInterfaces.theP58MethodParameters.Get_C_P1_P5(pPump.enumPumpControl);
                        pPump.fC2 = theAdditionalInterfaces.theP58MethodParameters.Get_C_P2_P5(pPump.enumPumpControl);

                        switch (pPump.Pump.enumDimensioningPump)
                        {
                            case P58CircuitPump.DimensioningPump.eq_ind:
                                {
                                    // eq_ind sets b to 2 and oversized sets b to 1. Any other
                                    // sizing keeps the stored b.
                                    pPump.Pump.fb = 2.0F;
                                    break;
                                }
                            case P58CircuitPump.DimensioningPump.oversized:
                                {
                                    pPump.Pump.fb = 1.0F;
                                    break;
                                }
                        }

                        pPump.fP_Pump = Standard_P_Pump(pPump.Pump.bP_Pump_Standard, pPump.Pump.fP_Pump, pPump.fP_hydr, pPump.Pump.fb);

                        if (pPump.fP_hydr > 0.0F)
                        {
                            // The expenditure factor is electric power divided by hydraulic power.
                            // If the hydraulic power is zero, the previous f_e is kept.
                            pPump.ff_e = pPump.fP_Pump / pPump.fP_hydr;
                        }

                        pPump.ff_P_A = Standard_f_P_A(pPump.bf_P_A_Standard, pPump.ff_P_A, operatingDataP5.enumOperationModeNonOperatingTimes);

                        for (Int16 i = 0; i < (Int16)12; i++)
                        {
                            Single fbetah = 0.0F;

                            // Central networks work at full load, so beta is 1. With an overflow
                            // valve, the remaining part of the load is weighted with the valve
                            // flow ratio.
                            if (((P5HeatDistribution)pDistribution).enumNetworkType == P5HeatingcircuitNetworktype.Central_unarmored_distribution)
                            {
                                fbetah = 1.0F;
                            }
                            else
                            {
                                if (pPump.bOverflowValve == true)
                                {
                                    fbetah = operatingDataP5.Monthly[i].fbeta_h + (1.0F - operatingDataP5.Monthly[i].fbeta_h) * pPump.fRatioVdot_Z;
                                }
                                else
                                {
                                    fbetah = operatingDataP5.Monthly[i].fbeta_h;
                                }
                            }

                            pPump.fW_Z_d_hydr[i] = pPump.fP_hydr / 1000.0F * fbetah * (operatingDataP5.Monthly[i].ft_x * operatingDataP5.Configuration.ff_d_PM) * pPump.ff_Sch * pPump.ff_Abgl;

                            if (operatingDataP5.Monthly[i].fbeta_h > 0.0F)
                            {
                                pPump.fe_Z_d_aux[i] = pPump.ff_e * (pPump.fC1 + pPump.fC2 * 1.0F / operatingDataP5.Monthly[i].fbeta_h);
                            }
                            // This result replaces the one above whenever the effective beta is
                            // positive. The first one is kept only when beta_h is positive and the
                            // effective beta is not.
                            if (fbetah > 0.0F)
                            {
                                pPump.fe_Z_d_aux[i] = pPump.ff_e * (pPump.fC1 + pPump.fC2 * 1.0F / fbetah);
                            }

                            // Intermittent operation scales the energy by the hours of reduced
                            // operation, with f_P_A applied to the hours outside heating time.
                            // Months with no hours are skipped to avoid dividing by zero.
                            if (operatingDataP5.fd_nutz_a < 365 && pPump.bIntermittendOperation && !operatingDataP5.Configuration.bACUnitSupply && !operatingDataP5.Configuration.bChillerUnitSupply)
                            {
                                if (operatingDataP5.Monthly[i].ft_x > 0)
                                {
                                    // The result is added with +=, so fQ_x_aux has to start at
                                    // zero before each run, or it keeps growing.
                                    pPump.ResultsEnergy.fQ_x_aux[i] += pPump.fW_Z_d_hydr[i] * pPump.fe_Z_d_aux[i] * (1.03F * operatingDataP5.Monthly[i].ft_h_rL + pPump.ff_P_A * (operatingDataP5.Monthly[i].ft_x - operatingDataP5.Monthly[i].ft_h_rL)) / operatingDataP5.Monthly[i].ft_x;
                                }
                            }
                            else
                            {
                                pPump.ResultsEnergy.fQ_x_aux[i] += pPump.fW_Z_d_hydr[i] * pPump.fe_Z_d_aux[i];
                            }

                            pPump.ResultsEnergy.fQ_x[i] = 0.0F;
                            pPump.ResultsEnergy.fQ_I_x[i] = 0.0F;
                        }
                    }
                    break;
                #endregion heating

                #region dhw
                case P58Enums.HeatingDHW.DHW:
                    {
                        P8OperatingData operatingdatadhw = (P8OperatingData)pOperatingData;
                        P8DHWDistribution distributiondhw = (P8DHWDistribution)pDistribution;

                        if (distributiondhw.fdeltatheta_z > 0.0F)
                        {
                            // The DHW flow is the design loss in kW / (1.15 * spread). It depends
                            // on fQdot_w_d, which is collected over the pipes.
                            pPump.fVdot_A = (distributiondhw.fQdot_w_d / 1000F) / (1.15F * distributiondhw.fdeltatheta_z);
                        }

                        pPump.fdeltap_App = Standard_deltap_App(pPump.bdeltap_App_Standard, pPump.fdeltap_App, distributiondhw.enumDHWSystemType);
                        pPump.fdeltap_RVTH = 12.0F;
                        pPump.fL_max = Standard_L_max_DHW(pPump.bL_max_Standard, pPump.fL_max, pPump.Geometry);
                        pPump.fdeltap = 0.1F * pPump.fL_max + pPump.fdeltap_RVTH + pPump.fdeltap_App;
                        pPump.fP_hydr = 0.2778F * pPump.fdeltap * pPump.fVdot_A;
                        pPump.fC1 = theAdditionalInterfaces.theP58MethodParameters.Get_C_P1_P8(pPump.enumPumpControl);
                        pPump.fC2 = theAdditionalInterfaces.theP58MethodParameters.Get_C_P2_P8(pPump.enumPumpControl);

                        switch (pPump.Pump.enumDimensioningPump)
                        {
                            case P58CircuitPump.DimensioningPump.eq_ind:
                                {
                                    pPump.Pump.fb = 2.0F;
                                    break;
                                }
                            case P58CircuitPump.DimensioningPump.oversized:
                                {
                                    pPump.Pump.fb = 1.0F;
                                    break;
                                }
                        }

                        pPump.fP_Pump = Standard_P_Pump(pPump.Pump.bP_Pump_Standard, pPump.Pump.fP_Pump, pPump.fP_hydr, pPump.Pump.fb);

                        if (pPump.fP_hydr > 0.0F)
                        {
                            pPump.ff_e = pPump.fP_Pump / pPump.fP_hydr;
                        }

                        for (Int16 i = 0; i < (Int16)12; i++)
                        {
                            // The pump runs for z hours on each usage day.
                            pPump.fW_Z_d_hydr[i] = (pPump.fP_hydr / 1000F) * operatingdatadhw.Monthly[i].fd_nutz * distributiondhw.fz;
                            pPump.fe_Z_d_aux[i] = pPump.ff_e * (pPump.fC1 + pPump.fC2);
                            pPump.ResultsEnergy.fQ_x_aux[i] = pPump.fW_Z_d_hydr[i] * pPump.fe_Z_d_aux[i];

                            pPump.ResultsEnergy.fQ_x[i] = 0;
                            pPump.ResultsEnergy.fQ_I_x[i] = 0;
                        }

                    }
                    break;
                #endregion dhw

                #region ventilation

                case P58Enums.HeatingDHW.RV:
                    {
                        P5OperatingData operatingDataP5 = (P5OperatingData)pOperatingData;
                        P6HeatAirDistribution distribution = (P6HeatAirDistribution)pDistribution;

                        P6CircuitPumpComponent pump = (P6CircuitPumpComponent)pPump;

                        pump.fP_Vent = Standard_p_el_Vent(pump.bP_Vent_Standard, pump.fP_Vent, operatingDataP5.enRVSystem, false, operatingDataP5.RVConfiguration.bHeatPumpSinkAir, operatingDataP5.bHeatRecovery, pump.enumFanType, operatingDataP5.RVConfiguration.sSystemAge);

                        for (Int16 i = 0; i < (Int16)12; i++)
                        {
                            if (pump.bCalculateAuxiliaryEnergyFans)
                            {
                                Single fP_Vent_month = pump.fP_Vent;
                                // A standard fan power is taken as a specific value and is scaled
                                // by the air volume and the mean air change for each month. A
                                // power entered by the user is used directly.
                                if (pump.bP_Vent_Standard)
                                {
                                    fP_Vent_month = pump.fP_Vent * operatingDataP5.fV * operatingDataP5.Monthly[i].fn_mech_mean;
                                }
                                pPump.ResultsEnergy.fQ_x_aux[i] = fP_Vent_month * pump.sNumFans * operatingDataP5.Monthly[i].ft_rv_mech_mth * operatingDataP5.ft_rv_mech_day / 1000;
                            }
                            else
                            {
                                pPump.ResultsEnergy.fQ_x_aux[i] = 0;
                            }
                            pPump.ResultsEnergy.fQ_x[i] = 0;
                            pPump.ResultsEnergy.fQ_I_x[i] = 0;
                            
                        }
                    }
                    break;
                #endregion ventilation

                default: break;


            }
        }

        /// <summary>
        /// Sets the #GasCondensingOrLowTempBoiler properties of pCircuit
        /// </summary>
        /// <param name="pCircuit">Circuit</param>
        /// <param name="pBuilding">Builing</param>
        internal void GetOptionsCircuit(P5Circuit pCircuit, DIN18599Building pBuilding)
        {
            // The flag is reset first, so it is true only when a related low-temperature or
            // condensing gas boiler is found.
            pCircuit.OperatingData.bGasCondensingOrLowTempBoiler = false;
            P5HeatGenerationUnit[] GUs = pBuilding.UnitCircuitInterrelation.GetAllRelatedHeatingUnits(pCircuit.strObjectID);

            foreach (P5HeatGenerationUnit gu in GUs)
            {
                foreach (P58HeatGeneratorComponent g in gu.Generators)
                {
                    if (g.enumGenerationType == HeatGeneratorTypes.BOILER)
                    {
                        if (g is P58HeatGeneratorBoilerComponent)
                        {
                            if ((g.Generator as P58HeatGeneratorBoiler).enumBoilerType == P58HeatGeneratorBoiler.BoilerType.Low_Temperature_Boilers ||
                                (g.Generator as P58HeatGeneratorBoiler).enumBoilerType == P58HeatGeneratorBoiler.BoilerType.Condensing_Boiler)
                            {
                                // The energy source is looked up by its ID. Only natural gas sets
                                // the flag, and a missing source leaves it false.
                                if (g.strEnergySource != null && pBuilding.GetEnergySource(g.strEnergySource) != null && pBuilding.GetEnergySource(g.strEnergySource).enCategory == P1Enums.CategoryEnergySource.NaturalGas)
                                {
                                    pCircuit.OperatingData.bGasCondensingOrLowTempBoiler = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        #region Standard Check Methods for Distribution & Pump

        /// <summary>
        /// normalizes the p_A value to the 18599-5 e.g. for smaller simulation range than one year
        /// </summary>
        /// <param name="pStandard">indicates whether 18599 standard calculation or user value</param>
        /// <param name="f_P_A">value for time corrupted operation of a pump</param>
        /// <param name="pOperationMode">operation mode during non-operating times</param>
        /// <returns>normalized p_A value</returns>
        protected internal Single Standard_f_P_A(Boolean pStandard, Single f_P_A, Int16 pOperationMode)
        {
            #region standard - according to 18599-5

            if (pStandard)
            {
                // In standard mode only operation mode 1 gives 0.6, and all other modes give 0.
                if (pOperationMode == 1)
                {
                    return 0.60F;
                }
                else
                    return 0;
            }

            #endregion standard - according to 18599-5

            #region no standard
            else
            {
                return f_P_A;
            }
            #endregion no standard
        }

        /// <summary>
        /// normalizes the U value to the 18599-5 e.g. for hydraulic balancing
        /// </summary>
        /// <param name="pStandard">indicates whether 18599 standard calculation or user value</param>
        /// <param name="pU">OverallHeatTransferCoefficient</param>
        /// <param name="pPipeType">type of pipe Branch/Riser</param>
        /// <param name="pPipeRunning">position of pipe Internal/External</param>
        /// <param name="pPipeInsulation">insulation type of pipe</param>
        /// <param name="pA_NGF">Net Floor Area</param>
        /// <returns>normalized U value</returns>
        protected internal virtual Single Standard_U(Boolean pStandard, Single pU, Int16 pPipeType, Int16 pPipeRunning, Int16 pPipeInsulation, Single pA_NGF)
        {
            #region standard - according to 18599-5

            if (pStandard)
            {
                switch (pPipeInsulation)
                {
                    case P58CircuitPipe.PipeInsulation.Standard:
                    case P58CircuitPipe.PipeInsulation.Reduced:
                    case P58CircuitPipe.PipeInsulation.Excellent:
                        return theAdditionalInterfaces.theP58MethodParameters.Get_U_Pipe_Insulated(pPipeType, pPipeRunning, pPipeInsulation);

                    case P58CircuitPipe.PipeInsulation.Uninsulated:
                        return theAdditionalInterfaces.theP58MethodParameters.Get_U_Pipe_UnIsulated(pA_NGF);


                    case P58CircuitPipe.PipeInsulation.ExternalWall10m15m:
                    case P58CircuitPipe.PipeInsulation.ExternalWall15m20m:
                    case P58CircuitPipe.PipeInsulation.ExternalWall20m:
                        return theAdditionalInterfaces.theP58MethodParameters.Get_U_Pipe_OuterWall_Usable(pPipeInsulation);

                    case P58CircuitPipe.PipeInsulation.MineralInsulationPoorIndependent:
                        return 0.20F;

                    case P58CircuitPipe.PipeInsulation.MineralInsulationIndependent:
                        return 0.14F;

                    default:
                        return 0;
                }
            }

            #endregion standard - according to 18599-5

            #region no standard
            else
            {
                return pU;
            }
            #endregion no standard
        }

        /// <summary>
        /// normalizes the U value to the 18599-6 e.g. for hydraulic balancing
        /// </summary>
        /// <param name="pStandard">indicates whether 18599 standard calculation or user value</param>
        /// <param name="pU">OverallHeatTransferCoefficient</param>
        /// <param name="pPipeType">type of pipe: Circuit/Valve</param>
        /// <param name="pPipeInsulation">insulation type of pipe</param>
        /// <param name="pPipeInsideEnvelope">indicates, if pipe is inside differentiated climatic envelope</param>
        /// <returns>normalized U value</returns>
        protected internal Single Standard_U_rv(Boolean pStandard, Single pU, Int16 pPipeType, Int16 pPipeInsulation, Boolean pPipeInsideEnvelope)
        {
            #region standard - according to 18599-6

            if (pStandard)
            {
                return theAdditionalInterfaces.theP6MethodParameters.Get_U_Pipe_rv(pPipeType, pPipeInsulation, pPipeInsideEnvelope);
            }

            #endregion standard - according to 18599-6

            #region no standard
            else
            {
                return pU;
            }
            #endregion no standard
        }

        /// <summary>
        /// normalizes the pipe length (heating) to the 18599-5
        /// </summary>
        /// <param name="pStandard">indicates whether 18599 standard calculation or user value</param>
        /// <param name="pL">pipe length</param>
        /// <param name="pGeometry">geometry of the building</param>
        /// <param name="pPipeType">type of the pipe</param>
        /// <param name="pNetworkType">network type</param>
        /// <param name="pPipeRunning">pipe running type</param>
        /// <param name="pfA_N">Net Area</param>
        /// <returns>normalized pipe length</returns>
        protected internal Single Standard_L(Boolean pStandard, Single pL, P0Geometry pGeometry, Int16 pPipeType, Int16 pNetworkType, Int16 pPipeRunning, Boolean b4701, Single pfA_N)
        {
            #region standard - according to 18599-5

            if (pStandard)
            {
                // use formula 4.4.2 of EnEV 2014 for pipe length
                if (b4701)
                {
                    return Standard_L_4701(pStandard, pL, pGeometry, pPipeType, pPipeRunning == P58CircuitPipe.RunningType.Internal, pfA_N);
                }

                if (pPipeType == P5CircuitPipe.CircuitPipetype.Riser && pNetworkType == P5HeatingcircuitNetworktype.Decentral_interconnected && pPipeRunning == P58CircuitPipe.RunningType.External) // dezentral Verbunden | außenliegender Steigeleitung
                {
                    // With an external riser the length grows with the square of the width. With L
                    // = 20 and B = 10 this gives 40 + 32.5 = 72.5 m.
                    return ((2.0F * pGeometry.fL) + 0.01625F * pGeometry.fL * (Single)Math.Pow(pGeometry.fB, 2));
                }

                if (pPipeType == P5CircuitPipe.CircuitPipetype.Riser && pNetworkType == P5HeatingcircuitNetworktype.Decentral_interconnected && pPipeRunning == P58CircuitPipe.RunningType.Internal) // dezentral Verbunden | Innenliegende Steigeleitung
                {
                    return ((2.0F * pGeometry.fL) + 0.0325F * pGeometry.fL * pGeometry.fB + 6F);
                }

                if (pPipeType == P5CircuitPipe.CircuitPipetype.Riser && pNetworkType == P5HeatingcircuitNetworktype.Central_unarmored_distribution) // Zentral Networksverteiler | Innenliegende Steigeleitung
                {
                    return ((2.0F * pGeometry.fL) + 0.0325F * pGeometry.fL * pGeometry.fB + 6F);
                }

                if (pPipeType == P5CircuitPipe.CircuitPipetype.Branch && pNetworkType == P5HeatingcircuitNetworktype.Decentral_interconnected) // Dezentral Verbunden | Stubbing
                {
                    return (0.025F * pGeometry.fL * pGeometry.fB * pGeometry.sn_G * pGeometry.fh_G);
                }

                if (pPipeType == P5CircuitPipe.CircuitPipetype.Branch && pNetworkType == P5HeatingcircuitNetworktype.Central_unarmored_distribution) // Zentral Networksverteiler | Stubbing
                {
                    return (0.025F * pGeometry.fL * pGeometry.fB * pGeometry.sn_G * pGeometry.fh_G + 2.0F * (pGeometry.fL + pGeometry.fB) * pGeometry.sn_G);
                }

                if (pPipeType == P5CircuitPipe.CircuitPipetype.Distribution_lines_and_group_lines && pNetworkType == P5HeatingcircuitNetworktype.Decentral_interconnected) // Dezentral Verbunden | Verteil-/ Gruppenleitungen
                {
                    return (0.55F * pGeometry.fL * pGeometry.fB * pGeometry.sn_G);
                }

                if (pPipeType == P5CircuitPipe.CircuitPipetype.Distribution_lines_and_group_lines && pNetworkType == P5HeatingcircuitNetworktype.Central_unarmored_distribution) // Zentral Networksverteiler | Verteil-/ Gruppenleitungen
                {
                    return (0.1F * pGeometry.fL * pGeometry.fB * pGeometry.sn_G);
                }

                // Combinations not listed here give a length of 0, so the pipe adds no loss.
                return 0F;

            }

            #endregion standard - according to 18599-5

            #region no standard
            else
            {
                return pL;
            }
            #endregion no standard
        }

        /// <summary>
        /// normalizes the pipe length (DHW) to the 18599-8
        /// </summary>
        /// <param name="pStandard">indicates whether 18599 standard calculation or user value</param>
        /// <param name="pL">pipe length</param>
        /// <param name="pGeometry">geometry of the building</param>
        /// <param name="pDistributionType">distribution type centrally/decetralized</param>
        /// <param name="pPipeType">type of the pipe</param>
        /// <param name="pCirculation">type of the circulation</param>
        /// <param name="pSharedInstallation">shared installation</param>
        /// <param name="pDHWDecentralType">type of the decentral hot water preparation</param>
        /// <param name="pn_decentral">number of decentral hot water preparation</param>
        /// <param name="pbSameWall">same wall</param>
        /// <param name="pfA_N">net area</param>
        /// <returns>normalized pipe length</returns>
        protected internal Single Standard_L_DHW(Boolean pStandard, Single pL, P0Geometry pGeometry, Int16 pDistributionType, Int16 pPipeType, Int16 pCirculation, Boolean pSharedInstallation, Int16 pDHWDecentralType, Int32 pn_decentral, Boolean pb4701, Boolean pbSameWall, Single pfA_N)
        {
            #region standard - according to 18599-8

            if (pStandard)
            {
                // depending on 4701 climate data (div. A) use different construction for
                // pipe length
                if (pb4701)
                {
                    return Standard_L_DHW_4701(pStandard, pL, pGeometry, pPipeType, pCirculation != P8DHWdistributionCirculation.No, pbSameWall, pfA_N);
                }

                else if (pDistributionType == P8DHWdistributiontype.Central)
                {
                    if (pPipeType == P58CircuitPipe.DHWPipeType.Riser && pCirculation != P8DHWdistributionCirculation.No)                            // Steigleitung
                    {
                        return (2.0F * pGeometry.fL + 0.0125F * pGeometry.fL * pGeometry.fB);
                    }
                    else if (pPipeType == P58CircuitPipe.DHWPipeType.Riser && pCirculation != P8DHWdistributionCirculation.IntermittentCirculation)                       // Steigleitung
                    {
                        return (pGeometry.fL + 0.0625F * pGeometry.fL * pGeometry.fB);
                    }

                    else if (pPipeType == P58CircuitPipe.DHWPipeType.Distribution_lines_and_group_lines && pCirculation != P8DHWdistributionCirculation.No)        // Verteil-/ Gruppenleitungen
                    {
                        return (0.075F * pGeometry.fL * pGeometry.fB * pGeometry.sn_G * pGeometry.fh_G);
                    }

                    else if (pPipeType == P58CircuitPipe.DHWPipeType.Distribution_lines_and_group_lines && pCirculation != P8DHWdistributionCirculation.IntermittentCirculation)   // 2.9
                    {
                        return (0.038F * pGeometry.fL * pGeometry.fB * pGeometry.sn_G * pGeometry.fh_G);
                    }

                    else if (pPipeType == P58CircuitPipe.DHWPipeType.Branch)            // Stichleitung | egal welche Zirkulation
                    {
                        if (pSharedInstallation)
                        {
                            return 0.05F * pGeometry.fL * pGeometry.fB * pGeometry.sn_G;
                        }
                        if (!pSharedInstallation)
                        {
                            return 0.075F * pGeometry.fL * pGeometry.fB * pGeometry.sn_G;
                        }
                    }
                    return 0F;

                }
                else if (pDistributionType == P8DHWdistributiontype.Decentral)
                {
                    // The decentral length is the number of units times the standard length for
                    // each unit.
                    return (pn_decentral * theAdditionalInterfaces.theP58MethodParameters.Get_L_decentral(pDHWDecentralType));
                }
                return 0F;
            }

            #endregion standard - according to 18599-8

            #region no standard
            else
            {
                return pL;
            }
            #endregion no standard
        }

        /// <summary>
        /// normalizes the pipe length (heating) to DIN 4701 using heating pipe
        /// </summary>
        /// <param name="pStandard">indicates whether 18599 standard calculation or user value</param>
        /// <param name="pL">pipe length</param>
        /// <param name="pGeometry">geometry of the building</param>
        /// <param name="pPipeType">type of pipe: Riser/Stubbing/Distribution lines and group lines</param>
        /// <param name="pPipeInsideEnvelope">indicates, if pipe is inside differentiated climatic envelope</param>
        /// <param name="pA_N">User Area</param>
        /// <returns>normalized pipe length</returns>
        protected internal Single Standard_L_4701(Boolean pStandard, Single pL, P0Geometry pGeometry, Int16 pPipeType, bool pPipeInsideEnvelope, Single pA_N)
        {
            if (!pStandard)
            {
                return pL;
            }
            // A pipe type that is not listed returns -1, which makes the losses negative.
            Single myRetVal = -1f;
            switch (pPipeType)
            {
                case P58CircuitPipe.PipeType.Distribution_lines_and_group_lines:
                    myRetVal = 0.55f * pA_N;
                    break;
                case P58CircuitPipe.PipeType.Branch:
                    myRetVal = 0.075f * pA_N;
                    break;
                case P58CircuitPipe.PipeType.Riser:
                    if (!pPipeInsideEnvelope)
                    {
                        myRetVal = 28.5f + 0.05f * pA_N;
                    }
                    else
                    {
                        myRetVal = 27.5f + 0.025f * pA_N;
                    }
                    break;
            }
            return myRetVal;
        }

        /// <summary>
        /// normalizes the pipe length (DHW) to DIN 4701 using DHW pipe
        /// </summary>
        /// <param name="pStandard">indicates whether 18599 standard calculation or user value</param>
        /// <param name="pL">pipe length</param>
        /// <param name="pGeometry">geometry of the building</param>
        /// <param name="pPipeType">type of DHWpipe: Riser/Stubbing/Distribution lines and group lines</param>
        /// <param name="pbCirculation">indicates, if DHWpipes have circulation</param>
        /// <param name="pbSameWall">indicates, if the two pipes running anti-parallel are in the same wall</param>
        /// <param name="pA_N">User Area</param>
        /// <returns>normalized pipe length</returns>
        protected internal Single Standard_L_DHW_4701(Boolean pStandard, Single pL, P0Geometry pGeometry, Int16 pPipeType, bool pbCirculation, bool pbSameWall, Single pA_N)
        {
            if (!pStandard)
            {
                return pL;
            }
            Single myRetVal = -1f;
            switch (pPipeType)
            {
                case P58CircuitPipe.DHWPipeType.Branch:
                    if (pbSameWall)
                    {
                        // Both branches give the same value, 4 * A / 80. With 800 m² this is 40 m.
                        myRetVal = 4.0F * pA_N / 80.0F;
                    }
                    else
                    {
                        myRetVal = 4.0F * pA_N / 80.0F;
                    }
                    break;
                case P58CircuitPipe.DHWPipeType.Distribution_lines_and_group_lines:
                    if (pbCirculation)
                    {
                        myRetVal = 0.075f * pA_N;
                    }
                    else
                    {
                        myRetVal = 0.038f * pA_N;
                    }
                    break;
                case P58CircuitPipe.DHWPipeType.Riser:
                    if (pbCirculation)
                    {
                        myRetVal = 26f + 0.02f * pA_N;
                    }
                    else
                    {
                        myRetVal = 13f + 0.01f * pA_N;
                    }
                    break;
            }
            return myRetVal;
        }

        /// <summary>
        /// normalizes the pipe length to the 18599-6
        /// </summary>
        /// <param name="pStandard">indicates whether 18599 standard calculation or user value</param>
        /// <param name="pL">pipe length</param>
        /// <param name="pGeometry">geometry of the building</param>
        /// <param name="pPipeType">type of the pipe</param>
        /// <param name="pDuctType">type of the duct</param>
        /// <param name="pPipeInsideEnvelope">indicates, if pipe is inside differentiated climatic envelope</param>
        /// <param name="pV">Airflow</param>
        /// <returns>normalized pipe length</returns>
        protected internal Single Standard_L_rv(Boolean pStandard, Single pL, P0Geometry pGeometry, Int16 pPipeType, Int16 pDuctType, Boolean pPipeInsideEnvelope, Single pV)
        {
            #region standard - according to 18599-6

            if (pStandard)
            {
                if (pPipeType == P6CircuitPipe.PipeType.Riser)
                {
                    if (pDuctType == P6CircuitPipe.DuctType.Air)
                    {
                        return (10 + 0.01F * pV);
                    }
                    else if (pDuctType == P6CircuitPipe.DuctType.Exhaust)
                    {
                        // Exhaust ducts inside the envelope have no length and so no loss.
                        if (!pPipeInsideEnvelope)
                        {
                            return (7.5F + 0.01F * pV);
                        }
                        else
                            return 0.0F;
                    }
                    else
                        return (10 + 0.01F * pV);
                }

                if (pPipeType == P6CircuitPipe.PipeType.Distribution_lines_and_group_lines)
                {
                    if (pDuctType == P6CircuitPipe.DuctType.Air)
                    {
                        // The length is 2 m plus the storey height for each storey above the
                        // first.
                        return (2.0F + pGeometry.fh_G * (pGeometry.sn_G - 1));
                    }
                    else if (pDuctType == P6CircuitPipe.DuctType.Exhaust)
                    {
                        if (!pPipeInsideEnvelope)
                        {
                            return (2.0F + pGeometry.fh_G * (pGeometry.sn_G - 1));
                        }
                        else
                            return 0.0F;
                    }
                    else
                        return (2.0F + pGeometry.fh_G * (pGeometry.sn_G - 1));
                }

                if (pPipeType == P6CircuitPipe.PipeType.Valve)
                {
                    return 0.04F * pV;
                }
                return 0F;

            }

            #endregion standard - according to 18599-6

            #region no standard
            else
            {
                return pL;
            }
            #endregion no standard
        }

        /// <summary>
        /// normalizes the decentral hot water production
        /// </summary>
        /// <param name="pStandard">indicates whether 18599 standard calculation or user value</param>
        /// <param name="pn_decentral">number of decentral hot water productions</param>
        /// <param name="pDistributionType">distribution type: Central/decetralized</param>
        /// <param name="pA_NGF">Net floor area</param>
        /// <returns>normalized number of decentral hot water productions</returns>
        protected internal Int16 Standard_n_decentral(Boolean pStandard, Int16 pn_decentral, Int16 pDistributionType, Single pA_NGF)
        {
            #region standard - according to 18599-8

            if (pStandard)
            {
                if (pDistributionType != P8DHWdistributiontype.Central)
                {
                    // In standard mode there is one decentral unit per started 80 m², so 170 m²
                    // gives 3. Central systems give 0.
                    return (Int16)Math.Ceiling(pA_NGF / 80.0F);
                }
                return 0;
            }

            #endregion standard - according to 18599-8

            #region no standard
            else
            {
                return pn_decentral;
            }
            #endregion no standard
        }

        /// <summary>
        /// normalizes the runtime of the circulation pump to the 18599-8
        /// </summary>
        /// <param name="pStandard">indicates whether 18599 standard calculation or user value</param>
        /// <param name="pz">runtime of the circulation pump</param>
        /// <param name="pt_Nutz">Daytime of usage</param>
        /// <param name="pIsNonResidential">indicates whether this is a residential building or not</param>
        /// <param name="pGeometry">The geometry of the building</param>
        /// <param name="bMFH">true, if MFH</param>
        /// <returns>normalized runtime of the circulation pump</returns>
        protected internal virtual Single Standard_z(Boolean pStandard, Single pz, Single pt_Nutz, Boolean pIsNonResidential, P0Geometry pGeometry, Boolean bMFH)
        {
            #region standard - according to 18599-8

            if (pStandard)
            {
                if (pIsNonResidential)
                {
                    // For non-residential use the circulation runtime equals the daily usage time,
                    // and the geometry is not used.
                    return pt_Nutz;
                }
                Single fV = 0.0f;
                fV = 0.32f * pGeometry.fL * pGeometry.fB * pGeometry.sn_G * pGeometry.fh_G;
                if (fV > 0.0F)
                {
                    // This is the standard circulation runtime for residential use, z = 10 + 1 /
                    // (0.07 + 50 / V), with V as 0.32 times the gross volume. With L = 20, B = 10,
                    // 3 storeys of 3 m, V = 576, the divisor is 0.07 + 0.0868 = 0.1568 and z is
                    // about 16.4 h. The guards keep a zero or negative volume from dividing by
                    // zero; in that case the method returns the unchanged value, which is 0 or
                    // negative.
                    fV = (0.07f + (50.0f / fV));
                    if (fV > 0.0F)
                    {
                        fV = (10.0f + 1.0f / fV);
                    }
                }
                return fV;
            }

            #endregion standard - according to 18599-8

            #region no standard
            else
            {
                return pz;
            }
            #endregion no standard
        }

        /// <summary>
        /// normalizes the effective hydraulic pipe length of the circulation circuit to the 18599-5
        /// </summary>
        /// <param name="pStandard">indicates whether 18599 standard calculation or user value</param>
        /// <param name="pL_max">effective hydraulic pipe length</param>
        /// <param name="pGeometry">geometry of the building</param>
        /// <param name="pl_d">User length</param>
        /// <returns>normalized effective hydraulic pipe length of the circulation circuit</returns>
        protected internal Single Standard_L_max(Boolean pStandard, Single pL_max, P0Geometry pGeometry, Single pl_d)
        {
            #region standard - according to 18599-5

            if (pStandard)
            {
                return (2.0F * (pGeometry.fL + pGeometry.fB / 2.0F + pGeometry.sn_G * pGeometry.fh_G + pl_d));
            }

            #endregion standard - according to 18599-5

            #region no standard
            else
            {
                return pL_max;
            }
            #endregion no standard
        }

        /// <summary>
        /// normalizes the pressure loss by scaling at heating to the 18599-5
        /// </summary>
        /// <param name="pStandard">indicates whether 18599 standard calculation or user value</param>
        /// <param name="pdeltap_WE">pressure loss by scaling</param>
        /// <param name="pWaterContentLess150mL">Hydraulic balance water content less than 150mL</param>
        /// <param name="pQdot_max">Max heat flow</param>
        /// <param name="pVdot_A">User volume</param>
        /// <returns>normalized pressure loss by scaling</returns>
        protected internal virtual Single Standard_deltap_WE(Boolean pStandard, Single pdeltap_WE, Boolean pWaterContentLess150mL, Single pQdot_max, Single pVdot_A)
        {
            #region standard - according to 18599-5

            // Without a positive flow the scaling loss is 0, whether or not standard mode is set.
            if (pStandard && pVdot_A > 0.0F)
            {
                if (pWaterContentLess150mL == true)
                {
                    if (pQdot_max < 35)
                    {
                        return (20.0F * (float)Math.Pow(pVdot_A, 2));
                    }
                    else
                        return 80.0F;
                }
                else
                    return 1.0F;
            }

            #endregion standard - according to 18599-5

            #region no standard
            // When the flow is not positive, a user-entered value is also ignored.
            if (pVdot_A <= 0.0F)
            {
                return 0.0F;
            }
            else
            {
                return pdeltap_WE;
            }
            #endregion no standard
        }

        /// <summary>
        /// normalizes the power requirements of the pump to the 18599-5
        /// </summary>
        /// <param name="pStandard">indicates whether 18599 standard calculation or user value</param>
        /// <param name="pP_Pump">power requirements of the pump</param>
        /// <param name="pP_hydr">hydraulic power requirements of the pump</param>
        /// <param name="pb">dimensioning of the pump</param>
        /// <returns>normalized power requirements of the pump</returns>
        protected internal Single Standard_P_Pump(Boolean pStandard, Single pP_Pump, Single pP_hydr, Single pb)
        {
            #region standard - according to 18599-5

            if (pStandard && pP_hydr > 0.0F)
            {
                Single myRetVal;
                // Standard pump power is P_hydr * b * (1.25 + sqrt(200 / P_hydr)). With P_hydr =
                // 50 and b = 1 this gives 50 * 3.25 = 162.5. A hydraulic power of zero or less
                // returns 0 and avoids dividing by zero.
                myRetVal = (1.25F + (Single)Math.Sqrt(200.0F / pP_hydr)) * pb;
                return myRetVal * pP_hydr;
            }

            #endregion standard - according to 18599-5

            #region no standard
            if (pP_hydr <= 0)
            {
                return 0.0F;
            }
            else
            {
                return pP_Pump;
            }
            #endregion no standard
        }

        /// <summary>
        /// normalizes the pressure loss by apartments to the 18599-8
        /// </summary>
        /// <param name="pStandard">indicates whether 18599 standard calculation or user value</param>
        /// <param name="pP_Pump">pressure loss by apartments</param>
        /// <param name="pdeltap_App">Pressure Loss by Apartment</param>
        /// <returns>normalized pressure loss by apartments</returns>
        protected internal Single Standard_deltap_App(Boolean pStandard, Single pP_Pump, Int16 pdeltap_App)
        {
            #region standard - according to 18599-8

            if (pStandard)
            {
                return theAdditionalInterfaces.theP58MethodParameters.Get_deltap_App(pdeltap_App);
            }

            #endregion standard - according to 18599-8

            #region no standard
            else
            {
                return pP_Pump;
            }
            #endregion no standard
        }

        /// <summary>
        /// normalizes the maximal effective hydraulic pipe length of the circulation circuit to the 18599-8
        /// </summary>
        /// <param name="pStandard">indicates whether 18599 standard calculation or user value</param>
        /// <param name="pL_max">effective hydraulic pipe length</param>
        /// <param name="pGeometry">geometry of the building</param>
        /// <returns>normalized maximal effective hydraulic pipe length of the circulation circuit</returns>
        protected internal Single Standard_L_max_DHW(Boolean pStandard, Single pL_max, P0Geometry pGeometry)
        {
            #region standard - according to 18599-8

            if (pStandard)
            {
                // The hydraulic length is twice the one-way run of building length, a fixed 2.5 m
                // and the storey height times storey count, so it does not depend on the building
                // width. With L = 20 m, 3 storeys of 3 m this gives 2 * (20 + 2.5 + 9) = 63 m.
                return (2F * (pGeometry.fL + 2.5F + pGeometry.sn_G * pGeometry.fh_G));
            }

            #endregion standard - according to 18599-8

            #region no standard
            else
            {
                return pL_max;
            }
            #endregion no standard
        }

        /// <summary>
        /// normalizes the electric power requirements of the ventilation to the 18599-6
        /// </summary>
        /// <param name="pStandard">indicates whether 18599 standard calculation or user value</param>
        /// <param name="pP_el_Vent">electric power requirements of the ventilation</param>
        /// <param name="pSystemType">type of the ventilation system</param>
        /// <param name="pDecentral">indicates, if system is decentral</param>
        /// <param name="pHeatPump">indicates, if system has heat pump integrated</param>
        /// <param name="pHeatRecovery">indicates, if system has heat recovery</param>
        /// <param name="pFanType">type of fan</param>
        /// <param name="pSystemAge">indicates, the system age</param>
        /// <returns>normalized electric power requirements of the ventilation</returns>
        protected internal Single Standard_p_el_Vent(Boolean pStandard, Single pP_el_Vent, P6Enums.RVSystem pSystemType, Boolean pDecentral, Boolean pHeatPump, Boolean pHeatRecovery, Int16 pFanType, Int16 pSystemAge)
        {
            #region standard - according to 18599-6

            if (pStandard)
            {
                return theAdditionalInterfaces.theP6MethodParameters.Get_p_el_Vent_rv(pSystemType, pDecentral, pHeatPump, pHeatRecovery, pFanType, pSystemAge);
            }

            #endregion standard - according to 18599-6

            #region no standard
            else
            {
                return pP_el_Vent;
            }
            #endregion no standard
        }

        #endregion Standard Check Methods for Distribution & Pump

    }
}
