/*
 * Computes how heat moves by transmission through a zone's envelope and books it as monthly sinks
 * and sources in the zone's heating and cooling balances.
 * CalculateSpecificHeatTransferCoefficientsForTransmission first sums each construction element's
 * coefficient into the zone totals H_T_h and H_T_c. The first-iteration entry points then walk
 * every element and pick a routine by its adjacency (other zone, outside, unconditioned zone,
 * ground) and by its Fx flag. They then add thermal bridges and call AddUp on every Q_T sink and
 * source. Each per-element routine writes twelve-entry Q_T series onto the element, onto each
 * fenestration system and onto the combined element-plus-fenestration result, and adds the same
 * amounts into the zone parts fQ_T_z, fQ_T_e, fQ_T_u, fQ_T_s or fQ_T_WB. Later iterations clear
 * and rebuild only fQ_T_u, so they rely on the first iteration having filled everything else.
 */
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P2HeatingCooling;
using DIN18599DataModel.DIN18599Enumerations;
using BeldeRen;

namespace DIN18599P2Calculator
{
    /// <summary>
    /// The class keeps no calculation state of its own besides the object handed to the
    /// constructor. Every result it produces is written into objects reached through the building,
    /// the zone, its construction elements and their fenestration systems. The order of calls
    /// therefore lives in those objects: coefficients first, then the first iteration, then any
    /// later iterations for the same zone.
    /// </summary>
    class P2CalculatorTransmission
    {
        internal AdditionalInterfaces theAdditionalInterfaces;

