/*
 * Fills an air-conditioning unit's monthly operating data and auxiliary-energy results:
 * heating-circuit flow and return temperatures, mechanical air volume flow summed over linked
 * zones, and auxiliary energy for heat recovery, water humidifier and steam humidifier.
 * Pump-driven parts go through a shared circuits calculator that receives the unit's
 * OperatingData, so flow and return temperatures there are overwritten just before each pump call.
 * The pumpless fallbacks read OperatingData.fVdot_mech, which SetAirVolumeFlow sets, so it has to
 * run first for them to see the zone total. Results go both to each component and to the unit's
 * monthly ResultsEnergy.
 */
using System;
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using BeldeRen;
using P7CoolingDataModel = DIN18599DataModel.P7Cooling;
using CircuitType = DIN18599DataModel.DIN18599Enumerations.P0Enums.CircuitType;

namespace DIN18599P7Calculator
{
    class P7CalculatorACSystem
    {
        internal AdditionalInterfaces theAdditionalInterfaces;
        private P7CalculatorCircuits m_CalculatorCircuits;
        private int[] d_mth = DIN18599DataModel.DIN18599Utilities.Utilities.GetDaysPerMonth();

        public P7CalculatorACSystem(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
            // One circuits calculator is built from the same interfaces and reused for every pump
            // of the heat recovery and water humidifier.
            m_CalculatorCircuits = new P7CalculatorCircuits(pAdditionalInterfaces);
        }

        public void SetHeatCircuitTemperatures(P7CoolingDataModel.P7ACSystemUnit pUnit)
        {
            for (Int16 month = 0; month < 12; month++)
            {
                // The standard flag overwrites any entered monthly values with 70 and 55;
                // otherwise the unit's own arrays are copied through unchanged.
                if (pUnit.btheta_h_ac_Standard == true)
                {
                    pUnit.ftheta_h_ac_VL[month] = 70;
                    pUnit.ftheta_h_ac_RL[month] = 55;
                }

                pUnit.OperatingData.Monthly[month].ftheta_h_ac_VL = pUnit.ftheta_h_ac_VL[month];
                pUnit.OperatingData.Monthly[month].ftheta_h_ac_RL = pUnit.ftheta_h_ac_RL[month];
            }
        }

        public void SetAirVolumeFlow(P7CoolingDataModel.P7ACSystemUnit pUnit, DIN18599Building pBuilding)    //62
        {
            float fVdot_ODA = 0;

            foreach (P0ZoneRelation relation in pUnit.OperatingData.ZoneRelationAir)
            {
                P0Zone actualZone = pBuilding.GetZone(relation.strZoneID);
                if (actualZone.P3Results != null)
                {
                    // Each zone adds the larger of its exhaust and supply flow, e.g. zone A
                    // 1200/1000 gives 1200 and zone B 500/800 gives 800, total 2000; zones without
                    // P3Results add nothing.
                    fVdot_ODA += (float)Math.Max(actualZone.P3Results.fVdot_ac_ABL, actualZone.P3Results.fVdot_ac_ZUL);
                }
            }

            for (Int16 month = 0; month < 12; month++)
            {
                // The flow is constant over the year, so every month gets the same total.
                pUnit.OperatingData.Monthly[month].fVdot_mech = fVdot_ODA;
            }

            pUnit.OperatingData.fVdot_mech = fVdot_ODA;
        }

        public void CalculatePumpHeatRecovery(P7CoolingDataModel.P7ACSystemUnit pUnit, DIN18599Building pBuilding)
        {
            // Without an integrated fluid circulation system nothing is written, and earlier
            // heat-recovery results stay as they were.
            if (pUnit.bIntegratedFluidCirculationSystem == true)
            {
                if (pUnit.HeatRecovery.Pumps.Count > 0)
                {
                    foreach (P7CoolingDataModel.P7CircuitPumpComponent actualPump in pUnit.HeatRecovery.Pumps)
                    {
                        actualPump.enCircuitType = CircuitType.ClosedWaterCircuit;
                        // CalculatePump reads these temperatures from the shared OperatingData, so
                        // they are set per pump and stay at the heat-recovery values after the
                        // loop.
                        pUnit.OperatingData.ftheta_VL = pUnit.HeatRecovery.ftheta_VL;
                        pUnit.OperatingData.ftheta_RL = pUnit.HeatRecovery.ftheta_RL;

                        m_CalculatorCircuits.CalculatePump(actualPump, pUnit.OperatingData, pBuilding, false, "DINV18599");

                        for (Int16 month = 0; month < 12; month++)
                        {
                            // Results are summed with +=, so they must start at zero and calling
                            // this twice counts each pump twice.
                            pUnit.HeatRecovery.ResultsEnergyHeat.fQ_x_aux[month] += actualPump.fQ_Z_d_aux[month];
                            // This adds the pump's own share to the monthly unit result.
                            pUnit.ResultsEnergy.Monthly[month].fQ_hr_f_aux += actualPump.fQ_Z_d_aux[month];
                        }
                    }
                }
                else
                {
                    // Without pumps the auxiliary power is looked up from the heat-recovery type
                    // and the mechanical outside-air flow.
                    pUnit.HeatRecovery.fVAussenluft = pUnit.OperatingData.fVdot_mech;

                    // P_el_av
                    pUnit.HeatRecovery.fP_el_av = theAdditionalInterfaces.theP7MethodParameters.Get_P_el_av(pUnit.HeatRecovery.enumHeatRecovery, pUnit.HeatRecovery.fVAussenluft);
                    for (Int16 month = 0; month < 12; month++)
                    {
                        // Energy is power times heat-recovery operating hours divided by 1000,
                        // e.g. 500 times 2000 hours gives 1000; this overwrites rather than adds.
                        pUnit.HeatRecovery.ResultsEnergyHeat.fQ_x_aux[month] = pUnit.HeatRecovery.fP_el_av * pUnit.OperatingData.Monthly[month].ft_WRG / 1000;
                        pUnit.ResultsEnergy.Monthly[month].fQ_hr_f_aux = pUnit.HeatRecovery.ResultsEnergyHeat.fQ_x_aux[month];
                    }
                }
            }
        }

