/*
 * Computes the ventilation part of a monthly zone energy balance. It covers infiltration, window
 * airing, mechanical supply and exhaust, air exchanged with neighbouring zones, and the resulting
 * heat sinks and sources, each month for the use period (nutz) and the non-operating period (we)
 * of the heating and cooling cases. All results are written into the zone's ResultsParameterZone,
 * P2Results and P3Results objects, which the methods also read from one another. So the order
 * matters: n_50 and the wind factors, then the adjacent-zone flows, then the mechanical flows,
 * then CalculateSpecificHeatTransferVentilation, and last the sinks and sources, which consume the
 * coefficients.
 */
using System;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P2HeatingCooling;
using DIN18599DataModel;
using DIN18599DataModel.DIN18599Utilities;
using BeldeRen;
using DIN18599DataModel.DIN18599Enumerations;
using static DIN18599DataModel.DIN18599Enumerations.P2Enums;
using static DIN18599DataModel.DIN18599Enumerations.P6Enums;
using DIN18599DataModel.P3AirConditioning;
using DIN18599DataModel.P4Lighting;
using DIN18599DataModel.P6ResidentialVentilation;

namespace DIN18599P2Calculator
{
    /// <summary>
    /// Carries no zone state of its own. Every method reads and writes the building and zone
    /// objects passed in, so one instance can serve all zones of a building.
    /// </summary>
    internal class P2CalculatorVentilation
    {
        /// <summary>
        /// Supplies the event sink (theEvents, null-checked before each warning or error), the n_50
        /// table lookup used by DetermineN50, and the default supply air change used for partly
        /// ventilated zones.
        /// </summary>
        internal AdditionalInterfaces theAdditionalInterfaces;
        internal CalculatorsInterfaces theCalculatorsInterfaces;

        /// <summary>
        /// Stores both references as given. DetermineN50 and
        /// CalculateSupplyAirVolumeFlow_PartlyVentilated later dereference pAdditionalInterfaces
        /// without a check.
        /// </summary>
        public P2CalculatorVentilation(AdditionalInterfaces pAdditionalInterfaces, CalculatorsInterfaces pCalculatorsInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
            theCalculatorsInterfaces = pCalculatorsInterfaces;
        }

        #region Sinks and Sources