        internal P2CalculatorTransmission(AdditionalInterfaces pAdditionalInterfaces) {
            this.theAdditionalInterfaces = pAdditionalInterfaces;
        }
        /// <summary>
        /// Rechnet Transmissionswärmeverluste
        /// neue Transmissionswertäsrmeverluste werden auf H_T_h bzw. H_T_c addiert.
        /// </summary>
        /// <param name="pBuild"></param>
        /// <param name="pZone"></param>
        /// <param name="pForEnev"></param>
        protected internal virtual void CalculateSpecificHeatTransferCoefficientsForTransmission(DIN18599Building pBuild, P0Zone pZone,
            bool pForEnev, bool pForEnEV09) {
            // The parts of H_T_h and H_T_c are increased with +=, so the caller has to hand over a
            // zone whose parts are still at their starting values; calling this method twice for
            // the same zone counts every element twice. The thermal-bridge part fH_T_WB is left as
            // this method finds it and is read later by the thermal-bridge routines.
            P2ResultsParameterConstructionElement lCompResultsAngView = null;
            P2ResultsTransmissionAndSolar lCompResultsCaseHeatingCooling = null;
            // The reference-building shortcut is reachable only when pForEnev is true and
            // pForEnEV09 is false. With pForEnEV09 set, or pForEnev false, even a reference
            // building goes through the loop in the final else branch, which sums exactly like the
            // element loop further down in this branch.
            if (pForEnev && !pForEnEV09) { // Wohngebäude
                // For a reference zone that is heated or cooled, the coefficient is fH_T_ref times
                // the area A, written straight into fValue instead of into the parts; fH_T_ref 0.4
                // and A 500 give 200. A zone that is both heated and cooled gets the same value in
                // H_T_h and H_T_c. A reference zone that is neither heated nor cooled skips this
                // block and is summed element by element instead.
                if (pBuild.IsReferenceBuilding && !pZone.ResultsParameterZone.IsNeitherHeatedNorCooled) { // Referenzgebäude
                    if (pZone.ResultsParameterZone.IsHeated) {
                        pZone.P2Results.H_T_h.fValue = pZone.ResultsEnEV07.fH_T_ref *
                            pZone.ResultsEnEV07.A.fValue;
                    }
                    if (pZone.ResultsParameterZone.IsCooled) {
                        pZone.P2Results.H_T_c.fValue = pZone.ResultsEnEV07.fH_T_ref *
                            pZone.ResultsEnEV07.A.fValue;
                    }
                    // Returning here means the AddUp calls at the end of the method are not
                    // reached, so the fValue assigned above is the last thing this method writes
                    // for the reference zone; the per-element parts stay as they were.
                    return;
                }
                else { // Gebäude
                    // Each element's value is read from GetResultsForCeAndFs keyed by this zone's
                    // strObjectID, the same combined object that the per-element routines below
                    // fill with the element's and its systems' Q_T. A null ConstructionElements
                    // makes this foreach throw, since this method has no null check, unlike the
                    // sink and source methods.
                    foreach (P0ConstructionElement lCE in pZone.ConstructionElements.Values) {
                        lCompResultsAngView = lCE.ResultsParameter;
                        lCompResultsCaseHeatingCooling = lCE.GetResultsForCeAndFs(pZone.strObjectID);
                        // The heating adjacency decides which part of H_T_h receives the element's
                        // value: InternalZone feeds fH_T_iz, Ambient fH_T_D, Unconditioned fH_T_iu
                        // and Ground fH_T_s. Undefined, and any value without a case such as None,
                        // adds nothing. The cast of Heating to
                        // P2HeatTransferCoefficientTransmission throws InvalidCastException if the
                        // object is of another type.
                        switch (lCompResultsCaseHeatingCooling.enAdjacentToCaseHeating) {
                            case P2Enums.AdjacentTo.InternalZone:
                                pZone.P2Results.H_T_h.fH_T_iz +=
                                  ((P2HeatTransferCoefficientTransmission)lCompResultsCaseHeatingCooling.Heating).fH_T_iz;
                                break;
                            case P2Enums.AdjacentTo.Ambient:
                                pZone.P2Results.H_T_h.fH_T_D +=
                                  ((P2HeatTransferCoefficientTransmission)lCompResultsCaseHeatingCooling.Heating).fH_T_D;
                                break;
                            case P2Enums.AdjacentTo.Unconditioned:
                                pZone.P2Results.H_T_h.fH_T_iu +=
                                  ((P2HeatTransferCoefficientTransmission)lCompResultsCaseHeatingCooling.Heating).fH_T_iu;
                                break;
                            case P2Enums.AdjacentTo.Ground:
                                pZone.P2Results.H_T_h.fH_T_s +=
                                  ((P2HeatTransferCoefficientTransmission)lCompResultsCaseHeatingCooling.Heating).fH_T_s;
                                break;
                            case P2Enums.AdjacentTo.Undefined:
                                break;
                        }
                        // Cooling is switched on its own adjacency value, independent of the
                        // heating one. An element whose two values differ can therefore land in
                        // different parts of H_T_h and H_T_c, or in only one of them when the
                        // other value is Undefined.
                        switch (lCompResultsCaseHeatingCooling.enAdjacentToCaseCooling) {
                            case P2Enums.AdjacentTo.InternalZone:
                                pZone.P2Results.H_T_c.fH_T_iz +=
                                    ((P2HeatTransferCoefficientTransmission)lCompResultsCaseHeatingCooling.Cooling).fH_T_iz;
                                break;
                            case P2Enums.AdjacentTo.Ambient:
                                pZone.P2Results.H_T_c.fH_T_D +=
                                    ((P2HeatTransferCoefficientTransmission)lCompResultsCaseHeatingCooling.Cooling).fH_T_D;
                                break;
                            case P2Enums.AdjacentTo.Unconditioned:
                                pZone.P2Results.H_T_c.fH_T_iu +=
                                    ((P2HeatTransferCoefficientTransmission)lCompResultsCaseHeatingCooling.Cooling).fH_T_iu;
                                break;
                            case P2Enums.AdjacentTo.Ground:
                                pZone.P2Results.H_T_c.fH_T_s +=
                                    ((P2HeatTransferCoefficientTransmission)lCompResultsCaseHeatingCooling.Cooling).fH_T_s;
                                break;
                            case P2Enums.AdjacentTo.Undefined:
                                break;
                        }
                    }
                    
                }
            } 
            else { // Benutzerdefiniert
                // This branch covers every call that is not pForEnev without pForEnEV09, reference
                // buildings included, and sums the parts exactly as the element loop above does.
                foreach (P0ConstructionElement lCE in pZone.ConstructionElements.Values) {
                    lCompResultsAngView = lCE.ResultsParameter;
                    lCompResultsCaseHeatingCooling = lCE.GetResultsForCeAndFs(pZone.strObjectID);
                    switch (lCompResultsCaseHeatingCooling.enAdjacentToCaseHeating) {
                        case P2Enums.AdjacentTo.InternalZone:
                            pZone.P2Results.H_T_h.fH_T_iz +=
                                ((P2HeatTransferCoefficientTransmission)lCompResultsCaseHeatingCooling.Heating).fH_T_iz;
                            break;
                        case P2Enums.AdjacentTo.Ambient:
                            pZone.P2Results.H_T_h.fH_T_D +=
                                ((P2HeatTransferCoefficientTransmission)lCompResultsCaseHeatingCooling.Heating).fH_T_D;
                            break;
                        case P2Enums.AdjacentTo.Unconditioned:
                            pZone.P2Results.H_T_h.fH_T_iu +=
                                ((P2HeatTransferCoefficientTransmission)lCompResultsCaseHeatingCooling.Heating).fH_T_iu;
                            break;
                        case P2Enums.AdjacentTo.Ground:
                            pZone.P2Results.H_T_h.fH_T_s +=
                                ((P2HeatTransferCoefficientTransmission)lCompResultsCaseHeatingCooling.Heating).fH_T_s;
                            break;
                        case P2Enums.AdjacentTo.Undefined:
                            break;
                    }
                    switch (lCompResultsCaseHeatingCooling.enAdjacentToCaseCooling) {
                        case P2Enums.AdjacentTo.InternalZone:
                            pZone.P2Results.H_T_c.fH_T_iz +=
                                ((P2HeatTransferCoefficientTransmission)lCompResultsCaseHeatingCooling.Cooling).fH_T_iz;
                            break;
                        case P2Enums.AdjacentTo.Ambient:
                            pZone.P2Results.H_T_c.fH_T_D +=
                                ((P2HeatTransferCoefficientTransmission)lCompResultsCaseHeatingCooling.Cooling).fH_T_D;
                            break;
                        case P2Enums.AdjacentTo.Unconditioned:
                            pZone.P2Results.H_T_c.fH_T_iu +=
                                ((P2HeatTransferCoefficientTransmission)lCompResultsCaseHeatingCooling.Cooling).fH_T_iu;
                            break;
                        case P2Enums.AdjacentTo.Ground:
                            pZone.P2Results.H_T_c.fH_T_s +=
                                ((P2HeatTransferCoefficientTransmission)lCompResultsCaseHeatingCooling.Cooling).fH_T_s;
                            break;
                        case P2Enums.AdjacentTo.Undefined:
                            break;
                    }
                }
            }
            // AddUp runs once for each case, only after every element has contributed, so it sees
            // complete parts; on the reference shortcut the early return skips it.
            pZone.P2Results.H_T_h.AddUp();
            pZone.P2Results.H_T_c.AddUp();
        }
        protected internal void CalculateSinksAndSourcesTransmissionForFirstIterationCaseHeating(DIN18599Building pBuild, P0Zone pZone,
            P2NetEnergyAnnual pQ_b_a, bool pIsForEnEV, bool pIsForEnEv07, bool pForEnEV09) {
            // For an EnEV07 reference building, the zone total H_T_h.fValue replaces the
            // per-element routines. Each of the 12 entries gets one value, either in the sink or
            // in the source, assigned with = rather than added, and the other side keeps what it
            // held. No thermal bridges are added and no AddUp runs on this path.
            if (pIsForEnEv07 && pBuild.IsReferenceBuilding) {
                // siehe ENEV 9.1 folgende
                float lH_T_h = pZone.P2Results.H_T_h.fValue;
                float lDeltaTheta;
                P2ResultsSinksAndSources lCompRes;
                for (short i = 0; i < 12; i++) {
                    lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                    lDeltaTheta = lCompRes.ftheta_i -
                        pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i];
                    // Worked example: ftheta_i 20 and an outside temperature of 5 give a
                    // difference of 15, and with H_T_h 200 the sink becomes 200 × 15 × 0.024 = 72.
                    // At 25 outside the difference is -5, and the negative factor keeps the source
                    // positive: 200 × -5 × -0.024 = 24. A difference of exactly zero takes the
                    // source branch and writes 0.
                    if (lDeltaTheta > 0) {
                        lCompRes.Q_sink.Q_T.fValue = lH_T_h * lDeltaTheta *
                            0.024f;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fValue = lH_T_h * lDeltaTheta *
                            -0.024f;
                    }
                    // Entries where d_we[i] is zero or negative do not touch Q_b_we at all.
                    // Positive ones repeat the sink or source choice with the Q_b_we internal
                    // temperature.
                    if (pZone.ResultsParameterZone.d_we[i] > 0) {
                        lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                        lDeltaTheta = lCompRes.ftheta_i -
                            pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i];
                        if (lDeltaTheta > 0) {
                            lCompRes.Q_sink.Q_T.fValue = lH_T_h * lDeltaTheta *
                                0.024f;
                        }
                        else {
                            lCompRes.Q_source.Q_T.fValue = lH_T_h * lDeltaTheta *
                                -0.024f;
                        }
                    }
                }
            }
            else {
                // The per-element routines add into the Q_T parts with +=, so the parts must start
                // at their initial values for a new calculation. A null ConstructionElements skips
                // elements and thermal bridges alike, but the AddUp loop below still runs for all
                // 12 entries.
                if (pZone.ConstructionElements != null) {
                    foreach (P0ConstructionElement lCE in pZone.ConstructionElements.Values) {
                        CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration(pBuild, pZone,
                            pQ_b_a, lCE, pForEnEV09);
                    }
                    // Thermal bridges are booked once for each zone from H_T_h.fH_T_WB after all
                    // elements, not once per element. The second-iteration method below does not
                    // call this routine, so the fQ_T_WB part computed here carries over.
                    CalculateSinksAndSourcesTransmissionThermalBridgesForCaseHeating(pBuild, pZone, pQ_b_a);
                }
                // AddUp for Q_b_nutz runs for every entry, while Q_b_we is summed only where
                // d_we[i] is positive. The per-element routines use the zone's
                // bHasNonOperatingTimes flag to decide whether to write Q_b_we parts, so the two
                // conditions are checked separately.
                for (short i = 0; i < 12; i++) {
                    pQ_b_a.Q_b_mth[i].Q_b_nutz.Q_sink.Q_T.AddUp();
                    pQ_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_T.AddUp();
                    if (pZone.ResultsParameterZone.d_we[i] > 0) {
                        pQ_b_a.Q_b_mth[i].Q_b_we.Q_sink.Q_T.AddUp();
                        pQ_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_T.AddUp();
                    }
                }
            }
        }
        protected internal void CalculateSinksAndSourcesTransmissionForSecondAndMoreIterationCaseHeating(DIN18599Building pBuild,
            P0Zone pZone, P2NetEnergyAnnual pQ_b_a, bool pIsForEnEV, bool pIsForEnEv07) {
            // For an EnEV07 reference building nothing is recomputed on later iterations; the
            // values assigned in the first iteration stand.
            if (pIsForEnEv07 && pBuild.IsReferenceBuilding) {
                // siehe ENEV 9.1 folgende
            }
            else {
                // Only fQ_T_u is cleared, in the sink and source of both balances, because the
                // loop below rebuilds only unconditioned contributions and adds them with +=.
                // Without this step each iteration would stack its share on the previous one. The
                // chained assignment sets all four slots to 0 in one statement; fQ_T_z, fQ_T_e,
                // fQ_T_s and fQ_T_WB keep their first-iteration values.
                for (short i = 0; i < 12; i++) {
                    pQ_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_T.fQ_T_u =
                        pQ_b_a.Q_b_mth[i].Q_b_nutz.Q_sink.Q_T.fQ_T_u =
                        pQ_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_T.fQ_T_u =
                        pQ_b_a.Q_b_mth[i].Q_b_we.Q_sink.Q_T.fQ_T_u = 0;
                }
                // Each element goes through the second-iteration dispatcher, which acts only on
                // Unconditioned adjacency. If a non-Fx element's neighbour lookup fails, that
                // element adds nothing to the freshly zeroed fQ_T_u for this iteration.
                if (pZone.ConstructionElements != null) {
                    foreach (P0ConstructionElement lCE in pZone.ConstructionElements.Values) {
                        CalculateSinksAndSourcesTransmissionCEForCaseHeatingSecondOrMoreIteration(pBuild, pZone,
                            pQ_b_a, lCE);
                    }
                }
                // Running AddUp again merges the rebuilt fQ_T_u with the carried-over parts. Here
                // too, the Q_b_we totals are refreshed only where d_we[i] is positive.
                for (short i = 0; i < 12; i++) {
                    pQ_b_a.Q_b_mth[i].Q_b_nutz.Q_sink.Q_T.AddUp();
                    pQ_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_T.AddUp();
                    if (pZone.ResultsParameterZone.d_we[i] > 0) {
                        pQ_b_a.Q_b_mth[i].Q_b_we.Q_sink.Q_T.AddUp();
                        pQ_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_T.AddUp();
                    }
                }
            }
        }
        /// <summary>
        /// Case Heating
        /// </summary>
        /// <param name="pBuild"></param>
        /// <param name="pZone"></param>
        /// <param name="pQ_b_a"></param>
        /// <param name="pCE"></param>
        private void CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration(DIN18599Building pBuild, P0Zone pZone, P2NetEnergyAnnual pQ_b_a, 
            P0ConstructionElement pCE, bool pForEnEV09) {
            // The result object is fetched for this zone, and None returns before the Fx flag is
            // read, so such an element adds nothing in either family. Undefined is handled inside
            // each switch and likewise adds nothing.
            P2ResultsTransmissionAndSolar lCompRes = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            if (lCompRes.enAdjacentToCaseHeating == P2Enums.AdjacentTo.None) {
                return;
            }
            // bCalculateWithFXCaseHeating selects the Fx family. In that family the unconditioned
            // and ground routines scale the inside-outside difference by fFx, while the
            // zone-to-zone and outside routines compute as their non-Fx counterparts do. The
            // unconditioned routine receives false here, so the element series are not reset in
            // the first iteration.
            if (lCompRes.bCalculateWithFXCaseHeating) {
                switch (lCompRes.enAdjacentToCaseHeating) {
                    case P2Enums.AdjacentTo.Undefined:
                        break;
                    case P2Enums.AdjacentTo.InternalZone:
                        CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_FX_ZoneZone(pBuild, pZone,
                            pQ_b_a, pCE);
                        break;
                    case P2Enums.AdjacentTo.Ambient:
                        CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_FX_ZoneOutside(pBuild, pZone,
                            pQ_b_a, pCE);
                        break;
                    case P2Enums.AdjacentTo.Unconditioned:
                        CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_FX_ZoneUnconditionedZone(pBuild, pZone, 
                            pQ_b_a, pCE, false);
                        break;
                    case P2Enums.AdjacentTo.Ground:
                        CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_FX_ZoneGround(pBuild, pZone,
                            pQ_b_a, pCE);
                        break;
                }
            }
            else {
                // Without Fx, the unconditioned routine takes its far-side temperature from the
                // neighbour's Theta_u_h. The ground routine is the only one given pForEnEV09,
                // which it uses to choose the ground properties.
                switch (lCompRes.enAdjacentToCaseHeating) {
                    case P2Enums.AdjacentTo.Undefined:
                        break;
                    case P2Enums.AdjacentTo.InternalZone:
                        CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_ZoneZone(pBuild, pZone,
                            pQ_b_a, pCE);
                        break;
                    case P2Enums.AdjacentTo.Ambient:
                        CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_ZoneOutside(pBuild, pZone,
                            pQ_b_a, pCE);
                        break;
                    case P2Enums.AdjacentTo.Unconditioned:
                        CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_ZoneUnconditionedZone(pBuild, pZone,
                            pQ_b_a, pCE, false);
                        break;
                    case P2Enums.AdjacentTo.Ground:
                        CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_ZoneGround(pBuild, pZone,
                            pQ_b_a, pCE, pForEnEV09);
                        break;
                }
            }
        }
        protected internal void CalculateSinksAndSourcesTransmissionCEForCaseHeatingSecondOrMoreIteration(DIN18599Building pBuild,
            P0Zone pZone, P2NetEnergyAnnual pQ_b_a, P0ConstructionElement pCE) {
            // In later iterations only Unconditioned adjacency is recomputed, in both families.
            // The routines receive true so they first reset the element, combined and fenestration
            // series. Every other adjacency keeps its first-iteration series and zone parts
            // untouched, which matches the caller zeroing only fQ_T_u.
            P2ResultsTransmissionAndSolar lCompRes = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            if (lCompRes.enAdjacentToCaseHeating == P2Enums.AdjacentTo.None) {
                return;
            }
            // The routine called here is the one the first iteration uses; only the true argument
            // changes its behaviour, by adding the reset step.
            if (lCompRes.bCalculateWithFXCaseHeating) {
                switch (lCompRes.enAdjacentToCaseHeating) {
                    case P2Enums.AdjacentTo.Undefined:
                        break;
                    case P2Enums.AdjacentTo.InternalZone:
                        break;
                    case P2Enums.AdjacentTo.Ambient:
                        break;
                    case P2Enums.AdjacentTo.Unconditioned:
                        CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_FX_ZoneUnconditionedZone(pBuild, pZone,
                            pQ_b_a, pCE, true);
                        break;
                    case P2Enums.AdjacentTo.Ground:
                        break;
                }
            }
            else {
                switch (lCompRes.enAdjacentToCaseHeating) {
                    case P2Enums.AdjacentTo.Undefined:
                        break;
                    case P2Enums.AdjacentTo.InternalZone:
                        break;
                    case P2Enums.AdjacentTo.Ambient:
                        break;
                    case P2Enums.AdjacentTo.Unconditioned:
                        CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_ZoneUnconditionedZone(pBuild, pZone,
                            pQ_b_a, pCE, true);
                        break;
                    case P2Enums.AdjacentTo.Ground:
                        break;
                }
            }
        }
        /// <summary>
        /// Case Heating
        /// </summary>
        /// <param name="pBuild"></param>
        /// <param name="pZone"></param>
        /// <param name="pQ_b_a"></param>
        private void CalculateSinksAndSourcesTransmissionThermalBridgesForCaseHeating(DIN18599Building pBuild, P0Zone pZone, P2NetEnergyAnnual pQ_b_a) {
            // lDeltaTheta already carries the factor 0.024, so each entry adds fH_T_WB ×
            // lDeltaTheta[i]. For fH_T_WB 10, ftheta_i 20 and outside 0 that is 10 × 20 × 0.024 =
            // 4.8 added to the sink's fQ_T_WB. The array holds only these scaled differences and
            // is overwritten for Q_b_we below.
            float[] lDeltaTheta = new float[12];
            float lH_T_WB = pZone.P2Results.H_T_h.fH_T_WB;
            for (short i = 0; i < 12; i++) {
                P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                lDeltaTheta[i] = (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                 * 0.024f;
                float lCurrentQ_T = lH_T_WB * lDeltaTheta[i];
                // A difference of zero or below goes to the source with -=, turning the negative
                // product into a positive addition; at exactly zero the source gains 0.
                if (lDeltaTheta[i] > 0) {
                    lCompRes.Q_sink.Q_T.fQ_T_WB +=
                        lCurrentQ_T;
                }
                else {
                    lCompRes.Q_source.Q_T.fQ_T_WB -=
                        lCurrentQ_T;
                }
            }
            // Q_b_we receives thermal bridges only when the zone has non-operating times, using
            // the Q_b_we internal temperature for each entry and the same fH_T_WB.
            if (pZone.bHasNonOperatingTimes) {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                    lDeltaTheta[i] = (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                 * 0.024f;
                    float lCurrentQ_T = lH_T_WB * lDeltaTheta[i];
                    if (lDeltaTheta[i] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_WB +=
                            lCurrentQ_T;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_WB -=
                            lCurrentQ_T;
                    }
                }
            }
        }
        protected internal void CalculateSinksAndSourcesTransmissionForFirstIterationCaseCooling(DIN18599Building pBuild, P0Zone pZone,
            P2NetEnergyAnnual pQ_b_a, bool pIsForEnEV, bool pIsForEnEv07, bool pForEnEV09) {
            // Cooling mirrors the heating case, with H_T_c and the cooling balance passed in
            // pQ_b_a. For H_T_c.fValue 150, ftheta_i 26 and outside 30 the difference is -4, and
            // the source becomes 150 × -4 × -0.024 = 14.4. That value is assigned rather than
            // added, and the sink for that entry keeps what it held.
            if (pIsForEnEv07 && pBuild.IsReferenceBuilding) {
                // siehe ENEV 9.1 folgende
                float lH_T_c = pZone.P2Results.H_T_c.fValue;
                float lDeltaTheta;
                P2ResultsSinksAndSources lCompRes;
                for (short i = 0; i < 12; i++) {
                    lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                    lDeltaTheta = lCompRes.ftheta_i - 
                        pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i];
                    if (lDeltaTheta > 0) {
                        lCompRes.Q_sink.Q_T.fValue = lH_T_c * lDeltaTheta *
                            0.024f;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fValue = lH_T_c * lDeltaTheta *
                            -0.024f;
                    }
                    // As in heating, Q_b_we is written only where d_we[i] is positive, and again
                    // by assignment.
                    if (pZone.ResultsParameterZone.d_we[i] > 0) {
                        lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                        lDeltaTheta = lCompRes.ftheta_i -
                            pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i];
                        if (lDeltaTheta > 0) {
                            lCompRes.Q_sink.Q_T.fValue = lH_T_c * lDeltaTheta *
                                0.024f;
                        }
                        else {
                            lCompRes.Q_source.Q_T.fValue = lH_T_c * lDeltaTheta *
                                -0.024f;
                        }
                    }
                }
            }
            else {
                // The cooling dispatcher reads enAdjacentToCaseCooling and
                // bCalculateWithFXCaseCooling, which can differ from the heating values of the
                // same element. Thermal bridges then use H_T_c.fH_T_WB, again only when
                // ConstructionElements is not null.
                if (pZone.ConstructionElements != null) {
                    foreach (P0ConstructionElement lCE in pZone.ConstructionElements.Values) {
                        CalculateSinksAndSourcesTransmissionCEForCaseCoolingFirstIteration(pBuild, pZone,
                            pQ_b_a, lCE, pForEnEV09);
                    }
                    CalculateSinksAndSourcesTransmissionThermalBridgesForCaseCooling(pBuild, pZone, pQ_b_a);
                }
                // This is the same AddUp pass as for heating, run after all elements and thermal
                // bridges have been added.
                for (short i = 0; i < 12; i++) {
                    pQ_b_a.Q_b_mth[i].Q_b_nutz.Q_sink.Q_T.AddUp();
                    pQ_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_T.AddUp();
                    if (pZone.ResultsParameterZone.d_we[i] > 0) {
                        pQ_b_a.Q_b_mth[i].Q_b_we.Q_sink.Q_T.AddUp();
                        pQ_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_T.AddUp();
                    }
                }
            }
        }
        protected internal void CalculateSinksAndSourcesTransmissionForSecondAndMoreIterationCaseCooling(DIN18599Building pBuild, 
            P0Zone pZone, P2NetEnergyAnnual pQ_b_a, bool pIsForEnEV, bool pIsForEnEv07) {
            if (pIsForEnEv07 && pBuild.IsReferenceBuilding) {
                // siehe ENEV 9.1 folgende
            }
            else {
                // As in heating, only fQ_T_u is zeroed before the unconditioned contributions are
                // rebuilt; all other cooling parts carry over from the first iteration.
                for (short i = 0; i < 12; i++) {
                    pQ_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_T.fQ_T_u =
                        pQ_b_a.Q_b_mth[i].Q_b_nutz.Q_sink.Q_T.fQ_T_u =
                        pQ_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_T.fQ_T_u =
                        pQ_b_a.Q_b_mth[i].Q_b_we.Q_sink.Q_T.fQ_T_u = 0;
                }
                if (pZone.ConstructionElements != null) {
                    foreach (P0ConstructionElement lCE in pZone.ConstructionElements.Values) {
                        CalculateSinksAndSourcesTransmissionCECaseCoolingSecondOrMoreIteration(pBuild, pZone,
                            pQ_b_a, lCE);
                    }
                }
                // A second AddUp pass folds the rebuilt fQ_T_u back into the cooling Q_T totals,
                // with Q_b_we again limited to entries where d_we[i] is positive.
                for (short i = 0; i < 12; i++) {
                    pQ_b_a.Q_b_mth[i].Q_b_nutz.Q_sink.Q_T.AddUp();
                    pQ_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_T.AddUp();
                    if (pZone.ResultsParameterZone.d_we[i] > 0) {
                        pQ_b_a.Q_b_mth[i].Q_b_we.Q_sink.Q_T.AddUp();
                        pQ_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_T.AddUp();
                    }
                }
            }
        }
        /// <summary>
        /// Case Cooling first Iteration
        /// </summary>
        /// <param name="pBuild">das Gebäude</param>
        /// <param name="pZone">die Zone</param>
        /// <param name="pQ_b_a">Qümonatz</param>
        /// <param name="pCE">das zugehörige Objekt</param>
        /// <param name="pForEnEV09">Siehe DIN/TS 18599-2:2018-09 Kap. 11.2.2 (5)</param>
        private void CalculateSinksAndSourcesTransmissionCEForCaseCoolingFirstIteration(DIN18599Building pBuild, P0Zone pZone, P2NetEnergyAnnual pQ_b_a,
            P0ConstructionElement pCE, bool pForEnEV09) {
            // None ends the method at once. pForEnEV09 reaches only the non-Fx ground routine,
            // where, for a reference building, it swaps in the reference-building ground
            // properties. The unconditioned routines get false, so no series are reset in the
            // first iteration.
            P2ResultsTransmissionAndSolar lCompRes = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            if (lCompRes.enAdjacentToCaseCooling == P2Enums.AdjacentTo.None) {
                return;
            }
            if (lCompRes.bCalculateWithFXCaseCooling) {
                switch (lCompRes.enAdjacentToCaseCooling) {
                    case P2Enums.AdjacentTo.Undefined:
                        break;
                    case P2Enums.AdjacentTo.InternalZone:
                        CalculateSinksAndSourcesTransmissionCEForCaseCooling_FX_ZoneZone(pBuild, pZone,
                            pQ_b_a, pCE);
                        break;
                    case P2Enums.AdjacentTo.Ambient:
                        CalculateSinksAndSourcesTransmissionCEForCaseCooling_FX_ZoneOutside(pBuild, pZone,
                            pQ_b_a, pCE);
                        break;
                    case P2Enums.AdjacentTo.Unconditioned:
                        CalculateSinksAndSourcesTransmissionCEForCaseCooling_FX_ZoneUnconditionedZone(pBuild, pZone, 
                            pQ_b_a, pCE, false);
                        break;
                    case P2Enums.AdjacentTo.Ground:
                        CalculateSinksAndSourcesTransmissionCEForCaseCooling_FX_ZoneGround(pBuild, pZone,
                            pQ_b_a, pCE);
                        break;
                }
            }
            else {
                // Without Fx, the cooling unconditioned routine compares against the neighbour's
                // theta_u_c series, and the ground routine may switch to the high-loss
                // calculation.
                switch (lCompRes.enAdjacentToCaseCooling) {
                    case P2Enums.AdjacentTo.Undefined:
                        break;
                    case P2Enums.AdjacentTo.InternalZone:
                        CalculateSinksAndSourcesTransmissionCEForCaseCooling_ZoneZone(pBuild, pZone,
                            pQ_b_a, pCE);
                        break;
                    case P2Enums.AdjacentTo.Ambient:
                        CalculateSinksAndSourcesTransmissionCEForCaseCooling_ZoneOutside(pBuild, pZone,
                            pQ_b_a, pCE);
                        break;
                    case P2Enums.AdjacentTo.Unconditioned:
                        CalculateSinksAndSourcesTransmissionCEForCaseCooling_ZoneUnconditionedZone(pBuild, pZone,
                            pQ_b_a, pCE, false);
                        break;
                    case P2Enums.AdjacentTo.Ground:
                        CalculateSinksAndSourcesTransmissionCEForCaseCooling_ZoneGround(pBuild, pZone,
                            pQ_b_a, pCE, pForEnEV09);
                        break;
                }
            }
        }
        /// <summary>
        /// Case Cooling second or more iteration
        /// </summary>
        /// <param name="pBuild">das Gebäude</param>
        /// <param name="pZone">die Zone</param>
        /// <param name="pQ_b_a">Qümonatz</param>
        /// <param name="pCE">das zugehörige Objekt</param>
        protected internal void CalculateSinksAndSourcesTransmissionCECaseCoolingSecondOrMoreIteration(DIN18599Building pBuild,
            P0Zone pZone, P2NetEnergyAnnual pQ_b_a, P0ConstructionElement pCE) {
            // Later cooling iterations redo only Unconditioned adjacency. They pass true so the
            // routine clears the element, combined and fenestration series before refilling them;
            // all other adjacencies are skipped.
            P2ResultsTransmissionAndSolar lCompRes = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            if (lCompRes.enAdjacentToCaseCooling == P2Enums.AdjacentTo.None) {
                return;
            }
            if (lCompRes.bCalculateWithFXCaseCooling) {
                switch (lCompRes.enAdjacentToCaseCooling) {
                    case P2Enums.AdjacentTo.Undefined:
                        break;
                    case P2Enums.AdjacentTo.InternalZone:
                        break;
                    case P2Enums.AdjacentTo.Ambient:
                        break;
                    case P2Enums.AdjacentTo.Unconditioned:
                        CalculateSinksAndSourcesTransmissionCEForCaseCooling_FX_ZoneUnconditionedZone(pBuild, pZone,
                            pQ_b_a, pCE, true);
                        break;
                    case P2Enums.AdjacentTo.Ground:
                        break;
                }
            }
            else {
                switch (lCompRes.enAdjacentToCaseCooling) {
                    case P2Enums.AdjacentTo.Undefined:
                        break;
                    case P2Enums.AdjacentTo.InternalZone:
                        break;
                    case P2Enums.AdjacentTo.Ambient:
                        break;
                    case P2Enums.AdjacentTo.Unconditioned:
                        CalculateSinksAndSourcesTransmissionCEForCaseCooling_ZoneUnconditionedZone(pBuild, pZone,
                            pQ_b_a, pCE, true);
                        break;
                    case P2Enums.AdjacentTo.Ground:
                        break;
                }
            }
        }
        /// <summary>
        /// CASE COOLING for ConstructionElements between two Zones (without Fx).
        /// </summary>
        /// <param name="pBuild"></param>
        /// <param name="pZone"></param>
        /// <param name="pQ_b_a"></param>
        /// <param name="pCE"></param>
        private void CalculateSinksAndSourcesTransmissionCEForCaseCooling_ZoneZone(DIN18599Building pBuild, P0Zone pZone, P2NetEnergyAnnual pQ_b_a,
            P0ConstructionElement pCE) {
            // The neighbour is found from the element by this zone's id, and its cooling balance
            // Q_c_b_a supplies the internal temperature on the far side. If there is no neighbour,
            // or it has no Q_c_b_a yet, the method returns before writing anything. The element
            // then adds nothing and its series keep whatever they held, so the neighbour's balance
            // has to exist before this zone is processed.
            P2ResultsParameterConstructionElement lCompResParameter = pCE.ResultsParameter;
            // lCompResCE holds the element alone and lCompResCEA the element together with its
            // fenestration systems. The opaque value is written to both, and the fenestration loop
            // then adds each system's share only to lCompResCEA, so it ends up as the element plus
            // all its systems.
            P2ResultsTransmissionAndSolar lCompResCE = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEA = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            P2ResultsParameterFenestrationSystem lCompResFSCompRes = null;
            P2ResultsTransmissionAndSolar lCompResFS = null;
            P0Zone lAdjacentZone = pCE.GetAdjacentZone(pZone.strObjectID);
            if (lAdjacentZone == null) {
                return;
            }
            P2NetEnergyAnnual lQ_A_B_A = lAdjacentZone.P2Results.Q_c_b_a;
            if (lAdjacentZone.P2Results.Q_c_b_a == null) {
                return;
            }
            float[] lDeltaTheta = new float[12];
            for (short i = 0; i < 12; i++) {
                P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                // A positive difference means this zone is warmer than its neighbour, and the
                // amount counts as a sink. For ftheta_i 26 here and 22 next door the scaled
                // difference is 4 × 0.024 = 0.096, and a Cooling coefficient of 30 adds 2.88 to
                // the sink fQ_T_z.
                lDeltaTheta[i] = (lCompRes.ftheta_i - lQ_A_B_A.Q_b_mth[i].Q_b_nutz.ftheta_i)
                                 * 0.024f;
                float lCurrentOpaqueTransmission = lCompResCE.Cooling.fValue *
                                                   lDeltaTheta[i];
                if (lDeltaTheta[i] > 0) {
                    lCompRes.Q_sink.Q_T.fQ_T_z +=
                        lCurrentOpaqueTransmission;
                }
                else {
                    lCompRes.Q_source.Q_T.fQ_T_z -=
                        lCurrentOpaqueTransmission;
                }
                // These four series entries are assigned with =, so each run starts them afresh
                // from the opaque value; the fenestration and Q_b_we steps below add on top.
                lCompResCE.Cooling.Q_T[i] = lCurrentOpaqueTransmission;
                lCompResCE.Cooling.Q_T_op[i] = lCurrentOpaqueTransmission;
                lCompResCEA.Cooling.Q_T[i] = lCurrentOpaqueTransmission;
                lCompResCEA.Cooling.Q_T_op[i] = lCurrentOpaqueTransmission;
            }
            // Each system uses its own coefficient with the same lDeltaTheta, so this loop must
            // run before lDeltaTheta is overwritten with the Q_b_we differences further down. With
            // a system coefficient of 5 and the 0.096 above, 0.48 goes to the zone sink, to the
            // system's series and to lCompResCEA, which then holds 2.88 + 0.48 = 3.36 for that
            // entry.
            foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                lCompResFSCompRes = lFS.ResultsParameter;
                lCompResFS = lFS.GetResultsForFs(pZone.strObjectID);
                for (short j = 0; j < 12; j++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_nutz;
                    float lCurrentOpaqueTransmission = lCompResFS.Cooling.fValue * lDeltaTheta[j];
                    if (lDeltaTheta[j] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_z +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_z -=
                            lCurrentOpaqueTransmission;
                    }
                    // The system's series are added to with +=, so they grow on top of whatever
                    // they already held; only the second-iteration path of the unconditioned
                    // routines resets them.
                    lCompResFS.Cooling.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResFS.Cooling.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                }
                // A system's totals are summed once all twelve of its entries are in, before the
                // loop moves to the next system.
                lCompResFS.Cooling.Q_T.AddUp();
                lCompResFS.Cooling.Q_T_op.AddUp();
            }
            // For non-operating periods the same sequence repeats with both zones' Q_b_we
            // temperatures. Q_T receives each amount on top of the opaque part, while Q_T_we
            // collects it separately, so an element's Q_T entry ends up as its Q_T_op plus its
            // Q_T_we.
            if (pZone.bHasNonOperatingTimes) {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                    lDeltaTheta[i] = (lCompRes.ftheta_i - lQ_A_B_A.Q_b_mth[i].Q_b_we.ftheta_i)
                                     * 0.024f;
                    float lCurrentOpaqueTransmission = lCompResCE.Cooling.fValue *
                                                       lDeltaTheta[i];
                    if (lDeltaTheta[i] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_z +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_z -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Cooling.Q_T[i] += lCurrentOpaqueTransmission;
                    lCompResCE.Cooling.Q_T_we[i] += lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T[i] += lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T_we[i] += lCurrentOpaqueTransmission;
                }
                // Fenestration systems are charged again for Q_b_we with the newly overwritten
                // lDeltaTheta, feeding the systems' Q_T and Q_T_we and the combined series.
                foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                    lCompResFS = lFS.GetResultsForFs(pZone.strObjectID);
                    for (short j = 0; j < 12; j++) {
                        P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_we;
                        float lCurrentOpaqueTransmission = lCompResFS.Cooling.fValue *
                                                           lDeltaTheta[j];
                        if (lDeltaTheta[j] > 0) {
                            lCompRes.Q_sink.Q_T.fQ_T_z +=
                                lCurrentOpaqueTransmission;
                        }
                        else {
                            lCompRes.Q_source.Q_T.fQ_T_z -=
                                lCurrentOpaqueTransmission;
                        }
                        lCompResFS.Cooling.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResFS.Cooling.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Cooling.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Cooling.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResFS.Cooling.Q_T.AddUp();
                    lCompResFS.Cooling.Q_T_we.AddUp();
                }
                // The element and combined series are totalled after both the operating and the
                // non-operating contributions are in.
                lCompResCE.Cooling.Q_T.AddUp();
                lCompResCE.Cooling.Q_T_op.AddUp();
                lCompResCE.Cooling.Q_T_we.AddUp();

                lCompResCEA.Cooling.Q_T.AddUp();
                lCompResCEA.Cooling.Q_T_op.AddUp();
                lCompResCEA.Cooling.Q_T_we.AddUp();
            }
        }
        /// <summary>
        /// Case Cooling for constructionelements between a zone and a adjacent room (ambient without fx)
        /// </summary>
        /// <param name="pBuild"></param>
        /// <param name="pZone"></param>
        /// <param name="pQ_b_a"></param>
        /// <param name="pCE"></param>
        private void CalculateSinksAndSourcesTransmissionCEForCaseCooling_ZoneOutside(DIN18599Building pBuild, P0Zone pZone, P2NetEnergyAnnual pQ_b_a, 
            P0ConstructionElement pCE) {
            // Here the far side is the outside air: the climatic zone's outside temperature for
            // each entry replaces a neighbour's temperature, and amounts go to fQ_T_e. No other
            // zone is needed, so there is no early return.
            P2ResultsTransmissionAndSolar lCompResCE = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEA = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResFS = null;
            float[] lDeltaTheta = new float[12];
            for (short i = 0; i < 12; i++) {
                P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                // For ftheta_i 26 and outside 30 the scaled difference is -4 × 0.024 = -0.096. A
                // Cooling coefficient of 50 gives -4.8, which the -= below turns into 4.8 added to
                // the source fQ_T_e.
                lDeltaTheta[i] = (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                 * 0.024f;
                float lCurrentOpaqueTransmission = lCompResCE.Cooling.fValue *
                                                   lDeltaTheta[i];
                if (lDeltaTheta[i] > 0) {
                    lCompRes.Q_sink.Q_T.fQ_T_e +=
                        lCurrentOpaqueTransmission;
                }
                else {
                    lCompRes.Q_source.Q_T.fQ_T_e -=
                        lCurrentOpaqueTransmission;
                }
                lCompResCE.Cooling.Q_T[i] = lCurrentOpaqueTransmission;
                lCompResCE.Cooling.Q_T_op[i] = lCurrentOpaqueTransmission;
                lCompResCEA.Cooling.Q_T[i] = lCurrentOpaqueTransmission;
                lCompResCEA.Cooling.Q_T_op[i] = lCurrentOpaqueTransmission;
            }
            // Every fenestration system in the element is charged with its own coefficient and the
            // same scaled differences, adding into its own series and into lCompResCEA.
            foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                lCompResFS = lFS.GetResultsForFs(pZone.strObjectID);
                for (short j = 0; j < 12; j++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_nutz;
                    float lCurrentOpaqueTransmission = lCompResFS.Cooling.fValue * lDeltaTheta[j];
                    if (lDeltaTheta[j] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_e +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_e -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResFS.Cooling.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResFS.Cooling.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                }
                lCompResFS.Cooling.Q_T.AddUp();
                lCompResFS.Cooling.Q_T_op.AddUp();
            }
            // The Q_b_we part is computed only for zones with non-operating times. lDeltaTheta is
            // overwritten with the Q_b_we temperatures, which is why the operating fenestration
            // loop above must finish first.
            if (pZone.bHasNonOperatingTimes) {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                    lDeltaTheta[i] = (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                     * 0.024f;
                    float lCurrentOpaqueTransmission = lCompResCE.Cooling.fValue *
                                                       lDeltaTheta[i];
                    if (lDeltaTheta[i] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_e +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_e -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Cooling.Q_T[i] += lCurrentOpaqueTransmission;
                    lCompResCE.Cooling.Q_T_we[i] += lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T[i] += lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T_we[i] += lCurrentOpaqueTransmission;
                }
                // A second fenestration pass books the non-operating amounts into each system's
                // Q_T and Q_T_we and into the combined series, then totals each system.
                foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                    lCompResFS = lFS.GetResultsForFs(pZone.strObjectID);
                    for (short j = 0; j < 12; j++) {
                        P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_we;
                        float lCurrentOpaqueTransmission = lCompResFS.Cooling.fValue *
                                                           lDeltaTheta[j];
                        if (lDeltaTheta[j] > 0) {
                            lCompRes.Q_sink.Q_T.fQ_T_e +=
                                lCurrentOpaqueTransmission;
                        }
                        else {
                            lCompRes.Q_source.Q_T.fQ_T_e -=
                                lCurrentOpaqueTransmission;
                        }
                        lCompResFS.Cooling.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResFS.Cooling.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Cooling.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Cooling.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResFS.Cooling.Q_T.AddUp();
                    lCompResFS.Cooling.Q_T_we.AddUp();
                }
                // The element and combined totals are summed last, once every opaque, fenestration
                // and non-operating amount has been added.
                lCompResCE.Cooling.Q_T.AddUp();
                lCompResCE.Cooling.Q_T_op.AddUp();
                lCompResCE.Cooling.Q_T_we.AddUp();

                lCompResCEA.Cooling.Q_T.AddUp();
                lCompResCEA.Cooling.Q_T_op.AddUp();
                lCompResCEA.Cooling.Q_T_we.AddUp();
            }
        }
        /// <summary>
        /// Case Cooling for Thermal Bridges
        /// </summary>
        /// <param name="pBuild"></param>
        /// <param name="pZone"></param>
        /// <param name="pQ_b_a"></param>
        private void CalculateSinksAndSourcesTransmissionThermalBridgesForCaseCooling(DIN18599Building pBuild, P0Zone pZone, P2NetEnergyAnnual pQ_b_a) {
            // lH_T_c holds only the thermal-bridge part fH_T_WB of the cooling coefficient, not
            // the zone total. Otherwise the computation matches the heating thermal-bridge
            // routine, with fQ_T_WB as the target part.
            float[] lDeltaTheta = new float[12];
            float lH_T_c = pZone.P2Results.H_T_c.fH_T_WB;
            for (short i = 0; i < 12; i++) {
                P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                lDeltaTheta[i] = (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                 * 0.024f;
                float lCurrentTB = lH_T_c * lDeltaTheta[i];
                // For fH_T_WB 8, ftheta_i 24 and outside 29 the product is 8 × -5 × 0.024 = -0.96,
                // which adds 0.96 to the source fQ_T_WB.
                if (lDeltaTheta[i] > 0) {
                    lCompRes.Q_sink.Q_T.fQ_T_WB +=
                        lCurrentTB;
                }
                else {
                    lCompRes.Q_source.Q_T.fQ_T_WB -=
                        lCurrentTB;
                }
            }
            // The cooling Q_b_we balance gets thermal bridges only for zones with non-operating
            // times, using the same fH_T_WB with Q_b_we internal temperatures.
            if (pZone.bHasNonOperatingTimes) {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                    lDeltaTheta[i] = (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                     * 0.024f;
                    float lCurrentTB = lH_T_c * lDeltaTheta[i];
                    if (lDeltaTheta[i] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_WB +=
                            lCurrentTB;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_WB -=
                            lCurrentTB;
                    }
                }
            }
        }
        /// <summary>
        /// Case Cooling for constructionelements between a zone and a adjacent room (unconditioned room, without fx)
        /// </summary>
        /// <param name="pBuild"></param>
        /// <param name="pZone"></param>
        /// <param name="pQ_b_a"></param>
        /// <param name="pCE"></param>
        /// <param name="pSecondIteration"></param>
        private void CalculateSinksAndSourcesTransmissionCEForCaseCooling_ZoneUnconditionedZone(DIN18599Building pBuild, P0Zone pZone, P2NetEnergyAnnual pQ_b_a,
            P0ConstructionElement pCE, bool pSecondIteration) {
            // The neighbour across an Unconditioned element supplies its own temperature series.
            // Both result objects are fetched before the neighbour checks, but nothing is written
            // until those checks pass.
            P2ResultsTransmissionAndSolar lCompResCE = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEA = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResFS = null;
            // A missing neighbour ends the method before any reset or write. In a later iteration
            // the element then contributes nothing to the fQ_T_u that the caller has just zeroed.
            P0Zone lUnconditionedZone = pCE.GetAdjacentZone(pZone.strObjectID);
            if (lUnconditionedZone == null) {
                return;
            }
            if (lUnconditionedZone.P2Results.Theta_u_h == null) {
                return; // to temporary try to fix to KNOWN error "Temperatur der Heizperiode zu berechnen"
            }
            float[] lDeltaTheta = new float[12];
            // pSecondIteration clears the element, combined and fenestration series first, because
            // the fenestration and Q_b_we steps add with += and would otherwise stack on the
            // previous iteration's values. The zone's fQ_T_u was already zeroed by the
            // second-iteration caller, so only the series need clearing here.
            if (pSecondIteration) {
                lCompResCE.Cooling.Q_T.Reset();
                lCompResCE.Cooling.Q_T_op.Reset();
                lCompResCE.Cooling.Q_T_we.Reset();
                lCompResCEA.Cooling.Q_T.Reset();
                lCompResCEA.Cooling.Q_T_op.Reset();
                lCompResCEA.Cooling.Q_T_we.Reset();
                foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                    lCompResFS = lFS.GetResultsForFs(pZone.strObjectID);
                    lCompResFS.Cooling.Q_T.Reset();
                    lCompResFS.Cooling.Q_T_op.Reset();
                    lCompResFS.Cooling.Q_T_we.Reset();
                }
            }
            for (short i = 0; i < 12; i++) {
                P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                // The difference uses the unconditioned zone's theta_u_c value for the same entry:
                // 26 inside and 24 there give 2 × 0.024 = 0.048, and a coefficient of 40 adds 1.92
                // to the sink fQ_T_u.
                lDeltaTheta[i] = (lCompRes.ftheta_i - lUnconditionedZone.P2Results.Theta_u_c.theta_u_c[i].fValue)
                                 * 0.024f;
                float lCurrentOpaqueTransmission = lCompResCE.Cooling.fValue *
                                                   lDeltaTheta[i];
                if (lDeltaTheta[i] > 0) {
                    lCompRes.Q_sink.Q_T.fQ_T_u +=
                        lCurrentOpaqueTransmission;
                }
                else {
                    lCompRes.Q_source.Q_T.fQ_T_u -=
                        lCurrentOpaqueTransmission;
                }
                lCompResCE.Cooling.Q_T[i] = lCurrentOpaqueTransmission;
                lCompResCE.Cooling.Q_T_op[i] = lCurrentOpaqueTransmission;
                lCompResCEA.Cooling.Q_T[i] = lCurrentOpaqueTransmission;
                lCompResCEA.Cooling.Q_T_op[i] = lCurrentOpaqueTransmission;
            }
            // Fenestration systems in an element facing an unconditioned zone are charged against
            // the same temperature difference, each with its own coefficient, and their shares are
            // added to lCompResCEA.
            foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                lCompResFS = lFS.GetResultsForFs(pZone.strObjectID);
                for (short j = 0; j < 12; j++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_nutz;
                    float lCurrentOpaqueTransmission = lCompResFS.Cooling.fValue *
                                                       lDeltaTheta[j];
                    if (lDeltaTheta[j] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_u +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_u -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResFS.Cooling.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResFS.Cooling.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                }
                lCompResFS.Cooling.Q_T.AddUp();
                lCompResFS.Cooling.Q_T_op.AddUp();
            }
            // The non-operating pass also compares against theta_u_c. The unconditioned zone
            // offers one series here, used for both the operating and the non-operating balance.
            if (pZone.bHasNonOperatingTimes) {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                    lDeltaTheta[i] = (lCompRes.ftheta_i - lUnconditionedZone.P2Results.Theta_u_c.theta_u_c[i].fValue)
                                     * 0.024f;
                    float lCurrentOpaqueTransmission = lCompResCE.Cooling.fValue *
                                                       lDeltaTheta[i];
                    if (lDeltaTheta[i] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_u +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_u -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Cooling.Q_T[i] += lCurrentOpaqueTransmission;
                    lCompResCE.Cooling.Q_T_we[i] += lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T[i] += lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T_we[i] += lCurrentOpaqueTransmission;
                }
                foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                    lCompResFS = lFS.GetResultsForFs(pZone.strObjectID);
                    for (short j = 0; j < 12; j++) {
                        P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_we;
                        float lCurrentOpaqueTransmission = lCompResFS.Cooling.fValue *
                                                           lDeltaTheta[j];
                        if (lDeltaTheta[j] > 0) {
                            lCompRes.Q_sink.Q_T.fQ_T_u +=
                                lCurrentOpaqueTransmission;
                        }
                        else {
                            lCompRes.Q_source.Q_T.fQ_T_u -=
                                lCurrentOpaqueTransmission;
                        }
                        lCompResFS.Cooling.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResFS.Cooling.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Cooling.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Cooling.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResFS.Cooling.Q_T.AddUp();
                    lCompResFS.Cooling.Q_T_we.AddUp();
                }
                lCompResCE.Cooling.Q_T.AddUp();
                lCompResCE.Cooling.Q_T_op.AddUp();
                lCompResCE.Cooling.Q_T_we.AddUp();

                lCompResCEA.Cooling.Q_T.AddUp();
                lCompResCEA.Cooling.Q_T_op.AddUp();
                lCompResCEA.Cooling.Q_T_we.AddUp();
            }
        }


        /// <summary>
        /// Case Cooling for constructionelements between a zone and the ground (without fx)
        /// </summary>
        /// <param name="pBuild"></param>
        /// <param name="pZone"></param>
        /// <param name="pQ_b_a"></param>
        /// <param name="pCE"></param>
        private void CalculateSinksAndSourcesTransmissionCEForCaseCooling_ZoneGround(DIN18599Building pBuild, P0Zone pZone, P2NetEnergyAnnual pQ_b_a, 
            P0ConstructionElement pCE, bool pForEnEV09) {
            // The ground routine has no fenestration loop, so the element and combined series
            // receive identical amounts.
            P2ResultsTransmissionAndSolar lCompResCE = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEA = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            float[] lTEMPDeltaTheta = new float[12];
            // lHeatTransferToGround starts as the element's own ground properties and is swapped
            // for the reference-building variant only when pForEnEV09 is set and the building is a
            // reference building. It is read only in the high-loss branch below.
            P2HeatTransmissionCoefficientDIN13370 lHeatTransferToGround = pCE.HeatTransferToGroundProperty;
            if (pForEnEV09 && pBuild.IsReferenceBuilding) {
                // Siehe DIN/TS 18599-2:2018-09 Kap. 11.2.2 (5)
                lHeatTransferToGround = pCE.HeatTransferToGroundProperty_ReferenceBuilding;
            }
            // With bHasHighLosses the amount is the entry's Phi_m_cooling value times 0.024, with
            // no coefficient and no temperature difference. A value of 50 gives 1.2 added to the
            // sink fQ_T_s, and -50 gives 1.2 added to the source.
            if (pCE.DIN13370Ground.bHasHighLosses) {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                    lTEMPDeltaTheta[i] = lHeatTransferToGround.Phi_m_cooling[i] * 0.024f;
                    float lCurrentOpaqueTransmission = lTEMPDeltaTheta[i];
                    if (lTEMPDeltaTheta[i] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_s +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_s -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Cooling.Q_T[i] = lCurrentOpaqueTransmission;
                    lCompResCE.Cooling.Q_T_op[i] = lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T[i] = lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T_op[i] = lCurrentOpaqueTransmission;
                }
                // The non-operating pass in the high-loss branch adds its amounts to Q_T and
                // Q_T_we of the element and combined series, and the totals follow.
                if (pZone.bHasNonOperatingTimes) {
                    for (short i = 0; i < 12; i++) {
                        P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                        lTEMPDeltaTheta[i] = lHeatTransferToGround.Phi_m_cooling[i] * 0.024f;
                        float lCurrentOpaqueTransmission = lTEMPDeltaTheta[i];
                        if (lTEMPDeltaTheta[i] > 0) {
                            lCompRes.Q_sink.Q_T.fQ_T_s +=
                                lCurrentOpaqueTransmission;
                        }
                        else {
                            lCompRes.Q_source.Q_T.fQ_T_s -=
                                lCurrentOpaqueTransmission;
                        }
                        lCompResCE.Cooling.Q_T[i] +=
                            lCurrentOpaqueTransmission;
                        lCompResCE.Cooling.Q_T_we[i] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Cooling.Q_T[i] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Cooling.Q_T_we[i] +=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Cooling.Q_T.AddUp();
                    lCompResCE.Cooling.Q_T_op.AddUp();
                    lCompResCE.Cooling.Q_T_we.AddUp();

                    lCompResCEA.Cooling.Q_T.AddUp();
                    lCompResCEA.Cooling.Q_T_op.AddUp();
                    lCompResCEA.Cooling.Q_T_we.AddUp();
                }
            }
            else {
                // Without high losses, the element coefficient multiplies the inside-outside
                // difference, as for an outside wall, but the amount is booked into fQ_T_s rather
                // than fQ_T_e. For a coefficient of 20, 26 inside and 14 outside: 20 × 12 × 0.024
                // = 5.76 to the sink.
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                    lTEMPDeltaTheta[i] = (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                        * 0.024f;
                    float lCurrentOpaqueTransmission = lCompResCE.Cooling.fValue *
                                                       lTEMPDeltaTheta[i];
                    if (lTEMPDeltaTheta[i] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_s +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_s -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Cooling.Q_T[i] = lCurrentOpaqueTransmission;
                    lCompResCE.Cooling.Q_T_op[i] = lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T[i] = lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T_op[i] = lCurrentOpaqueTransmission;
                }
                // Q_b_we repeats this with its own internal temperature, only for zones with
                // non-operating times.
                if (pZone.bHasNonOperatingTimes) {
                    for (short i = 0; i < 12; i++) {
                        P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                        lTEMPDeltaTheta[i] = (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                            * 0.024f;
                        float lCurrentOpaqueTransmission = lCompResCE.Cooling.fValue *
                                                           lTEMPDeltaTheta[i];
                        if (lTEMPDeltaTheta[i] > 0) {
                            lCompRes.Q_sink.Q_T.fQ_T_s +=
                                lCurrentOpaqueTransmission;
                        }
                        else {
                            lCompRes.Q_source.Q_T.fQ_T_s -=
                                lCurrentOpaqueTransmission;
                        }
                        lCompResCE.Cooling.Q_T[i] +=
                            lCurrentOpaqueTransmission;
                        lCompResCE.Cooling.Q_T_we[i] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Cooling.Q_T[i] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Cooling.Q_T_we[i] +=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Cooling.Q_T.AddUp();
                    lCompResCE.Cooling.Q_T_op.AddUp();
                    lCompResCE.Cooling.Q_T_we.AddUp();

                    lCompResCEA.Cooling.Q_T.AddUp();
                    lCompResCEA.Cooling.Q_T_op.AddUp();
                    lCompResCEA.Cooling.Q_T_we.AddUp();
                }
            }
        }





        /// <summary>
        /// Case Cooling for TransmissionElements with Fx between two zones
        /// </summary>
        /// <param name="pBuild"></param>
        /// <param name="pZone"></param>
        /// <param name="pQ_b_a"></param>
        /// <param name="pCE"></param>
        private void CalculateSinksAndSourcesTransmissionCEForCaseCooling_FX_ZoneZone(DIN18599Building pBuild, P0Zone pZone, P2NetEnergyAnnual pQ_b_a,
            P0ConstructionElement pCE) {
            // The Fx zone-to-zone routine computes like the non-Fx one. It uses the plain
            // difference to the neighbour's Q_c_b_a internal temperature, with no fFx factor, and
            // returns early in the same way when the neighbour or its balance is missing.
            P2ResultsTransmissionAndSolar lCompResCE = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEA = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResFS = null;
            P0Zone lAdjacentZone = pCE.GetAdjacentZone(pZone.strObjectID);
            if (lAdjacentZone == null) {
                return;
            }
            P2NetEnergyAnnual lQ_A_B_A = lAdjacentZone.P2Results.Q_c_b_a;
            if (lAdjacentZone.P2Results.Q_c_b_a == null) {
                return;
            }
            float[] lDeltaTheta = new float[12];
            for (short i = 0; i < 12; i++) {
                P2ResultsSinksAndSources lCompResSAS = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                // For 25 here and 27 next door the scaled difference is -2 × 0.024 = -0.048; a
                // coefficient of 15 gives -0.72, which adds 0.72 to the source fQ_T_z.
                lDeltaTheta[i] = (lCompResSAS.ftheta_i - lQ_A_B_A.Q_b_mth[i].Q_b_nutz.ftheta_i)
                                 * 0.024f;
                float lCurrentOpaqueTransmission = lCompResCE.Cooling.fValue *
                                                   lDeltaTheta[i];
                if (lDeltaTheta[i] > 0) {
                    lCompResSAS.Q_sink.Q_T.fQ_T_z +=
                        lCurrentOpaqueTransmission;
                }
                else {
                    lCompResSAS.Q_source.Q_T.fQ_T_z -=
                        lCurrentOpaqueTransmission;
                }
                lCompResCE.Cooling.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCE.Cooling.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Cooling.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Cooling.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
            }
            // Each fenestration system reuses the scaled differences before they are overwritten
            // for Q_b_we, adding its share to its own series and to lCompResCEA.
            foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                lCompResFS = lFS.GetResultsForFs(pZone.strObjectID);
                for (short j = 0; j < 12; j++) {
                    P2ResultsSinksAndSources lCompResSAS = pQ_b_a.Q_b_mth[j].Q_b_nutz;
                    float lCurrentOpaqueTransmission = lCompResFS.Cooling.fValue *
                                                       lDeltaTheta[j];
                    if (lDeltaTheta[j] > 0) {
                        lCompResSAS.Q_sink.Q_T.fQ_T_z +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompResSAS.Q_source.Q_T.fQ_T_z -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResFS.Cooling.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResFS.Cooling.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                }
                lCompResFS.Cooling.Q_T.AddUp();
                lCompResFS.Cooling.Q_T_op.AddUp();
            }
            // For non-operating periods both zones' Q_b_we temperatures are compared, and the
            // amounts go to Q_T and Q_T_we.
            if (pZone.bHasNonOperatingTimes) {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompResSAS = pQ_b_a.Q_b_mth[i].Q_b_we;
                    lDeltaTheta[i] = (lCompResSAS.ftheta_i - lQ_A_B_A.Q_b_mth[i].Q_b_we.ftheta_i)
                                     * 0.024f;
                    float lCurrentOpaqueTransmission = lCompResCE.Cooling.fValue *
                                                       lDeltaTheta[i];
                    if (lDeltaTheta[i] > 0) {
                        lCompResSAS.Q_sink.Q_T.fQ_T_z +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompResSAS.Q_source.Q_T.fQ_T_z -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Cooling.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCE.Cooling.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                }
                foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                    lCompResFS = lFS.GetResultsForFs(pZone.strObjectID);
                    for (short j = 0; j < 12; j++) {
                        P2ResultsSinksAndSources lCompResSAS = pQ_b_a.Q_b_mth[j].Q_b_we;
                        float lCurrentOpaqueTransmission = lCompResFS.Cooling.fValue *
                                                           lDeltaTheta[j];
                        if (lDeltaTheta[j] > 0) {
                            lCompResSAS.Q_sink.Q_T.fQ_T_z +=
                                lCurrentOpaqueTransmission;
                        }
                        else {
                            lCompResSAS.Q_source.Q_T.fQ_T_z -=
                                lCurrentOpaqueTransmission;
                        }
                        lCompResFS.Cooling.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResFS.Cooling.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Cooling.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Cooling.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResFS.Cooling.Q_T.AddUp();
                    lCompResFS.Cooling.Q_T_we.AddUp();
                }
                lCompResCE.Cooling.Q_T.AddUp();
                lCompResCE.Cooling.Q_T_op.AddUp();
                lCompResCE.Cooling.Q_T_we.AddUp();

                lCompResCEA.Cooling.Q_T.AddUp();
                lCompResCEA.Cooling.Q_T_op.AddUp();
                lCompResCEA.Cooling.Q_T_we.AddUp();
            }
        }
        /// <summary>
        /// Declared virtual, so a derived calculator can replace it. As written, it uses the plain
        /// inside-outside difference without fFx and books into fQ_T_e, the same as the non-Fx
        /// outside routine.
        /// </summary>
        protected internal virtual void CalculateSinksAndSourcesTransmissionCEForCaseCooling_FX_ZoneOutside(DIN18599Building pBuild, P0Zone pZone,
            P2NetEnergyAnnual pQ_b_a, P0ConstructionElement pCE) {
            P2ResultsTransmissionAndSolar lCompResCE = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEA = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResFS = null;
            float[] lTEMPDeltaTheta = new float[12];
            for (short i = 0; i < 12; i++) {
                P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                // Worked case: ftheta_i 24 and outside 18 give 6 × 0.024 = 0.144, and a
                // coefficient of 35 adds 5.04 to the sink fQ_T_e.
                lTEMPDeltaTheta[i] = (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                 * 0.024f;
                float lCurrentOpaqueTransmission = lCompResCE.Cooling.fValue *
                                                   lTEMPDeltaTheta[i];
                if (lTEMPDeltaTheta[i] > 0) {
                    lCompRes.Q_sink.Q_T.fQ_T_e +=
                        lCurrentOpaqueTransmission;
                }
                else {
                    lCompRes.Q_source.Q_T.fQ_T_e -=
                        lCurrentOpaqueTransmission;
                }
                lCompResCE.Cooling.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCE.Cooling.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Cooling.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Cooling.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
            }
            foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                lCompResFS = lFS.GetResultsForFs(pZone.strObjectID);
                for (short j = 0; j < 12; j++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_nutz;
                    float lCurrentOpaqueTransmission = lCompResFS.Cooling.fValue *
                                                       lTEMPDeltaTheta[j];
                    if (lTEMPDeltaTheta[j] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_e +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_e -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResFS.Cooling.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResFS.Cooling.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                }
                lCompResFS.Cooling.Q_T.AddUp();
                lCompResFS.Cooling.Q_T_op.AddUp();
            }
            // Q_b_we is handled only for zones with non-operating times, with lTEMPDeltaTheta
            // overwritten from Q_b_we temperatures after the operating fenestration loop has
            // finished.
            if (pZone.bHasNonOperatingTimes) {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                    lTEMPDeltaTheta[i] = (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                     * 0.024f;
                    float lCurrentOpaqueTransmission = lCompResCE.Cooling.fValue *
                                                       lTEMPDeltaTheta[i];
                    if (lTEMPDeltaTheta[i] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_e +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_e -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Cooling.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCE.Cooling.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                }
                foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                    lCompResFS = lFS.GetResultsForFs(pZone.strObjectID);
                    for (short j = 0; j < 12; j++) {
                        P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_we;
                        float lCurrentOpaqueTransmission = lCompResFS.Cooling.fValue *
                                                           lTEMPDeltaTheta[j];
                        if (lTEMPDeltaTheta[j] > 0) {
                            lCompRes.Q_sink.Q_T.fQ_T_e +=
                                lCurrentOpaqueTransmission;
                        }
                        else {
                            lCompRes.Q_source.Q_T.fQ_T_e -=
                                lCurrentOpaqueTransmission;
                        }
                        lCompResFS.Cooling.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResFS.Cooling.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Cooling.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Cooling.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResFS.Cooling.Q_T.AddUp();
                    lCompResFS.Cooling.Q_T_we.AddUp();
                }
                lCompResCE.Cooling.Q_T.AddUp();
                lCompResCE.Cooling.Q_T_op.AddUp();
                lCompResCE.Cooling.Q_T_we.AddUp();

                lCompResCEA.Cooling.Q_T.AddUp();
                lCompResCEA.Cooling.Q_T_op.AddUp();
                lCompResCEA.Cooling.Q_T_we.AddUp();
            }
        }
        /// <summary>
        /// No neighbour is consulted: fFx scales the inside-outside difference instead. Without a
        /// lookup, this routine also has no early return and always writes its series.
        /// </summary>
        protected internal virtual void CalculateSinksAndSourcesTransmissionCEForCaseCooling_FX_ZoneUnconditionedZone(DIN18599Building pBuild, P0Zone pZone,
            P2NetEnergyAnnual pQ_b_a, P0ConstructionElement pCE, bool pSecondIteration) {
            P2ResultsTransmissionAndSolar lCompResCE = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEA = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResFS = null;
            float[] lTEMPDeltaTheta = new float[12];
            // Resetting first matters for the same reason as in the non-Fx routine: several series
            // below are filled with +=, and a later iteration would otherwise add to the previous
            // iteration's values.
            if (pSecondIteration) {
                lCompResCE.Cooling.Q_T.Reset();
                lCompResCE.Cooling.Q_T_op.Reset();
                lCompResCE.Cooling.Q_T_we.Reset();
                lCompResCEA.Cooling.Q_T.Reset();
                lCompResCEA.Cooling.Q_T_op.Reset();
                lCompResCEA.Cooling.Q_T_we.Reset();
                foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                    lCompResFS = lFS.GetResultsForFs(pZone.strObjectID);
                    lCompResFS.Cooling.Q_T.Reset();
                    lCompResFS.Cooling.Q_T_op.Reset();
                    lCompResFS.Cooling.Q_T_we.Reset();
                }
            }
            for (short i = 0; i < 12; i++) {
                P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                // With fFx 0.5, 26 inside and 30 outside, the scaled difference is 0.5 × -4 ×
                // 0.024 = -0.048. A coefficient of 40 then adds 1.92 to the source fQ_T_u; an fFx
                // of 0 would make every amount 0.
                lTEMPDeltaTheta[i] = pCE.ResultsParameter.fFx * (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                     * 0.024f;
                float lCurrentOpaqueTransmission = lCompResCE.Cooling.fValue *
                                                   lTEMPDeltaTheta[i];
                if (lTEMPDeltaTheta[i] > 0) {
                    lCompRes.Q_sink.Q_T.fQ_T_u +=
                        lCurrentOpaqueTransmission;
                }
                else {
                    lCompRes.Q_source.Q_T.fQ_T_u -=
                        lCurrentOpaqueTransmission;
                }
                lCompResCE.Cooling.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCE.Cooling.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Cooling.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Cooling.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
            }
            // Fenestration systems share the fFx-scaled difference and add to their own series and
            // to lCompResCEA.
            foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                lCompResFS = lFS.GetResultsForFs(pZone.strObjectID);
                for (short j = 0; j < 12; j++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_nutz;
                    float lCurrentOpaqueTransmission = lCompResFS.Cooling.fValue *
                                                       lTEMPDeltaTheta[j];
                    if (lTEMPDeltaTheta[j] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_u +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_u -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResFS.Cooling.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResFS.Cooling.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                }
                lCompResFS.Cooling.Q_T.AddUp();
                lCompResFS.Cooling.Q_T_op.AddUp();
            }
            // The non-operating pass repeats the fFx scaling with Q_b_we temperatures and feeds
            // fQ_T_u of Q_b_we.
            if (pZone.bHasNonOperatingTimes) {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                    lTEMPDeltaTheta[i] = pCE.ResultsParameter.fFx * (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                     * 0.024f;
                    float lCurrentOpaqueTransmission = lCompResCE.Cooling.fValue *
                                                       lTEMPDeltaTheta[i];
                    if (lTEMPDeltaTheta[i] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_u +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_u -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Cooling.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCE.Cooling.Q_T_we[i] =
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T_we[i] =
                        lCurrentOpaqueTransmission;
                }
                foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                    lCompResFS = lFS.GetResultsForFs(pZone.strObjectID);
                    for (short j = 0; j < 12; j++) {
                        P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_we;
                        float lCurrentOpaqueTransmission = lCompResFS.Cooling.fValue *
                                                           lTEMPDeltaTheta[j];
                        if (lTEMPDeltaTheta[j] > 0) {
                            lCompRes.Q_sink.Q_T.fQ_T_u +=
                                lCurrentOpaqueTransmission;
                        }
                        else {
                            lCompRes.Q_source.Q_T.fQ_T_u -=
                                lCurrentOpaqueTransmission;
                        }
                        lCompResFS.Cooling.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResFS.Cooling.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Cooling.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Cooling.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResFS.Cooling.Q_T.AddUp();
                    lCompResFS.Cooling.Q_T_we.AddUp();
                }
                lCompResCE.Cooling.Q_T.AddUp();
                lCompResCE.Cooling.Q_T_op.AddUp();
                lCompResCE.Cooling.Q_T_we.AddUp();

                lCompResCEA.Cooling.Q_T.AddUp();
                lCompResCEA.Cooling.Q_T_op.AddUp();
                lCompResCEA.Cooling.Q_T_we.AddUp();
            }
        }
        /// <summary>
        /// Ground elements with Fx use fFx times the inside-outside difference, without the
        /// high-loss branch or the reference-building ground properties of the non-Fx routine, and
        /// without a fenestration loop.
        /// </summary>
        protected internal virtual void CalculateSinksAndSourcesTransmissionCEForCaseCooling_FX_ZoneGround(DIN18599Building pBuild, P0Zone pZone,
            P2NetEnergyAnnual pQ_b_a, P0ConstructionElement pCE) {
            P2ResultsParameterConstructionElement lCompRes = pCE.ResultsParameter;
            P2ResultsTransmissionAndSolar lCompResCE = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEA = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            float[] lTEMPDeltaTheta = new float[12];
            for (short i = 0; i < 12; i++) {
                P2ResultsSinksAndSources lCompResSAS = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                // Example: fFx 0.6, 24 inside and 30 outside give 0.6 × -6 × 0.024 = -0.0864. A
                // coefficient of 20 gives -1.728, which adds 1.728 to the source fQ_T_s.
                lTEMPDeltaTheta[i] = lCompRes.fFx * (lCompResSAS.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                 * 0.024f;
                float lCurrentOpaqueTransmission = lCompResCE.Cooling.fValue *
                                                   lTEMPDeltaTheta[i];
                if (lTEMPDeltaTheta[i] > 0) {
                    lCompResSAS.Q_sink.Q_T.fQ_T_s +=
                        lCurrentOpaqueTransmission;
                }
                else {
                    lCompResSAS.Q_source.Q_T.fQ_T_s -=
                        lCurrentOpaqueTransmission;
                }
                lCompResCE.Cooling.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCE.Cooling.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Cooling.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Cooling.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
            }
            // The non-operating pass applies the same fFx with Q_b_we temperatures and adds to Q_T
            // and Q_T_we; the totals follow.
            if (pZone.bHasNonOperatingTimes) {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompResSAS = pQ_b_a.Q_b_mth[i].Q_b_we;
                    lTEMPDeltaTheta[i] = lCompRes.fFx * (lCompResSAS.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                         * 0.024f;
                    float lCurrentOpaqueTransmission = lCompResCE.Cooling.fValue *
                                                       lTEMPDeltaTheta[i];
                    if (lTEMPDeltaTheta[i] > 0) {
                        lCompResSAS.Q_sink.Q_T.fQ_T_s +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompResSAS.Q_source.Q_T.fQ_T_s -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Cooling.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCE.Cooling.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Cooling.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                }
                lCompResCE.Cooling.Q_T.AddUp();
                lCompResCE.Cooling.Q_T_op.AddUp();
                lCompResCE.Cooling.Q_T_we.AddUp();

                lCompResCEA.Cooling.Q_T.AddUp();
                lCompResCEA.Cooling.Q_T_op.AddUp();
                lCompResCEA.Cooling.Q_T_we.AddUp();
            }
        }





        /// <summary>
        /// Heating counterpart of the cooling zone-to-zone routine: the neighbour's heating balance
        /// Q_h_b_a supplies the far-side temperature. The local names differ from the other
        /// routines. lCompResCE is the element alone, lCompResCEFS is the element with its
        /// fenestration systems, and lCompResCEA is reused to hold each fenestration system's own
        /// result.
        /// </summary>
        private void CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_ZoneZone(DIN18599Building pBuild, P0Zone pZone,
            P2NetEnergyAnnual pQ_b_a, P0ConstructionElement pCE) {
            P2ResultsSinksAndSources lCompResSAS = null;
            P2ResultsTransmissionAndSolar lCompResCEA = null;
            P0Zone lAdjacentZone = pCE.GetAdjacentZone(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCE = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEFS = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            // The two result lookups above run before this check; nothing is written if the
            // neighbour or its Q_h_b_a is missing.
            if (lAdjacentZone == null) {
                return;
            }
            P2NetEnergyAnnual lQ_AB_A = lAdjacentZone.P2Results.Q_h_b_a;
            if (lAdjacentZone.P2Results.Q_h_b_a == null) {
                return;
            }
            float[] lDeltaTheta = new float[12];
            for (short i = 0; i < 12; i++) {
                lCompResSAS = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                // For ftheta_i 20 here and 16 next door the scaled difference is 4 × 0.024 =
                // 0.096, and a Heating coefficient of 25 adds 2.4 to the sink fQ_T_z. With the
                // temperatures swapped, 2.4 is added to the source instead.
                lDeltaTheta[i] = (lCompResSAS.ftheta_i - lQ_AB_A.Q_b_mth[i].Q_b_nutz.ftheta_i)
                                 * 0.024f;
                float lCurrentOpaqueTransmission = lCompResCE.Heating.fValue *
                                                   lDeltaTheta[i];
                if (lDeltaTheta[i] > 0) {
                    lCompResSAS.Q_sink.Q_T.fQ_T_z += lCurrentOpaqueTransmission;
                }
                else {
                    lCompResSAS.Q_source.Q_T.fQ_T_z -=
                        lCurrentOpaqueTransmission;
                }
                // Assignment restarts the element and combined series from the opaque value for
                // this entry; later steps add to them.
                lCompResCE.Heating.Q_T[i] = lCurrentOpaqueTransmission;
                lCompResCE.Heating.Q_T_op[i] = lCurrentOpaqueTransmission;
                lCompResCEFS.Heating.Q_T[i] = lCurrentOpaqueTransmission;
                lCompResCEFS.Heating.Q_T_op[i] = lCurrentOpaqueTransmission;
            }
            // Each fenestration system, held in lCompResCEA here, adds its share to its own series
            // and to lCompResCEFS, so the combined series becomes the element plus all its
            // systems.
            foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                lCompResCEA = lFS.GetResultsForFs(pZone.strObjectID);
                for (short j = 0; j < 12; j++) {
                    lCompResSAS = pQ_b_a.Q_b_mth[j].Q_b_nutz;
                    float lCurrentOpaqueTransmission = lCompResCEA.Heating.fValue *
                                                       lDeltaTheta[j];

                    if (lDeltaTheta[j] > 0) {
                        lCompResSAS.Q_sink.Q_T.fQ_T_z += lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompResSAS.Q_source.Q_T.fQ_T_z -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCEA.Heating.Q_T[j] += lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T_op[j] += lCurrentOpaqueTransmission;
                    lCompResCEFS.Heating.Q_T[j] += lCurrentOpaqueTransmission;
                    lCompResCEFS.Heating.Q_T_op[j] += lCurrentOpaqueTransmission;
                }
                lCompResCEA.Heating.Q_T.AddUp();
                lCompResCEA.Heating.Q_T_op.AddUp();
            }
            // The non-operating pass compares both zones' Q_b_we temperatures and writes to the
            // Q_T and Q_T_we series, which are totalled after the loops.
            if (pZone.bHasNonOperatingTimes) {
                for (short i = 0; i < 12; i++) {
                    lCompResSAS = pQ_b_a.Q_b_mth[i].Q_b_we;
                    lDeltaTheta[i] = (lCompResSAS.ftheta_i - lQ_AB_A.Q_b_mth[i].Q_b_we.ftheta_i)
                                     * 0.024f;
                    float lCurrentOpaqueTransmission = lCompResCE.Heating.fValue *
                                                       lDeltaTheta[i];
                    if (lDeltaTheta[i] > 0) {
                        lCompResSAS.Q_sink.Q_T.fQ_T_z += lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompResSAS.Q_source.Q_T.fQ_T_z -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Heating.Q_T[i] += lCurrentOpaqueTransmission;
                    lCompResCE.Heating.Q_T_we[i] += lCurrentOpaqueTransmission;
                    lCompResCEFS.Heating.Q_T[i] += lCurrentOpaqueTransmission;
                    lCompResCEFS.Heating.Q_T_we[i] += lCurrentOpaqueTransmission;
                }
                foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                    lCompResCEA = lFS.GetResultsForFs(pZone.strObjectID);
                    for (short j = 0; j < 12; j++) {
                        lCompResSAS = pQ_b_a.Q_b_mth[j].Q_b_we;
                        float lCurrentOpaqueTransmission = lCompResCEA.Heating.fValue *
                                                           lDeltaTheta[j];
                        if (lDeltaTheta[j] > 0) {
                            lCompResSAS.Q_sink.Q_T.fQ_T_z += lCurrentOpaqueTransmission;
                        }
                        else {
                            lCompResSAS.Q_source.Q_T.fQ_T_z -=
                                lCurrentOpaqueTransmission;
                        }
                        lCompResCEA.Heating.Q_T[j] += lCurrentOpaqueTransmission;
                        lCompResCEA.Heating.Q_T_we[j] += lCurrentOpaqueTransmission;
                        lCompResCEFS.Heating.Q_T[j] += lCurrentOpaqueTransmission;
                        lCompResCEFS.Heating.Q_T_we[j] += lCurrentOpaqueTransmission;
                    }
                    lCompResCEA.Heating.Q_T.AddUp();
                    lCompResCEA.Heating.Q_T_we.AddUp();
                }
                lCompResCE.Heating.Q_T.AddUp();
                lCompResCE.Heating.Q_T_op.AddUp();
                lCompResCE.Heating.Q_T_we.AddUp();
                lCompResCEFS.Heating.Q_T.AddUp();
                lCompResCEFS.Heating.Q_T_op.AddUp();
                lCompResCEFS.Heating.Q_T_we.AddUp();
            }
        }
        /// <summary>
        /// The heating outside routine puts the climatic outside temperature on the far side and
        /// books amounts into fQ_T_e. Here lCompResCEA is the combined element-plus-fenestration
        /// result and lCompResCEFS holds each fenestration system's own result.
        /// </summary>
        private void CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_ZoneOutside(DIN18599Building pBuild, P0Zone pZone,
            P2NetEnergyAnnual pQ_b_a, P0ConstructionElement pCE) {
            P2ResultsTransmissionAndSolar lCompResCE = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEA = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEFS = null;
            float[] lDeltaTheta = new float[12];
            for (short i = 0; i < 12; i++) {
                P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                // For ftheta_i 20 and outside -5 the scaled difference is 25 × 0.024 = 0.6, and a
                // Heating coefficient of 12 adds 7.2 to the sink fQ_T_e.
                lDeltaTheta[i] = (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                 * 0.024f;
                float lCurrentOpaqueTransmission = lCompResCE.Heating.fValue *
                                                   lDeltaTheta[i];
                if (lDeltaTheta[i] > 0) {
                    lCompRes.Q_sink.Q_T.fQ_T_e +=
                        lCurrentOpaqueTransmission;
                }
                else {
                    lCompRes.Q_source.Q_T.fQ_T_e -=
                        lCurrentOpaqueTransmission;
                }
                lCompResCE.Heating.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCE.Heating.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Heating.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Heating.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
            }
            // The fenestration loop must come before the Q_b_we pass, because that pass overwrites
            // lDeltaTheta.
            foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                lCompResCEFS = lFS.GetResultsForFs(pZone.strObjectID);
                for (short j = 0; j < 12; j++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_nutz;
                    float lCurrentOpaqueTransmission = lCompResCEFS.Heating.fValue *
                                                       lDeltaTheta[j];
                    if (lDeltaTheta[j] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_e +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_e -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCEFS.Heating.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEFS.Heating.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                }
                lCompResCEFS.Heating.Q_T.AddUp();
                lCompResCEFS.Heating.Q_T_op.AddUp();
            }
            // Only zones with non-operating times get Q_b_we amounts; these go to Q_T and Q_T_we
            // of the element, the combined result and each system.
            if (pZone.bHasNonOperatingTimes) {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                    lDeltaTheta[i] = (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                     * 0.024f;
                    float lCurrentOpaqueTransmission = lCompResCE.Heating.fValue *
                                                       lDeltaTheta[i];
                    if (lDeltaTheta[i] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_e +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_e -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Heating.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCE.Heating.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                }
                foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                    lCompResCEFS = lFS.GetResultsForFs(pZone.strObjectID);
                    for (short j = 0; j < 12; j++) {
                        P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_we;
                        float lCurrentOpaqueTransmission = lCompResCEFS.Heating.fValue *
                                                           lDeltaTheta[j];
                        if (lDeltaTheta[j] > 0) {
                            lCompRes.Q_sink.Q_T.fQ_T_e +=
                                lCurrentOpaqueTransmission;
                        }
                        else {
                            lCompRes.Q_source.Q_T.fQ_T_e -=
                                lCurrentOpaqueTransmission;
                        }
                        lCompResCEFS.Heating.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEFS.Heating.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Heating.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Heating.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCEFS.Heating.Q_T.AddUp();
                    lCompResCEFS.Heating.Q_T_we.AddUp();
                }
                lCompResCE.Heating.Q_T.AddUp();
                lCompResCE.Heating.Q_T_op.AddUp();
                lCompResCE.Heating.Q_T_we.AddUp();

                lCompResCEA.Heating.Q_T.AddUp();
                lCompResCEA.Heating.Q_T_op.AddUp();
                lCompResCEA.Heating.Q_T_we.AddUp();
            }
        }
        /// <summary>
        /// Heating counterpart of the unconditioned routine: the neighbour's Theta_u_h series gives
        /// the far-side temperature, and the method returns before any reset when the neighbour or
        /// that series is missing.
        /// </summary>
        private void CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_ZoneUnconditionedZone(DIN18599Building pBuild, P0Zone pZone,
            P2NetEnergyAnnual pQ_b_a, P0ConstructionElement pCE, bool pSecondIteration) {
            P2ResultsTransmissionAndSolar lCompResCE = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEA = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEFS = null;
            P0Zone lUnconditionedZone = pCE.GetAdjacentZone(pZone.strObjectID);
            if (lUnconditionedZone == null) {
                return;
            }
            if (lUnconditionedZone.P2Results.Theta_u_h == null) {
                return; // to temporary try to fix to KNOWN error "Temperatur der Heizperiode zu berechnen"
            }
            float[] lDeltaTheta = new float[12];
            // The reset lets the += steps below start from empty series in every iteration after
            // the first; in the first iteration the series are not cleared.
            if (pSecondIteration) {
                lCompResCE.Heating.Q_T.Reset();
                lCompResCE.Heating.Q_T_op.Reset();
                lCompResCE.Heating.Q_T_we.Reset();
                lCompResCEA.Heating.Q_T.Reset();
                lCompResCEA.Heating.Q_T_op.Reset();
                lCompResCEA.Heating.Q_T_we.Reset();
                foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                    lCompResCEFS = lFS.GetResultsForFs(pZone.strObjectID);
                    lCompResCEFS.Heating.Q_T.Reset();
                    lCompResCEFS.Heating.Q_T_op.Reset();
                    lCompResCEFS.Heating.Q_T_we.Reset();
                }
            }
            for (short i = 0; i < 12; i++) {
                P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                // 20 inside and 12 in the unconditioned zone give 8 × 0.024 = 0.192, and a
                // coefficient of 30 adds 5.76 to the sink fQ_T_u.
                lDeltaTheta[i] = (lCompRes.ftheta_i - lUnconditionedZone.P2Results.Theta_u_h.theta_u_h[i].fValue)
                                 * 0.024f;
                float lCurrentOpaqueTransmission = lCompResCE.Heating.fValue *
                                                   lDeltaTheta[i];
                if (lDeltaTheta[i] > 0) {
                    lCompRes.Q_sink.Q_T.fQ_T_u +=
                        lCurrentOpaqueTransmission;
                }
                else {
                    lCompRes.Q_source.Q_T.fQ_T_u -=
                        lCurrentOpaqueTransmission;
                }
                lCompResCE.Heating.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCE.Heating.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Heating.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Heating.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
            }
            // Fenestration systems share the same difference to the unconditioned zone and add to
            // their own series and to lCompResCEA.
            foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                lCompResCEFS = lFS.GetResultsForFs(pZone.strObjectID);
                for (short j = 0; j < 12; j++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_nutz;
                    float lCurrentOpaqueTransmission = lCompResCEFS.Heating.fValue *
                                                       lDeltaTheta[j];
                    if (lDeltaTheta[j] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_u +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_u -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCEFS.Heating.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEFS.Heating.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                }
                lCompResCEFS.Heating.Q_T.AddUp();
                lCompResCEFS.Heating.Q_T_op.AddUp();
            }
            // The non-operating pass reads the same theta_u_h series against the Q_b_we internal
            // temperature.
            if (pZone.bHasNonOperatingTimes) {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                    lDeltaTheta[i] = (lCompRes.ftheta_i - lUnconditionedZone.P2Results.Theta_u_h.theta_u_h[i].fValue)
                                     * 0.024f;
                    float lCurrentOpaqueTransmission = lCompResCE.Heating.fValue *
                                                       lDeltaTheta[i];
                    if (lDeltaTheta[i] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_u +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_u -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Heating.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCE.Heating.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                }
                foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                    lCompResCEFS = lFS.GetResultsForFs(pZone.strObjectID);
                    for (short j = 0; j < 12; j++) {
                        P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_we;
                        float lCurrentOpaqueTransmission = lCompResCEFS.Heating.fValue *
                                                           lDeltaTheta[j];
                        if (lDeltaTheta[j] > 0) {
                            lCompRes.Q_sink.Q_T.fQ_T_u +=
                                lCurrentOpaqueTransmission;
                        }
                        else {
                            lCompRes.Q_source.Q_T.fQ_T_u -=
                                lCurrentOpaqueTransmission;
                        }
                        lCompResCEFS.Heating.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEFS.Heating.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Heating.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Heating.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCEFS.Heating.Q_T.AddUp();
                    lCompResCEFS.Heating.Q_T_we.AddUp();
                }
                lCompResCE.Heating.Q_T.AddUp();
                lCompResCE.Heating.Q_T_op.AddUp();
                lCompResCE.Heating.Q_T_we.AddUp();

                lCompResCEA.Heating.Q_T.AddUp();
                lCompResCEA.Heating.Q_T_op.AddUp();
                lCompResCEA.Heating.Q_T_we.AddUp();
            }
        }
        /// <summary>
        /// Heating counterpart of the ground routine. The high-loss branch reads Phi_m_heating for
        /// Q_b_nutz and a separate Phi_m_heating_we series for Q_b_we.
        /// </summary>
        private void CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_ZoneGround(DIN18599Building pBuild, P0Zone pZone,
            P2NetEnergyAnnual pQ_b_a, P0ConstructionElement pCE, bool pForEnEV09) {
            P2ResultsTransmissionAndSolar lCompResCE = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEA = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            float[] lDeltaTheta = new float[12];
            // The reference-building ground properties replace the element's own only when
            // pForEnEV09 is set and the building is a reference building.
            P2HeatTransmissionCoefficientDIN13370 lHeatTransferToGround = pCE.HeatTransferToGroundProperty;
            if (pForEnEV09 && pBuild.IsReferenceBuilding) {
                // Siehe DIN/TS 18599-2:2018-09 Kap. 11.2.2 (5)
                lHeatTransferToGround = pCE.HeatTransferToGroundProperty_ReferenceBuilding;
            }
            if (pCE.DIN13370Ground.bHasHighLosses) {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                    // With high losses, Phi_m_heating of 40 gives 0.96 added to the sink fQ_T_s; a
                    // value of -40 adds 0.96 to the source.
                    lDeltaTheta[i] = lHeatTransferToGround.Phi_m_heating[i] *
                                     0.024f;
                    float lCurrentOpaqueTransmission = lDeltaTheta[i];
                    if (lDeltaTheta[i] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_s +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_s -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Heating.Q_T[i] = lCurrentOpaqueTransmission;
                    lCompResCE.Heating.Q_T_op[i] = lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T[i] = lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T_op[i] = lCurrentOpaqueTransmission;
                }
                // Q_b_we uses its own Phi_m_heating_we series and adds to Q_T and Q_T_we; the
                // totals are summed afterwards.
                if (pZone.bHasNonOperatingTimes) {
                    for (short i = 0; i < 12; i++) {
                        P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                        lDeltaTheta[i] = lHeatTransferToGround.Phi_m_heating_we[i] *
                                         0.024f;
                        float lCurrentOpaqueTransmission = lDeltaTheta[i];
                        if (lDeltaTheta[i] > 0) {
                            lCompRes.Q_sink.Q_T.fQ_T_s +=
                                lCurrentOpaqueTransmission;
                        }
                        else {
                            lCompRes.Q_source.Q_T.fQ_T_s -=
                                lCurrentOpaqueTransmission;
                        }
                        lCompResCE.Heating.Q_T[i] +=
                            lCurrentOpaqueTransmission;
                        lCompResCE.Heating.Q_T_we[i] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Heating.Q_T[i] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Heating.Q_T_we[i] +=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Heating.Q_T.AddUp();
                    lCompResCE.Heating.Q_T_op.AddUp();
                    lCompResCE.Heating.Q_T_we.AddUp();

                    lCompResCEA.Heating.Q_T.AddUp();
                    lCompResCEA.Heating.Q_T_op.AddUp();
                    lCompResCEA.Heating.Q_T_we.AddUp();
                }
            }
            else {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                    // Without high losses, the coefficient multiplies the inside-outside
                    // difference: a coefficient of 18, 20 inside and 5 outside give 18 × 15 ×
                    // 0.024 = 6.48 added to the sink fQ_T_s.
                    lDeltaTheta[i] = (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i]) *
                                     0.024f;
                    float lCurrentOpaqueTransmission = lCompResCE.Heating.fValue *
                                                       lDeltaTheta[i];
                    if (lDeltaTheta[i] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_s +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_s -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Heating.Q_T[i] = lCurrentOpaqueTransmission;
                    lCompResCE.Heating.Q_T_op[i] = lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T[i] = lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T_op[i] = lCurrentOpaqueTransmission;
                }
                // Non-operating periods repeat this with Q_b_we temperatures, only for zones that
                // have them.
                if (pZone.bHasNonOperatingTimes) {
                    for (short i = 0; i < 12; i++) {
                        P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                        lDeltaTheta[i] = (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i]) *
                                         0.024f;
                        float lCurrentOpaqueTransmission = lCompResCE.Heating.fValue *
                                                           lDeltaTheta[i];
                        if (lDeltaTheta[i] > 0) {
                            lCompRes.Q_sink.Q_T.fQ_T_s +=
                                lCurrentOpaqueTransmission;
                        }
                        else {
                            lCompRes.Q_source.Q_T.fQ_T_s -=
                                lCurrentOpaqueTransmission;
                        }
                        lCompResCE.Heating.Q_T[i] +=
                            lCurrentOpaqueTransmission;
                        lCompResCE.Heating.Q_T_we[i] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Heating.Q_T[i] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Heating.Q_T_we[i] +=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Heating.Q_T.AddUp();
                    lCompResCE.Heating.Q_T_op.AddUp();
                    lCompResCE.Heating.Q_T_we.AddUp();

                    lCompResCEA.Heating.Q_T.AddUp();
                    lCompResCEA.Heating.Q_T_op.AddUp();
                    lCompResCEA.Heating.Q_T_we.AddUp();
                }
            }
        }
        /// <summary>
        /// The Fx zone-to-zone heating routine computes like the non-Fx one, without an fFx factor.
        /// Here lCompResCEA is the element alone, lCompResCEFS the combined result, and lCompResCE
        /// holds each fenestration system's result.
        /// </summary>
        protected internal virtual void CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_FX_ZoneZone(DIN18599Building pBuild, P0Zone pZone,
            P2NetEnergyAnnual pQ_b_a, P0ConstructionElement pCE) {
            P2ResultsSinksAndSources lCompResSAS = null;
            P2ResultsTransmissionAndSolar lCompResCEA = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEFS = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCE = null;
            P0Zone lAdjacentZone = pCE.GetAdjacentZone(pZone.strObjectID);
            if (lAdjacentZone == null) {
                return;
            }
            // Nothing is written if the neighbour or its heating balance Q_h_b_a is missing.
            P2NetEnergyAnnual lQ_AB_A = lAdjacentZone.P2Results.Q_h_b_a;
            if (lAdjacentZone.P2Results.Q_h_b_a == null) {
                return;
            }
            float[] lDeltaTheta = new float[12];
            for (short i = 0; i < 12; i++) {
                lCompResSAS = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                // The difference is taken against the neighbour's Q_b_nutz internal temperature
                // for the same entry, so both zones' balances must already hold those
                // temperatures.
                lDeltaTheta[i] = (lCompResSAS.ftheta_i - lQ_AB_A.Q_b_mth[i].Q_b_nutz.ftheta_i)
                                 * 0.024f;
                float lCurrentOpaqueTransmission = lCompResCEA.Heating.fValue *
                                                   lDeltaTheta[i];
                if (lDeltaTheta[i] > 0) {
                    lCompResSAS.Q_sink.Q_T.fQ_T_z += 
                        lCurrentOpaqueTransmission;
                }
                else {
                    lCompResSAS.Q_source.Q_T.fQ_T_z -=
                        lCurrentOpaqueTransmission;
                }
                lCompResCEA.Heating.Q_T[i] = lCurrentOpaqueTransmission;
                lCompResCEA.Heating.Q_T_op[i] = 
                    lCurrentOpaqueTransmission;
                lCompResCEFS.Heating.Q_T[i] = lCurrentOpaqueTransmission;
                lCompResCEFS.Heating.Q_T_op[i] = 
                    lCurrentOpaqueTransmission;
            }
            // Each fenestration system in lCompResCE adds its share to its own series and to
            // lCompResCEFS.
            foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                lCompResCE = lFS.GetResultsForFs(pZone.strObjectID);
                for (short j = 0; j < 12; j++) {
                    lCompResSAS = pQ_b_a.Q_b_mth[j].Q_b_nutz;
                    float lCurrentOpaqueTransmission = lCompResCE.Heating.fValue *
                                                       lDeltaTheta[j];
                    if (lDeltaTheta[j] > 0) {
                        lCompResSAS.Q_sink.Q_T.fQ_T_z +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompResSAS.Q_source.Q_T.fQ_T_z -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Heating.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCE.Heating.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEFS.Heating.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEFS.Heating.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                }
                lCompResCE.Heating.Q_T.AddUp();
                lCompResCE.Heating.Q_T_op.AddUp();
            }
            // The non-operating pass compares both zones' Q_b_we temperatures and then totals all
            // series.
            if (pZone.bHasNonOperatingTimes) {
                for (short i = 0; i < 12; i++) {
                    lCompResSAS = pQ_b_a.Q_b_mth[i].Q_b_we;
                    lDeltaTheta[i] = (lCompResSAS.ftheta_i - lQ_AB_A.Q_b_mth[i].Q_b_we.ftheta_i)
                                     * 0.024f;
                    float lCurrentOpaqueTransmission = lCompResCEA.Heating.fValue *
                                                       lDeltaTheta[i];
                    if (lDeltaTheta[i] > 0) {
                        lCompResSAS.Q_sink.Q_T.fQ_T_z += 
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompResSAS.Q_source.Q_T.fQ_T_z -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCEA.Heating.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEFS.Heating.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEFS.Heating.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                }
                foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                    lCompResCE = lFS.GetResultsForFs(pZone.strObjectID);
                    for (short j = 0; j < 12; j++) {
                        lCompResSAS = pQ_b_a.Q_b_mth[j].Q_b_we;
                        float lCurrentOpaqueTransmission = lCompResCE.Heating.fValue *
                                                           lDeltaTheta[j];
                        if (lDeltaTheta[j] > 0) {
                            lCompResSAS.Q_sink.Q_T.fQ_T_z +=
                                lCurrentOpaqueTransmission;
                        }
                        else {
                            lCompResSAS.Q_source.Q_T.fQ_T_z -=
                                lCurrentOpaqueTransmission;
                        }
                        lCompResCE.Heating.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCE.Heating.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEFS.Heating.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEFS.Heating.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Heating.Q_T.AddUp();
                    lCompResCE.Heating.Q_T_we.AddUp();
                }
                lCompResCEA.Heating.Q_T.AddUp();
                lCompResCEA.Heating.Q_T_op.AddUp();
                lCompResCEA.Heating.Q_T_we.AddUp();
                lCompResCEFS.Heating.Q_T.AddUp();
                lCompResCEFS.Heating.Q_T_op.AddUp();
                lCompResCEFS.Heating.Q_T_we.AddUp();
            }
        }
        /// <summary>
        /// Declared virtual. It uses the plain inside-outside difference without fFx and books into
        /// fQ_T_e. lCompResCE is the element alone, lCompResCEA the combined result, and
        /// lCompResCEFS each fenestration system.
        /// </summary>
        protected internal virtual void CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_FX_ZoneOutside(DIN18599Building pBuild, 
            P0Zone pZone, P2NetEnergyAnnual pQ_b_a, P0ConstructionElement pCE) {
            P2ResultsTransmissionAndSolar lCompResCE = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEA = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEFS = null;
            float[] lDeltaTheta = new float[12];
            for (short i = 0; i < 12; i++) {
                P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                // For ftheta_i 21 and outside 3 the scaled difference is 18 × 0.024 = 0.432, and a
                // coefficient of 10 adds 4.32 to the sink fQ_T_e.
                lDeltaTheta[i] = (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                 * 0.024f;
                float lCurrentOpaqueTransmission = lCompResCE.Heating.fValue *
                                                   lDeltaTheta[i];
                if (lDeltaTheta[i] > 0) {
                    lCompRes.Q_sink.Q_T.fQ_T_e +=
                        lCurrentOpaqueTransmission;
                }
                else {
                    lCompRes.Q_source.Q_T.fQ_T_e -=
                        lCurrentOpaqueTransmission;
                }
                lCompResCE.Heating.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCE.Heating.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Heating.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Heating.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
            }
            foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                lCompResCEFS = lFS.GetResultsForFs(pZone.strObjectID);
                for (short j = 0; j < 12; j++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_nutz;
                    float lCurrentOpaqueTransmission = lCompResCEFS.Heating.fValue *
                                                       lDeltaTheta[j];
                    if (lDeltaTheta[j] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_e +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_e -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCEFS.Heating.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEFS.Heating.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                }
                lCompResCEFS.Heating.Q_T.AddUp();
                lCompResCEFS.Heating.Q_T_op.AddUp();
            }
            // Non-operating amounts come from Q_b_we temperatures and feed Q_T and Q_T_we of the
            // element, the combined result and each system.
            if (pZone.bHasNonOperatingTimes) {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                    lDeltaTheta[i] = (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                     * 0.024f;
                    float lCurrentOpaqueTransmission = lCompResCE.Heating.fValue *
                                                       lDeltaTheta[i];
                    if (lDeltaTheta[i] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_e +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_e -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Heating.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCE.Heating.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                }
                foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                    lCompResCEFS = lFS.GetResultsForFs(pZone.strObjectID);
                    for (short j = 0; j < 12; j++) {
                        P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_we;
                        float lCurrentOpaqueTransmission = lCompResCEFS.Heating.fValue * lDeltaTheta[j];
                        if (lDeltaTheta[j] > 0) {
                            lCompRes.Q_sink.Q_T.fQ_T_e +=
                                lCurrentOpaqueTransmission;
                        }
                        else {
                            lCompRes.Q_source.Q_T.fQ_T_e -=
                                lCurrentOpaqueTransmission;
                        }
                        lCompResCEFS.Heating.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEFS.Heating.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Heating.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Heating.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCEFS.Heating.Q_T.AddUp();
                    lCompResCEFS.Heating.Q_T_we.AddUp();
                }
                lCompResCE.Heating.Q_T.AddUp();
                lCompResCE.Heating.Q_T_op.AddUp();
                lCompResCE.Heating.Q_T_we.AddUp();

                lCompResCEA.Heating.Q_T.AddUp();
                lCompResCEA.Heating.Q_T_op.AddUp();
                lCompResCEA.Heating.Q_T_we.AddUp();
            }
        }
        /// <summary>
        /// The Fx unconditioned heating routine replaces the neighbour's temperature by fFx times
        /// the inside-outside difference. It performs no lookup and so has no early return.
        /// </summary>
        protected internal virtual void CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_FX_ZoneUnconditionedZone(DIN18599Building pBuild, 
            P0Zone pZone, P2NetEnergyAnnual pQ_b_a, P0ConstructionElement pCE, bool pSecondIteration) {
            P2ResultsTransmissionAndSolar lCompResCE = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEA = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEFS = null;
            float[] lDeltaTheta = new float[12];
            // In second and later iterations the element, combined and fenestration series are
            // cleared first, because the steps below add to them.
            if (pSecondIteration) {
                lCompResCE.Heating.Q_T.Reset();
                lCompResCE.Heating.Q_T_op.Reset();
                lCompResCE.Heating.Q_T_we.Reset();
                lCompResCEA.Heating.Q_T.Reset();
                lCompResCEA.Heating.Q_T_op.Reset();
                lCompResCEA.Heating.Q_T_we.Reset();
                foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                    lCompResCEFS = lFS.GetResultsForFs(pZone.strObjectID);
                    lCompResCEFS.Heating.Q_T.Reset();
                    lCompResCEFS.Heating.Q_T_op.Reset();
                    lCompResCEFS.Heating.Q_T_we.Reset();
                }
            }
            for (short i = 0; i < 12; i++) {
                P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                // With fFx 0.8, 20 inside and 0 outside, the scaled difference is 0.8 × 20 × 0.024
                // = 0.384, and a coefficient of 25 adds 9.6 to the sink fQ_T_u.
                lDeltaTheta[i] = pCE.ResultsParameter.fFx * (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                 * 0.024f;
                float lCurrentOpaqueTransmission = lCompResCE.Heating.fValue *
                                                   lDeltaTheta[i];
                if (lDeltaTheta[i] > 0) {
                    lCompRes.Q_sink.Q_T.fQ_T_u +=
                        lCurrentOpaqueTransmission;
                }
                else {
                    lCompRes.Q_source.Q_T.fQ_T_u -=
                        lCurrentOpaqueTransmission;
                }
                lCompResCE.Heating.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCE.Heating.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Heating.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Heating.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
            }
            // Fenestration systems share the fFx-scaled difference, adding to their own series and
            // to lCompResCEA.
            foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                lCompResCEFS = lFS.GetResultsForFs(pZone.strObjectID);
                for (short j = 0; j < 12; j++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_nutz;
                    float lCurrentOpaqueTransmission = lCompResCEFS.Heating.fValue *
                                                       lDeltaTheta[j];
                    if (lDeltaTheta[j] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_u +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_u -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCEFS.Heating.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEFS.Heating.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T[j] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T_op[j] +=
                        lCurrentOpaqueTransmission;
                }
                lCompResCEFS.Heating.Q_T.AddUp();
                lCompResCEFS.Heating.Q_T_op.AddUp();
            }
            // The non-operating pass applies fFx to the Q_b_we internal temperature and books into
            // fQ_T_u of Q_b_we.
            if (pZone.bHasNonOperatingTimes) {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[i].Q_b_we;
                    lDeltaTheta[i] = pCE.ResultsParameter.fFx * (lCompRes.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                     * 0.024f;
                    float lCurrentOpaqueTransmission = lCompResCE.Heating.fValue * lDeltaTheta[i];
                    if (lDeltaTheta[i] > 0) {
                        lCompRes.Q_sink.Q_T.fQ_T_u +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompRes.Q_source.Q_T.fQ_T_u -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Heating.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCE.Heating.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                }
                foreach (P0FenestrationSystem lFS in pCE.FenestrationSystems) {
                    lCompResCEFS = lFS.GetResultsForFs(pZone.strObjectID);
                    for (short j = 0; j < 12; j++) {
                        P2ResultsSinksAndSources lCompRes = pQ_b_a.Q_b_mth[j].Q_b_we;
                        float lCurrentOpaqueTransmission = lCompResCEFS.Heating.fValue *
                                                           lDeltaTheta[j];
                        if (lDeltaTheta[j] > 0) {
                            lCompRes.Q_sink.Q_T.fQ_T_u +=
                                lCurrentOpaqueTransmission;
                        }
                        else {
                            lCompRes.Q_source.Q_T.fQ_T_u -=
                                lCurrentOpaqueTransmission;
                        }
                        lCompResCEFS.Heating.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEFS.Heating.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Heating.Q_T[j] +=
                            lCurrentOpaqueTransmission;
                        lCompResCEA.Heating.Q_T_we[j] +=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCEFS.Heating.Q_T.AddUp();
                    lCompResCEFS.Heating.Q_T_we.AddUp();
                }
                lCompResCE.Heating.Q_T.AddUp();
                lCompResCE.Heating.Q_T_op.AddUp();
                lCompResCE.Heating.Q_T_we.AddUp();

                lCompResCEA.Heating.Q_T.AddUp();
                lCompResCEA.Heating.Q_T_op.AddUp();
                lCompResCEA.Heating.Q_T_we.AddUp();
            }
        }
        /// <summary>
        /// Fx ground heating uses fFx times the inside-outside difference, with no high-loss
        /// branch, no reference-building ground properties and no fenestration loop.
        /// </summary>
        protected internal virtual void CalculateSinksAndSourcesTransmissionCEForCaseHeatingFirstIteration_FX_ZoneGround(DIN18599Building pBuild,
            P0Zone pZone, P2NetEnergyAnnual pQ_b_a, P0ConstructionElement pCE) {
            P2ResultsParameterConstructionElement lCompRes = pCE.ResultsParameter;
            P2ResultsTransmissionAndSolar lCompResCE = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar lCompResCEA = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            float[] lDeltaTheta = new float[12];
            for (short i = 0; i < 12; i++) {
                P2ResultsSinksAndSources lCompResSAS = pQ_b_a.Q_b_mth[i].Q_b_nutz;
                // With fFx 0.6, 20 inside and 2 outside, the scaled difference is 0.6 × 18 × 0.024
                // = 0.2592, and a coefficient of 50 adds 12.96 to the sink fQ_T_s.
                lDeltaTheta[i] = lCompRes.fFx * (lCompResSAS.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                 * 0.024f;
                float lCurrentOpaqueTransmission = lCompResCE.Heating.fValue *
                                                   lDeltaTheta[i];
                if (lDeltaTheta[i] > 0) {
                    lCompResSAS.Q_sink.Q_T.fQ_T_s +=
                        lCurrentOpaqueTransmission;
                }
                else {
                    lCompResSAS.Q_source.Q_T.fQ_T_s -=
                        lCurrentOpaqueTransmission;
                }
                lCompResCE.Heating.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCE.Heating.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Heating.Q_T[i] =
                    lCurrentOpaqueTransmission;
                lCompResCEA.Heating.Q_T_op[i] =
                    lCurrentOpaqueTransmission;
            }
            // Q_b_we uses the same fFx with its own internal temperature, only for zones with
            // non-operating times.
            if (pZone.bHasNonOperatingTimes) {
                for (short i = 0; i < 12; i++) {
                    P2ResultsSinksAndSources lCompResSAS = pQ_b_a.Q_b_mth[i].Q_b_we;
                    lDeltaTheta[i] = lCompRes.fFx * (lCompResSAS.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])
                                     * 0.024f;
                    float lCurrentOpaqueTransmission = lCompResCE.Heating.fValue *
                                                       lDeltaTheta[i];
                    if (lDeltaTheta[i] > 0) {
                        lCompResSAS.Q_sink.Q_T.fQ_T_s +=
                            lCurrentOpaqueTransmission;
                    }
                    else {
                        lCompResSAS.Q_source.Q_T.fQ_T_s -=
                            lCurrentOpaqueTransmission;
                    }
                    lCompResCE.Heating.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCE.Heating.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T[i] +=
                        lCurrentOpaqueTransmission;
                    lCompResCEA.Heating.Q_T_we[i] +=
                        lCurrentOpaqueTransmission;
                }
                // The element and combined totals are summed after both passes; ground elements
                // have no systems to total.
                lCompResCE.Heating.Q_T.AddUp();
                lCompResCE.Heating.Q_T_op.AddUp();
                lCompResCE.Heating.Q_T_we.AddUp();

                lCompResCEA.Heating.Q_T.AddUp();
                lCompResCEA.Heating.Q_T_op.AddUp();
                lCompResCEA.Heating.Q_T_we.AddUp();
            }
        }
    }
}
