/*
 * Drives the air-conditioning part of the calculation by routing each zone to helper calculators
 * and then rolling zone results up to the air-conditioning units the zones are linked to. The
 * supply-air and maximum-power entry points work on one zone at a time and first filter out
 * unventilated zones, and residential ones where the step applies only to non-residential zones.
 * The main energy routine runs in three steps. It resets every unit's results, then walks the
 * ventilated non-residential zones to update air flows, fan energy and net demands and add each
 * zone's monthly figures into its linked unit, and finally combines each unit's usage-day and
 * non-usage-day figures. Helpers that need the AdditionalInterfaces object receive the same
 * instance once, in the constructor.
 */
using BeldeRen;
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P3AirConditioning;
using DIN18599DataModel.P7Cooling;
using System.Runtime.InteropServices;

namespace DIN18599P3Calculator
{         
    /// <summary>
    /// Exposed to COM with an automatically generated dual class interface, so the public members
    /// can be reached by COM clients as well as by .NET callers.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class P3Calculator : IDIN18599P3Calculator
    {
        /// <summary>
        /// Air-flow helper created with its parameterless constructor, unlike the helpers that are
        /// built in the constructor from AdditionalInterfaces.
        /// </summary>
        internal P3CalculatorAirVolumeFlows m_P3CalcAirVolumeFlows = new P3CalculatorAirVolumeFlows();
        internal P3CalculatorTemperature m_P3CalcTemperature;
        /// <summary>
        /// Fan and air-transport final-energy helper, also created without AdditionalInterfaces.
        /// </summary>
        internal P3CalculatorFinalEnergyAirTransportation m_P3AirTransportation = new P3CalculatorFinalEnergyAirTransportation();
        /// <summary>
        /// Public consistency checker that CheckDesignAirVolumeFlowsForVVS calls once for each
        /// ventilated zone.
        /// </summary>
        public P3CheckConsistency P3Consistency;
        internal P3CalculatorNetEnergies m_P3NetEnergies;
        private P3CalculatorMaxPower m_P3MaxPower;
        #region Constructor
        /// <summary>
        /// Hands the same AdditionalInterfaces instance to the temperature, net-energy,
        /// maximum-power and consistency helpers, so these four share it.
        /// </summary>
        public P3Calculator(AdditionalInterfaces pAdditionalInterfaces)
        {
            m_P3CalcTemperature = new P3CalculatorTemperature(pAdditionalInterfaces);
            m_P3NetEnergies = new P3CalculatorNetEnergies(pAdditionalInterfaces);
            m_P3MaxPower = new P3CalculatorMaxPower(pAdditionalInterfaces);
            P3Consistency = new P3CheckConsistency(pAdditionalInterfaces);
        }
        #endregion

        #region Calculation Functions
        /// <summary>
        /// calculates monthly values of supply air temperature of mechanical ventilation
        /// </summary>
        /// <param name="pBuilding"></param>
        /// <param name="pZone"></param>
        /// <param name="pForEnEV"></param>
        protected internal void Calculate_SupplyAirTemperature_MaxPowerAndGetParameters(
            DIN18599Building pBuilding, P0Zone pZone, bool pForEnEV)
        {
            // Unventilated zones have no mechanical supply air, so they are left untouched and
            // keep their previous results.
            if (!pZone.ResultsParameterZone.IsVentilated) return;

            // Non-residential zones need a single combined call. Residential zones take the two
            // separate calls below and also receive pForEnEV.
            if (pZone.ResultsParameterZone.bIsNonResidentialZone)
            {
                m_P3CalcTemperature.Calculate_SupplyAirTemperature_MaxPowerAndGetParameters(
                    pBuilding, pZone);

            }
            else
            {
                // For residential zones the maximum-power step runs before the monthly step, and
                // pForEnEV is passed to both calls.
                m_P3CalcTemperature.Calculate_SupplyAirTemperatureResidential_MaxPower(
                    pBuilding, pZone, pForEnEV);

                m_P3CalcTemperature.Calculate_SupplyAirTemperatureResidential_Monthly(pBuilding, pZone, pForEnEV);
            }
        }
        /// <summary>
        /// Calculates supply air temperature when simplified version of heat recovery is used
        /// </summary>
        /// <param name="pBuilding"></param>
        /// <param name="pZone"></param>
        /// <param name="pForEnEV"></param>
        protected internal void Calculate_SupplyAirTemperature_MonthlyJustForSimplfiedHeatRecovery(
            DIN18599Building pBuilding, P0Zone pZone, bool pForEnEV)
        {
            // Only ventilated non-residential zones are handled here. For residential zones this
            // method does nothing at all.
            if (!pZone.ResultsParameterZone.IsVentilated) return;
            if (pZone.ResultsParameterZone.bIsNonResidentialZone)
            {
                m_P3CalcTemperature.
                    Calculate_SupplyAirTemperature_MonthlyJustForSimplfiedHeatRecovery(
                    pBuilding, pZone);
            }
        }
      
        /// <summary>
        /// Main routine for calculating the net energy demands for mechanical dehumidification and humidification
        /// </summary>
        /// <param name="pBuilding"></param>
        /// <param name="pFirstRun"></param>
        protected internal void Calculate_V_mech_m_FinalEnergyAirTransport_and_NetEnergiesAC(
            DIN18599Building pBuilding, bool pFirstRun)
        {

            #region Initialize Unit
            // Each unit's results are reset first because the zone loop below adds into them with
            // += and compares times against them. Without the reset, a second call would add the
            // zone figures on top of the totals from the previous call.
            foreach (P7ACSystemUnit lACUnit in pBuilding.UnitAC.Values)
            {
                lACUnit.P3ResultsForUnit.ResetResults();
            }
            #endregion
            // Both variables are reassigned for each zone before they are used, so no value
            // carries over from one zone to the next.
            P7ACSystemUnit lLinkedUnit = null;
            P3ResultsZone lLinkedZoneResults = null;

            #region Update V_mech for all Zones and then Unit results
            
            // Only ventilated non-residential zones take part in this loop, so residential zones
            // add nothing to any unit's totals.
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                if (!lZone.ResultsParameterZone.bIsNonResidentialZone) continue;

                if (!lZone.ResultsParameterZone.IsVentilated) continue;
                

                #region Update VDot_mech_m_nutz_VVS
                // Air flows are updated only when all three conditions hold: the AC system cools
                // the zone, the variable-volume system covers the whole cooling, and the cooling
                // demand is fully met by raising the air flow. The update runs on every call, and
                // pFirstRun tells it whether to derive or reuse the monthly maximum flow.
                if (lZone.ResultsParameterZone.IsCooledByACSystem &&
                    lZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.bIsVVS_VVS_ForEntireCooling &&
                    lZone.ZoneVentilation.MechanicalVentilationForNonResZone.bCoolingDemandIsCompleteMetByIncreaseOfAirVolumeFlow)
                {
                    m_P3CalcAirVolumeFlows.Update_Vdot_mech_b_m_VVS(pBuilding, lZone, pFirstRun);
                }
                #endregion

                lLinkedUnit = lZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit;

                // Zones with no linked unit are skipped entirely, and their zone-level monthly
                // sums further down are not recomputed either.
                if ((P0BaseClass)lLinkedUnit == (P0BaseClass)null) continue;

                lLinkedZoneResults = lZone.P3Results;
                #region VVS: Calculate final energy demand for air transport
                // aditionum to fdot_e,mech_(m) if V_mech_m is increased due to cooling
                if (lLinkedUnit.bHasConstantVolumeFlow)
                {
                    // Constant-volume units are recalculated only on the first run. Later runs
                    // keep the zone's stored results, but those results are still added into the
                    // freshly reset unit totals below.
                    if (pFirstRun)
                    {
                        m_P3AirTransportation.Calculate_FinalEnergy_AirTransport_KVS(pBuilding, lZone);
                        m_P3NetEnergies.Calculate_NetEnergyDemandAC(pBuilding, lZone,lLinkedUnit);
                    }
                    
                }
                else if (lZone.ZoneVentilation.MechanicalVentilationForNonResZone.bCoolingDemandIsCompleteMetByIncreaseOfAirVolumeFlow)
                {
                    // This branch runs on every call, so zones whose cooling is met by extra air
                    // flow get fresh fan energy and net demand after each flow update above.
                    m_P3AirTransportation.Calculate_FinalEnergy_AirTransport_VVS_ForEntireCooling(pBuilding, lZone);
                    // update of net energie demand
                    m_P3NetEnergies.Calculate_NetEnergyDemandAC(pBuilding, lZone, lLinkedUnit);
                }
                else if(pFirstRun)
                {
                    // If the linked unit has any part-load cases, the part-load fan calculation is
                    // used. Otherwise the time- or usage-controlled variant is used. Both variants
                    // run only on the first run.
                    if (lLinkedUnit.P3ResultsForUnit.PartLoadCases.Count > 0)
                    {
                        //VVS_TimeControlled or VVS_OccupancyControlled with partload coefficients
                        m_P3AirTransportation.Calculate_FinalEnergy_AirTransport_PartLoad(pBuilding, lZone);

                        // update of net energie demand
                        m_P3NetEnergies.Calculate_NetEnergyDemandAC(pBuilding, lZone, lLinkedUnit);
                    }
                    else
                    {
                        //VVS_TimeOperated or pressure controlled 

                        m_P3AirTransportation.Calculate_FinalEnergy_AirTransport_VVS_TimeOrUsageControlled(pBuilding, lZone);

                        // update of net energie demand
                        m_P3NetEnergies.Calculate_NetEnergyDemandAC(pBuilding, lZone, lLinkedUnit);
                    }
                }
                #endregion

                #region add up results to unit
                // Adds this zone's twelve monthly values into its unit, separately for the
                // usage-day (nutz) and non-usage-day (we) result sets.
                for (int i = 0; i < 12; i++)
                {
                    #region unit results for P3AC_Results_Details       

                    #region AC_nutz
                    // Energy quantities are summed over all zones linked to the unit.
                    lLinkedUnit.P3ResultsForUnit.ResultsAC_nutz[i].fQ_V_h_b +=
                          lLinkedZoneResults.ResultsAC_nutz[i].fQ_V_h_b;
                    lLinkedUnit.P3ResultsForUnit.ResultsAC_nutz[i].fQ_V_c_b +=
                          lLinkedZoneResults.ResultsAC_nutz[i].fQ_V_c_b;
                    lLinkedUnit.P3ResultsForUnit.ResultsAC_nutz[i].fQ_V_St_b +=
                          lLinkedZoneResults.ResultsAC_nutz[i].fQ_V_St_b;
                    lLinkedUnit.P3ResultsForUnit.ResultsAC_nutz[i].fQ_v_E_ABL_m +=
                          lLinkedZoneResults.ResultsAC_nutz[i].fQ_v_E_ABL_m;
                    lLinkedUnit.P3ResultsForUnit.ResultsAC_nutz[i].fQ_v_E_ZUL_m +=
                          lLinkedZoneResults.ResultsAC_nutz[i].fQ_v_E_ZUL_m;
                    lLinkedUnit.P3ResultsForUnit.ResultsAC_nutz[i].fQ_V_E_m +=
                          lLinkedZoneResults.ResultsAC_nutz[i].fQ_V_E_m;
                    // Time quantities take the largest value among the unit's zones rather than
                    // the sum. For example, zones with ft_H of 100 and 150 leave the unit at 150,
                    // whichever zone comes first.
                    if (lLinkedUnit.P3ResultsForUnit.ResultsAC_nutz[i].ft_H < lLinkedZoneResults.ResultsAC_nutz[i].ft_H)
                        lLinkedUnit.P3ResultsForUnit.ResultsAC_nutz[i].ft_H = lLinkedZoneResults.ResultsAC_nutz[i].ft_H;
                    if (lLinkedUnit.P3ResultsForUnit.ResultsAC_nutz[i].ft_C < lLinkedZoneResults.ResultsAC_nutz[i].ft_C)
                        lLinkedUnit.P3ResultsForUnit.ResultsAC_nutz[i].ft_C = lLinkedZoneResults.ResultsAC_nutz[i].ft_C;
                    if (lLinkedUnit.P3ResultsForUnit.ResultsAC_nutz[i].ft_St < lLinkedZoneResults.ResultsAC_nutz[i].ft_St)
                        lLinkedUnit.P3ResultsForUnit.ResultsAC_nutz[i].ft_St = lLinkedZoneResults.ResultsAC_nutz[i].ft_St;
                    if (lLinkedUnit.P3ResultsForUnit.ResultsAC_nutz[i].ft_WRG < lLinkedZoneResults.ResultsAC_nutz[i].ft_WRG)
                        lLinkedUnit.P3ResultsForUnit.ResultsAC_nutz[i].ft_WRG = lLinkedZoneResults.ResultsAC_nutz[i].ft_WRG;
                    if (lLinkedUnit.P3ResultsForUnit.ResultsAC_nutz[i].ft_VB < lLinkedZoneResults.ResultsAC_nutz[i].ft_VB)
                        lLinkedUnit.P3ResultsForUnit.ResultsAC_nutz[i].ft_VB = lLinkedZoneResults.ResultsAC_nutz[i].ft_VB;
                    #endregion

                    #region AC_we
                    lLinkedUnit.P3ResultsForUnit.ResultsAC_we[i].fQ_V_h_b +=
                          lLinkedZoneResults.ResultsAC_we[i].fQ_V_h_b;
                    lLinkedUnit.P3ResultsForUnit.ResultsAC_we[i].fQ_V_c_b +=
                          lLinkedZoneResults.ResultsAC_we[i].fQ_V_c_b;
                    lLinkedUnit.P3ResultsForUnit.ResultsAC_we[i].fQ_V_St_b +=
                          lLinkedZoneResults.ResultsAC_we[i].fQ_V_St_b;
                    lLinkedUnit.P3ResultsForUnit.ResultsAC_we[i].fQ_v_E_ABL_m +=
                          lLinkedZoneResults.ResultsAC_we[i].fQ_v_E_ABL_m;
                    lLinkedUnit.P3ResultsForUnit.ResultsAC_we[i].fQ_v_E_ZUL_m +=
                          lLinkedZoneResults.ResultsAC_we[i].fQ_v_E_ZUL_m;
                    lLinkedUnit.P3ResultsForUnit.ResultsAC_we[i].fQ_V_E_m +=
                          lLinkedZoneResults.ResultsAC_we[i].fQ_V_E_m;
                    if (lLinkedUnit.P3ResultsForUnit.ResultsAC_we[i].ft_H < lLinkedZoneResults.ResultsAC_we[i].ft_H)
                        lLinkedUnit.P3ResultsForUnit.ResultsAC_we[i].ft_H = lLinkedZoneResults.ResultsAC_we[i].ft_H;
                    if (lLinkedUnit.P3ResultsForUnit.ResultsAC_we[i].ft_C < lLinkedZoneResults.ResultsAC_we[i].ft_C)
                        lLinkedUnit.P3ResultsForUnit.ResultsAC_we[i].ft_C = lLinkedZoneResults.ResultsAC_we[i].ft_C;
                    if (lLinkedUnit.P3ResultsForUnit.ResultsAC_we[i].ft_St < lLinkedZoneResults.ResultsAC_we[i].ft_St)
                        lLinkedUnit.P3ResultsForUnit.ResultsAC_we[i].ft_St = lLinkedZoneResults.ResultsAC_we[i].ft_St;
                    if (lLinkedUnit.P3ResultsForUnit.ResultsAC_we[i].ft_WRG < lLinkedZoneResults.ResultsAC_we[i].ft_WRG)
                        lLinkedUnit.P3ResultsForUnit.ResultsAC_we[i].ft_WRG = lLinkedZoneResults.ResultsAC_we[i].ft_WRG;
                    if (lLinkedUnit.P3ResultsForUnit.ResultsAC_we[i].ft_VB < lLinkedZoneResults.ResultsAC_we[i].ft_VB)
                        lLinkedUnit.P3ResultsForUnit.ResultsAC_we[i].ft_VB = lLinkedZoneResults.ResultsAC_we[i].ft_VB;
                    #endregion
                    #endregion
                    
                    // The zone's own monthly totals are the usage-day part plus the non-usage-day
                    // part. Here times are added, so 100 and 40 give 140.
                    lLinkedZoneResults.fQ_V_h_b[i] = lLinkedZoneResults.ResultsAC_nutz[i].fQ_V_h_b + lLinkedZoneResults.ResultsAC_we[i].fQ_V_h_b;
                    lLinkedZoneResults.fQ_V_c_b[i] = lLinkedZoneResults.ResultsAC_nutz[i].fQ_V_c_b + lLinkedZoneResults.ResultsAC_we[i].fQ_V_c_b;
                    lLinkedZoneResults.fQ_V_St_b[i] = lLinkedZoneResults.ResultsAC_nutz[i].fQ_V_St_b + lLinkedZoneResults.ResultsAC_we[i].fQ_V_St_b;
                    lLinkedZoneResults.fQ_V_E_m[i] = lLinkedZoneResults.ResultsAC_nutz[i].fQ_V_E_m + lLinkedZoneResults.ResultsAC_we[i].fQ_V_E_m;
                    
                    lLinkedZoneResults.ft_H[i] = lLinkedZoneResults.ResultsAC_nutz[i].ft_H + lLinkedZoneResults.ResultsAC_we[i].ft_H;
                    lLinkedZoneResults.ft_C[i] = lLinkedZoneResults.ResultsAC_nutz[i].ft_C + lLinkedZoneResults.ResultsAC_we[i].ft_C;
                    lLinkedZoneResults.ft_St[i] = lLinkedZoneResults.ResultsAC_nutz[i].ft_St + lLinkedZoneResults.ResultsAC_we[i].ft_St;
                    lLinkedZoneResults.ft_WRG[i] = lLinkedZoneResults.ResultsAC_nutz[i].ft_WRG + lLinkedZoneResults.ResultsAC_we[i].ft_WRG;
                    lLinkedZoneResults.ft_VB[i] = lLinkedZoneResults.ResultsAC_nutz[i].ft_VB + lLinkedZoneResults.ResultsAC_we[i].ft_VB;
                }
                // The unit's peak powers and design air flows are plain sums over its zones, added
                // once per zone outside the month loop.
                lLinkedUnit.P3ResultsForUnit.fQdot_h_ac_max += lLinkedZoneResults.fQdot_h_ac_max;
                lLinkedUnit.P3ResultsForUnit.fQdot_c_ac_max += lLinkedZoneResults.fQdot_c_ac_max;
                lLinkedUnit.P3ResultsForUnit.fQdot_St_ac_max += lLinkedZoneResults.fQdot_St_ac_max;
                lLinkedUnit.P3ResultsForUnit.fVdot_ac_ZUL += lLinkedZoneResults.fVdot_ac_ZUL;
                lLinkedUnit.P3ResultsForUnit.fVdot_ac_ABL += lLinkedZoneResults.fVdot_ac_ABL;

                ((P0ResultsBaseClass)lLinkedZoneResults.fQ_V_h_b).AddUp();
                ((P0ResultsBaseClass)lLinkedZoneResults.fQ_V_c_b).AddUp();
                ((P0ResultsBaseClass)lLinkedZoneResults.fQ_V_St_b).AddUp();
                ((P0ResultsBaseClass)lLinkedZoneResults.fQ_V_E_m).AddUp();
                ((P0ResultsBaseClass)lLinkedZoneResults.ft_H).AddUp();
                ((P0ResultsBaseClass)lLinkedZoneResults.ft_C).AddUp();
                ((P0ResultsBaseClass)lLinkedZoneResults.ft_St).AddUp();
                ((P0ResultsBaseClass)lLinkedZoneResults.ft_WRG).AddUp();
                ((P0ResultsBaseClass)lLinkedZoneResults.ft_VB).AddUp();
                #endregion
            }

            #endregion
            #region add month together and add up
            // Runs only after every zone has been added, so each unit's usage-day and
            // non-usage-day parts are complete before they are combined. Units that no zone links
            // to are still processed, using whatever values ResetResults left them.
            foreach (P7ACSystemUnit lAC in pBuilding.UnitAC.Values)
            {
                for (int i = 0; i < 12;i++ )
                {
                    // Combined the same way as for zones: energies and times are the sums of the
                    // two parts, even though each time part was formed as a maximum over the
                    // unit's zones.
                    lAC.P3ResultsForUnit.fQ_V_h_b[i] = lAC.P3ResultsForUnit.ResultsAC_nutz[i].fQ_V_h_b + lAC.P3ResultsForUnit.ResultsAC_we[i].fQ_V_h_b;
                    lAC.P3ResultsForUnit.fQ_V_c_b[i] = lAC.P3ResultsForUnit.ResultsAC_nutz[i].fQ_V_c_b + lAC.P3ResultsForUnit.ResultsAC_we[i].fQ_V_c_b;
                    lAC.P3ResultsForUnit.fQ_V_St_b[i] = lAC.P3ResultsForUnit.ResultsAC_nutz[i].fQ_V_St_b + lAC.P3ResultsForUnit.ResultsAC_we[i].fQ_V_St_b;
                    lAC.P3ResultsForUnit.fQ_V_E_m[i] = lAC.P3ResultsForUnit.ResultsAC_nutz[i].fQ_V_E_m + lAC.P3ResultsForUnit.ResultsAC_we[i].fQ_V_E_m;
                    
                    lAC.P3ResultsForUnit.ft_H[i] = lAC.P3ResultsForUnit.ResultsAC_nutz[i].ft_H + lAC.P3ResultsForUnit.ResultsAC_we[i].ft_H;
                    lAC.P3ResultsForUnit.ft_C[i] = lAC.P3ResultsForUnit.ResultsAC_nutz[i].ft_C + lAC.P3ResultsForUnit.ResultsAC_we[i].ft_C;
                    lAC.P3ResultsForUnit.ft_St[i] = lAC.P3ResultsForUnit.ResultsAC_nutz[i].ft_St + lAC.P3ResultsForUnit.ResultsAC_we[i].ft_St;
                    lAC.P3ResultsForUnit.ft_WRG[i] = lAC.P3ResultsForUnit.ResultsAC_nutz[i].ft_WRG + lAC.P3ResultsForUnit.ResultsAC_we[i].ft_WRG;
                    lAC.P3ResultsForUnit.ft_VB[i] = lAC.P3ResultsForUnit.ResultsAC_nutz[i].ft_VB + lAC.P3ResultsForUnit.ResultsAC_we[i].ft_VB;
                }
                ((P0ResultsBaseClass)lAC.P3ResultsForUnit.fQ_V_h_b).AddUp();
                ((P0ResultsBaseClass)lAC.P3ResultsForUnit.fQ_V_c_b).AddUp();
                ((P0ResultsBaseClass)lAC.P3ResultsForUnit.fQ_V_St_b).AddUp();
                ((P0ResultsBaseClass)lAC.P3ResultsForUnit.fQ_V_E_m).AddUp();
                ((P0ResultsBaseClass)lAC.P3ResultsForUnit.ft_H).AddUp();
                ((P0ResultsBaseClass)lAC.P3ResultsForUnit.ft_C).AddUp();
                ((P0ResultsBaseClass)lAC.P3ResultsForUnit.ft_St).AddUp();
                ((P0ResultsBaseClass)lAC.P3ResultsForUnit.ft_WRG).AddUp();
                ((P0ResultsBaseClass)lAC.P3ResultsForUnit.ft_VB).AddUp();
            }
            #endregion
     }
        /// <summary>
        /// Main routine for calculating the maximum heat flow for heating, cooling or humidification
        /// only for non-residential Zones!
        /// </summary>
        /// <param name="pBuilding"></param>
        /// <param name="pZone"></param>
        protected internal void Calculate_MaximumPowerAC(DIN18599Building pBuilding, P0Zone pZone)
        {
            // Unventilated zones and residential zones return without computing anything.
            if (!pZone.ResultsParameterZone.IsVentilated) return;

            if (!pZone.ResultsParameterZone.bIsNonResidentialZone) return;

            // Maximum powers are computed only when the AC system heats or cools the zone.
            if (pZone.ResultsParameterZone.IsHeatedByACSystem || pZone.ResultsParameterZone.IsCooledByACSystem)
            {
                m_P3MaxPower.Calculate_MaximumPowerAC(pBuilding, pZone);
            }
        }
        /// <summary>
        /// Checks the design air flows of every ventilated zone, residential ones included because
        /// no residential filter is applied. Each check receives the zone's own P3Results.
        /// </summary>
        protected internal void CheckDesignAirVolumeFlowsForVVS(DIN18599Building pBuilding)
        {
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {

                if (lZone.ResultsParameterZone.IsVentilated)
                    P3Consistency.CheckDesignAirVolumeFlowsForVVS(pBuilding, lZone, lZone.P3Results);
            }
        }
        #endregion
    }
}