        /// <summary>
        /// Method <c>CalculateSinksAndSourcesVentilation</c> determines the heat gains/losses ...
        /// related to the heat transfer due to ventilation
        /// </summary>
        /// <param name="pQ_b_a">heating case or cooling case</param>
        protected internal void CalculateSinksAndSourcesVentilation(DIN18599Building pBuild, P0Zone pZone, P2NetEnergyAnnual pQ_b_a)
        {
            string strZoneID = pZone.strObjectID;
            float fDelta_theta;
            P2ResultsSinksAndSources theResults;

            // Null or empty means the zone exchanges no air with other zones. The inter-zone block
            // is then skipped, but the outside-air loop at the end still runs for every month.
            P2ZoneInterrelationElement[] oInterrelations = pBuild.ZoneInterrelation.GetAllZoneInterrelationElementsForVentilation(strZoneID);

            // Any demand type other than Heat is handled as the cooling case. The flag picks both
            // the other zone's result set (Q_h_b_a or Q_c_b_a) and which set-point difference
            // gates the exchange.
            Boolean bCaseHeating = false;
            if (pQ_b_a.enumTypeNetEnergy == P2EnergyDemandType.Heat)
            {
                bCaseHeating = true;
            }

            // Inter-zone terms are only built for a conditioned zone. Unconditioned zones still
            // receive infiltration, window and mechanical terms from the loop further down.
            if ((pZone.ResultsParameterZone.IsNeitherHeatedNorCooled == false) && (oInterrelations != null) && (oInterrelations.Length > 0))
            {
                P0Zone theOtherZone;
                float fZUL = 0;
                float fQ_V = 0;
                bool bCheckForNonOperatingTimes = false;

                foreach (P2ZoneInterrelationElement iZoneInt in oInterrelations)
                {                    
                    // Flow into this zone from the related one, as the interrelation element
                    // reports it for this zone's ID. The other zone's ID comes from the same
                    // element.
                    fZUL = iZoneInt.GetSupplyAirVolumeFlowForZone(strZoneID);
                    theOtherZone = pBuild.GetZone(iZoneInt.GetOtherZoneID(strZoneID));
                    // An interrelation that points to a zone the building does not hold is dropped
                    // without any event.
                    if (theOtherZone == null)
                    {
                        continue;
                    }

                    // Air from a thermally unconditioned neighbour has no set-point temperature to
                    // compare against. The pair is reported through the events interface (when
                    // present) and contributes nothing.
                    if (theOtherZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
                    {
                        if (theAdditionalInterfaces.theEvents != null)
                        {   
                            theAdditionalInterfaces.theEvents.TriggerWarning(pBuild.strObjectID, pZone.strObjectID, pZone.strName, 24, "P2_Calculator_Warning_0021",  "Angrenzende thermisch unkonditionierte Zone: " + theOtherZone.strName);
                        }

                        continue;
                    }

                    // In the heating case both zones must be heated. In the cooling case both must
                    // be cooled. Otherwise the neighbour's ftheta_i for this case would not exist
                    // in a meaningful form.
                    if (bCaseHeating == true)
                    {
                        if (pZone.ResultsParameterZone.IsHeated == false)
                        {
                            continue;
                        }

                        if (theOtherZone.ResultsParameterZone.IsHeated == false)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if ((pZone.ResultsParameterZone.IsCooled == false) || (theOtherZone.ResultsParameterZone.IsCooled == false))
                        {
                            continue;
                        }                        
                    }
                    // When neither zone has mechanical ventilation, the exchange counts for the
                    // whole day. It is only taken into account once the set-point difference
                    // stored on the interrelation reaches 4.001. Smaller differences skip this
                    // neighbour entirely.
                    if ((pZone.ResultsParameterZone.IsVentilated == false) && (theOtherZone.ResultsParameterZone.IsVentilated == false))
                    {
                        fQ_V = fZUL * P2ConstantsNominalValues.cConstant_0_34;
                        bCheckForNonOperatingTimes = false;

                        if (bCaseHeating == true)
                        {   
                            if (iZoneInt.fTemperatureDifference_SetPointTemperatures_Heating < 4.001f)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (iZoneInt.fTemperatureDifference_SetPointTemperatures_Cooling < 4.001f)
                            {
                                continue;
                            }                            
                        }                    
                    }
                    else
                    {
                        // With mechanical ventilation on either side, the flow is weighted by the
                        // neighbour's daily operating hours. Example: 200 m³/h, ft_v_op_d of 12
                        // and cnHoursPerDay of 24 give 200 · cConstant_0_34 · 0.5 as the
                        // coefficient.
                        fQ_V = fZUL * P2ConstantsNominalValues.cConstant_0_34 * theOtherZone.BoundaryCondition.UserProfile.ft_v_op_d / (float)D18599.cnHoursPerDay;
                        // Marks that the neighbour's mechanical ventilation drives this flow, so
                        // its non-operating switch-off must be honoured for the we period below.
                        bCheckForNonOperatingTimes = true;
                    }                    

                    // A negligible coefficient skips the twelve-month loop, so no zero terms are
                    // added to the sink or source values.
                    if (fQ_V >= P2ConstantsNumbers.cTinyValue)
                    {
                        for (short s = 0; s < (short)D18599.cnMonths; s++)
                        {
                            theResults = pQ_b_a.Q_b_mth[s].Q_b_nutz;
                            if (bCaseHeating == true)
                            {
                                // The temperature difference is taken between the two zones'
                                // internal temperatures for the same month and period. The
                                // neighbour's results for the matching case must therefore already
                                // hold ftheta_i.
                                fDelta_theta = theResults.ftheta_i - theOtherZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_nutz.ftheta_i;                                
                            }
                            else
                            {
                                fDelta_theta = theResults.ftheta_i - theOtherZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_nutz.ftheta_i;
                            }

                            // Positive differences (this zone warmer) are added to the sink.
                            // Anything else is added to the source with its sign flipped, so both
                            // totals stay non-negative. Example: Δθ = 3 adds fQ_V·3·conversion to
                            // the sink, and Δθ = −2 adds fQ_V·2·conversion to the source. These
                            // use += because several neighbours contribute to the same month.
                            if (fDelta_theta > P2ConstantsNumbers.cContinueHeatingCoolingLoop + 0.0001f)
                            {
                                theResults.Q_sink.Q_V.fQ_V_z += fQ_V * fDelta_theta * P2ConstantsNumbers.cConversionHoursKiloWatt;
                            }
                            else
                            {
                                theResults.Q_source.Q_V.fQ_V_z += fQ_V * (-1) * fDelta_theta * P2ConstantsNumbers.cConversionHoursKiloWatt;
                            }

                            // The we-period term is skipped only when the flow comes from a
                            // mechanically ventilated neighbour that switches its system off
                            // outside operating times. Natural exchange always counts.
                            if ((bCheckForNonOperatingTimes == false) || (theOtherZone.ResultsParameterZone.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes == false))
                            {
                                // Months with no non-operating days have no Q_b_we balance to
                                // fill, so the second term is added only when d_we for the month
                                // exceeds the loop threshold.
                                if (pZone.ResultsParameterZone.d_we[s] > P2ConstantsNumbers.cContinueHeatingCoolingLoop + 0.0001f)
                                {
                                    theResults = pQ_b_a.Q_b_mth[s].Q_b_we;

                                    if (bCaseHeating == true)                                    
                                    {
                                        fDelta_theta = theResults.ftheta_i - theOtherZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_we.ftheta_i;
                                    }
                                    else
                                    {
                                        fDelta_theta = theResults.ftheta_i - theOtherZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_we.ftheta_i;
                                    }
                                    if (fDelta_theta > P2ConstantsNumbers.cContinueHeatingCoolingLoop + 0.0001f)
                                    {
                                        theResults.Q_sink.Q_V.fQ_V_z += fQ_V * fDelta_theta * P2ConstantsNumbers.cConversionHoursKiloWatt;
                                    }
                                    else
                                    {
                                        theResults.Q_source.Q_V.fQ_V_z += fQ_V * (-1) * fDelta_theta * P2ConstantsNumbers.cConversionHoursKiloWatt;
                                    }
                                }
                            }
                        }
                    }
                }
            }           

            // Runs for every zone, conditioned or not. Infiltration, window and mechanical terms
            // are assigned with =, not added, so they overwrite whatever this month's sink or
            // source held for these components.
            for (short s = 0; s < (short)D18599.cnMonths; s++)
            {
                theResults = pQ_b_a.Q_b_mth[s].Q_b_nutz;
                // Infiltration and window airing both exchange with outside air, so they share one
                // difference against the month's outside temperature from the building's climatic
                // zone.
                fDelta_theta = theResults.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[s];
                if (fDelta_theta > P2ConstantsNumbers.cContinueHeatingCoolingLoop + 0.0001f)
                {
                    theResults.Q_sink.Q_V.fQ_V_inf = theResults.H_V.H_V_inf.fValue * fDelta_theta * P2ConstantsNumbers.cConversionHoursKiloWatt;
                    theResults.Q_sink.Q_V.fQ_V_win = theResults.H_V.H_V_win.fValue * fDelta_theta * P2ConstantsNumbers.cConversionHoursKiloWatt;
                }
                else
                {
                    theResults.Q_source.Q_V.fQ_V_inf = theResults.H_V.H_V_inf.fValue * (-1) * fDelta_theta * P2ConstantsNumbers.cConversionHoursKiloWatt;
                    theResults.Q_source.Q_V.fQ_V_win = theResults.H_V.H_V_win.fValue * (-1) * fDelta_theta * P2ConstantsNumbers.cConversionHoursKiloWatt;
                }

                // Mechanical supply air enters at ftheta_V_mech, not at outside temperature. The
                // coefficient comes from the zone's own H_V_mech_nutz entry filled by the
                // mechanical-ventilation methods.
                if (pZone.ResultsParameterZone.IsVentilated)
                {
                    fDelta_theta = theResults.ftheta_i - theResults.H_V.ftheta_V_mech;
                    if (fDelta_theta > P2ConstantsNumbers.cContinueHeatingCoolingLoop + 0.0001f)
                    {
                        theResults.Q_sink.Q_V.fQ_V_mech = pZone.P2Results.H_V_mech_nutz[s].fValue * fDelta_theta * P2ConstantsNumbers.cConversionHoursKiloWatt;
                    }
                    else
                    {
                        theResults.Q_source.Q_V.fQ_V_mech = pZone.P2Results.H_V_mech_nutz[s].fValue * (-1) * fDelta_theta * P2ConstantsNumbers.cConversionHoursKiloWatt;
                    }
                }
                // AddUp has to follow every component, including the inter-zone fQ_V_z added
                // earlier in this method, or the totals would miss them.
                theResults.Q_source.Q_V.AddUp();
                theResults.Q_sink.Q_V.AddUp();

                //Non-Operating-Times
                if (pZone.ResultsParameterZone.d_we[s] > P2ConstantsNumbers.cContinueHeatingCoolingLoop + 0.0001f)
                {
                    theResults = pQ_b_a.Q_b_mth[s].Q_b_we;

                    fDelta_theta = theResults.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[s];
                    if (fDelta_theta > P2ConstantsNumbers.cContinueHeatingCoolingLoop + 0.0001f)
                    {
                        theResults.Q_sink.Q_V.fQ_V_inf = theResults.H_V.H_V_inf.fValue * fDelta_theta * P2ConstantsNumbers.cConversionHoursKiloWatt;
                        theResults.Q_sink.Q_V.fQ_V_win = theResults.H_V.H_V_win.fValue * fDelta_theta * P2ConstantsNumbers.cConversionHoursKiloWatt;
                    }
                    else
                    {
                        theResults.Q_source.Q_V.fQ_V_inf = theResults.H_V.H_V_inf.fValue * (-1) * fDelta_theta * P2ConstantsNumbers.cConversionHoursKiloWatt;
                        theResults.Q_source.Q_V.fQ_V_win = theResults.H_V.H_V_win.fValue * (-1) * fDelta_theta * P2ConstantsNumbers.cConversionHoursKiloWatt;
                    }

                    if (pZone.ResultsParameterZone.IsVentilated)
                    {
                        fDelta_theta = theResults.ftheta_i - theResults.H_V.ftheta_V_mech;
                        if (fDelta_theta > P2ConstantsNumbers.cContinueHeatingCoolingLoop + 0.0001f)
                        {
                            theResults.Q_sink.Q_V.fQ_V_mech = pZone.P2Results.H_V_mech_we[s].fValue * fDelta_theta * P2ConstantsNumbers.cConversionHoursKiloWatt;
                        }
                        else
                        {
                            theResults.Q_source.Q_V.fQ_V_mech = pZone.P2Results.H_V_mech_we[s].fValue * (-1) * fDelta_theta * P2ConstantsNumbers.cConversionHoursKiloWatt;
                        }
                    }
                    theResults.Q_source.Q_V.AddUp();
                    theResults.Q_sink.Q_V.AddUp();
                }               
            }
        }

        #endregion Sinks and Sources

        #region Basic Ventilation        

        /// <summary>
        ///  Method <c>DetermineBasicVentilationParameters</c>.
        /// - Determine fe_wind
        /// - Determine fn_50
        /// </summary>
        protected internal void DetermineBasicVentilationParameters(DIN18599Building pBuilding, P0Zone pZone)
        {
            // Both results land on ResultsParameterZone and must exist before infiltration and
            // window airing are computed, since those read fn_50, fe_wind and ff_wind. The two
            // calls do not depend on each other.
            DetermineWindProtectionCoefficient(pBuilding, pZone);
            DetermineN50(pBuilding, pZone);
        }

        /// <summary>
        /// Method <c>DetermineN50</c>.
        /// - Determine fn_50
        /// </summary>
        protected internal virtual void DetermineN50(DIN18599Building pBuilding, P0Zone pZone)
        {
            // A design air tightness uses the entered n_50. Every other tightness class is looked
            // up by class and by whether the zone is mechanically ventilated.
            if (pZone.ZoneVentilation.enumAirTightness == P2EnumAirTightness.Design)
            {
                //[Design]
                pZone.ResultsParameterZone.fn_50 = pZone.ZoneVentilation.fn_50_design;
            }
            else
            {
                //[DIN 18599-2:2007-02] Tabelle 4a und 4b
                pZone.ResultsParameterZone.fn_50 = theAdditionalInterfaces.theP2MethodParameters.Get_fn_50(pZone.ZoneVentilation.enumAirTightness, pZone.ResultsParameterZone.IsVentilated);
            }

            // Negative or tiny values are forced to zero, so later multiplications give no
            // infiltration. Determine_f_V_mech divides by this value.
            if (pZone.ResultsParameterZone.fn_50 < P2ConstantsNumbers.cTinyValue)
            {
                pZone.ResultsParameterZone.fn_50 = 0;
            }
        }

        /// <summary>
        /// Method <c>DetermineWindProtectionCoefficient</c>.
        /// - Determine fe_wind
        /// </summary>
        protected internal void DetermineWindProtectionCoefficient(DIN18599Building pBuilding, P0Zone pZone)
        {
            // Wind protection coefficient
            // [Design]
            // [Table 5] - see ENUM
            if (pZone.ZoneVentilation.fe_wind_design > P2ConstantsNumbers.cTinyValue)
            {
                // A design value counts as entered only above cTinyValue. Zero or negative falls
                // back to the default coefficient.
                pZone.ResultsParameterZone.fe_wind = pZone.ZoneVentilation.fe_wind_design;
            }
            else
            {
                //[DIN 18599-2:2007-02] Tabelle 7
                pZone.ResultsParameterZone.fe_wind = P2ConstantsNumbers.cConstant_0_07;
            }

            //Influence of wind on the pressure conditions in the building 
            //[Design] (value range: 3 - 75)    
            if (pZone.ZoneVentilation.ff_wind_design > P2ConstantsNumbers.cTinyValue)
            {
                // Same rule as for fe_wind. Only a positive design value overrides the default
                // cConstant_15.
                pZone.ResultsParameterZone.ff_wind = pZone.ZoneVentilation.ff_wind_design;
            }
            else
            {
                //[DIN 18599-2:2007-02] 6.4.3.3
                pZone.ResultsParameterZone.ff_wind = P2ConstantsNumbers.cConstant_15;
            }
        }
        #endregion Basic Ventilation

        #region Mechanical Ventilation Section

        #region Basic Calculation
       
        /// <summary>
        /// Every month's mechanical coefficients are reset first. An unventilated zone, or a
        /// configuration matching no branch below, therefore ends with reset H_V_mech values rather
        /// than results left from an earlier run.
        /// </summary>
        protected internal void CalculateHeatTransferCoefficientAirVolumeFlowsAndAirChangeRatesForMechanicalVentilation(DIN18599Building pBuild, P0Zone pZone, bool pForEnEV)
        {
            for (short s = 0; s < (short)D18599.cnMonths; s++)
            {
                pZone.P2Results.H_V_mech_nutz[s].Reset();
                pZone.P2Results.H_V_mech_we[s].Reset();
            }

            if (pZone.ResultsParameterZone.IsVentilated == false)
            {
                return;
            }

            // For non-residential zones, part-load cases take precedence. The
            // enMechanicalVentilationInZone switch is only consulted when no part-load case
            // exists.
            if ((pZone.ResultsParameterZone.bIsNonResidentialZone == true) && (pZone.ZoneVentilation.MechanicalVentilationForNonResZone != null))
            {
                if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.PartLoadCases.Count > 0)
                {
                    CalculateSupplyAndExhaustAirVolumeFlow_PartLoadCases(pBuild, pZone);
                }
                else
                {
                    // Comprehensive sets supply only, Partly sets exhaust only, and VSP_VSP sets
                    // both. The supply call goes first there because
                    // CalculateConstantExhaustAirVolumeFlow may fall back to
                    // P3Results.fVdot_ac_ZUL written by the supply step. Other values leave the
                    // reset coefficients.
                    switch (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.enMechanicalVentilationInZone)
                    {
                        case MechanicalVentilationInZone.Comprehensive:

                            CalculateSupplyAirVolumeFlow_NonResidential(pBuild, pZone);
                            break;

                        case MechanicalVentilationInZone.Partly:

                            CalculateConstantExhaustAirVolumeFlow(pBuild, pZone);
                            break;

                        case MechanicalVentilationInZone.VSP_VSP:

                            CalculateSupplyAirVolumeFlow_NonResidential(pBuild, pZone);
                            CalculateConstantExhaustAirVolumeFlow(pBuild, pZone);
                            break;
                        
                    }
                }
            }            

            // Residential zones dispatch once per domain. The called methods sum over all domains
            // and assign rather than add, so several domains of the same system type produce the
            // same result as one.
            if (pZone.ResultsParameterZone.bIsNonResidentialZone == false && pZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones != null)
            {
                foreach (P6RVDomain iDomain in pZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones)
                {
                    switch (iDomain.enRVSystem)
                    {
                        case RVSystem.ExhaustAir:
                            CalculateExhaustAirVolumeFlow_Residential(pBuild, pZone);
                            break;

                        case RVSystem.Combination_SupplyExhaust:
                            CalculateSupplyAirVolumeFlow_Residential(pBuild, pZone);
                            CalculateExhaustAirVolumeFlow_Residential(pBuild, pZone);
                            break;

                        case RVSystem.Combination:
                            CalculateSupplyAirVolumeFlow_Residential(pBuild, pZone);
                            CalculateExhaustAirVolumeFlow_Residential(pBuild, pZone);
                            break;

                        case RVSystem.SupplyAir:
                            CalculateSupplyAirVolumeFlow_Residential(pBuild, pZone);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Reconciles a design supply flow with a design air change rate, keeping whichever is
        /// larger. Example: V = 500 m³, 1000 m³/h design flow gives 2 /h; against a 1.5 /h design
        /// rate, 2 wins. With a 3 /h design rate the flow becomes 1500 m³/h instead.
        /// </summary>
        protected internal void CalculateSupplyAirVolumeFlow_PartlyVentilated(DIN18599Building pBuild, P0Zone pZone)
        {
            float fVdot_ZUL = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.fVdot_ac_ZUL_Design;
            float fn_mech_ZUL = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.fn_mech_ZUL_design;

            if (fn_mech_ZUL > P2ConstantsNumbers.cTinyValue)
            {
                if (fVdot_ZUL > P2ConstantsNumbers.cTinyValue)
                {
                    float fVdot_ZUL_n = fVdot_ZUL / pZone.ResultsParameterZone.fV;
                    if (fVdot_ZUL_n > fn_mech_ZUL)
                    {
                        fn_mech_ZUL = fVdot_ZUL_n;
                    }
                    else
                    {
                        fVdot_ZUL = fn_mech_ZUL * pZone.ResultsParameterZone.fV;
                    }
                }
                else
                {
                    // fn_mech_ZUL>0 && fVdot_ZUL==0 then fVdot_ZUL=fn_mech_ZUL * V      
                    fVdot_ZUL = fn_mech_ZUL * pZone.ResultsParameterZone.fV;
                }                
            }
            else
            {
                if (fVdot_ZUL > P2ConstantsNumbers.cTinyValue)
                {
                    fn_mech_ZUL = fVdot_ZUL / pZone.ResultsParameterZone.fV;
                }
                else
                {
                    // With neither design value given, the supply air change comes from the
                    // method-parameter interface and the flow follows from the zone volume.
                    fn_mech_ZUL = theAdditionalInterfaces.theP10MethodParameters.GetSupplyAirChange();
                    fVdot_ZUL = fn_mech_ZUL * pZone.ResultsParameterZone.fV;
                }                
            }


            // The non-operating period gets the same rates only when the zone has non-operating
            // times and keeps its ventilation running then. Otherwise zeros are passed for the we
            // values.
            if (pZone.bHasNonOperatingTimes && pZone.ResultsParameterZone.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes == false)
            {
                AssignConstant_n_Zul_NR(pZone, fn_mech_ZUL, fVdot_ZUL, fn_mech_ZUL, fVdot_ZUL);
            }
            else
            {
                AssignConstant_n_Zul_NR(pZone, fn_mech_ZUL, fVdot_ZUL, 0, 0);
            }
        }


        protected internal void CalculateSupplyAirVolumeFlow_NonResidential(DIN18599Building pBuild, P0Zone pZone)
        {
            // Starts from the hygienic minimum, the per-area outside air flow times the reference
            // area (see GetMinimumOutsideAirVolumeFlowDueToHygenicalRequirements).
            float fVdot_ZUL = GetMinimumOutsideAirVolumeFlowDueToHygenicalRequirements(pBuild, pZone);

            // When the system does not cover the whole hygienic demand, its part comes from the
            // first source above cConstant_0_01: a share of the minimum, then a design air change
            // rate, then a fixed 0.4 per hour of zone volume. Example: share 0.5 of 800 m³/h gives
            // 400; without share or rate, V = 500 m³ gives 200.
            if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.bHygenicRequiredAirVolumeFlowFullyProvidedByMechanicalVentilation == false)
            {
                if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.fShareOfSupplyAirByMechanicalVentilationSystem > P2ConstantsNumbers.cConstant_0_01)
                {
                    fVdot_ZUL = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.fShareOfSupplyAirByMechanicalVentilationSystem * fVdot_ZUL;
                }
                else if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.fn_mech_ZUL_design > P2ConstantsNumbers.cConstant_0_01)
                {
                    fVdot_ZUL = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.fn_mech_ZUL_design * pZone.ResultsParameterZone.fV;
                }
                else
                {
                    fVdot_ZUL = 0.4f * pZone.ResultsParameterZone.fV;
                }
            }

            // Design Value if available
            if ((pZone.ZoneVentilation.MechanicalVentilationForNonResZone.fVdot_ac_ZUL_Design > 1f) && (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.fVdot_ac_ZUL_Design > fVdot_ZUL))
            {
                fVdot_ZUL = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.fVdot_ac_ZUL_Design;
            }

            // Remove Outside Air used in Exchange with Zones
            if (pZone.ResultsParameterZone.fVdot_z_ZUL_tot > 0)
            {
                fVdot_ZUL = fVdot_ZUL - pZone.ResultsParameterZone.fVdot_z_ZUL_tot;
                if (fVdot_ZUL < 0)
                {
                    fVdot_ZUL = 0;
                }
            }

            // Improve for Cooling
            if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.bIsKVSWithIncreasedVolumeFlowToMeetCoolingDemand)
            {
                // Separate - both peak loads not on same day
                if ((pZone.BoundaryCondition.UserProfile.ftheta_i_c_setpoint - P2ConstantsNumbers.cConstant_2 - pZone.P2Results.Qdot_c_max.Qdot_c_max_july.ftheta_V_mech_MaxCoolingPower ) < P2ConstantsNumbers.cTinyValue)
                {
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(pBuild.strObjectID, pZone.strObjectID, pZone.strName, 25, "P2_Calculator_Error_0007", "Juli", true);
                    } 
                }

                // July
                float fVdot_ZUL_July = (pZone.P2Results.Qdot_c_max.Qdot_c_max_july.fQdot_c_max * D18599.cnWattPerKilowatt) / (P2ConstantsNominalValues.cConstant_0_34 * (pZone.BoundaryCondition.UserProfile.ftheta_i_c_setpoint - P2ConstantsNumbers.cConstant_2 - pZone.P2Results.Qdot_c_max.Qdot_c_max_july.ftheta_V_mech_MaxCoolingPower));

                // September
                if ((pZone.BoundaryCondition.UserProfile.ftheta_i_c_setpoint - P2ConstantsNumbers.cConstant_2 - pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.ftheta_V_mech_MaxCoolingPower) < P2ConstantsNumbers.cTinyValue)
                {
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(pBuild.strObjectID, pZone.strObjectID, pZone.strName, 25, "P2_Calculator_Error_0007", "September", true);
                    } 
                }