        public void CalculatePumpWaterMoistener(P7CoolingDataModel.P7ACSystemUnit pUnit, DIN18599Building pBuilding)    // 61a
        {
            if (pUnit.WaterMoistener.Pumps.Count > 0)
            {
                foreach (P7CoolingDataModel.P7CircuitPumpComponent actualPump in pUnit.WaterMoistener.Pumps)
                {
                    actualPump.enCircuitType = CircuitType.ClosedWaterCircuit;
                    // Setting these also replaces any heat-recovery temperatures left in
                    // OperatingData, so the pump calculation sees the humidifier circuit.
                    pUnit.OperatingData.ftheta_VL = pUnit.WaterMoistener.ftheta_VL;
                    pUnit.OperatingData.ftheta_RL = pUnit.WaterMoistener.ftheta_RL;

                    m_CalculatorCircuits.CalculatePump(actualPump, pUnit.OperatingData, pBuilding, false, "DINV18599");

                    for (Int16 month = 0; month < 12; month++)
                    {
                        pUnit.WaterMoistener.ResultsEnergyHeat.fQ_x_aux[month] += actualPump.fQ_Z_d_aux[month];
                        // As with heat recovery, each pump's own share is added to the monthly
                        // unit result.
                        pUnit.ResultsEnergy.Monthly[month].fQ_m_ac_aux.mh_f_aux += actualPump.fQ_Z_d_aux[month];
                    }
                }
            }
            else
            {
                pUnit.WaterMoistener.fVAussenluft = pUnit.OperatingData.fVdot_mech;

                // P_el_Bef
                float fBeft = theAdditionalInterfaces.theP7MethodParameters.Get_P_el_mh(pUnit.WaterMoistener.enumTypeWaterMoistener, pUnit.WaterMoistener.enumTypeControl);
                // A lookup result of -99 or less is taken as no value and stored as 0, which makes
                // the monthly energy 0.
                if (fBeft <= -99) { pUnit.WaterMoistener.fP_el_mh = 0; } else { pUnit.WaterMoistener.fP_el_mh = fBeft; }

                //f_mh
                fBeft = theAdditionalInterfaces.theP7MethodParameters.Get_f_mh(pUnit.WaterMoistener.enumTypeWaterMoistener, pUnit.WaterMoistener.enumTypeControl, pUnit.WaterMoistener.enumSetpointMoisture);
                //f_mh
                if (fBeft <= -99) { pUnit.WaterMoistener.ff_mh = 0; } else { pUnit.WaterMoistener.ff_mh = fBeft; }

                if (pUnit.WaterMoistener.fP_el_mh > -100 && pUnit.WaterMoistener.ff_mh > -100)
                {
                    // Worked case: flow 1000, power 0.5, factor 0.8 and 250 hours give 1000 * 0.5
                    // * 0.8 * 250 / 1000 = 100.
                    for (Int16 month = 0; month < 12; month++)
                    {
                        //Wert priorisiert : Q_x,aux = Vdot,zul * P_el,Bef * f_Bef * t_VB / 1000
                        pUnit.WaterMoistener.ResultsEnergyHeat.fQ_x_aux[month] = pUnit.WaterMoistener.fVAussenluft * pUnit.WaterMoistener.fP_el_mh * pUnit.WaterMoistener.ff_mh * pUnit.OperatingData.Monthly[month].ft_VB / 1000;
                        pUnit.ResultsEnergy.Monthly[month].fQ_m_ac_aux.mh_f_aux = pUnit.WaterMoistener.ResultsEnergyHeat.fQ_x_aux[month];
                    }
                }
            }
        }

        public void CalculateSteamMoistener(P7CoolingDataModel.P7ACSystemUnit pUnit)    // 63
        {
            // The factor depends only on how the steam is generated.
            pUnit.SteamMoistener.ff_m_ac_f = theAdditionalInterfaces.theP7MethodParameters.Get_f_m_ac_f(pUnit.SteamMoistener.enumSteamGeneration);

            for (Int16 month = 0; month < 12; month++)
            {
                // Final energy is the outgoing humidification demand times the factor, e.g. 300
                // times 1.1 gives 330, so fQ_m_ac.outg must already be filled for each month.
                pUnit.ResultsEnergy.Monthly[month].fQ_m_ac.f = pUnit.ResultsEnergy.Monthly[month].fQ_m_ac.outg * pUnit.SteamMoistener.ff_m_ac_f;
            }
        }
    }
}
