/*
 * Computes interior and adjacent-space temperatures for the zones of a building in a monthly
 * heating and cooling balance, and flags zone links with large setpoint differences. For each
 * zone, DetermineThermalMass sets fC_wirk, and DetermineTimeConstant divides it by the heat
 * transfer sums to get a monthly tau. CalculateTemperatureInZone then reads that tau to write the
 * operating-time and non-operating-time ftheta_i of heated and cooled zones. The
 * unconditioned-zone methods read those ftheta_i values of neighbouring zones, so conditioned
 * zones must be done before them. All shared state lives on the zone result objects (Theta_u_h,
 * Theta_u_c, Q_h_b_a, Q_c_b_a). The first-run sums are built once and then reused by later calls.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

using P0G = DIN18599DataModel.P0GeneralModel;
using P2H = DIN18599DataModel.P2HeatingCooling;
using P0GE = DIN18599DataModel.DIN18599Enumerations.P0Enums;
using P2E = DIN18599DataModel.DIN18599Enumerations.P2Enums;

namespace DIN18599P2Calculator
{
    /// <summary>
    /// Has no fields of its own. Every result is written onto the building, zone and relation
    /// objects passed in. Most calculation steps are virtual, so a derived calculator can replace a
    /// single step and keep the rest.
    /// </summary>
    class P2CalculatorTemperatures
    {

        #region Allgemeine Elementmethoden

        /// <summary>
        /// Berechnet die Solltemperaturdifferenzen für die Zonenverknüpfungen
        /// Dabei wird der Sollwertschalter nicht berücksichtigt
        /// </summary>
        protected internal void CalculateAllSetpointTemperatureDifferences(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuild,
                                                                           P2H.P2ZoneInterrelationMatrix pIR)
        {
            P0G.P0Zone zone1, zone2;

            foreach (P2H.P2ZoneInterrelationElement temp in pIR.ZoneInterrelations.Values)
            {
                // Each relation is reset before any check, so a relation whose zones are missing
                // or not both conditioned ends with difference 0 and both flags false.
                temp.fTemperatureDifference_SetPointTemperatures_Heating = 0;
                temp.bConsiderForHeating = false;

                temp.fTemperatureDifference_SetPointTemperatures_Cooling = 0;
                temp.bConsiderForCooling = false;

                // A relation that names a zone ID not present in the building is skipped after the
                // reset. It never reaches GetZone.
                if (pBuild.Zones.ContainsKey(temp.strID1) == false) continue;
                if (pBuild.Zones.ContainsKey(temp.strID2) == false) continue;
                zone1 = pBuild.GetZone(temp.strID1);
                zone2 = pBuild.GetZone(temp.strID2);

                ////////////////////////////////
                // Für Raumheizung
                if (zone1.ResultsParameterZone.IsHeated && zone2.ResultsParameterZone.IsHeated)
                {
                    // Both zones must be heated. The heating difference uses the setpoints stored
                    // in ResultsParameterZone, while the cooling difference below reads the user
                    // profile setpoints.
                    temp.fTemperatureDifference_SetPointTemperatures_Heating =
                        Math.Abs(zone1.ResultsParameterZone.ftheta_i_h_setpoint -
                                 zone2.ResultsParameterZone.ftheta_i_h_setpoint);
                }

                ////////////////////////////////
                // Für Raumkühlung
                if (zone1.ResultsParameterZone.IsCooled && zone2.ResultsParameterZone.IsCooled)
                {
                    // Both zones must be cooled. The order of the two zones does not matter
                    // because of Math.Abs.
                    temp.fTemperatureDifference_SetPointTemperatures_Cooling =
                        Math.Abs(zone1.BoundaryCondition.UserProfile.ftheta_i_c_setpoint -
                                 zone2.BoundaryCondition.UserProfile.ftheta_i_c_setpoint);
                }

                ////////////////////////////////
                // Schwellwerte abfragen
                temp.bConsiderForHeating =
                    temp.fTemperatureDifference_SetPointTemperatures_Heating > 4.0001f;
                // Both flags use the same threshold. Setpoints 21 and 16 give 5 and the link is
                // considered. Setpoints 21 and 17 give exactly 4 and it is not, and the 0.0001
                // margin stops float noise around 4 from tipping the result.
                temp.bConsiderForCooling =
                    temp.fTemperatureDifference_SetPointTemperatures_Cooling > 4.0001f;

            }
        }

        /// <summary>
        /// Berechnet Temperaturen in den klimatisierten Zonen
        /// </summary>
        protected internal void CalculateTemperatures_ConditionedZone(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuild,
                                                                      P0G.P0Zone pZone)
        {
            // A zone that is neither heated nor cooled gets its temperature from the
            // unconditioned-zone methods instead.
            if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
                return;

            // CalculateTemperatureInZone reads eta.ftau, so DetermineTimeConstant must already
            // have run for this zone.
            CalculateTemperatureInZone(pBuild, pZone);

        }

        /// <summary>
        /// Berechnet die Temperaturen in den unklimatisierten Zonen - speziell für die Ermittlung der maximalen Heizleistung
        /// </summary>
        protected internal void CalculateTemperatures_UnconditionedZonesMaxHeatingPower(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuild,
                                                                      bool pFirstRun, bool pForEnEV, bool pForEnEV09)
        {
            // Only non-heated zones get a design-case heating temperature. Heated zones keep their
            // own setpoint-based values.
            foreach (P0G.P0Zone zone in pBuild.Zones.Values)
            {
                if (zone.ResultsParameterZone.IsHeated == false)
                {
                    // When pFirstRun is true, this call also fills H_V_ue and the monthly
                    // adjacent-temperature sums of Theta_u_h.
                    CalculateTemperatureInUnConditionedZonesCaseForMaxHeatingPowerHeating(pBuild, zone, pFirstRun, pForEnEV, pForEnEV09);
                }
            }
        }


        /// <summary>
        /// Berechnet die Temperaturen in den unklimatisierten Zonen
        /// </summary>
        /// <param name="pBuild">Das Gebäude</param>
        /// <param name="pFirstRun">Repräsentiert ersten Durchlauf der Klimaberechnung - kann mehrere Monate beinhalten, wenn später nochmals gerechnet wird</param>
        /// <param name="pForEnEV">Wert für Berechnung ist für EnEV-Nachweis: Wenn ja kein zusätlicher Lüftungsaufschlag für Ew und Fw</param>
        protected internal void CalculateTemperatures_UnconditionedZones(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuild,
                                                                      bool pFirstRun, bool pForEnEV, bool pForEnEV09)
        {
            // A zone that is neither heated nor cooled runs through both cases. A zone that is
            // heated but not cooled still gets the cooling-case temperature, and the reverse also
            // holds.
            foreach (P0G.P0Zone zone in pBuild.Zones.Values)
            {
                if (zone.ResultsParameterZone.IsHeated == false)
                {
                    // The heating-case result is written per month into
                    // Theta_u_h.theta_u_h[0..11].
                    CalculateTemperatureInUnConditionedZonesCaseHeating(pBuild, zone, pFirstRun, pForEnEV, pForEnEV09);
                }
                if (zone.ResultsParameterZone.IsCooled == false)
                {
                    // The cooling-case call returns early for zones not marked for uncooled
                    // calculations or when the building has no cooled zone.
                    CalculateTemperatureInUnConditionedZonesCaseCooling(pBuild, zone, pFirstRun, pForEnEV, pForEnEV09);
                }
            }
        }

        /// <summary>
        /// Berechnet die Temperaturen in den unklimatisierten Zonen
        /// </summary>
        /// <remarks>
        /// Hier ohne die Aufteilung für Heizen/Kühlen, da für die Berechnung der Maximalleistungen muss keine Differenz gebildet werden.
        /// </remarks>
        protected internal void CalculateTemperatures_UnconditionedZonesForMaxCoolingPower(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuild,
                                                                      bool pForEnEV, bool pForEnEV09)
        {
            // Only zones that are not cooled get the July and September design temperatures.
            foreach (P0G.P0Zone zone in pBuild.Zones.Values)
            {
               if (zone.ResultsParameterZone.IsCooled == false)
                {
                    // Only pForEnEV09 is passed on, so pForEnEV has no effect on this path.
                    CalculateTemperatureInUnConditionedZonesForMaxCoolingPower(pBuild, zone, pForEnEV09);
                }
            }
        }


        /// <summary>
        /// Berechnet die Zonentemperatur für unklimatisierte Zonen - im Case Heating (NA, NE, "Unter PH") für die max. Heizleistung
        /// </summary>
        /// <param name="pBuild">Das Gebäude</param>
        /// <param name="pZone">Die Zone</param>
        /// <param name="pFirstRun">Repräsentiert ersten Durchlauf der Klimaberechnung - kann mehrere Monate beinhalten, wenn später nochmals gerechnet wird</param>
        /// <param name="pForEnEV">Wert für Berechnung ist für EnEV-Nachweis: Wenn ja kein zusätlicher Lüftungsaufschlag für Ew und Fw</param>
        protected internal virtual void CalculateTemperatureInUnConditionedZonesCaseForMaxHeatingPowerHeating
            (DIN18599DataModel.P0GeneralModel.DIN18599Building pBuild, P0G.P0Zone pZone, bool pFirstRun,
             bool pForEnEV, bool pForEnEV09)
        {

            // This object is shared with CalculateTemperatureInUnConditionedZonesCaseHeating. The
            // sums and H_V_ue values set here are the ones that method later reads or resets.
            P2H.P2ResultsUnconditionedZoneCaseHeating theta_u_h = pZone.P2Results.Theta_u_h;
            P2H.P2ResultsHeatFlowUnheatedZone temp;

            P2H.P2TemperatureUnheatedZone temp_theta_u_i;

            float ftemp1 = 0f;  // temporäre Variable
            float ftheta_e = 0f;
            float fH_Element = 0f;

            //Statische Werte für den ersten Durchlauf ermitteln
            if (pFirstRun)
            {
                #region Bauteil-Summen-それ

                // fH_V_iu is cleared only here. The monthly heating-case method adds it to its
                // divisor without setting it.
                theta_u_h.fH_V_iu = 0f;

                //Monatsunabhängige berechnung
                float fRho_fc = pZone.ResultsParameterZone.fV *
                                0.34f;

                for (short i = 0; i < 12; i++)
                {
                    // The monthly air exchange coefficient is n_ue × V × 0.34. For example, n_ue
                    // 0.5 and fV 500 give 85. These values persist for the monthly heating-case
                    // method, which reads H_V_ue directly.
                    theta_u_h.H_V_ue[i] = theta_u_h.n_ue[i] * fRho_fc;
                }

                // These element sums are rebuilt only on the first run. Later calls reuse them as
                // they stand.
                theta_u_h.fH_T_ue = 0;
                theta_u_h.fH_T_iu = 0f;
                theta_u_h.fLs = 0;

                theta_u_h.fH_T_us = 0;




                // Only the design sum is cleared. The monthly fSum_theta_i_mult_H values below are
                // added to without a reset, and the heating-case method clears and rebuilds them.
                theta_u_h.theta_u_h_MaxHeatingPower.fSum_theta_i_mult_H = 0f;


                // Summenbildung Heizen
                foreach (P0G.P0ConstructionElement cet in pZone.ConstructionElements.Values)
                {
                    P2H.P2ResultsParameterConstructionElement ResultsParam = cet.ResultsParameter;
                    P2H.P2ResultsTransmissionAndSolar res_ele = cet.GetResultsForCeAndFs(pZone.strObjectID);


                    // Elements with no adjacency for the heating case add nothing.
                    if (res_ele.enAdjacentToCaseHeating == P2E.AdjacentTo.n_a)
                        continue;

                    switch (res_ele.enAdjacentToCaseHeating)
                    {
                        case P2E.AdjacentTo.Outdoor_air:

                            // In C#, continue inside this switch moves on to the next element.
                            // Outdoor-air elements therefore add nothing to any sum.
                            continue;

                        case P2E.AdjacentTo.Adjacent_unheated_room:
                            // Transmission towards an adjacent unheated room is later weighted
                            // with the outside temperature, like the ventilation terms.
                            theta_u_h.fH_T_ue += ((P2H.P2HeatTransferCoefficientTransmission)
                                      res_ele.Heating).fH_T_D;
                            break;


                        case P2E.AdjacentTo.Interior_element:
                            fH_Element = ((P2H.P2HeatTransferCoefficientTransmission)
                                          res_ele.Heating).fH_T_iu;

                            // The interior transmission enters the divisor through fH_T_iu. In the
                            // numerator it appears weighted with the neighbouring zone's
                            // temperature.
                            theta_u_h.fH_T_iu += fH_Element;
                            P0G.P0Zone adjacentZone1 = cet.GetAdjacentZone(pZone.strObjectID);
                            for (short i = 0; i < 12; i++)
                            {
                                // This reads the adjacent zone's operating-time heating ftheta_i
                                // for each month, which CalculateTemperatureInZone fills. The
                                // neighbour must therefore be calculated before this zone.
                                theta_u_h.theta_u_h[i].fSum_theta_i_mult_H += fH_Element * adjacentZone1.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.ftheta_i;
                            }
                            // The design case weights the interior element with the neighbour's
                            // minimum heating temperature, not its monthly value.
                            theta_u_h.theta_u_h_MaxHeatingPower.fSum_theta_i_mult_H += fH_Element * adjacentZone1.ResultsParameterZone.ftheta_i_h_min;
                            break;
                        case P2E.AdjacentTo.Ground:

                            // With the Fx-factor option, the element's ground transmission goes
                            // into fH_T_us. Otherwise the ground model property supplies fL_s.
                            if (res_ele.bCalculateWithFXCaseHeating)
                            {
                                theta_u_h.fH_T_us += ((P2H.P2HeatTransferCoefficientTransmission)
                                      res_ele.Heating).fH_T_s;
                            }
                            else
                            {
                                P2H.P2HeatTransmissionCoefficientDIN13370 g_prop = cet.HeatTransferToGroundProperty;
                                // Only for a reference building under the pForEnEV09 flag does the
                                // ground property switch to the reference-building variant.
                                if (pForEnEV09 && pBuild.IsReferenceBuilding)
                                {
                                    g_prop = cet.HeatTransferToGroundProperty_ReferenceBuilding;
                                }

                                if (cet.DIN13370Ground.bHasHighLosses)
                                {
                                    // High-loss ground elements add both fL_s and a monthly ground
                                    // heat flow. Other ground elements add only fL_s.
                                    theta_u_h.fLs += g_prop.fL_s;

                                    for (short i = 0; i < 12; i++)
                                    {
                                        // These monthly ground flows accumulate into the same
                                        // theta_u_h[i].Phi_U objects that the monthly heating-case
                                        // method clears before re-adding them.
                                        theta_u_h.theta_u_h[i].Phi_U.fPhi_m += g_prop.Phi_m_heating[i];
                                    }
                                }
                                else
                                {
                                    theta_u_h.fLs += g_prop.fL_s;
                                }
                            }
                            break;
                    }
                }
                #endregion
            }

            // Division-Teiler- Berechnung
            ftemp1 = theta_u_h.fH_T_ue + theta_u_h.fH_T_us + theta_u_h.fLs + theta_u_h.fH_T_iu + theta_u_h.fH_V_iu;

            // Division durch Null
            if (ftemp1 < 0.001) return;

            // The check above returns, keeping the previous design value, when the transmission
            // and ground terms total below 0.001. The divisor is then rebuilt with January's
            // H_V_ue, because the design case uses month 0's air exchange.
            ftemp1 = theta_u_h.fH_T_ue + theta_u_h.H_V_ue[0] + theta_u_h.fH_T_us + theta_u_h.fLs + theta_u_h.fH_T_iu + theta_u_h.fH_V_iu;

            // temp is the design heat-flow object, and temp_theta_u_i is January's monthly result,
            // whose ground flow is copied below.
            temp = theta_u_h.theta_u_h_MaxHeatingPower.Phi_U;
            temp_theta_u_i = theta_u_h.theta_u_h[0];

            // The design internal sinks and sources are cleared through Reset before the value is
            // built.
            temp.Phi_I_sink.Reset();

            temp.Phi_I_Source.Reset();

            // The design ground flow is taken from January's accumulated fPhi_m.
            temp.fPhi_m = temp_theta_u_i.Phi_U.fPhi_m;

            // Solar gains and solar transmission are zeroed, so the design value depends only on
            // the ground flow.
            temp.fSum_Phi_S_u = 0;
            temp.fSum_Q_s_tr_t = 0;

            // With the terms above, the design heat flow equals the January ground flow alone.
            temp.fValue = temp.fPhi_m;

            // Ergebnis für die berechnete Zonentemperatur
            ftheta_e = pBuild.ResultsParameterBuilding.ClimaticZone.Dimensioning_Heating.ftheta_e;
            // Unlike the monthly case, fLs is here weighted with the design outside temperature.
            // For example, flow 0, interior sum 50×20 = 1000, θe −12, and outside-side H total 50
            // with divisor 100 give (0 + 1000 − 600)/100 = 4.
            theta_u_h.theta_u_h_MaxHeatingPower.fValue = (temp.fValue + theta_u_h.theta_u_h_MaxHeatingPower.fSum_theta_i_mult_H +
                                           ftheta_e * (theta_u_h.fH_T_ue + theta_u_h.H_V_ue[0] + theta_u_h.fH_T_us + theta_u_h.fLs)) / ftemp1;
        }

        /// <summary>
        /// Berechnet die Zonentemperatur für unklimatisierte Zonen - im Case Heating (NA, NE, "Unter PH")
        /// </summary>
        /// <param name="pBuild">Das Gebäude</param>
        /// <param name="pZone">Die Zone</param>
        /// <param name="pFirstRun">Repräsentiert ersten Durchlauf der Klimaberechnung - kann mehrere Monate beinhalten, wenn später nochmals gerechnet wird</param>
        /// <param name="pForEnEV">Wert für Berechnung ist für EnEV-Nachweis: Wenn ja kein zusätlicher Lüftungsaufschlag für Ew und Fw</param>
        protected internal virtual void CalculateTemperatureInUnConditionedZonesCaseHeating(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuild, P0G.P0Zone pZone, bool pFirstRun, bool pForEnEV, bool pForEnEV09)
        {

            // Same shared Theta_u_h object as the max-heating method. On the first run its element
            // sums are rebuilt here, and on later runs they are reused.
            P2H.P2ResultsUnconditionedZoneCaseHeating theta_u_h = pZone.P2Results.Theta_u_h;
            P2H.P2ResultsHeatFlowUnheatedZone temp;

            float ftemp1 = 0f;  // temporäre Variable
            float ftemp2 = 0f;
            float ftheta_e = 0f;
            float fH_Element = 0f;

            //Statische Werte für den ersten Durchlauf ermitteln
            if (pFirstRun)
            {
                #region Bauteil-Summen-それ


                // fH_V_iu is not cleared here. Its value comes from the max-heating method's reset
                // or from elsewhere.
                theta_u_h.fH_T_ue = 0;
                theta_u_h.fH_T_iu = 0f;
                theta_u_h.fLs = 0;

                theta_u_h.fH_T_us = 0;

                // The max-heating calculation has already summed into the same monthly values.
                for (short i = 0; i < 12; i++)
                {
                    theta_u_h.theta_u_h[i].fSum_theta_i_mult_H = 0f;
                    // The monthly ground flow is cleared too, because the high-loss ground branch
                    // below adds to it again.
                    theta_u_h.theta_u_h[i].Phi_U.fPhi_m = 0f;
                }

                // Summenbildung Heizen
                foreach (P0G.P0ConstructionElement cet in pZone.ConstructionElements.Values)
                {
                    P2H.P2ResultsParameterConstructionElement ResultsParam = cet.ResultsParameter;
                    P2H.P2ResultsTransmissionAndSolar res_ele = cet.GetResultsForCeAndFs(pZone.strObjectID);


                    if (res_ele.enAdjacentToCaseHeating == P2E.AdjacentTo.n_a)
                        continue;

                    switch (res_ele.enAdjacentToCaseHeating)
                    {
                        case P2E.AdjacentTo.Outdoor_air:

                            continue;

                        case P2E.AdjacentTo.Adjacent_unheated_room:
                            theta_u_h.fH_T_ue += ((P2H.P2HeatTransferCoefficientTransmission)
                                      res_ele.Heating).fH_T_D;
                            break;


                        case P2E.AdjacentTo.Interior_element:
                            fH_Element = ((P2H.P2HeatTransferCoefficientTransmission)
                                          res_ele.Heating).fH_T_iu;

                            theta_u_h.fH_T_iu += fH_Element;
                            P0G.P0Zone adjacentZone1 = cet.GetAdjacentZone(pZone.strObjectID);
                            for (short i = 0; i < 12; i++)
                            {
                                // This relies on the neighbour's monthly operating-time heating
                                // temperature from CalculateTemperatureInZone.
                                theta_u_h.theta_u_h[i].fSum_theta_i_mult_H += fH_Element * adjacentZone1.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.ftheta_i;
                            }
                            // Unlike the max-heating method, no design sum is updated here.
                            break;
                        case P2E.AdjacentTo.Ground:

                            if (res_ele.bCalculateWithFXCaseHeating)
                            {
                                theta_u_h.fH_T_us += ((P2H.P2HeatTransferCoefficientTransmission)
                                      res_ele.Heating).fH_T_s;
                            }
                            else
                            {
                                P2H.P2HeatTransmissionCoefficientDIN13370 g_prop = cet.HeatTransferToGroundProperty;
                                if (pForEnEV09 && pBuild.IsReferenceBuilding)
                                {
                                    g_prop = cet.HeatTransferToGroundProperty_ReferenceBuilding;
                                }

                                // High-loss ground elements add fL_s and the monthly ground flow.
                                // Other ground elements take the same path as the Fx case and add
                                // fH_T_s to fH_T_us, so they are weighted with the outside
                                // temperature.
                                if (cet.DIN13370Ground.bHasHighLosses)
                                {
                                    theta_u_h.fLs += g_prop.fL_s;

                                    for (short i = 0; i < 12; i++)
                                    {
                                        theta_u_h.theta_u_h[i].Phi_U.fPhi_m += g_prop.Phi_m_heating[i];
                                    }
                                }
                                else
                                {
                                    theta_u_h.fH_T_us += ((P2H.P2HeatTransferCoefficientTransmission)
                                       res_ele.Heating).fH_T_s;
                                }
                            }
                            break;
                    }
                }
                #endregion
            }

            // Division-Teiler- Berechnung
            ftemp1 = theta_u_h.fH_T_ue + theta_u_h.fH_T_us + theta_u_h.fLs + theta_u_h.fH_T_iu + theta_u_h.fH_V_iu;

            ftemp2 = 0f;

            // Each month is solved on its own with that month's outside temperature and air
            // exchange H_V_ue[i].
            for (short i = 0; i < 12; i++)
            {
                temp = theta_u_h.theta_u_h[i].Phi_U;

                // The nested sink and source totals are summed with AddUp before their fValue is
                // read, or stale totals would enter the balance.
                temp.Phi_I_sink.Q_I_sink_c.AddUp();
                temp.Phi_I_sink.AddUp();

                temp.Phi_I_Source.Q_I_source_h.AddUp();
                temp.Phi_I_Source.AddUp();

                // The net heat flow is solar gain minus solar transmission plus the ground flow
                // plus sources minus sinks. Note that fLs is never multiplied by θe in this
                // monthly formula.
                temp.fValue = temp.fSum_Phi_S_u - temp.fSum_Q_s_tr_t + temp.fPhi_m + (temp.Phi_I_Source.fValue - temp.Phi_I_sink.fValue);

                // Ergebnis für die berechnete Zonentemperatur
                ftheta_e = pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i];

                // This re-reads the same Phi_U object that temp already holds.
                temp = theta_u_h.theta_u_h[i].Phi_U;
                
                // A month whose full divisor is below 0.001 is skipped and keeps its previous
                // temperature.
                if (ftemp1 + theta_u_h.H_V_ue[i] < 0.001) continue;

                // Example: flow 0, interior sum 50×20 = 1000, θe 0, H_T_ue 0, H_V_ue 25, H_T_us
                // 25, and divisor 100 give 10.
                ftemp2 = (temp.fValue + theta_u_h.theta_u_h[i].fSum_theta_i_mult_H + ftheta_e * (theta_u_h.fH_T_ue + theta_u_h.H_V_ue[i] + theta_u_h.fH_T_us)) / (ftemp1 + theta_u_h.H_V_ue[i]);

                // Zones with location m_c keep the first result without the 20 °C limit below.
                if (pZone.ZoneVentilation.enumLocatedInBuilding == (short)P0GE.Location.m_c)
                {
                    ((P0G.P0ResultsBaseClass)theta_u_h.theta_u_h[i]).fValue = ftemp2;
                    continue;
                }

                // A result below 20.001 is stored as it is. A higher result is also kept when this
                // month's exchange rate already exceeds 2.
                if (ftemp2 < 20.001f)
                {
                    // nichts machen
                    ((P0G.P0ResultsBaseClass)theta_u_h.theta_u_h[i]).fValue = ftemp2;

                }
                else if (theta_u_h.n_ue[i] > 2.0001f)
                {
                    // nichts machen
                    ((P0G.P0ResultsBaseClass)theta_u_h.theta_u_h[i]).fValue = ftemp2;

                }
                else
                {
                    // Hier wird die Temperatur neu kalkuliert 
                    ftemp2 = (temp.fValue + theta_u_h.theta_u_h[i].fSum_theta_i_mult_H + ftheta_e * (theta_u_h.fH_T_ue + theta_u_h.fH_T_us) - 20f * (ftemp1)) / (20f - ftheta_e);

                    // The line above solves the temperature formula for the exchange coefficient H
                    // that yields exactly 20. Dividing by V·0.34 turns H into an air change rate.
                    ftemp2 = ftemp2 / (pZone.ResultsParameterZone.fV * 0.34f);

                    // The rate is capped at 2. If the cap applies, the recomputed temperature
                    // stays above 20.
                    if (ftemp2 > 2f)
                    {
                        ftemp2 = 2f;
                    }

                    // The raised rate is stored back into n_ue, so later runs and the max-cooling
                    // design see it.
                    theta_u_h.n_ue[i] = ftemp2;

                    // Example: flow plus interior sum 2500, θe 10, H_T_ue+H_T_us 50, and ftemp1
                    // 100 give H = (2500 + 500 − 2000)/10 = 100. With fV 500, n = 100/170 ≈ 0.588
                    // and H stays 100. The temperature becomes (2500 + 10×150)/200 = 20.
                    ftemp2 = ftemp2 * pZone.ResultsParameterZone.fV * 0.34f;

                    // Neu errechneter Austausch wird hier gesetzt
                    theta_u_h.H_V_ue[i] = ftemp2;

                    // Neuberechnung der Temperatur
                    ((P0G.P0ResultsBaseClass)theta_u_h.theta_u_h[i]).fValue = (temp.fValue + theta_u_h.theta_u_h[i].fSum_theta_i_mult_H + ftheta_e * (theta_u_h.fH_T_ue + ftemp2 + theta_u_h.fH_T_us)) / (ftemp1 + ftemp2);
                }
            }

            //Mit der Ermittlung der Zonennutzungstemperaturen hier können dann die Variablen ggf geholt werden für die EnEV - so wie wir es für die Winterperiode haben
            //Hier theta_u_h[0]
            if (pFirstRun & pForEnEV)
            {
                // January's unheated-space temperature is kept only on the first run of an EnEV
                // calculation. For example, θ 10 gives fVirtualFx = (21 − 10)/22.3 ≈ 0.493.
                pZone.ResultsParameterZone.fTheta_u_Jan = theta_u_h.theta_u_h[0].fValue;
                pZone.ResultsParameterZone.fVirtualFx = (21f - theta_u_h.theta_u_h[0].fValue) / 22.3f;
            }

        }

        /// <summary>
        /// Berechnet die Zonentemperatur für unklimatisierte Zonen - im Case Cooling
        /// </summary>
        /// <param name="pBuild">Das Gebäude</param>
        /// <param name="pZone">Die Zone</param>
        /// <param name="pFirstRun">Repräsentiert ersten Durchlauf der Klimaberechnung - kann mehrere Monate beinhalten, wenn später nochmals gerechnet wird</param>
        /// <param name="pForEnEV">Wert für Berechnung ist für EnEV-Nachweis: Wenn ja kein zusätlicher Lüftungsaufschlag für Ew und Fw</param>
        protected internal virtual void CalculateTemperatureInUnConditionedZonesCaseCooling(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuild, P0G.P0Zone pZone, bool pFirstRun, bool pForEnEV, bool pForEnEV09)
        {

            // Debug.Print is compiled only in DEBUG builds, so in release builds this case returns
            // silently.
            if (pZone.ResultsParameterZone.IsConsideredForCalculationUncooledZones == false)
            {
                Debug.Print(pZone.strObjectID + " is NOT handled in uncooled zone calculations !");
                return;
            }

            // Without any cooled zone there is no neighbouring cooling temperature, so no uncooled
            // temperatures are written.
            if (pBuild.ResultsParameterBuilding.NumberOfZonesCooled < 1)
            {
                Debug.Print(pBuild.strObjectID + " has no cooled Zones at all");
                return;
            }

            // This is the cooling-case counterpart of Theta_u_h. It is shared with the max-cooling
            // method, which reuses H_V_ue and n_ue from it.
            P2H.P2ResultsUnconditionedZoneCaseCooling theta_u_c = pZone.P2Results.Theta_u_c;
            P2H.P2ResultsHeatFlowUnheatedZone temp;

            float ftemp1 = 0f;  // temporäre Variable
            float ftemp2 = 0f;
            float ftheta_e = 0f;
            float fH_Element = 0f;

            //Statische Werte für den ersten Durchlauf ermitteln
            if (pFirstRun)
            {
                #region Bauteil-Summen-それ

                theta_u_c.fH_T_ue = 0;
                theta_u_c.fH_T_iu = 0f;
                theta_u_c.fLs = 0;

                theta_u_c.fH_T_us = 0;

                // Only the July design sum is cleared here. The max-cooling method clears and
                // rebuilds both design sums on every call.
                theta_u_c.theta_u_c_Max_CoolingPower_July.fSum_theta_i_mult_H = 0f;


                // Summenbildung Kühlen
                foreach (P0G.P0ConstructionElement cet in pZone.ConstructionElements.Values)
                {
                    P2H.P2ResultsParameterConstructionElement ResultsParam = cet.ResultsParameter;
                    P2H.P2ResultsTransmissionAndSolar res_ele = cet.GetResultsForCeAndFs(pZone.strObjectID);


                    // Adjacency is taken from the cooling-case classification, which can differ
                    // from the heating case for the same element.
                    if (res_ele.enAdjacentToCaseCooling == P2E.AdjacentTo.n_a)
                        continue;

                    switch (res_ele.enAdjacentToCaseCooling)
                    {
                        case P2E.AdjacentTo.Outdoor_air:

                            continue;

                        case P2E.AdjacentTo.Adjacent_unheated_room:
                            theta_u_c.fH_T_ue += ((P2H.P2HeatTransferCoefficientTransmission)
                                      res_ele.Cooling).fH_T_D;
                            break;


                        case P2E.AdjacentTo.Interior_element:
                            fH_Element = ((P2H.P2HeatTransferCoefficientTransmission)
                                          res_ele.Cooling).fH_T_iu;

                            theta_u_c.fH_T_iu += fH_Element;

                            P0G.P0Zone adjacentZone1 = cet.GetAdjacentZone(pZone.strObjectID);
                            for (short i = 0; i < 12; i++)
                            {
                                // The neighbour's cooling ftheta_i is its cooling setpoint minus
                                // 2, as written by CalculateTemperatureInZone.
                                theta_u_c.theta_u_c[i].fSum_theta_i_mult_H += fH_Element * adjacentZone1.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_nutz.ftheta_i;
                            }
                            break;
                        case P2E.AdjacentTo.Ground:

                            if (res_ele.bCalculateWithFXCaseCooling)
                            {
                                theta_u_c.fH_T_us += ((P2H.P2HeatTransferCoefficientTransmission)
                                      res_ele.Cooling).fH_T_s;
                            }
                            else
                            {
                                P2H.P2HeatTransmissionCoefficientDIN13370 g_prop = cet.HeatTransferToGroundProperty;
                                if (pForEnEV09 && pBuild.IsReferenceBuilding)
                                {
                                    g_prop = cet.HeatTransferToGroundProperty_ReferenceBuilding;
                                }

                                if (cet.DIN13370Ground.bHasHighLosses)
                                {
                                    theta_u_c.fLs += g_prop.fL_s;

                                    for (short i = 0; i < 12; i++)
                                    {
                                        // High-loss ground elements add the ground property's
                                        // monthly Phi_m_heating values to the cooling-case ground
                                        // flow.
                                        theta_u_c.theta_u_c[i].Phi_U.fPhi_m +=
                                            g_prop.Phi_m_heating[i];
                                    }
                                }
                                else
                                {
                                    // Other ground elements add only fL_s. Because fLs is not
                                    // weighted with θe in the monthly formula, they act only in
                                    // the divisor.
                                    theta_u_c.fLs += g_prop.fL_s;
                                }
                            }
                            break;
                    }
                }
                #endregion

            }

            // Division-Teiler- Berechnung
            ftemp1 = theta_u_c.fH_T_ue + theta_u_c.fH_T_us + theta_u_c.fLs + theta_u_c.fH_T_iu + theta_u_c.fH_V_iu;

            ftemp2 = 0f;

            // The monthly loop mirrors the heating case but works on the Theta_u_c results and the
            // neighbours' cooling temperatures.
            for (short i = 0; i < 12; i++)
            {
                temp = theta_u_c.theta_u_c[i].Phi_U;

                temp.Phi_I_sink.Q_I_sink_c.AddUp();
                temp.Phi_I_sink.AddUp();

                temp.Phi_I_Source.Q_I_source_h.AddUp();
                temp.Phi_I_Source.AddUp();
                temp.fValue = temp.fSum_Phi_S_u - temp.fSum_Q_s_tr_t + temp.fPhi_m + (temp.Phi_I_Source.fValue - temp.Phi_I_sink.fValue);


                // Ergebnis für die berechnete Zonentemperatur
                ftheta_e = pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i];

                temp = theta_u_c.theta_u_c[i].Phi_U;

                // A month whose divisor is below 0.001 keeps its previous value.
                if (ftemp1 + theta_u_c.H_V_ue[i] < 0.001) continue;

                ftemp2 = (temp.fValue + theta_u_c.theta_u_c[i].fSum_theta_i_mult_H + ftheta_e * (theta_u_c.fH_T_ue + theta_u_c.H_V_ue[i] + theta_u_c.fH_T_us)) / (ftemp1 + theta_u_c.H_V_ue[i]);

                // Zones with location m_c take the first result without the exchange-rate
                // adjustment.
                if (pZone.ZoneVentilation.enumLocatedInBuilding == (short)P0GE.Location.m_c)
                {
                    ((P0G.P0ResultsBaseClass)theta_u_c.theta_u_c[i]).fValue = ftemp2;
                    continue;
                }

                // A result below 20.001 is kept. A higher result is also kept when n_ue already
                // exceeds 2.
                if (ftemp2 < 20.001f)
                {
                    // nichts machen
                    ((P0G.P0ResultsBaseClass)theta_u_c.theta_u_c[i]).fValue = ftemp2;
                }
                else if (theta_u_c.n_ue[i] > 2.0001f)
                {
                    // nichts machen
                    ((P0G.P0ResultsBaseClass)theta_u_c.theta_u_c[i]).fValue = ftemp2;
                }
                else
                {
                    // Hier wird die Temperatur neu kalkuliert 
                    ftemp2 = (temp.fValue + theta_u_c.theta_u_c[i].fSum_theta_i_mult_H + ftheta_e * (theta_u_c.fH_T_ue + theta_u_c.fH_T_us) - 20f * (ftemp1)) / (20f - ftheta_e);

                    // This is the same solve as in the heating case: the H that yields 20 °C,
                    // converted to an air change rate through V·0.34.
                    ftemp2 = ftemp2 / (pZone.ResultsParameterZone.fV * 0.34f);

                    if (ftemp2 > 2f)
                    {
                        ftemp2 = 2f;
                    }


                    // The capped rate replaces n_ue. The max-cooling method then rebuilds H_V_ue
                    // from it.
                    theta_u_c.n_ue[i] = ftemp2;

                    ftemp2 = ftemp2 * pZone.ResultsParameterZone.fV * 0.34f;

                    // Neu errechneter Austausch wird hier gesetzt
                    theta_u_c.H_V_ue[i] = ftemp2;

                    // Neuberechnung der Temperatur
                    ((P0G.P0ResultsBaseClass)theta_u_c.theta_u_c[i]).fValue = (temp.fValue + theta_u_c.theta_u_c[i].fSum_theta_i_mult_H + ftheta_e * (theta_u_c.fH_T_ue + ftemp2 + theta_u_c.fH_T_us)) / (ftemp1 + ftemp2);
                }
            }

        }

        /// <summary>
        /// Berechnet die Zonentemperatur für unklimatisierte Zonen - im Case Cooling - für die max. Kühlleistung
        /// </summary>
        /// <param name="pBuild">Das Gebäude</param>
        /// <param name="pZone">Die Zone</param>
        protected internal virtual void CalculateTemperatureInUnConditionedZonesForMaxCoolingPower(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuild, P0G.P0Zone pZone, bool pForEnEV09)
        {

            // This uses the same exclusion rules as the monthly cooling case, so both cooling
            // paths skip the same zones.
            if (pZone.ResultsParameterZone.IsConsideredForCalculationUncooledZones == false)
            {
                Debug.Print(pZone.strObjectID + " is NOT handled in uncooled zone calculations !");
                return;
            }

            if (pBuild.ResultsParameterBuilding.NumberOfZonesCooled < 1)
            {
                Debug.Print(pBuild.strObjectID + " has no cooled Zones at all");
                return;
            }

            // Unlike the other unconditioned methods, there is no first-run flag here. Every sum
            // is rebuilt on each call.
            P2H.P2ResultsUnconditionedZoneCaseCooling theta_u_c = pZone.P2Results.Theta_u_c;
            P2H.P2ResultsHeatFlowUnheatedZone temp;

            float ftemp1 = 0f;  // temporäre Variable
            float ftemp2 = 0f;
            float fH_Element = 0f;


            #region Bauteil-Summen-それ

            // The interior ventilation coefficient is cleared and not re-added in this method, so
            // it is 0 in the divisor below.
            theta_u_c.fH_V_iu = 0f;


            //Monatsunabhängige berechnung
            float fRho_fc = pZone.ResultsParameterZone.fV *
                            0.34f;

            //Monatsabhängige Berechnung
            for (short i = 0; i < 12; i++)
            {
                // Uses n_ue as currently stored, including any rate raised by the monthly cooling
                // method's recalculation. For example, n_ue 0.6 and fV 500 give 102.
                theta_u_c.H_V_ue[i] = theta_u_c.n_ue[i] * fRho_fc;
            }


            theta_u_c.fH_T_ue = 0;
            theta_u_c.fH_T_iu = 0f;
            theta_u_c.fLs = 0;
            theta_u_c.fH_T_us = 0;

            theta_u_c.theta_u_c_Max_CoolingPower_July.fSum_theta_i_mult_H = 0f;
            theta_u_c.theta_u_c_Max_CoolingPower_September.fSum_theta_i_mult_H = 0f;
            // Both design ground flows are cleared because high-loss ground elements add to them
            // below.
            theta_u_c.theta_u_c_Max_CoolingPower_July.Phi_U.fPhi_m = 0f;
            theta_u_c.theta_u_c_Max_CoolingPower_September.Phi_U.fPhi_m = 0f;


            // Summenbildung Kühlen
            foreach (P0G.P0ConstructionElement cet in pZone.ConstructionElements.Values)
            {
                P2H.P2ResultsParameterConstructionElement ResultsParam = cet.ResultsParameter;
                // Element results are taken from GetResultsForCe, while the monthly methods use
                // GetResultsForCeAndFs.
                P2H.P2ResultsTransmissionAndSolar res_ele = cet.GetResultsForCe(pZone.strObjectID);


                if (res_ele.enAdjacentToCaseCooling == P2E.AdjacentTo.n_a)
                    continue;

                switch (res_ele.enAdjacentToCaseCooling)
                {
                    case P2E.AdjacentTo.Outdoor_air:

                        continue;

                    case P2E.AdjacentTo.Adjacent_unheated_room:
                        theta_u_c.fH_T_ue += ((P2H.P2HeatTransferCoefficientTransmission)
                                  res_ele.Cooling).fH_T_D;
                        break;


                    case P2E.AdjacentTo.Interior_element:
                        P0G.P0Zone adjacentZone1 = cet.GetAdjacentZone(pZone.strObjectID);
                        // An interior element towards a zone that is not cooled is skipped
                        // entirely. It adds neither to fH_T_iu nor to the design sums.
                        if (adjacentZone1.ResultsParameterZone.IsCooled == false)
                            continue;
                        fH_Element = ((P2H.P2HeatTransferCoefficientTransmission)
                                      res_ele.Cooling).fH_T_iu;

                        theta_u_c.fH_T_iu += fH_Element;


                        // The neighbour's design temperature is the mean of its maximum
                        // temperature and its setpoint, lowered by 1. For example, max 28 and
                        // setpoint 26 give (28 + 26 − 2)/2 = 26.
                        ftemp1 = (adjacentZone1.BoundaryCondition.UserProfile.ftheta_i_c_max +
                                      adjacentZone1.BoundaryCondition.UserProfile.ftheta_i_c_setpoint -
                                      2f) *
                                     0.5f;

                        // These design sums accumulate with += after being reset before the
                        // element loop.
                        theta_u_c.theta_u_c_Max_CoolingPower_July.fSum_theta_i_mult_H += fH_Element * ftemp1;
                        // The same weighted temperature enters both design months, because it does
                        // not depend on the month.
                        theta_u_c.theta_u_c_Max_CoolingPower_September.fSum_theta_i_mult_H += fH_Element * ftemp1;


                        break;
                    case P2E.AdjacentTo.Ground:

                        if (res_ele.bCalculateWithFXCaseCooling)
                        {
                            theta_u_c.fH_T_us += ((P2H.P2HeatTransferCoefficientTransmission)
                                  res_ele.Cooling).fH_T_s;
                        }
                        else
                        {
                            P2H.P2HeatTransmissionCoefficientDIN13370 g_prop = cet.HeatTransferToGroundProperty;
                            if (pForEnEV09 && pBuild.IsReferenceBuilding)
                            {
                                g_prop = cet.HeatTransferToGroundProperty_ReferenceBuilding;
                            }

                            if (cet.DIN13370Ground.bHasHighLosses)
                            {
                                theta_u_c.fLs += g_prop.fL_s;
                                // Each high-loss ground element adds its July and September flow.
                                theta_u_c.theta_u_c_Max_CoolingPower_July.Phi_U.fPhi_m += g_prop.fPhi_G_jul;
                                theta_u_c.theta_u_c_Max_CoolingPower_September.Phi_U.fPhi_m += g_prop.fPhi_G_sept;
                            }
                            else
                            {
                                // Non-high-loss ground elements go into fH_T_us and are weighted
                                // with the design outside temperature.
                                theta_u_c.fH_T_us += ((P2H.P2HeatTransferCoefficientTransmission)
                                   res_ele.Cooling).fH_T_s;
                            }
                        }
                        break;
                }
            }
            #endregion



            // Division-Teiler- Berechnung
            ftemp1 = theta_u_c.fH_T_ue + theta_u_c.fH_T_us + theta_u_c.fLs + theta_u_c.fH_T_iu + theta_u_c.fH_V_iu;

            // Division durch Null
            if (ftemp1 < 0.001) return;


            // The zero-based index 6 is July's monthly result. Its solar terms are copied into the
            // July design flow.
            temp = theta_u_c.theta_u_c_Max_CoolingPower_July.Phi_U;
            P2H.P2TemperatureUnheatedZone temp_theta_u_i = theta_u_c.theta_u_c[6];

            // The design sinks and sources are totalled with AddUp as they stand, without a Reset
            // as in the max-heating method.
            temp.Phi_I_sink.AddUp();
            temp.Phi_I_Source.AddUp();
            temp.fSum_Phi_S_u = temp_theta_u_i.Phi_U.fSum_Phi_S_u;
            temp.fSum_Q_s_tr_t = temp_theta_u_i.Phi_U.fSum_Q_s_tr_t;
            // The flow is built like the monthly net flow, but with the design ground flow and the
            // month's solar terms.
            temp.fValue = temp.fSum_Phi_S_u - temp.fSum_Q_s_tr_t + temp.fPhi_m + (temp.Phi_I_Source.fValue - temp.Phi_I_sink.fValue);

            // Ergebnis für die berechnete Zonentemperatur
            ftemp2 = pBuild.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_July.ftheta_e;
            // Example: flow 500, interior sum 50×26 = 1300, θe 30, outside-side H 50, and divisor
            // 100 give (500 + 1300 + 1500)/100 = 33. fLs again appears only in the divisor.
            theta_u_c.theta_u_c_Max_CoolingPower_July.fValue = (temp.fValue + theta_u_c.theta_u_c_Max_CoolingPower_July.fSum_theta_i_mult_H +
                                           ftemp2 * (theta_u_c.fH_T_ue + theta_u_c.H_V_ue[6] + theta_u_c.fH_T_us)) / (ftemp1 + theta_u_c.H_V_ue[6]);



            temp = theta_u_c.theta_u_c_Max_CoolingPower_September.Phi_U;
            // The zero-based index 8 is September's monthly result, used with the September design
            // outside temperature.
            temp_theta_u_i = theta_u_c.theta_u_c[8];

            temp.Phi_I_sink.AddUp();
            temp.Phi_I_Source.AddUp();
            temp.fSum_Phi_S_u = temp_theta_u_i.Phi_U.fSum_Phi_S_u;
            temp.fSum_Q_s_tr_t = temp_theta_u_i.Phi_U.fSum_Q_s_tr_t;
            temp.fValue = temp.fSum_Phi_S_u - temp.fSum_Q_s_tr_t + temp.fPhi_m + (temp.Phi_I_Source.fValue - temp.Phi_I_sink.fValue);

            // Ergebnis für die berechnete Zonentemperatur
            ftemp2 = pBuild.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_September.ftheta_e;
            // Same formula as July, with September's air exchange H_V_ue[8].
            theta_u_c.theta_u_c_Max_CoolingPower_September.fValue = (temp.fValue + theta_u_c.theta_u_c_Max_CoolingPower_September.fSum_theta_i_mult_H +
                                           ftemp2 * (theta_u_c.fH_T_ue + theta_u_c.H_V_ue[8] + theta_u_c.fH_T_us)) / (ftemp1 + theta_u_c.H_V_ue[8]);

        }


        /// <summary>
        /// Berechnet die Raum-Luft-Temperatur im Einzelfall
        /// </summary>
        protected internal virtual void CalculateTemperatureInZone(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuild, P0G.P0Zone pZone)
        {
            float ftemp1, ftemp2, ftemp3;
            float ftheta_i_h = 0f;
            float ftemp_float, ftemp1_float, ftemp2_float, ftemp3_float, ftemp_float2;

            // This array holds the monthly mean outside temperatures, indexed 0 to 11, and is read
            // for every month below.
            float[] f_theta_e = pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues;
            ftemp_float = 24f - pZone.BoundaryCondition.UserProfile.ft_h_op_d;
            // This is the share of the day outside operating hours. For example, 11 operating
            // hours give 13/24 ≈ 0.542.
            ftemp1_float = ftemp_float / 24f;
            ftemp2_float = pZone.ResultsParameterZone.ftheta_i_h_setpoint;
            // This is the allowed setback for reduced operation. Operating times scale it by the
            // non-operating share, while non-operating times use it in full.
            ftemp3_float = pZone.BoundaryCondition.UserProfile.fdelta_theta_i_NA;
            ftemp_float2 = pZone.BoundaryCondition.UserProfile.ftheta_i_c_setpoint;

            for (short i = 0; i < 12; i++)
            {
                // HEIZBETRIEB
                if (pZone.ResultsParameterZone.IsHeated)
                {
                    // Q_b_nutz holds the operating-time results. Its eta.ftau comes from
                    // DetermineTimeConstant.
                    P2H.P2ResultsSinksAndSources res = pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz;

                    switch (pZone.ResultsParameterZone.enumOperationModeHeatingOperatingTimes)
                    {
                        case (short)P0GE.OperationMode.None:
                            // Without reduced operation, the temperature is simply the heating
                            // setpoint.
                            ftheta_i_h = ftemp2_float;
                            break;

                        case (short)P0GE.OperationMode.NB_NTV_NGBA:
                            // Example: share 0.542 and tau 50 give 0.13×0.542×e^−0.2 ≈ 0.0577.
                            // With setpoint 20 and θe 0, ftemp2 = 20 − 0.0577×20 ≈ 18.85.
                            ftemp1 = 0.13f * ftemp1_float * (float)Math.Exp(res.eta.ftau / -250f);
                            ftemp2 = ftemp2_float - ftemp1 * (ftemp2_float - f_theta_e[i]);
                            ftemp3 = ftemp2_float - ftemp3_float * ftemp1_float;
                            // The higher of the reduced temperature and the setback floor wins.
                            // With setback 4 the floor is 20 − 4×0.542 ≈ 17.83, so 18.85 is kept.
                            if (ftemp2 > ftemp3)
                            {
                                ftheta_i_h = ftemp2;
                            }
                            else
                            {
                                ftheta_i_h = ftemp3;
                            }
                            break;
                        case (short)P0GE.OperationMode.GK_GSB_SH_PhA:
                            // Same form as the case above, with the coefficient doubled to 0.26.
                            // This gives a larger temperature drop for the same tau.
                            ftemp1 = 0.26f * ftemp1_float * (float)Math.Exp(res.eta.ftau / -250f);
                            ftemp2 = ftemp2_float - ftemp1 * (ftemp2_float - f_theta_e[i]);
                            ftemp3 = ftemp2_float - ftemp3_float * ftemp1_float;
                            if (ftemp2 > ftemp3)
                            {
                                ftheta_i_h = ftemp2;
                            }
                            else
                            {
                                ftheta_i_h = ftemp3;
                            }
                            break;
                    }

                    //Berechnung der PTVs für die Wohnzonen ( ZonenOperationtype RES und BHS, MUR hier # GastroBuildings.)
                    if (pZone.ResultsParameterZone.bPartialHeatingForSingleZoneBuildingsIsUsed)
                    {
                        // The factor is 0.8·(1 − e^(−Qdot·1000/(A_B·35)))·a_tb². For example,
                        // fQdot_h_max 3.5, fA_B 100 and fa_tb 1 give 0.8×(1 − e^−1) ≈ 0.506.
                        float fRasumen = 0f;

                        //#373323  -   Anpassungen aufgrund der Verknüpfungen Trasmissoinswärmebedarf und Partielles Heizen
                        fRasumen = 0.8f * (1f - (float)Math.Exp(((pZone.P2Results.Qdot_h_max.fQdot_h_max * -1000d) / (pZone.ResultsParameterZone.fA_B * 35.0d)))) * pZone.ResultsParameterZone.fa_tb * pZone.ResultsParameterZone.fa_tb;


                        // If fQdot_h_max and fA_B are both 0, the exponent is 0/0 and the factor
                        // becomes NaN. It is then treated as no reduction.
                        if (float.IsNaN(fRasumen))
                        {
                            fRasumen = 0f;
                        }

                        // This moves the temperature towards the outside temperature. For example,
                        // 18.85 with factor 0.506 and θe 0 gives about 9.32.
                        ftheta_i_h = ftheta_i_h - (fRasumen * (ftheta_i_h - f_theta_e[i]));

                    }
                    // This operating-time value is what the unconditioned-zone methods weight with
                    // interior transmission for this zone.
                    res.ftheta_i = ftheta_i_h;


                    //Berechnung der PTVs, hier für die Nichtnutzungszeiten, Monate wieder separat nach ftemp1.

                    res = pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_we;

                    // Non-operating times use Q_b_we and a linear function of tau instead of the
                    // exponential one.
                    switch (pZone.ResultsParameterZone.enumOperationModeHeatingNonOperatingTimes)
                    {
                        case (short)P0GE.OperationMode.None:
                            ftheta_i_h = ftemp2_float;
                            break;
                        case (short)P0GE.OperationMode.NB_NTV_NGBA:
                            // Example: tau 50 gives 0.2×(1 − 0.08) = 0.184. With setpoint 20 and
                            // θe 0 this gives 16.32, above the floor 20 − 4 = 16.
                            ftemp1 = 0.2f * (1 - 0.4f * res.eta.ftau / 250f);
                            ftemp2 = ftemp2_float - ftemp1 * (ftemp2_float - f_theta_e[i]);
                            ftemp3 = ftemp2_float - ftemp3_float;
                            if (ftemp2 > ftemp3)
                            {
                                ftheta_i_h = ftemp2;
                            }
                            else
                            {
                                ftheta_i_h = ftemp3;
                            }
                            break;

                        case (short)P0GE.OperationMode.GK_GSB_SH_PhA:
                            // Here the base is 0.3 and the tau slope is 0.2. For tau 50 the factor
                            // is 0.3×0.96 = 0.288.
                            ftemp1 = 0.3f * (1 - 0.2f * res.eta.ftau / 250f);
                            ftemp2 = ftemp2_float - ftemp1 * (ftemp2_float - f_theta_e[i]);
                            ftemp3 = ftemp2_float - ftemp3_float;
                            if (ftemp2 > ftemp3)
                            {
                                ftheta_i_h = ftemp2;
                            }
                            else
                            {
                                ftheta_i_h = ftemp3;
                            }
                            break;
                    }

                    //Berechnung der PTVs für die Wohnzonen ( ZonenOperationtype RES und BHS, MUR hier # GastroBuildings.)
                    if (pZone.ResultsParameterZone.bPartialHeatingForSingleZoneBuildingsIsUsed)
                    {
                        float fRasumen = 0f;

                        //#373323  -   Anpassungen aufgrund der Verknüpfungen Trasmissoinswärmebedarf und Partielles Heizen
                        fRasumen = 0.8f * (1f - (float)Math.Exp(((pZone.P2Results.Qdot_h_max.fQdot_h_max * -1000d) / (pZone.ResultsParameterZone.fA_B * 35.0d)))) * pZone.ResultsParameterZone.fa_tb * pZone.ResultsParameterZone.fa_tb;

                        if (float.IsNaN(fRasumen))
                        {
                            fRasumen = 0f;
                        }

                        // The same partial-heating reduction is applied to the non-operating
                        // temperature.
                        ftheta_i_h = ftheta_i_h - (fRasumen * (ftheta_i_h - f_theta_e[i]));
                    }
                    res.ftheta_i = ftheta_i_h;
                }

                // KÜHLBETRIEB
                if (pZone.ResultsParameterZone.IsCooled)
                {
                    // Cooling temperatures are the cooling setpoint minus 2 for both time types
                    // and every month. For example, 26 gives 24.
                    pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_nutz.ftheta_i = ftemp_float2 - 2f;
                    pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_we.ftheta_i = ftemp_float2 - 2f;
                }
            }

        }

        #endregion


        #region Berechnung der Zeitkonstante und Wirksame Wärmespeicherfähigkeit


        /// <summary>
        /// Bestimmt die wirksame Wärmespeicherfähigkeit einer Zone
        /// 1 Falls noch keine manuelle oder persönliche Vorgabe vorhanden ist wird die DIN13789 verwendet. 
        /// 2 Falls man später für jeden Zonentyp einen eigenen Wert imlementieren möchte kann das gemacht werden.
        /// </summary>
        protected internal void DetermineThermalMass(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuild, P0G.P0Zone pZone)
        {
            // Any other enum value leaves P2Results.fC_wirk unchanged.
            switch (pZone.enumCalculateC_wirk)
            {
                case (short)P0GE.VarCalculateWirksameSpeicherfaehigkeit.useDIN13789:
                    // The zone's preset capacity is copied as it is.
                    pZone.P2Results.fC_wirk = pZone.fC_wirk_DIN13768;
                    break;
                case (short)P0GE.VarCalculateWirksameSpeicherfaehigkeit.useConstant50:
                    // The capacity is per floor area times fA_B. For example, 200 × 50 = 10000.
                    pZone.P2Results.fC_wirk = pZone.ResultsParameterZone.fA_B * 50f;
                    break;
                case (short)P0GE.VarCalculateWirksameSpeicherfaehigkeit.useConstant90:
                    pZone.P2Results.fC_wirk = pZone.ResultsParameterZone.fA_B * 90f;
                    break;
                case (short)P0GE.VarCalculateWirksameSpeicherfaehigkeit.useConstant130:
                    pZone.P2Results.fC_wirk = pZone.ResultsParameterZone.fA_B * 130f;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Bestimmt die Zeitkonstante im Einzelfall
        /// </summary>
        protected internal virtual void DetermineTimeConstant(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuild, P0G.P0Zone pZone)
        {
            P2H.P2ResultsSinksAndSources Qdot;
            // The same capacity is used for every month and for both heating and cooling.
            float f_C_wirk = pZone.P2Results.fC_wirk;
            float ftemp = 0f;
            for (short i = 0; i < 12; i++)
            {
                // HEIZBETRIEB
                if (pZone.ResultsParameterZone.IsHeated)
                {
                    // The heating transmission coefficient is the same for every month. Only the
                    // ventilation parts vary by month.
                    float fH_T_h = pZone.P2Results.H_T_h.fValue;

                    #region bestimme Operation times

                    Qdot = pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz;

                    ((P0G.P0ResultsBaseClass)Qdot.H_V).AddUp();

                    // tau = C / (H_T + H_V_inf + H_V_win + H_V_mech_theta). For example, 10000 /
                    // (120 + 50 + 30 + 0) = 50.
                    ftemp = fH_T_h + Qdot.H_V.H_V_inf.fValue + Qdot.H_V.H_V_win.fValue + Qdot.H_V.fH_V_mech_theta;

                    // A near-zero heat transfer sum gives tau 0 instead of a division by zero.
                    if (ftemp < 0.0001)
                    {
                        Qdot.eta.ftau = 0;
                    }
                    else
                    {
                        Qdot.eta.ftau = f_C_wirk / ftemp;
                    }

                    #endregion

                    // Without non-operating times, Q_b_we.eta.ftau is left unchanged, although
                    // CalculateTemperatureInZone still reads it.
                    if (pZone.bHasNonOperatingTimes)
                    {
                        #region bestimme NonOpTimes

                        Qdot = pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_we;


                        // The non-operating tau uses the same heating transmission but the
                        // ventilation values stored for the non-operating time.
                        ftemp = fH_T_h + Qdot.H_V.H_V_inf.fValue + Qdot.H_V.H_V_win.fValue + Qdot.H_V.fH_V_mech_theta;

                        if (ftemp < 0.0001)
                        {
                            Qdot.eta.ftau = 0;
                        }
                        else
                        {
                            Qdot.eta.ftau = f_C_wirk / ftemp;
                        }

                        #endregion
                    }
                }

                // KÜHLBETRIEB
                if (pZone.ResultsParameterZone.IsCooled)
                {
                    // Cooling uses its own transmission coefficient H_T_c, so heating and cooling
                    // tau can differ for the same capacity.
                    float fH_T_c = pZone.P2Results.H_T_c.fValue;


                    #region bestimme Operation times

                    Qdot = pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_nutz;

                    // Here no AddUp is called before the ventilation parts are read. They are used
                    // as currently stored.
                    ftemp = fH_T_c + Qdot.H_V.H_V_inf.fValue + Qdot.H_V.H_V_win.fValue + Qdot.H_V.fH_V_mech_theta;

                    if (ftemp < 0.0001)
                    {
                        Qdot.eta.ftau = 0;
                    }
                    else
                    {
                        Qdot.eta.ftau = f_C_wirk / ftemp;
                    }

                    #endregion


                    // As in heating, the non-operating cooling tau is written only when the zone
                    // has non-operating times.
                    if (pZone.bHasNonOperatingTimes)
                    {
                        #region bestimme NonOpTimes

                        Qdot = pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_we;


                        ftemp = fH_T_c + Qdot.H_V.H_V_inf.fValue + Qdot.H_V.H_V_win.fValue + Qdot.H_V.fH_V_mech_theta;

                        if (ftemp < 0.0001)
                        {
                            Qdot.eta.ftau = 0;
                        }
                        else
                        {
                            Qdot.eta.ftau = f_C_wirk / ftemp;
                        }
                        #endregion
                    }

                }

            }
        }



        #endregion
    }
}