                float fVdot_ZUL_Sept = (pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.fQdot_c_max * D18599.cnWattPerKilowatt) / (P2ConstantsNominalValues.cConstant_0_34 * (pZone.BoundaryCondition.UserProfile.ftheta_i_c_setpoint - P2ConstantsNumbers.cConstant_2 - pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.ftheta_V_mech_MaxCoolingPower));

                // The largest of the ventilation flow and the two cooling-driven flows is kept, so
                // the cooling sizing can only increase the supply.
                fVdot_ZUL = Utilities.GetMax3Vals(fVdot_ZUL, fVdot_ZUL_July, fVdot_ZUL_Sept);
            }

            // Air change follows from flow over zone volume, then the shared helper spreads it
            // over the operating hours and stores it for all months.
            float fn_mech_ZUL = fVdot_ZUL / pZone.ResultsParameterZone.fV;
            if (pZone.bHasNonOperatingTimes && pZone.ResultsParameterZone.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes == false)
            {
                AssignConstant_n_Zul_NR(pZone, fn_mech_ZUL, fVdot_ZUL, fn_mech_ZUL, fVdot_ZUL);
            }
            else
            {
                AssignConstant_n_Zul_NR(pZone, fn_mech_ZUL, fVdot_ZUL, 0, 0);
            }
        }

        /// <summary>
        /// Virtual so that derived calculators can change the hygienic rule. Here it is the
        /// per-area flow fVdot_a times fA_B, for example 4 m³/(h·m²) over 200 m² gives 800 m³/h.
        /// </summary>
        protected internal virtual float GetMinimumOutsideAirVolumeFlowDueToHygenicalRequirements(DIN18599Building pBuild, P0Zone pZone)
        {
            return pZone.ResultsParameterZone.fVdot_a * pZone.ResultsParameterZone.fA_B;            
        }

        /// <summary>
        /// Sums the supply air change of all residential domains. Below cConstant_0_01 the
        /// user-profile value from Getn_mech_zul is used instead. The same rate and coefficient are
        /// stored for every month, without the operating-hour weighting the non-residential paths
        /// apply.
        /// </summary>
        protected internal virtual void CalculateSupplyAirVolumeFlow_Residential(DIN18599Building pBuild, P0Zone pZone)
        {            
            float fVdot_ZUL = 0;
            float fn_mech_ZUL = 0;
            
            foreach (P6RVDomain iDomain in pZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones)
            {
                fn_mech_ZUL += iDomain.ResultsParameterRVDomain.fn_mech_ZUL;
            }

            if (fn_mech_ZUL < P2ConstantsNumbers.cConstant_0_01)
            {
                fn_mech_ZUL = Getn_mech_zul(pBuild, pZone);
            }

            fVdot_ZUL = fn_mech_ZUL * pZone.ResultsParameterZone.fV;
            // Coefficient equals rate times volume times cConstant_0_34, the same expression used
            // for every H value in this file.
            float fH_V_mech_ZUL = fn_mech_ZUL * pZone.ResultsParameterZone.fV * P2ConstantsNominalValues.cConstant_0_34;

            for (short s = 0; s < (short)D18599.cnMonths; s++)
            {
                P2HeatTransferCoefficientVentilationMechanical HV_Mech = pZone.P2Results.H_V_mech_nutz[s];
                HV_Mech.fn_mech = fn_mech_ZUL;
                HV_Mech.fn_mech_ZUL = fn_mech_ZUL;
                HV_Mech.fValue = fH_V_mech_ZUL;
                HV_Mech.fVdot_mech_b = fVdot_ZUL;

                if (pZone.ResultsParameterZone.IsHeated)
                {
                    pZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_nutz.H_V.fH_V_mech = fH_V_mech_ZUL;
                    // Residential systems here contribute no mechanical coefficient to the
                    // non-operating balances, and H_V_mech_we keeps the values from the reset at
                    // the start of the dispatch.
                    pZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_we.H_V.fH_V_mech = 0;
                }

                if (pZone.ResultsParameterZone.IsCooled)
                {
                    pZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_nutz.H_V.fH_V_mech = fH_V_mech_ZUL;
                    pZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_we.H_V.fH_V_mech = 0;                    
                }
            }
        }

        /// <summary>
        /// Sums the exhaust air change of all domains, falling back to the user-profile supply rate
        /// when the sum is below cConstant_0_01. Only the use-period entries receive fn_mech_ABL.
        /// The comparison against the starting zero leaves the sum unchanged whenever it is
        /// positive.
        /// </summary>
        protected internal virtual void CalculateExhaustAirVolumeFlow_Residential(DIN18599Building pBuild, P0Zone pZone)
        {
            float fn_mech_ABL = 0;
            float fn_mech_ABL_demand = 0;

            foreach (P6RVDomain iDomain in pZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones)
            {
                fn_mech_ABL_demand += iDomain.ResultsParameterRVDomain.fn_mech_ABL;
            }

            if (fn_mech_ABL < fn_mech_ABL_demand)
            {
                fn_mech_ABL = fn_mech_ABL_demand;
            }

            if (fn_mech_ABL < P2ConstantsNumbers.cConstant_0_01)
            {
                fn_mech_ABL = Getn_mech_zul(pBuild, pZone);
            }

            for (short s = 0; s < (short)D18599.cnMonths; s++)
            {
                P2HeatTransferCoefficientVentilationMechanical HV_Mech = pZone.P2Results.H_V_mech_nutz[s];
                HV_Mech.fn_mech_ABL = fn_mech_ABL;
            }
        }

        /// <summary>
        /// Picks the profile's demand-dependent rate when the boundary condition flags a
        /// demand-dependent residential system, otherwise its fixed rate.
        /// </summary>
        protected internal virtual float Getn_mech_zul(DIN18599Building pBuild, P0Zone pZone)
        {
            if (pZone.BoundaryCondition.bIsResidentialVentilationSystemIsDemandDepending == true)
            {
                return pZone.BoundaryCondition.UserProfile.fn_mech_demand_depending;
            }
            else
            {
                return pZone.BoundaryCondition.UserProfile.fn_mech;            
            }                                        
        }
        /// <summary>
        /// Converts each part-load case's nominal flows into monthly mean flows over the zone's
        /// operating hours, sums them per month, and stores air changes, coefficients and P3 flows.
        /// The yearly maxima become the zone's design supply and exhaust flows. An error is raised
        /// when no case exists, but the method still fills every month with zeros.
        /// </summary>
        protected internal void CalculateSupplyAndExhaustAirVolumeFlow_PartLoadCases(DIN18599Building pBuild, P0Zone pZone)
        {
            if ((pZone.ZoneVentilation.MechanicalVentilationForNonResZone.PartLoadCases.Count < 1) && (theAdditionalInterfaces.theEvents != null))
            {
                theAdditionalInterfaces.theEvents.TriggerError(pBuild.strObjectID, pZone.strObjectID, pZone.strName, 25, "P2_Calculator_Error_0004", true);
            }            

            // Each positive part-load flow is raised to the linked unit's minimum design flow, so
            // a unit never runs below its minimum. Without a linked unit no minimum applies.
            float fVdot_Min_Unit = 0;
            if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit != null)
            {
                fVdot_Min_Unit = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit.fVdot_mech_min_design;
            }

            float fVolFlow = 0;
            float fVmax_ZUL_nutz_Others = 0;
            float fVmax_ZUL_we_Others = 0;

            float fVmax_ABL_nutz_Others = 0;
            float fVmax_ABL_we_Others = 0;

            float fd_nutz=0;
            float fd_we=0;

            float fDay = pZone.BoundaryCondition.UserProfile.ft_v_op_d;

            float fH_mech_nutz = 0;
            float fH_mech_we = 0;
             
            // Starting at −100 lets the first month's value replace the maximum. With no part-load
            // cases the result becomes 0.
            float fMax_ZUL = -100;
            float fMax_ABL = -100;

            float fn_mech_ZUL_nutz = 0;
            float fn_mech_ZUL_we = 0;
            float fn_mech_ABL_nutz = 0;
            float fn_mech_ABL_we = 0;

            float fV_mech_ZUL_nutz = 0;
            float fV_mech_ZUL_we = 0;
            float fV_mech_ABL_nutz = 0;
            float fV_mech_ABL_we = 0;

            P3ACResultDetailsZone theResults_Zone;
            P2HeatTransferCoefficientVentilationMechanical theResults;

            //Reset
            bool bCheckForNonOperatingTimes = false;
            // Non-operating flows are only built when the zone has such times and its ventilation
            // keeps running during them.
            if ((pZone.bHasNonOperatingTimes == true) && (pZone.ResultsParameterZone.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes == false))
            {
                bCheckForNonOperatingTimes = true;
            }

            // Clears every case's monthly flow arrays, so months skipped by the guards below keep
            // zero instead of a value from an earlier call.
            foreach (P3PartLoadVolumeFlow iPLC in pZone.ZoneVentilation.MechanicalVentilationForNonResZone.PartLoadCases)
            {
                 iPLC.Vdot_ZUL_nutz.Reset();
                 iPLC.Vdot_ZUL_we.Reset();
                 iPLC.Vdot_ABL_nutz.Reset();
                 iPLC.Vdot_ABL_we.Reset();                    
            }

            for (short s = 0; s < (short)D18599.cnMonths; s++)
            {
                fV_mech_ZUL_nutz = 0;
                fV_mech_ZUL_we = 0;
                fV_mech_ABL_nutz = 0;
                fV_mech_ABL_we = 0;

                fd_nutz = pZone.ResultsParameterZone.d_nutz[s];
                fd_we = pZone.ResultsParameterZone.d_we[s];
                
                foreach (P3PartLoadVolumeFlow iPLC in pZone.ZoneVentilation.MechanicalVentilationForNonResZone.PartLoadCases)
                {
                    // The guard avoids dividing by zero when a month has no use days or the
                    // profile has no operating hours.
                    if (fd_nutz * fDay > P2ConstantsNumbers.cTinyValue)
                    {
                        fVolFlow = iPLC.fVdot_ZUL_j;
                        if (fVolFlow > P2ConstantsNumbers.cTinyValue)
                        {
                            if (fVolFlow < fVdot_Min_Unit)
                            {
                                fVolFlow = fVdot_Min_Unit;
                            }
                            // Mean flow equals nominal flow times the case's running hours in the
                            // month divided by the operating hours available. Example: 1000 m³/h
                            // running 100 h, in a month of 20 use days at 10 h/day, gives
                            // 1000·100/200 = 500 m³/h.
                            fVmax_ZUL_nutz_Others = (fVolFlow * iPLC.t_v_mech_j_m_nutz[s]) / (fd_nutz * fDay);
                            iPLC.Vdot_ZUL_nutz[s] = fVmax_ZUL_nutz_Others;
                            fV_mech_ZUL_nutz += fVmax_ZUL_nutz_Others;
                        }

                        fVolFlow = iPLC.fVdot_ABL_j;
                        if (fVolFlow > P2ConstantsNumbers.cTinyValue)
                        {
                            if (fVolFlow < fVdot_Min_Unit)
                            {
                                fVolFlow = fVdot_Min_Unit;
                            }
                            fVmax_ABL_nutz_Others = (fVolFlow * iPLC.t_v_mech_j_m_nutz[s]) / (fd_nutz * fDay);
                            iPLC.Vdot_ABL_nutz[s] = fVmax_ABL_nutz_Others;
                            fV_mech_ABL_nutz += fVmax_ABL_nutz_Others;
                        }
                    }

                    if ((bCheckForNonOperatingTimes==true) && (fd_we * fDay > P2ConstantsNumbers.cTinyValue))
                    {
                        fVolFlow = iPLC.fVdot_ZUL_j;
                        if (fVolFlow > P2ConstantsNumbers.cTinyValue)
                        {
                            if (fVolFlow < fVdot_Min_Unit)
                            {
                                fVolFlow = fVdot_Min_Unit;
                            }
                            fVmax_ZUL_we_Others = (fVolFlow * iPLC.t_v_mech_j_m_we[s]) / (fd_we * fDay);
                            iPLC.Vdot_ZUL_we[s] = fVmax_ZUL_we_Others;
                            fV_mech_ZUL_we += fVmax_ZUL_we_Others;
                        }

                        fVolFlow = iPLC.fVdot_ABL_j;
                        if (fVolFlow > P2ConstantsNumbers.cTinyValue)
                        {
                            if (fVolFlow < fVdot_Min_Unit)
                            {
                                fVolFlow = fVdot_Min_Unit;
                            }
                            fVmax_ABL_we_Others = (fVolFlow * iPLC.t_v_mech_j_m_we[s]) / (fd_we * fDay);
                            iPLC.Vdot_ABL_we[s] = fVmax_ABL_we_Others;
                            fV_mech_ABL_we += fVmax_ABL_we_Others;
                        }
                    }
                }

                // Summed flows become air changes by dividing by the zone volume, which is assumed
                // to be non-zero.
                fn_mech_ZUL_nutz = fV_mech_ZUL_nutz / pZone.ResultsParameterZone.fV;
                fn_mech_ZUL_we = fV_mech_ZUL_we / pZone.ResultsParameterZone.fV;

                fn_mech_ABL_nutz = fV_mech_ABL_nutz / pZone.ResultsParameterZone.fV;
                fn_mech_ABL_we = fV_mech_ABL_we / pZone.ResultsParameterZone.fV;

                // Without counted non-operating times, every we value is forced to zero even if a
                // case listed we running hours.
                if (bCheckForNonOperatingTimes == false)
                {
                    fn_mech_ZUL_we = 0;
                    fV_mech_ZUL_we = 0;
                    fn_mech_ABL_we = 0;
                    fV_mech_ABL_we = 0;
                }

                theResults = pZone.P2Results.H_V_mech_nutz[s];
                // fn_mech spreads the use-period supply air change over the whole day, while
                // fn_mech_ZUL keeps the rate during operation. Example: 2 /h over 12 of 24 hours
                // gives fn_mech = 1 /h, and the coefficient is built from fn_mech.
                theResults.fn_mech = fn_mech_ZUL_nutz * fDay / (float)D18599.cnHoursPerDay;
                theResults.fn_mech_ZUL = fn_mech_ZUL_nutz;
                theResults.fn_mech_ABL = fn_mech_ABL_nutz;
                fH_mech_nutz = theResults.fn_mech * pZone.ResultsParameterZone.fV * P2ConstantsNominalValues.cConstant_0_34;
                theResults.fValue = fH_mech_nutz;
                theResults.fVdot_mech_b = fV_mech_ZUL_nutz;
                

                // The P3 monthly results receive the same supply flow as both the design and mean
                // mechanical flow, plus the exhaust flow.
                theResults_Zone = pZone.P3Results.ResultsAC_nutz[s];
                theResults_Zone.fVdot_mech_b_m = fV_mech_ZUL_nutz;
                theResults_Zone.fVdot_mech_m = fV_mech_ZUL_nutz;
                theResults_Zone.fVdot_ABL = fV_mech_ABL_nutz;
                if (fMax_ZUL < fV_mech_ZUL_nutz)
                {
                    fMax_ZUL = fV_mech_ZUL_nutz;
                }
                
                if (fMax_ABL < fV_mech_ABL_nutz)
                {
                    fMax_ABL = fV_mech_ABL_nutz;
                }
                   

                
                theResults = pZone.P2Results.H_V_mech_we[s];
                theResults.fn_mech = fn_mech_ZUL_we * fDay / (float)D18599.cnHoursPerDay;
                theResults.fn_mech_ZUL = fn_mech_ZUL_we;
                theResults.fn_mech_ABL = fn_mech_ABL_we;
                fH_mech_we = theResults.fn_mech * pZone.ResultsParameterZone.fV * P2ConstantsNominalValues.cConstant_0_34;
                theResults.fValue = fH_mech_we;
                theResults.fVdot_mech_b = fV_mech_ZUL_we;

                if (pZone.ResultsParameterZone.IsHeated)
                {
                    pZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_nutz.H_V.fH_V_mech = fH_mech_nutz;
                    pZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_we.H_V.fH_V_mech = fH_mech_we;
                }

                if (pZone.ResultsParameterZone.IsCooled)
                {
                    pZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_nutz.H_V.fH_V_mech = fH_mech_nutz;
                    pZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_we.H_V.fH_V_mech = fH_mech_we;
                }
                
                // The we flows only enter the P3 results and the yearly maxima when a we result
                // array exists and non-operating times are counted.
                if (pZone.P3Results.ResultsAC_we != null & bCheckForNonOperatingTimes==true)
                {
                    theResults_Zone = pZone.P3Results.ResultsAC_we[s];
                    theResults_Zone.fVdot_mech_b_m = fV_mech_ZUL_we;
                    theResults_Zone.fVdot_mech_m = fV_mech_ZUL_we;
                    theResults_Zone.fVdot_ABL = fV_mech_ABL_we;


                    if (fMax_ZUL < fV_mech_ZUL_we)
                    {
                        fMax_ZUL = fV_mech_ZUL_we;
                    }

                    if (fMax_ABL < fV_mech_ABL_we)
                    {
                        fMax_ABL = fV_mech_ABL_we;
                    }
                }                                  
            }

            // The largest monthly mean flows over both periods become the zone's design flows in
            // the P3 results.
            pZone.P3Results.fVdot_ac_ABL = fMax_ABL;
            pZone.P3Results.fVdot_ac_ZUL = fMax_ZUL;
        }       

        protected internal void CalculateConstantExhaustAirVolumeFlow(DIN18599Building pBuild, P0Zone pZone)
        {
            float fVdot_ac_ABL = 0;

            // WARNING: Higher Cooling Demand is used as Supply Air Volume Flow!!!
            // From Cooling Design Parameter Calculation D18599-10: Cooling User Profile Parameter Details - Ventilation
            // "If a VAV/CAV system is used to meet the cooling and ventilation demands, the calculation is automatically carried out with the aid  of the higher cooling demand."
            float fVdot_mech_min_design = 0;
            
            // For a system that covers the whole cooling demand with variable flow, the design
            // exhaust flow is used and raised to the linked unit's minimum design flow if that is
            // larger.
            if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.bIsVVS_VVS_ForEntireCooling)
            {
                fVdot_ac_ABL = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.fVdot_ac_ABL_Design;

                // V_Min_Increased: KOCO VVS
                if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit != null)
                {
                    fVdot_mech_min_design = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit.fVdot_mech_min_design;
                    if (fVdot_mech_min_design > fVdot_ac_ABL)
                    {
                        fVdot_ac_ABL = fVdot_mech_min_design;
                    }
                }
            }
            else
            {
                // Otherwise a design exhaust flow above 0.001 is used. Failing that, the design
                // supply flow in P3Results is mirrored, which only holds a value if a supply
                // calculation ran before.
                if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.fVdot_ac_ABL_Design > 0.001f)
                {
                    fVdot_ac_ABL = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.fVdot_ac_ABL_Design;
                }
                else if (pZone.P3Results != null)
                {
                    fVdot_ac_ABL = pZone.P3Results.fVdot_ac_ZUL;
                }
            }

            // With still no exhaust flow, the hygienic flow over the net floor area plus all air
            // supplied from neighbours is used.
            if (fVdot_ac_ABL < P2ConstantsNumbers.cTinyValue)
            {
                fVdot_ac_ABL = (pZone.ResultsParameterZone.fVdot_a * pZone.ResultsParameterZone.fA_NGF) + pZone.ResultsParameterZone.fVdot_z_ZUL_tot;
            }

            float fn_mech_ABL_nutz = 0;
            if (fVdot_ac_ABL > P2ConstantsNumbers.cTinyValue)
            {
                fn_mech_ABL_nutz = fVdot_ac_ABL / pZone.ResultsParameterZone.fV;
            }

            float fVdot_ac_ABL_we = 0;
            float fn_mech_ABL_we = 0;

            // The we exhaust follows the same rules, or reuses the use-period values, when the
            // zone has non-operating times with ventilation running. Otherwise it is zero.
            if ((pZone.bHasNonOperatingTimes == true) && (pZone.ResultsParameterZone.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes == false))
            {

                // WARNING: Higher Cooling Demand is used as Supply Air Volume Flow!!!
                // From Cooling Design Parameter Calculation D18599-10: Cooling User Profile Parameter Details - Ventilation
                // "If a VAV/CAV system is used to meet the cooling and ventilation demands, the calculation is automatically carried out with the aid  of the higher cooling demand."
                if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.bIsVVS_VVS_ForEntireCooling)
                {
                    fVdot_ac_ABL_we = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.fVdot_ac_ABL_Design;

                    // V_Min_Increased: KOCO VVS
                    if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit != null)
                    {
                        fVdot_mech_min_design = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit.fVdot_mech_min_design;
                        if (fVdot_mech_min_design > fVdot_ac_ABL_we)
                        {
                            fVdot_ac_ABL_we = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit.fVdot_mech_min_design;
                        }
                    }

                    if (fVdot_ac_ABL_we > P2ConstantsNumbers.cTinyValue)
                    {
                        fn_mech_ABL_we = fVdot_ac_ABL_we / pZone.ResultsParameterZone.fV;
                    }
                    else
                    {
                        fVdot_ac_ABL_we = fVdot_ac_ABL;
                        fn_mech_ABL_we = fn_mech_ABL_nutz;
                    }
                }
                else
                {
                    fVdot_ac_ABL_we = fVdot_ac_ABL;
                    fn_mech_ABL_we = fn_mech_ABL_nutz;
                }                
            }
            else
            {
                fn_mech_ABL_we = 0;
                fVdot_ac_ABL_we = 0;
            }
            
            // Exhaust air already taken by neighbouring zones is deducted from both periods,
            // clamped at zero, and the air changes are recomputed. Example: 900 − 300 m³/h over V
            // = 600 m³ gives 1 /h. Neighbour totals of cConstant_0_1 or less are ignored.
            if (pZone.ResultsParameterZone.fVdot_z_ABL_tot > P2ConstantsNumbers.cConstant_0_1)
            {
                fVdot_ac_ABL = fVdot_ac_ABL - pZone.ResultsParameterZone.fVdot_z_ABL_tot;
                if (fVdot_ac_ABL < 0)
                {
                    fVdot_ac_ABL = 0;
                }
                fn_mech_ABL_nutz = fVdot_ac_ABL / pZone.ResultsParameterZone.fV;

                fVdot_ac_ABL_we = fVdot_ac_ABL_we - pZone.ResultsParameterZone.fVdot_z_ABL_tot;
                if (fVdot_ac_ABL_we < 0)
                {
                    fVdot_ac_ABL_we = 0;                    
                }
                fn_mech_ABL_we = fVdot_ac_ABL_we / pZone.ResultsParameterZone.fV;
            }           

            // For Equipment Zones always use Design Value!!!
            if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.bIsVVS_VVS_ForEntireCooling)
            {
                pZone.P3Results.fVdot_ac_ABL = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.fVdot_ac_ABL_Design;
            }
            else
            {
                pZone.P3Results.fVdot_ac_ABL = Utilities.GetMax2Vals(fVdot_ac_ABL, fVdot_ac_ABL_we);
            }
            
            // The same exhaust air change and flow are stored for every month. Supply fields
            // written by other methods are left untouched.
            for (short s = 0; s < (short)D18599.cnMonths; s++)
            {
                // NUTZ
                pZone.P2Results.H_V_mech_nutz[s].fn_mech_ABL = fn_mech_ABL_nutz;
                pZone.P2Results.H_V_mech_we[s].fn_mech_ABL = fn_mech_ABL_we;
                pZone.P3Results.ResultsAC_nutz[s].fVdot_ABL = fVdot_ac_ABL;

                if (pZone.P3Results.ResultsAC_we != null)
                {
                    pZone.P3Results.ResultsAC_we[s].fVdot_ABL = fVdot_ac_ABL_we;
                }                
            }
        }
        /// <summary>
        /// Turns constant supply rates into day-averaged air changes and coefficients for all
        /// months and both periods. It also fills the heating and cooling balances and the P3
        /// flows. Example: 2 /h with 8 operating hours and a cnHoursPerDay of 24 gives fn_mech ≈
        /// 0.67 /h, and the coefficient is fn_mech · V · cConstant_0_34.
        /// </summary>
        private void AssignConstant_n_Zul_NR(P0Zone pZone, float pn_ZUL_nutz, float pV_dot_ZUL_nutz, float pn_ZUL_we, float pV_dot_ZUL_we)
        {
            // The operating hours come from ResultsParameterZone here, whereas the part-load and
            // adjacent-zone paths read ft_v_op_d from the user profile.
            float fDay = pZone.ResultsParameterZone.ft_v_op_d;
            float fn_mech_nutz = pn_ZUL_nutz * fDay / (float)D18599.cnHoursPerDay;
            float fn_mech_we = pn_ZUL_we * fDay / (float)D18599.cnHoursPerDay;

            float fH_mech_nutz = fn_mech_nutz * pZone.ResultsParameterZone.fV * P2ConstantsNominalValues.cConstant_0_34;
            float fH_mech_we = fn_mech_we * pZone.ResultsParameterZone.fV * P2ConstantsNominalValues.cConstant_0_34;

            // WARNING: Higher Cooling Demand is used as Supply Air Volume Flow!!!
            // From Cooling Design Parameter Calculation D18599-10: Cooling User Profile Parameter Details - Ventilation
            // "If a VAV/CAV system is used to meet the cooling and ventilation demands, the calculation is automatically carried out with the aid  of the higher cooling demand."
            if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.bIsVVS_VVS_ForEntireCooling)
            {
                if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.fVdot_ac_ZUL_Design > P2ConstantsNumbers.cConstant_0_1)
                {
                    pZone.P3Results.fVdot_ac_ZUL = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.fVdot_ac_ZUL_Design;
                }
                else
                {
                    pZone.P3Results.fVdot_ac_ZUL = Utilities.GetMax2Vals(pV_dot_ZUL_nutz, pV_dot_ZUL_we);
                }
            }
            else
            {
                pZone.P3Results.fVdot_ac_ZUL = Utilities.GetMax2Vals(pV_dot_ZUL_nutz, pV_dot_ZUL_we);
            }

            for (short s = 0; s < (short)D18599.cnMonths; s++)
            {
                // NUTZ
                P2HeatTransferCoefficientVentilationMechanical theResults = pZone.P2Results.H_V_mech_nutz[s];
                theResults.fn_mech = fn_mech_nutz;
                theResults.fn_mech_ZUL = pn_ZUL_nutz;
                theResults.fValue = fH_mech_nutz;
                theResults.fVdot_mech_b = pV_dot_ZUL_nutz;

                // we
                theResults = pZone.P2Results.H_V_mech_we[s];
                theResults.fn_mech = fn_mech_we;
                theResults.fn_mech_ZUL = pn_ZUL_we;
                theResults.fValue = fH_mech_we;
                theResults.fVdot_mech_b = pV_dot_ZUL_we;

                if (pZone.ResultsParameterZone.IsHeated)
                {
                    pZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_nutz.H_V.fH_V_mech = fH_mech_nutz;
                    pZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_we.H_V.fH_V_mech = fH_mech_we;
                }

                if (pZone.ResultsParameterZone.IsCooled)
                {
                    pZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_nutz.H_V.fH_V_mech = fH_mech_nutz;
                    pZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_we.H_V.fH_V_mech = fH_mech_we;
                }

                P3ACResultDetailsZone theResults_Zone = pZone.P3Results.ResultsAC_nutz[s];
                theResults_Zone.fVdot_mech_b_m = pV_dot_ZUL_nutz;
                theResults_Zone.fVdot_mech_m = pV_dot_ZUL_nutz;

                if (pZone.P3Results.ResultsAC_we != null)
                {
                    theResults_Zone = pZone.P3Results.ResultsAC_we[s];
                    theResults_Zone.fVdot_mech_b_m = pV_dot_ZUL_we;
                    theResults_Zone.fVdot_mech_m = pV_dot_ZUL_we;
                }
            }
        }
        #endregion

        #region Check if necessary Ventilation is provided

        /// <summary>
        /// Compares the hygienic air change a zone needs with the sum of infiltration, a fixed
        /// cConstant_0_1 base, window increments, neighbour supply and, where present, the
        /// mechanical supply rate, month by month in the use period.
        /// </summary>
        public void CheckIfNeccesarySupplyAirIsProvided(DIN18599Building pBuild, P0Zone pZone)
        {
            if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled == true)
            {
                return;
            }

            // The heating results are used unless the zone is not heated. A cooled-only zone is
            // then checked against its cooling results.
            P2NetEnergyAnnual theQ_b_a = pZone.P2Results.Q_h_b_a;
            if (pZone.ResultsParameterZone.IsHeated == false)
            {
                theQ_b_a = pZone.P2Results.Q_c_b_a;
            }

            if (theQ_b_a == null)
            {
                return;
            }

            P2HeatTransferCoefficientVentilation theHV;

            // The needed rate is the hygienic flow fVdot_a · fA_B expressed as an air change of
            // the zone volume.
            float fVdot_mech_ZUL_needs = pZone.ResultsParameterZone.fVdot_a * pZone.ResultsParameterZone.fA_B / pZone.ResultsParameterZone.fV; 

            float fVdot_mech_ZUL_provided;
            bool bEventCreated = false;

            if (pZone.P2Results.H_V_mech_nutz == null) // Z.B. Wohnung
            {
                for (short s = 0; s < (short)D18599.cnMonths; s++)
                {
                    theHV = theQ_b_a.Q_b_mth[s].Q_b_nutz.H_V;
                    fVdot_mech_ZUL_provided = theHV.H_V_inf.fn_inf + P2ConstantsNominalValues.cConstant_0_1 + theHV.H_V_win.fdelta_n_win + theHV.H_V_win.fdelta_n_win_mech + theHV.H_V_z.fn_z_ZUL;
                    // Adding cTinyValue keeps float rounding from marking a month as short when
                    // both rates are practically equal.
                    fVdot_mech_ZUL_provided = fVdot_mech_ZUL_provided + P2ConstantsNumbers.cTinyValue;

                    if ((fVdot_mech_ZUL_needs > fVdot_mech_ZUL_provided) && (bEventCreated == false))
                    {                        
                        bEventCreated = true;
                    }
                }
            }
            else
            {
                for (short s = 0; s < (short)D18599.cnMonths; s++)
                {
                    theHV = theQ_b_a.Q_b_mth[s].Q_b_nutz.H_V;
                    fVdot_mech_ZUL_provided = pZone.P2Results.H_V_mech_nutz[s].fn_mech_ZUL + theHV.H_V_inf.fn_inf + P2ConstantsNominalValues.cConstant_0_1 + theHV.H_V_win.fdelta_n_win + theHV.H_V_win.fdelta_n_win_mech + theHV.H_V_z.fn_z_ZUL;
                    fVdot_mech_ZUL_provided = fVdot_mech_ZUL_provided + P2ConstantsNumbers.cTinyValue;
                    if ((fVdot_mech_ZUL_needs > fVdot_mech_ZUL_provided) && (bEventCreated == false))
                    {                        
                        bEventCreated = true;
                    }
                }
            }
        }

        /// <summary>
        /// Checks ventilated, conditioned non-residential zones that have supply air for months
        /// where mechanical exhaust exceeds supply. The excess has to be made up by infiltration,
        /// mechanically induced window airing and neighbour supply. An error is raised for every
        /// month in which the shortfall exceeds cConstant_0_1.
        /// </summary>
        public void CheckIfNeccesaryExhaustAirIsProvided(DIN18599Building pBuild, P0Zone pZone)
        {
            if (pZone.ResultsParameterZone.IsVentilated == false)
            {
                return;
            }

            if (pZone.ResultsParameterZone.bIsNonResidentialZone == false)
            {
                return;
            }

            if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled == true)
            {
                return;
            }

            if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.bHasSupplyAir == false)
            {
                return;
            }

            float fVdot_mech_ZUL_provided;
            float fVdot_mech_ABL_provided;

            for (short s = 0; s < (short)D18599.cnMonths; s++)
            {
                // 3 FALL: ABL > ZUL (Abluft)
                if (pZone.P2Results.H_V_mech_nutz[s].fn_mech_ABL > pZone.P2Results.H_V_mech_nutz[s].fn_mech_ZUL + P2ConstantsNumbers.cTinyValue)
                {
                    // Example: exhaust 1.2 /h and supply 0.8 /h leave 0.4 /h to be made up. If
                    // infiltration, window and neighbour supply together give 0.25 /h, the 0.15 /h
                    // shortfall exceeds cConstant_0_1 and the error is raised.
                    fVdot_mech_ZUL_provided = pZone.P2Results.H_V_mech_nutz[s].fn_mech_ABL - pZone.P2Results.H_V_mech_nutz[s].fn_mech_ZUL;

                    fVdot_mech_ABL_provided = 0;
                    // The heating results are read when the zone is heated, otherwise the cooling
                    // results, matching which balances were filled.
                    if (pZone.ResultsParameterZone.IsHeated)
                    {
                        fVdot_mech_ABL_provided = pZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_nutz.H_V.H_V_inf.fn_inf + pZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_nutz.H_V.H_V_win.fdelta_n_win_mech + pZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_nutz.H_V.H_V_z.fn_z_ZUL;
                    }
                    else
                    {
                        fVdot_mech_ABL_provided = pZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_nutz.H_V.H_V_inf.fn_inf + pZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_nutz.H_V.H_V_win.fdelta_n_win_mech + pZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_nutz.H_V.H_V_z.fn_z_ZUL;
                    }

                    if (fVdot_mech_ZUL_provided - fVdot_mech_ABL_provided > P2ConstantsNominalValues.cConstant_0_1)
                    {
                        if (theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerError(pBuild.strObjectID, pZone.strObjectID, pZone.strName, 25, "P2_Calculator_Error_0006", true);
                        }
                    }
                }
            }
        }
       
        #endregion Check if necessary Ventilation is provided

        #endregion Mechanical Ventilation Section

        #region Specific heat transfer coefficients

        /// <summary>
        /// Runs the per-zone ventilation steps in their required order. The unconditioned air
        /// change goes first and applies to any zone not both heated and cooled. Conditioned zones
        /// then get temperature-weighted mechanical coefficients, infiltration (which sets
        /// f_V_mech), window airing (which reads f_V_mech and n_inf), and the two checks that read
        /// all of these.
        /// </summary>
        protected internal void CalculateSpecificHeatTransferVentilation(DIN18599Building pBuild, P0Zone pZone, bool pConsiderMechanicalVentilation)
        {
            // Zone, which is not heated nor is cooled                      
            CalculateSpecificHeatTransferVentilation_UnheatedAndOrUncooledZone(pBuild, pZone);

            // Heated or cooled zone
            if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled == true)
            {
                return;
            }

            // When the flag is false, the fH_V_mech_theta values keep whatever they held before
            // this call.
            if (pConsiderMechanicalVentilation == true)
            {
                if (pZone.ResultsParameterZone.IsHeated)
                {
                    CalculateMeanTemperatureWeightedHeatTransferCoefficient(pBuild, pZone, pZone.P2Results.Q_h_b_a, true);
                }

                if (pZone.ResultsParameterZone.IsCooled)
                {
                    CalculateMeanTemperatureWeightedHeatTransferCoefficient(pBuild, pZone, pZone.P2Results.Q_c_b_a, false);
                }                
            }

            CalculateSpecificHeatTransferVentilationForInfiltration(pBuild, pZone);

            CalculateSpecificHeatTransferVentilationForNaturalVentilation(pBuild, pZone);

            //Check if Ventilation is provided
            CheckIfNeccesarySupplyAirIsProvided(pBuild, pZone);

            //Check if Ventilation is provided
            CheckIfNeccesaryExhaustAirIsProvided(pBuild, pZone);
        }
        #region Unheated And Uncooled Zone

        /// <summary>
        /// Sets the monthly air change used for the unconditioned heating or cooling case of a zone
        /// that is not both heated and cooled. A heated-only zone can still receive the
        /// cooling-case value.
        /// </summary>
        protected internal virtual void CalculateSpecificHeatTransferVentilation_UnheatedAndOrUncooledZone(DIN18599Building pBuild, P0Zone pZone)
        {
            if ((pZone.ResultsParameterZone.IsHeated == true) && (pZone.ResultsParameterZone.IsCooled == true))
            {
                return;
            }
   
            int n;
            P0MonthlyValue theN_UE = new P0MonthlyValue();

            // Else the basic air change rate for unconditioned zones according to Appendix D of DIN V 18599-2:2007-02 (Table D.1) or acc. to Table 17 for attics is used
            if (pZone.ZoneVentilation.enumLocatedInBuilding != P2LocatedInBuilding.BuildingAttic)
            {
                //Air Volume Flow from air flow
                pZone.ZoneVentilation.n_ue_design.AddUp();
                if (pZone.ZoneVentilation.n_ue_design.fValue > P2ConstantsNumbers.cConstant_0_1)
                {
                    for (n = P2ConstantsMonths.cJanuary; n < P2ConstantsMonths.cMonths; n++)
                    {
                        theN_UE[n] = pZone.ZoneVentilation.n_ue_design[n];
                    }
                }
                //[DIN 18599-2:2007-02] Tabelle D1
                else if (pZone.enumTypeUnconditionedZone == P2UnconditionedZoneType.Unconditioned)
                {
                    for (n = P2ConstantsMonths.cJanuary; n < P2ConstantsMonths.cMonths; n++)
                    {
                        theN_UE[n] = 10f;
                    }
                }
                else
                {
                    for (n = P2ConstantsMonths.cJanuary; n < P2ConstantsMonths.cMonths; n++)
                    {
                        theN_UE[n] = 0.6f;
                    }
                }
            }
            else
            {
                // Acc. Tabelle 17 of DIN V 18599-2:2007-02
                for (n = P2ConstantsMonths.cJanuary; n < P2ConstantsMonths.cMonths; n++)
                {
                    theN_UE[n] = 0;
                }
            }


            // The heating-case array is filled only when the zone is not heated and the result
            // object exists.
            if (pZone.ResultsParameterZone.IsHeated == false)
            {
                if (pZone.P2Results.Theta_u_h != null)
                {
                    P2ResultsUnconditionedZoneCaseHeating theResults = pZone.P2Results.Theta_u_h;
                    for (n = P2ConstantsMonths.cJanuary; n < P2ConstantsMonths.cMonths; n++)
                    {
                        theResults.n_ue[n] = theN_UE[n];
                    }
                }
            }

            // The cooling-case array additionally needs the zone to be flagged for the
            // uncooled-zone calculation.
            if (pZone.ResultsParameterZone.IsCooled == true)
            { return; }

            if (pZone.ResultsParameterZone.IsConsideredForCalculationUncooledZones == false)
            { return; }

            if (pZone.P2Results.Theta_u_c == null)
            { return; }

            P2ResultsUnconditionedZoneCaseCooling theResults_c = pZone.P2Results.Theta_u_c;
            for (n = P2ConstantsMonths.cJanuary; n < P2ConstantsMonths.cMonths; n++)
            {
                theResults_c.n_ue[n] = theN_UE[n];
            }            
        }   

        #endregion Unheated And Uncooled Zone

        /// <summary>
        /// Derives the temperature-weighted mechanical coefficient per month for one case. It is
        /// zero without ventilation or P3 results. For AC cooling the coefficient is scaled by the
        /// supply-air temperature gap over 6. For AC heating it is all or nothing, and otherwise
        /// the plain coefficient is copied.
        /// </summary>
        protected internal void CalculateMeanTemperatureWeightedHeatTransferCoefficient(DIN18599Building pBuild, P0Zone pZone, P2NetEnergyAnnual pQ_x_b, bool IsCaseHeating)
        {
            if ((pZone.ResultsParameterZone.IsVentilated == false) || (pZone.P3Results == null))
            {
                for (short s = 0; s < (short)D18599.cnMonths; s++)
                {
                    pQ_x_b.Q_b_mth[s].Q_b_nutz.H_V.fH_V_mech_theta = 0;
                    pQ_x_b.Q_b_mth[s].Q_b_we.H_V.fH_V_mech_theta = 0;
                }
                return;
            }            
            
            float fTheta_i = 0;
            if (IsCaseHeating == true)
            {
                fTheta_i = pZone.ResultsParameterZone.ftheta_i_h_setpoint;
            }
            else
            {
                fTheta_i = pZone.BoundaryCondition.UserProfile.ftheta_i_c_setpoint;
            }

            // DIN 18599-1 Cooling Design Temperatures
            // Relevant only for Cooling if Cooling by AC System
            if (pZone.ResultsParameterZone.IsCooledByACSystem == true)
            {
                if (IsCaseHeating == true)
                {
                    fTheta_i = pZone.ResultsParameterZone.ftheta_i_h_setpoint;
                }
                else
                {
                    fTheta_i = pZone.BoundaryCondition.UserProfile.ftheta_i_c_setpoint - P2ConstantsNominalValues.cConstant_2;
                }

                for (short s = 0; s < (short)D18599.cnMonths; s++)
                {
                    // Example: H = 100 W/K, target 20 and supply at 17 give 100·3/6 = 50 W/K. A
                    // supply warmer than the target makes the value negative.
                    pQ_x_b.Q_b_mth[s].Q_b_nutz.H_V.fH_V_mech_theta = pZone.P2Results.H_V_mech_nutz[s].fValue * (fTheta_i - pQ_x_b.Q_b_mth[s].Q_b_nutz.H_V.ftheta_V_mech) / (6f);
                    // When ventilation is switched off outside operating times, the we value is
                    // left as it was rather than set.
                    if (pZone.ResultsParameterZone.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes == false)
                    {
                        pQ_x_b.Q_b_mth[s].Q_b_we.H_V.fH_V_mech_theta = pZone.P2Results.H_V_mech_we[s].fValue * (fTheta_i - pQ_x_b.Q_b_mth[s].Q_b_we.H_V.ftheta_V_mech) / (6f);
                    }
                }

                return;
            }

            if (pZone.ResultsParameterZone.IsHeatedByACSystem == true)
            {
                for (short s = 0; s < (short)D18599.cnMonths; s++)
                {
                    // For AC-heated zones, supply air at or above the target temperature cancels
                    // the mechanical coefficient for both periods. The we value is judged by the
                    // use-period supply temperature.
                    if (pQ_x_b.Q_b_mth[s].Q_b_nutz.H_V.ftheta_V_mech >= fTheta_i)
                    {
                        pQ_x_b.Q_b_mth[s].Q_b_nutz.H_V.fH_V_mech_theta = 0;
                        pQ_x_b.Q_b_mth[s].Q_b_we.H_V.fH_V_mech_theta = 0;
                    }
                    else
                    {
                        pQ_x_b.Q_b_mth[s].Q_b_nutz.H_V.fH_V_mech_theta = pZone.P2Results.H_V_mech_nutz[s].fValue;
                        pQ_x_b.Q_b_mth[s].Q_b_we.H_V.fH_V_mech_theta = pZone.P2Results.H_V_mech_we[s].fValue;
                    }
                }

                return;
            }

            for (short s = 0; s < (short)D18599.cnMonths; s++)
            {
                pQ_x_b.Q_b_mth[s].Q_b_nutz.H_V.fH_V_mech_theta = pZone.P2Results.H_V_mech_nutz[s].fValue;
                pQ_x_b.Q_b_mth[s].Q_b_we.H_V.fH_V_mech_theta = pZone.P2Results.H_V_mech_we[s].fValue;
            }
        }

        #region Infiltration

        /// <summary>
        /// Method <c>CalculateBasicInfiltrationAndDetermineParametersForVentilation</c>.
        /// - Calculate H_inf_op
        /// - Determine Parameters V_mech, f_V_mech for calculation of effective air change rate due to ventilation 
        /// </summary>
        protected internal virtual void CalculateSpecificHeatTransferVentilationForInfiltration(DIN18599Building pBuild, P0Zone pZone)
        {
            // Base infiltration rate equals n_50 times the wind protection coefficient. Example:
            // n_50 of 3 and fe_wind of 0.07 give 0.21 /h.
            float fn_inf = pZone.ResultsParameterZone.fn_50 * pZone.ResultsParameterZone.fe_wind;

            // Attics get zero infiltration, and unventilated zones get the base rate unchanged.
            // Both are stored for every month and period through AssignConstant_n_inf_op_we.
            if (pZone.ZoneVentilation.enumLocatedInBuilding == P2LocatedInBuilding.BuildingAttic)
            {
                fn_inf = 0; // 0.34 * Volume_of_Attic * ach_Attic
                AssignConstant_n_inf_op_we(pZone, fn_inf);
                return;
            }

            if (pZone.ResultsParameterZone.IsVentilated == false)
            {
                AssignConstant_n_inf_op_we(pZone, fn_inf);
                return;
            }

            // Basic Calculation 
            float freis_n_inf = fn_inf;

            // Calculation of volume flows and infiltration losses
            // Determine H_inf_op
            // Source: 
            // [2] DIN 4701-2:2001 A.3.1.3*
            // [V] DIN V 18599-2:2007-02 (d) 8.1.4.3
            //
            // Sections: ventilated and unventilated
            // DIN V 18599-2:2007-02 "8.1.4.3 Infiltration through the flanking building parts" 
            // Source:
            // [V] DIN V 18599-2:2007-02 (d) Formula (48), (78)            
            float ft_nutz = pZone.BoundaryCondition.UserProfile.ft_v_op_d / (float)D18599.cnHoursPerDay;

            for (short s = 0; s < (short)D18599.cnMonths; s++)
            {
                P2HeatTransferCoefficientVentilation pH_V;

                if (pZone.ResultsParameterZone.IsHeated)
                {
                    pH_V = pZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_nutz.H_V;

                    // Mechanical and neighbour flows are combined before the imbalance is
                    // evaluated. The neighbour rates must therefore already be in H_V_z.
                    pH_V.H_V_inf.ff_V_mech = Determine_f_V_mech(pZone, pZone.P2Results.H_V_mech_nutz[s].fn_mech_ZUL + pH_V.H_V_z.fn_z_ZUL, pZone.P2Results.H_V_mech_nutz[s].fn_mech_ABL + pH_V.H_V_z.fn_z_ABL);
                    // Infiltration is raised by the imbalance factor for the running share of the
                    // day. Example: base 0.21, f_V_mech 0.5, 12 of 24 hours gives 0.21·(1 + 0.25)
                    // = 0.2625 /h.
                    pH_V.H_V_inf.fn_inf = freis_n_inf * (1 + ((pH_V.H_V_inf.ff_V_mech) * ft_nutz));
                    pH_V.H_V_inf.fValue = pH_V.H_V_inf.fn_inf * pZone.ResultsParameterZone.fV * P2ConstantsNominalValues.cConstant_0_34;

                    pH_V = pZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_we.H_V;
                    // With ventilation off during non-operating times, the we period keeps the
                    // base rate and a zero imbalance factor.
                    if (pZone.ResultsParameterZone.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes == true)
                    {
                        pH_V.H_V_inf.ff_V_mech = 0;
                        pH_V.H_V_inf.fn_inf = freis_n_inf;                        
                    }
                    else
                    {
                        pH_V.H_V_inf.ff_V_mech = Determine_f_V_mech(pZone, pZone.P2Results.H_V_mech_we[s].fn_mech_ZUL + pH_V.H_V_z.fn_z_ZUL, pZone.P2Results.H_V_mech_we[s].fn_mech_ABL + pH_V.H_V_z.fn_z_ABL);
                        pH_V.H_V_inf.fn_inf = freis_n_inf * (1 + ((pH_V.H_V_inf.ff_V_mech) * ft_nutz));
                    }
                    pH_V.H_V_inf.fValue = pH_V.H_V_inf.fn_inf * pZone.ResultsParameterZone.fV * P2ConstantsNominalValues.cConstant_0_34;
                }

                if (pZone.ResultsParameterZone.IsCooled)
                {
                    pH_V = pZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_nutz.H_V;

                    pH_V.H_V_inf.ff_V_mech = Determine_f_V_mech(pZone, pZone.P2Results.H_V_mech_nutz[s].fn_mech_ZUL + pH_V.H_V_z.fn_z_ZUL, pZone.P2Results.H_V_mech_nutz[s].fn_mech_ABL + pH_V.H_V_z.fn_z_ABL);
                    pH_V.H_V_inf.fn_inf = freis_n_inf * (1 + ((pH_V.H_V_inf.ff_V_mech) * ft_nutz));
                    pH_V.H_V_inf.fValue = pH_V.H_V_inf.fn_inf * pZone.ResultsParameterZone.fV * P2ConstantsNominalValues.cConstant_0_34;

                    pH_V = pZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_we.H_V;                    
                    if (pZone.ResultsParameterZone.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes == true)
                    {
                        pH_V.H_V_inf.ff_V_mech = 0;
                        pH_V.H_V_inf.fn_inf = freis_n_inf;
                    }
                    else
                    {
                        pH_V.H_V_inf.ff_V_mech = Determine_f_V_mech(pZone, pZone.P2Results.H_V_mech_we[s].fn_mech_ZUL + pH_V.H_V_z.fn_z_ZUL, pZone.P2Results.H_V_mech_we[s].fn_mech_ABL + pH_V.H_V_z.fn_z_ABL);
                        pH_V.H_V_inf.fn_inf = freis_n_inf * (1 + ((pH_V.H_V_inf.ff_V_mech) * ft_nutz));
                    }
                    pH_V.H_V_inf.fValue = pH_V.H_V_inf.fn_inf * pZone.ResultsParameterZone.fV * P2ConstantsNominalValues.cConstant_0_34;
                }
            }            
        }

        /// <summary>
        /// Writes one constant infiltration rate, its coefficient and a zero imbalance factor to
        /// both periods of whichever cases the zone has.
        /// </summary>
        protected internal void AssignConstant_n_inf_op_we(P0Zone pZone, float pn_inf)
        {
            float fH_V_1 = pn_inf * pZone.ResultsParameterZone.fV * P2ConstantsNominalValues.cConstant_0_34;
            
            for (short s = 0; s < (short)D18599.cnMonths; s++)
            {
                P2HeatTransferCoefficientVentilationInfiltration theResult;

                if (pZone.ResultsParameterZone.IsHeated)
                {
                    theResult = pZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_nutz.H_V.H_V_inf;
                    theResult.ff_V_mech = 0;
                    theResult.fn_inf = pn_inf;
                    theResult.fValue = fH_V_1;                    

                    theResult = pZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_we.H_V.H_V_inf;
                    theResult.ff_V_mech = 0;
                    theResult.fn_inf = pn_inf;
                    theResult.fValue = fH_V_1;
                }

                if (pZone.ResultsParameterZone.IsCooled)
                {
                    theResult = pZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_nutz.H_V.H_V_inf;
                    theResult.ff_V_mech = 0;
                    theResult.fn_inf = pn_inf;
                    theResult.fValue = fH_V_1;

                    theResult = pZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_we.H_V.H_V_inf;
                    theResult.ff_V_mech = 0;
                    theResult.fn_inf = pn_inf;
                    theResult.fValue = fH_V_1;
                }
            }
        }

        /// <summary>
        /// Returns the factor by which unbalanced mechanical flows raise infiltration. It is zero
        /// without ventilation, for non-residential systems other than VSP_VSP, for balanced flows,
        /// and without wind exposure. Results below cTinyValue are also returned as zero.
        /// </summary>
        protected internal virtual float Determine_f_V_mech(P0Zone pZone, float pn_ZUL, float pn_ABL)
        {
            // [0] KoMoD Excel 
            // - If Non-Operating-Times:
            //   Use Mechanical Air and Infiltration From Operating Times                                                
            // - Neue Berechnung mit Faktor f_V_mech
            // - Infiltration is influenced by Mechanical Ventilation 
            // - Note must be taken that in DIN V 18599:2007-02, f_min means something else then in DIN 4701-2001
            //
            // [2] DIN 4701-2:2001 A.31
            // [V] DIN V 18599-2:2007-02 (d) 8.1.4.3 Formula (48), (79)

            // No Mechanical Ventilation
            if (pZone.ResultsParameterZone.IsVentilated == false)
            {
                return 0;
            }

            // Zone is Ventilated
            //
            // Non - residential Zone
            if ((pZone.ResultsParameterZone.bIsNonResidentialZone == true) && (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.enMechanicalVentilationInZone != MechanicalVentilationInZone.VSP_VSP))
            {
                return 0;
            }

            // Same air exchange rate
            // if condition before would not cover, that e.g. bathroom has also ventilation   
            if (Utilities.CompareFloats3(pn_ZUL, pn_ABL))
            {
                return 0;
            }

            // Different air exchange rate
            float f_V_mech = 0;

            // Check for different mechanical ventilation flows
            if (pn_ZUL > pn_ABL)
            {
                // Exfiltration or no exfiltration, but influence of wind on the pressure conditions in the building is taken into account as zero wind influence compensation air volume flow occurs
                if (pZone.ResultsParameterZone.fe_wind < P2ConstantsNumbers.cTinyValue)
                {
                    return 0;
                }

                // Both branches use x = (ff_wind / fe_wind) · ((n_ZUL − n_ABL) / n_50)², so only
                // the size of the imbalance matters, scaled by wind and air tightness.
                f_V_mech = 1 / (1 + (pZone.ResultsParameterZone.ff_wind / pZone.ResultsParameterZone.fe_wind) * (float)Math.Pow((pn_ZUL - pn_ABL) / pZone.ResultsParameterZone.fn_50, 2)) - 1;
                if (f_V_mech < P2ConstantsNumbers.cTinyValue)
                {
                    return 0;
                }
                return f_V_mech;
            }
            
            if (pn_ZUL < pn_ABL)
            {
                if (pZone.ResultsParameterZone.fe_wind < P2ConstantsNumbers.cTinyValue)
                {
                    return 0;
                }

                // Example for exhaust excess: ff_wind 15, fe_wind 0.07, n_50 3, supply 0.5 and
                // exhaust 0.8 give x = 214.3 · 0.01 = 2.143 and a factor of 1 − 1/3.143 ≈ 0.68.
                f_V_mech = 1 - 1 / (1 + (pZone.ResultsParameterZone.ff_wind / pZone.ResultsParameterZone.fe_wind) * (float)Math.Pow((pn_ZUL - pn_ABL) / pZone.ResultsParameterZone.fn_50, 2));
                if (f_V_mech < P2ConstantsNumbers.cTinyValue)
                {
                    return 0;
                }

                return f_V_mech;
            }
            return 0;
        }

        #endregion Infiltration

        #region Other Zones (AdjacentZones)

        /// <summary>
        /// Calculates the specific ventilation heat transfer coefficient concerning other zones
        /// from which/in which air is flowing.
        /// </summary>
        protected internal void UpdateAirVolumeFlowToAdjacentZones(DIN18599Building pBuild, P0Zone pZone)
        {
            // Totals are reset here. The H_V_z results are added to with +=, so they must start at
            // zero for each run, or repeated calls would double them.
            pZone.ResultsParameterZone.fVdot_z_ZUL_tot = 0;
            pZone.ResultsParameterZone.fVdot_z_ABL_tot = 0;

            P2ZoneInterrelationElement[] oInterrelations;
            string strZoneID = pZone.strObjectID;
         
            oInterrelations = pBuild.ZoneInterrelation.GetAllZoneInterrelationElementsForVentilation(strZoneID);
          
            if ((oInterrelations == null) || (oInterrelations.Length < 1))
            {
                return;
            }

            P0Zone theOtherZone;
            P2HeatTransferCoefficientVentilationAdjacentZone Q_z;

            float fVdot_z_ZUL;            
            float fVdot_z_ABL;

            float fH_V_z_ZUL;
            float fn_z_ZUL;
            float fn_z_ABL;

            float fV;
            
            // Each neighbour adds its supply flow, air changes and coefficient to every month. The
            // air changes use this zone's volume. Example: 300 m³/h into a 600 m³ zone adds 0.5
            // /h.
            foreach (P2ZoneInterrelationElement intZone in oInterrelations)
            {
                // Volume flow
                fVdot_z_ZUL = intZone.GetSupplyAirVolumeFlowForZone(strZoneID);
                fVdot_z_ABL = intZone.GetExhaustAirVolumeFlowForZone(strZoneID);

                theOtherZone = pBuild.GetZone(intZone.GetOtherZoneID(strZoneID));

                if (theOtherZone == null)
                {
                    continue;
                }

                fV = pZone.ResultsParameterZone.fV;

                // Air from Outside
                if (theOtherZone.ResultsParameterZone.IsVentilated == false)
                {
                    //[DIN 18599-5]
                    //[DIN 18599-2] 8.1.4.2
                    fn_z_ZUL = fVdot_z_ZUL / fV;
                    fH_V_z_ZUL = fVdot_z_ZUL * P2ConstantsNominalValues.cConstant_0_34;

                    fn_z_ABL = fVdot_z_ABL / fV;

                    for (short n = 0; n < (short)D18599.cnMonths; n++)
                    {
                        if (pZone.ResultsParameterZone.IsHeated == true)
                        {
                            // Calculation with Set-Point Temperatures
                            Q_z = pZone.P2Results.Q_h_b_a.Q_b_mth[n].Q_b_nutz.H_V.H_V_z;
                            Q_z.fVdot_z_d += fVdot_z_ZUL;
                            Q_z.fn_z_ZUL += fn_z_ZUL;
                            Q_z.fValue += fH_V_z_ZUL;
                            Q_z.fn_z_ABL += fn_z_ABL;

                            Q_z = pZone.P2Results.Q_h_b_a.Q_b_mth[n].Q_b_we.H_V.H_V_z;
                            Q_z.fVdot_z_d += fVdot_z_ZUL;
                            Q_z.fn_z_ZUL += fn_z_ZUL;
                            Q_z.fValue += fH_V_z_ZUL;
                            Q_z.fn_z_ABL += fn_z_ABL;
                        }
                        if (pZone.ResultsParameterZone.IsCooled == true)
                        {
                            // Calculation with Set-Point Temperatures
                            Q_z = pZone.P2Results.Q_c_b_a.Q_b_mth[n].Q_b_nutz.H_V.H_V_z;
                            Q_z.fVdot_z_d += fVdot_z_ZUL;
                            Q_z.fn_z_ZUL += fn_z_ZUL;
                            Q_z.fValue += fH_V_z_ZUL;
                            Q_z.fn_z_ABL += fn_z_ABL;

                            Q_z = pZone.P2Results.Q_c_b_a.Q_b_mth[n].Q_b_we.H_V.H_V_z;
                            // Like the other branches, this accumulates with += over all
                            // neighbours processed.
                            Q_z.fVdot_z_d += fVdot_z_ZUL; // = fVdot_z_ZUL Because already with fH_V_z Calculated
                            Q_z.fn_z_ZUL += fn_z_ZUL;
                            Q_z.fValue += fH_V_z_ZUL;
                            Q_z.fn_z_ABL += fn_z_ABL;
                        }
                    }
                }
                else
                {
                    //[DIN 18599-5]
                    //[DIN 18599-2] 8.1.4.2
                    fn_z_ZUL = fVdot_z_ZUL / fV;
                    // Air from a mechanically ventilated neighbour is weighted by that neighbour's
                    // operating hours. It reaches the we balances only if that neighbour keeps
                    // running outside operating times. The air change itself is not weighted.
                    fH_V_z_ZUL = fVdot_z_ZUL * P2ConstantsNominalValues.cConstant_0_34 * theOtherZone.BoundaryCondition.UserProfile.ft_v_op_d / (float)D18599.cnHoursPerDay;

                    fn_z_ABL = fVdot_z_ABL / fV;

                    for (short n = 0; n < (short)D18599.cnMonths; n++)
                    {
                        if (pZone.ResultsParameterZone.IsHeated == true)
                        {
                            // Calculation with Set-Point Temperatures
                            Q_z = pZone.P2Results.Q_h_b_a.Q_b_mth[n].Q_b_nutz.H_V.H_V_z;
                            Q_z.fVdot_z_d += fVdot_z_ZUL;
                            Q_z.fn_z_ZUL += fn_z_ZUL;
                            Q_z.fValue += fH_V_z_ZUL;
                            Q_z.fn_z_ABL += fn_z_ABL;

                            //ZUCO 2011 NON-OPERATING TIMES
                            if (theOtherZone.ResultsParameterZone.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes == false)
                            {
                                Q_z = pZone.P2Results.Q_h_b_a.Q_b_mth[n].Q_b_we.H_V.H_V_z;
                                Q_z.fVdot_z_d += fVdot_z_ZUL;
                                Q_z.fn_z_ZUL += fn_z_ZUL;
                                Q_z.fValue += fH_V_z_ZUL;
                                Q_z.fn_z_ABL += fn_z_ABL;
                            }
                        }
                        if (pZone.ResultsParameterZone.IsCooled == true)
                        {
                            // Calculation with Set-Point Temperatures
                            Q_z = pZone.P2Results.Q_c_b_a.Q_b_mth[n].Q_b_nutz.H_V.H_V_z;
                            Q_z.fVdot_z_d += fVdot_z_ZUL;
                            Q_z.fn_z_ZUL += fn_z_ZUL;
                            Q_z.fValue += fH_V_z_ZUL;
                            Q_z.fn_z_ABL += fn_z_ABL;

                            if (theOtherZone.ResultsParameterZone.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes == false)
                            {
                                Q_z = pZone.P2Results.Q_c_b_a.Q_b_mth[n].Q_b_we.H_V.H_V_z;
                                Q_z.fVdot_z_d += fVdot_z_ZUL;
                                Q_z.fn_z_ZUL += fn_z_ZUL;
                                Q_z.fValue += fH_V_z_ZUL;
                                Q_z.fn_z_ABL += fn_z_ABL;
                            }         
                        }
                    }
                }

                // Totals grow even for zones that are neither heated nor cooled. The supply and
                // exhaust flow methods later deduct them.
                pZone.ResultsParameterZone.fVdot_z_ZUL_tot += fVdot_z_ZUL;
                pZone.ResultsParameterZone.fVdot_z_ABL_tot += fVdot_z_ABL;
            }
        }
        #endregion Other Zones (AdjacentZones)


        #region Natural Ventilation

        /// <summary>
        /// Method <c>CalculateSpecificHeatTransferVentilationForNaturalVentilation</c>.
        /// - Determine n_win
        /// </summary>
        protected internal void CalculateSpecificHeatTransferVentilationForNaturalVentilation(DIN18599Building pBuild, P0Zone pZone)
        {
            // Attics and cellars get no window airing, so their H_V_win results stay as they were.
            if (pZone.ZoneVentilation.enumLocatedInBuilding == P2LocatedInBuilding.BuildingAttic)
            { return; }

            if (pZone.ZoneVentilation.enumLocatedInBuilding == P2LocatedInBuilding.BuildingCellar)
            { return; }         

            float fn_nutz = pZone.ResultsParameterZone.fn_nutz;
            float ft_nutz_d = pZone.BoundaryCondition.UserProfile.ft_nutz_d;
            float ft_nutz = ft_nutz_d / (float)D18599.cnHoursPerDay;
            float ft_V_mech = pZone.BoundaryCondition.UserProfile.ft_v_op_d;
            
            // DIN V 18599-2:2007-02 (d) 8.1.4.2  
            // Source: 
            // [1] ZUCO 15.01.2007.doc
            // [2] DIN 4701-2:2001 A 3.1.2
            float fn_50 = pZone.ResultsParameterZone.fn_50;
            float fe_wind = pZone.ResultsParameterZone.fe_wind;

            float fn_ZUL_mech,
                  fn_ZUL_sys,
                  fn_ABL;

            for (short s = 0; s < (short)D18599.cnMonths; s++)
            {
                if (pZone.ResultsParameterZone.IsHeated)
                {
                    P2HeatTransferCoefficientVentilation pH_V = pZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_nutz.H_V;
                    // The use period counts as mechanically ventilated whenever the zone is
                    // ventilated. Neighbour rates are always included, and mechanical rates only
                    // then.
                    bool bFlowRateInHeatingCooling = pZone.ResultsParameterZone.IsVentilated;
                    if (pZone.ResultsParameterZone.IsVentilated == true)
                    {
                        fn_ZUL_mech = pZone.P2Results.H_V_mech_nutz[s].fn_mech_ZUL + pH_V.H_V_z.fn_z_ZUL;
                        fn_ABL = pZone.P2Results.H_V_mech_nutz[s].fn_mech_ABL + pH_V.H_V_z.fn_z_ABL;
                    }
                    else
                    {
                        fn_ZUL_mech = pH_V.H_V_z.fn_z_ZUL;
                        fn_ABL = pH_V.H_V_z.fn_z_ABL;
                    }
                    
               
                    // Window airing uses f_V_mech set by the infiltration step.
                    // CalculateSpecificHeatTransferVentilationForInfiltration must therefore have
                    // run for this month first.
                    Determine_n_win(pBuild, pZone, s, pH_V, bFlowRateInHeatingCooling, fn_nutz, ft_nutz_d, ft_nutz, ft_V_mech, fn_50, fe_wind, pH_V.H_V_inf.ff_V_mech, fn_ZUL_mech, fn_ABL);
                    // AddUp comes after the window result, so the total includes infiltration,
                    // mechanical, neighbour and window coefficients.
                    pH_V.AddUp();


                    if (pZone.bHasNonOperatingTimes == true)
                    {
                        pH_V = pZone.P2Results.Q_h_b_a.Q_b_mth[s].Q_b_we.H_V;
                        // In the non-operating period the zone counts as ventilated only if the
                        // system keeps running. The use-time air demand passed in is 0.
                        bFlowRateInHeatingCooling = pZone.ResultsParameterZone.IsVentilated & (pZone.ResultsParameterZone.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes == false);
                        if (pZone.ResultsParameterZone.IsVentilated == true)
                        {
                            fn_ZUL_mech = pZone.P2Results.H_V_mech_we[s].fn_mech_ZUL + pH_V.H_V_z.fn_z_ZUL;
                            fn_ABL = pZone.P2Results.H_V_mech_we[s].fn_mech_ABL + pH_V.H_V_z.fn_z_ABL;
                        }
                        else
                        {
                            fn_ZUL_mech = pH_V.H_V_z.fn_z_ZUL;
                            fn_ABL = pH_V.H_V_z.fn_z_ABL;                            
                        }                                         

                        Determine_n_win(pBuild, pZone, s, pH_V, bFlowRateInHeatingCooling, 0, ft_nutz_d, ft_nutz, ft_V_mech, fn_50, fe_wind, pH_V.H_V_inf.ff_V_mech, fn_ZUL_mech, fn_ABL);
                        pH_V.AddUp();                        
                    }
                }

                if (pZone.ResultsParameterZone.IsCooled)
                {
                    P2HeatTransferCoefficientVentilation pH_V = pZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_nutz.H_V;
                    bool bFlowRateInHeatingCooling = pZone.ResultsParameterZone.IsVentilated;
                    if (pZone.ResultsParameterZone.IsVentilated == true)
                    {
                        fn_ZUL_mech = pZone.P2Results.H_V_mech_nutz[s].fn_mech_ZUL + pH_V.H_V_z.fn_z_ZUL;
                        fn_ABL = pZone.P2Results.H_V_mech_nutz[s].fn_mech_ABL + pH_V.H_V_z.fn_z_ABL;
                    }
                    else
                    {
                        fn_ZUL_mech = pH_V.H_V_z.fn_z_ZUL;
                        fn_ABL = pH_V.H_V_z.fn_z_ABL;
                    }
                    
                    Determine_n_win(pBuild, pZone, s, pH_V, bFlowRateInHeatingCooling, fn_nutz, ft_nutz_d, ft_nutz, ft_V_mech, fn_50, fe_wind, pH_V.H_V_inf.ff_V_mech, fn_ZUL_mech, fn_ABL);
                    pH_V.AddUp();

                    if (pZone.bHasNonOperatingTimes == true)
                    {
                        pH_V = pZone.P2Results.Q_c_b_a.Q_b_mth[s].Q_b_we.H_V;
                        bFlowRateInHeatingCooling = pZone.ResultsParameterZone.IsVentilated & (pZone.ResultsParameterZone.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes == false);
                        if (pZone.ResultsParameterZone.IsVentilated == true)
                        {
                            fn_ZUL_mech = pZone.P2Results.H_V_mech_we[s].fn_mech_ZUL + pH_V.H_V_z.fn_z_ZUL;
                            fn_ABL = pZone.P2Results.H_V_mech_we[s].fn_mech_ABL + pH_V.H_V_z.fn_z_ABL;
                        }
                        else
                        {
                            fn_ZUL_mech = pH_V.H_V_z.fn_z_ZUL;
                            fn_ABL = pH_V.H_V_z.fn_z_ABL;                            
                        }

                        Determine_n_win(pBuild, pZone, s, pH_V, bFlowRateInHeatingCooling, 0, ft_nutz_d, ft_nutz, ft_V_mech, fn_50, fe_wind, pH_V.H_V_inf.ff_V_mech, fn_ZUL_mech, fn_ABL);
                        pH_V.AddUp();
                    }             
                }
            }            
        }

        /// <summary>
        /// Sets the window air change and its coefficient for one month and period. With
        /// ventilation, the use hours outside the ventilation hours get the plain window increment,
        /// and the ventilation hours get the mechanically induced one. Without ventilation, the
        /// plain increment is weighted by the use-time fraction.
        /// </summary>
        protected internal virtual void Determine_n_win(DIN18599Building pBuilding, P0Zone pZone, int pMonth, P2HeatTransferCoefficientVentilation pH_V, bool WithVentilation, float pn_nutz, float pt_nutz, float pt_nutz_24, float pt_V_mech, float pn_50, float pe_wind, float pf_V_mech, float pn_ZUL, float pn_ABL)
        {
            //Basic Calculation
            pH_V.H_V_win.fn_win_min = Determine_n_win_min(pBuilding, pZone);

            // With Ventilation
            if (WithVentilation == true)
            {
                pH_V.H_V_win.fdelta_n_win_mech_0 = Determine_delta_n_mech_0(pn_nutz, pn_50, pe_wind, pf_V_mech);
                pH_V.H_V_win.fdelta_n_win_mech = Determine_delta_n_mech(pH_V.H_V_win.fdelta_n_win_mech_0, pn_ZUL, pn_ABL, pn_50, pe_wind);

                // t_nutz > t_V_mech
                if (pt_V_mech < pt_nutz )
                {
                    // Unventilated Period:
                    pH_V.H_V_win.fdelta_n_win = Determine_delta_n_win(pn_nutz, pH_V);
                    // Example: 12 use hours, 8 ventilation hours, a plain increment of 0.6 and a
                    // mechanical one of 0.3, with a cnHoursPerDay of 24, add 0.6·4/24 + 0.3·8/24 =
                    // 0.2 /h to the minimum.
                    pH_V.H_V_win.fn_win = pH_V.H_V_win.fn_win_min + pH_V.H_V_win.fdelta_n_win * (pt_nutz - pt_V_mech) / (float)D18599.cnHoursPerDay + pH_V.H_V_win.fdelta_n_win_mech * pt_V_mech / (float)D18599.cnHoursPerDay;
                }
                else
                {   
                    // Ventilated Period, since t_nutz <= t_V_mech:
                    pH_V.H_V_win.fn_win = pH_V.H_V_win.fn_win_min + pH_V.H_V_win.fdelta_n_win_mech * pt_V_mech / (float)D18599.cnHoursPerDay;
                }

                //Window Airchangerate
                pH_V.H_V_win.fn_win_mth = pH_V.H_V_win.fn_win;
                pH_V.H_V_win.fValue = pH_V.H_V_win.fn_win * pZone.ResultsParameterZone.fV * P2ConstantsNominalValues.cConstant_0_34;
                return;
            }   

            // Without Ventilation
            pH_V.H_V_win.fdelta_n_win = Determine_delta_n_win(pn_nutz, pH_V);

            // pt_nutz_24 already is the use-time share of the day. Example: 0.5 with an increment
            // of 0.6 adds 0.3 /h to the minimum.
            pH_V.H_V_win.fn_win = pH_V.H_V_win.fn_win_min + pH_V.H_V_win.fdelta_n_win * pt_nutz_24;

            // Window Airchangerate

            pH_V.H_V_win.fn_win_mth = pH_V.H_V_win.fn_win;
            pH_V.H_V_win.fValue = pH_V.H_V_win.fn_win * pZone.ResultsParameterZone.fV * P2ConstantsNominalValues.cConstant_0_34;
        }

        /// <summary>
        /// Virtual so derived calculators can set another minimum. Here every zone gets
        /// cMinimalVentilationRate_0_1.
        /// </summary>
        protected internal virtual float Determine_n_win_min(DIN18599Building pBuilding, P0Zone pZone)        
        {
            return P2ConstantsNominalValues.cMinimalVentilationRate_0_1;
        }

        /// <summary>
        /// The window increment equals the use-time air demand minus what infiltration supplies
        /// minus cConstant_0_1. Below 1.2 /h demand, infiltration only counts as far as it exceeds
        /// 0.2. Non-positive results give 0. Example: demand 1.0 and infiltration 0.2 give 1.0 −
        /// 0.8·0.2 = 0.84, minus cConstant_0_1.
        /// </summary>
        protected internal virtual float Determine_delta_n_win(float pn_nutz, P2HeatTransferCoefficientVentilation pH_V)
        {
            float fdelta_n_win = 0;

            // 1. Equation
            // [2] DIN 4701-2:2001 Formular (A.12)
            float fDelta = pn_nutz - (pn_nutz - 0.2f) * pH_V.H_V_inf.fn_inf - P2ConstantsNominalValues.cConstant_0_1;
            if ((pn_nutz < 1.2f) && (fDelta > P2ConstantsNumbers.cTinyValue))
            {
                fdelta_n_win = fDelta;
            }

            // 2. Equation
            // [2] DIN 4701-2:2001 Formular (A.13)
            fDelta = pn_nutz - pH_V.H_V_inf.fn_inf - P2ConstantsNominalValues.cConstant_0_1;
            if ((pn_nutz >= 1.2f) && (fDelta > P2ConstantsNumbers.cTinyValue))
            {
                fdelta_n_win = fDelta;
            }
            return fdelta_n_win;
        }

        /// <summary>
        /// Same two-regime formula as Determine_delta_n_win, with infiltration replaced by n_50 ·
        /// e_wind · (1 + f_V_mech), so it accounts for the pressure effect of the mechanical flows.
        /// </summary>
        protected internal float Determine_delta_n_mech_0(float pn_nutz, float pn_50, float pe_wind, float pf_V_mech)
        {
            // 3. Equation with Air Exchange Rates due to Mechanical Ventilation
            //
            // [V] DIN V 18599-2:2007-02 (d) 8.1.4.2
            // [2] DIN 4701-2:2001 A 3.1.3*

            float fdelta_n_win_mech_0 = 0;
            fdelta_n_win_mech_0 = 0;

            // 1
            float fDelta = pn_nutz - (pn_nutz - 0.2f) * pn_50 * pe_wind * (1 + pf_V_mech) - P2ConstantsNominalValues.cConstant_0_1;
            if ((pn_nutz < 1.2f) && (fDelta > P2ConstantsNumbers.cTinyValue))
            {
                fdelta_n_win_mech_0 = fDelta;
            }

            // 2
            fDelta = pn_nutz - pn_50 * pe_wind * (1 + pf_V_mech) - P2ConstantsNominalValues.cConstant_0_1;
            if ((pn_nutz >= 1.2f) && (fDelta > P2ConstantsNumbers.cTinyValue))
            {
                fdelta_n_win_mech_0 = fDelta;
            }
            return fdelta_n_win_mech_0;
        }

        /// <summary>
        /// Reduces the window increment by mechanical supply, or adds the exhaust that supply plus
        /// infiltration cannot cover. Example: increment 0.4, supply 0.5, exhaust 0.9 and
        /// n_50·e_wind of 0.21 give 0.9 − 0.5 − 0.21 = 0.19. An exhaust of 0.6 would give 0.
        /// </summary>
        protected internal float Determine_delta_n_mech(float pdelta_n_win_mech_0, float pn_ZUL, float pn_ABL, float pn_50, float pe_wind)
        {
            float fdelta_n_win_mech;

            // [V] DIN V 18599-2:2007-02 (d) 8.1.4.2
            if (pdelta_n_win_mech_0 <= pn_ZUL)
            {
                if (pn_ABL <= pn_ZUL + pn_50 * pe_wind)
                {
                    fdelta_n_win_mech = 0;
                }
                else
                {
                    fdelta_n_win_mech = pn_ABL - pn_ZUL - pn_50 * pe_wind;
                }
            }
            else
            {
                // When the increment exceeds the supply, the supply covers part of it. The rest
                // remains unless exhaust beyond increment plus infiltration demands more.
                if (pn_ABL <= pdelta_n_win_mech_0 + pn_50 * pe_wind)
                {
                    fdelta_n_win_mech = pdelta_n_win_mech_0 - pn_ZUL;
                }
                else
                {
                    fdelta_n_win_mech = pn_ABL - pn_ZUL - pn_50 * pe_wind;
                }
            }
            return fdelta_n_win_mech;
        }
        #endregion Natural Ventilation

        #endregion Specific heat transfer coefficients 
    }
}
