/*
 * Computes, for the construction elements and windows of one zone in a DIN 18599 calculation, the
 * monthly solar gains and losses and the July and September peak cooling-load shares, and adds
 * them into the zone's result accumulators. DetermineSolarHeatGainsAndLosses picks the heated or
 * the unheated path. The heated path sorts each element into an opaque route (with or without
 * transparent thermal insulation) or a window-into-buffer route, then calls the matching
 * per-element method with the climate zone's radiation for that element's orientation and incline.
 * Every window method first calls DetermineEffectiveTransmission to refresh the effective g
 * records it reads. The transparent-insulation method first calls
 * DetermineShadingCorrectionFactorForTI. All results are added with +=, so calling a method again
 * for the same element adds its share a second time.
 */
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P2HeatingCooling;
using BeldeRen;
using System;
using System.Linq;

namespace DIN18599P2Calculator
{
    /// <summary>
    /// Exposed to COM with an automatically generated dual class interface, so changing the public
    /// members changes that interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class P2CalculatorRadiation
    {
        /// <summary>
        /// Provides the event sink for warnings (theEvents, checked for null before use) and the P2
        /// method-parameter lookups for shading and internal-protection factors
        /// (theP2MethodParameters, called without a null check).
        /// </summary>
        internal AdditionalInterfaces theAdditionalInterfaces;

        //
        // public functions
        //        
        public P2CalculatorRadiation(AdditionalInterfaces pAdditionalInterfaces)
        {
            // Only stores the reference and validates nothing, so a missing lookup object only
            // matters once an angle-based shading case or an internal-protection case is
            // calculated.
            theAdditionalInterfaces = pAdditionalInterfaces;
        }

        //
        // internal functions
        //
        /// <summary>
        /// Bestimmt die welche Funktion zur berechung 
        /// von Sonnen Gewinnen verwendet werden soll. 
        /// </summary>
        internal void DetermineSolarHeatGainsAndLosses(DIN18599Building pBuild, P0Zone pZone, bool pForEnEV, bool pForEnEV07)
        {
            // Zones that are neither heated nor cooled take the unheated path, and every other
            // zone takes the heated path, cooling-only zones included; the unheated path gets
            // pForEnEV and the heated path gets pForEnEV07.
            if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
            {
                DetermineSolarHeatGainsAndLosses_UnheatedZone(pBuild, pZone, pForEnEV);

            }
            else
            {
                DetermineSolarHeatGainsAndLosses_HeatedZone(pBuild, pZone, pForEnEV07);
            }
        }
        /// <summary>
        /// Bestimmt die solaren Gewinne für eine bekannt Heizzone
        /// </summary>
        /// <param name="pBuild">Das Gebäude welches zur Berechnung übergeben wurde</param>
        /// <param name="pZone">Die Zone für die die effectiven elektrischen Leistungen berechnet werden sollen</param>
        internal void DetermineSolarHeatGainsAndLosses_HeatedZone(DIN18599Building pBuild,
                                                                P0Zone pZone, bool pForEnEV07)
        {
            // Replaced for each element by the array that GetRadiation returns; the monthly loops
            // in the called methods index it from 0 to 11, so that array needs at least 12
            // entries.
            float[] I_s_j = new float[12];
            float I_s_MaxCooling_Jul;
            float I_s_MaxCooling_Sept;
            // Recomputed per element: the opaque flag sends the element through an opaque method
            // plus its windows to outside, and bAbusing marks a window whose solar input counts as
            // a gain through a buffer.
            bool bIsOpaquePartCaseHeating = false;
            bool bHasTransparentInsulation = false;
            bool bAbusing = false;

            // Set only when an element borders an unheated internal zone, and not reset between
            // elements; it is passed on only in the branch where bAbusing was set from this same
            // element's lookup, so there it is never null.
            P0Zone adjacentZoneByCE = null;


            P2ResultsTransmissionAndSolar res = null;

            //
            // Für jedes Bauteil wird bepstimmt welche Funktion verwendet wird, um die Solaren Gewinne zu berechnen.
            //

            //Für jedes Bauteil
            foreach (P0ConstructionElement ce in pZone.ConstructionElements.Values)
            {
                // Elements without solar gains are skipped before any result object is read, so
                // they add nothing in any month and to no peak.
                if (ce.ResultsParameter.bHasSolarGains == false)
                {
                    continue;
                }
                bIsOpaquePartCaseHeating = false;
                bAbusing = false;
                // The combined element-and-window record for this zone, whose Fx flag and
                // heating-case adjacency steer the classification below.
                res = ce.GetResultsForCeAndFs(pZone.strObjectID);
                // An element without a construction counts as having no transparent thermal
                // insulation.
                if (ce.Construction == null)
                {
                    bHasTransparentInsulation = false;
                }
                else
                {
                    bHasTransparentInsulation = ce.Construction.bHasTransparentThermalInsulation;
                }
                // With the Fx method active for heating, the element type alone decides the route;
                // otherwise adjacency to a buffer zone decides it.
                if (res.bCalculateWithFXCaseHeating == true)
                {
                    // The continue in the default case skips the whole element, because continue
                    // applies to the enclosing foreach and not to the switch; in the Fx case,
                    // element types other than WA, KD, OD, FE and FD get no solar contribution at
                    // all.
                    switch (ce.Fx.enumConstructionElementType)
                    {
                        case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.TypeConstructionElementForFx.WA:
                        case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.TypeConstructionElementForFx.KD:
                            // WA and KD take the opaque route, using the transparent-insulation
                            // method when the construction has insulation.
                            bIsOpaquePartCaseHeating = true;
                            break;
                        case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.TypeConstructionElementForFx.OD:
                        case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.TypeConstructionElementForFx.FE:
                        case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.TypeConstructionElementForFx.FD:

                            // OD, FE and FD leave the opaque flag false, so their windows reach
                            // the Fx variant of the glazed-buffer method below.
                            bAbusing = true;
                            break;
                        default:
                            continue;
                    }
                }
                else
                {
                    //Fall 1: Fenster grenzt an Pufferraum : SolaresFenerster
                    if (res.enAdjacentToCaseHeating == DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.UNHEATEDINTZONE)
                    {
                        // Looks up the zone on the far side of this element, as seen from this
                        // zone.
                        adjacentZoneByCE = ce.GetAdjacentZone(pZone.strObjectID);
                        if (adjacentZoneByCE != null)
                        {
                            // The Buffer and buffer_glazed types both qualify; any other
                            // unconditioned zone type leaves bAbusing false, and the element is
                            // then handled as opaque to outside.
                            if (adjacentZoneByCE.enumTypeUnconditionedZone == (short)DIN18599DataModel.DIN18599Enumerations.P3Enums.TypeUnconditionedZoneEnOb.Buffer)
                            {
                                bAbusing = true;
                            }
                            if (adjacentZoneByCE.enumTypeUnconditionedZone == (short)DIN18599DataModel.DIN18599Enumerations.P3Enums.TypeUnconditionedZoneEnOb.buffer_glazed)
                            {
                                bAbusing = true;
                            }
                        }
                    }
                    // Only non-Fx elements reach this test, and bAbusing can only be true here
                    // when the lookup above found a buffer zone.
                    if (bAbusing == true)
                    {
                        //Missbrauch Bepufferung in diesem Fall ist es dann ein solaren Gewinn.
                        bIsOpaquePartCaseHeating = false;
                        // The insulation flag is only read inside the opaque branch, which an
                        // element marked this way does not enter.
                        bHasTransparentInsulation = false;
                    }
                    else
                    {
                        //Fall 1: Fenster grenzt an Aussen, oder an Erdreich oder an konditionierte Zone: SolarerVerlust
                        bIsOpaquePartCaseHeating = true;
                    }

                }

                //
                // Für jede Orientierung und Neigung müssen die Sonnen Einstrahlungswerte 
                // für jeden Monat aus der Klimaregion geholt werden.
                //
                I_s_j = pBuild.ResultsParameterBuilding.ClimaticZone.GetRadiation(ce.enumOrientation, ce.enumIncline);
                // Peak radiation for the July and September cooling-load cases, for the same
                // orientation and incline as the monthly values.
                I_s_MaxCooling_Jul = pBuild.ResultsParameterBuilding.ClimaticZone.GetMaxRadiationJuly(ce.enumOrientation, ce.enumIncline);
                I_s_MaxCooling_Sept = pBuild.ResultsParameterBuilding.ClimaticZone.GetMaxRadiationSeptember(ce.enumOrientation, ce.enumIncline);

                //
                // Hier wird geprüft nach welchen Verfahren die solar Gewinne berechnet werden sollen.
                //
                if (bIsOpaquePartCaseHeating == true)
                {
                    // Insulated opaque elements only ever add gains; the plain opaque method can
                    // give a gain or a loss in each month, depending on the sign of its radiation
                    // bracket.
                    if (bHasTransparentInsulation == true)
                    {
                        //Hier liegt ein solarer Gewin des TI vor.
                        DetermineSolarHeatGainsViaOpaqueConstructionElementWithTransparentThermalInsulation(pBuild, pZone, ce, I_s_j, I_s_MaxCooling_Jul, I_s_MaxCooling_Sept, pForEnEV07);
                    }
                    else
                    {
                        //Hier liegt ein solarer Verlust des TI an das Aussenklima vor.
                        DetermineSolarHeatGainsAndLossesViaOpaqueConstructionElementToOutside(pBuild, pZone, ce, I_s_j, I_s_MaxCooling_Jul, I_s_MaxCooling_Sept, pForEnEV07);
                    }

                    // Windows of an element on the opaque route always count as opening to
                    // outside, whichever of the two opaque methods ran above.
                    if ((ce.FenestrationSystems != null))
                    {
                        foreach (var fs in ce.FenestrationSystems)
                        {
                            // Each window call adds its share to the same zone accumulators and
                            // also to the element's combined result record.
                            DetermineSolarHeatGainsViaFenestrationSystemsToOutside_HeatedZone(pBuild, pZone, ce, fs, I_s_j,I_s_MaxCooling_Jul, I_s_MaxCooling_Sept);
                        }
                    }
                }
                else
                {
                    //Hier liegt ein solarer Gewinn des BT vor.
                    if (res.bCalculateWithFXCaseHeating == true)
                    {
                        //Solare Wärmeeinträge in die Pufferzone sind über den Fx-Faktor berücksichtigt worden.
                        if (ce.FenestrationSystems != null)
                        {
                            // Fx case: the Fx variant adds gains to this zone only and receives no
                            // adjacent zone, so nothing is passed to the buffer's own balance.
                            foreach (var fs in ce.FenestrationSystems)
                            {
                                DetermineSolarHeatGainsViaFenestrationSystemsToGlazedBuffer_HeatedZone_CalcultedWithFX(pBuild, pZone, ce, fs, I_s_j, I_s_MaxCooling_Jul, I_s_MaxCooling_Sept);
                            }
                        }
                    }
                    else
                    {
                        if (ce.FenestrationSystems != null)
                        {
                            foreach (var fs in ce.FenestrationSystems)
                            {
                                // IsGlazedBuffer is passed as true for both buffer types, so an
                                // unset F_F_ue on the window always falls back to 0.9 in this
                                // call; adjacentZoneByCE lets the method also feed the buffer
                                // zone's own temperature balance.
                                DetermineSolarHeatGainsViaFenestrationSystemsToGlazedBuffer_HeatedZone(pBuild, pZone, ce, fs, I_s_j, I_s_MaxCooling_Jul, I_s_MaxCooling_Sept, true, adjacentZoneByCE);
                            }
                        }
                    }
                }
            }
            //Anteilsaufgeteilt.
            for (short i = 0; i < 12; i++)
            {
                //
                // Für den Mittelwerte der Ergeben muss nur 1 x durchgeführt werden.
                //
                if (pZone.ResultsParameterZone.IsHeated == true)
                {
                    // AddUp is called for each month and accumulator only after every element has
                    // added its share, so it works on the complete monthly source and sink values;
                    // the unheated path makes no such calls.
                    pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.Q_sink.Q_S.AddUp();
                    pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_S.AddUp();
                    // The non-operating-time accumulators are only processed when the zone has
                    // non-operating times, which is also the only case in which the per-element
                    // methods add to them.
                    if (pZone.bHasNonOperatingTimes == true)
                    {
                        pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_we.Q_sink.Q_S.AddUp();
                        pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_S.AddUp();
                    }
                }
                // Heating and cooling are checked independently, so a zone that is both heated and
                // cooled gets both sets of accumulators processed.
                if (pZone.ResultsParameterZone.IsCooled == true)
                {
                    pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_nutz.Q_sink.Q_S.AddUp();
                    pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_S.AddUp();
                    if (pZone.bHasNonOperatingTimes == true)
                    {
                        pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_we.Q_sink.Q_S.AddUp();
                        pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_S.AddUp();
                    }
                }
            }
        }
        /// <summary>
        /// Bestimmt die solaren Gewinne für eine ungenutzte Zone
        /// </summary>
        /// <param name="pBuild">Das gebäude</param>
        /// <param name="pZone">Der Raum ( unkonditioniert)</param>
        internal void DetermineSolarHeatGainsAndLosses_UnheatedZone(DIN18599Building pBuild,
                                                                P0Zone pZone, bool pForEnev)
        {
            //Faktor für die Verglasung
            float pF_v = 0.9f;
            // Fallback F_V for windows that have no value of their own: 0.9 unless the zone's user
            // profile supplies fF_v.
            float pF_v_Original = 0.9f;

            if (pZone.BoundaryCondition.UserProfile != null)
            {
                // When a user profile exists, its fF_v is taken as it stands.
                pF_v_Original = pZone.BoundaryCondition.UserProfile.fF_v;
            }

            float[] I_s_j = new float[12];
            float I_s_MaxCooling_Jul;
            float I_s_MaxCooling_Sept;

            P2ResultsTransmissionAndSolar res = null;
            //
            // Für jedes Bauteil werden die Solaren Gewinne bestimmt.
            //
            // Welche funktion zur Bestimmung muss Verwendet werden.
            // Der Matlab Code wird hier bestimmt.
            // StrahlungUnbeheizterPuffer
            // StrahlungUnbeheizterRaum
            // Das gilt dann auch für den Fall das es sich um eine außenliegende Zone handelt.
            // i.E. ÄußerstePuffer oder UnbeheizeterRaum.
            foreach (P0ConstructionElement ce in pZone.ConstructionElements.Values)
            {
                //
                // Für jede Orientierung und Neigung müssen die Sonnen Einstrahlungswerte 
                // für jeden Monat aus der Klimaregion geholt werden.
                //
                I_s_j = pBuild.ResultsParameterBuilding.ClimaticZone.GetRadiation(ce.enumOrientation, ce.enumIncline);
                I_s_MaxCooling_Jul = pBuild.ResultsParameterBuilding.ClimaticZone.GetMaxRadiationJuly(ce.enumOrientation, ce.enumIncline);
                I_s_MaxCooling_Sept = pBuild.ResultsParameterBuilding.ClimaticZone.GetMaxRadiationSeptember(ce.enumOrientation, ce.enumIncline);
                // Unlike the heated path, elements are not filtered by bHasSolarGains here; the
                // adjacency test below is the only filter.
                res = ce.GetResultsForCeAndFs(pZone.strObjectID);

                // Only elements bordering the outside contribute; elements bordering ground, other
                // zones or anything else add nothing to an unheated zone's solar sums.
                if (res.enAdjacentToCaseHeating == DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.OUTSIDEROOM)
                {
                    if (ce.FenestrationSystems != null)
                    {
                        foreach (var fs in ce.FenestrationSystems)
                        {
                            // A window's own F_V takes precedence, and values below 0.0001 count
                            // as unset. Example: fF_V = 0 with a profile fF_v of 0.85 gives pF_v =
                            // 0.85, while fF_V = 0.7 gives 0.7.
                            pF_v = fs.fF_V;
                            if (pF_v < 0.0001f)
                            {
                                pF_v = pF_v_Original;
                            }
                            // pF_v only enters the peak cooling sums in the called method; its
                            // monthly values take F_V through the effective g records.
                            DetermineSolarHeatGainsViaFenestrationSystemsToOutside_UnheatedZone(pBuild, pZone, ce, fs, I_s_j, pF_v, I_s_MaxCooling_Jul, I_s_MaxCooling_Sept, pForEnev);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Bestimmt die solaren Gewinne über einen Opaken Teil der Konstruktion 
        /// </summary>
        /// <param name="pBuild">Das Gebäude</param>
        /// <param name="pZone">Die Zone</param>
        /// <param name="pCE">Das BT</param>
        /// <param name="pI_s">Die Intensität</param>
        /// <param name="pI_s_MaxCooling">Die Intensität mit der am höchsten zu berechnen ist.</param>
        internal void DetermineSolarHeatGainsAndLossesViaOpaqueConstructionElementToOutside(DIN18599Building pBuild,
                                                                                           P0Zone pZone,
                                                                                           P0ConstructionElement pCE,
                                                                                           float[] pI_s,
                                                                                           float pI_s_MaxCooling_Jul,
                                                                                           float pI_s_MaxCooling_Sept,
                                                                                           bool pForEnEV07)
        {
            // res is the element-only record and resGeneral the combined element-and-window
            // record; both receive the same signed monthly values.
            P2ResultsParameterConstructionElement resCE = pCE.ResultsParameter;
            P2ResultsTransmissionAndSolar res = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar resGeneral = pCE.GetResultsForCeAndFs(pZone.strObjectID);

            //Normen Verfahren
            float SolarHeatGains = resCE.fR_se * resCE.fU * resCE.fA_net;

            //Referenzverfahren
            if (pForEnEV07 == true && pBuild.IsReferenceBuilding == true)
            {
                // For an EnEV07 reference building, 0.5 replaces the element's U-value in the
                // product R_se × U × A_net. Example: R_se = 0.04 and A_net = 10 give 0.04 × 0.5 ×
                // 10 = 0.2.
                SolarHeatGains = resCE.fR_se * 0.5f * resCE.fA_net;
            }

            // fAlpha scales the incoming radiation and Dividend is subtracted from it, so the
            // bracket alpha × I − Dividend can be negative and make the element a loss.
            float fAlpha = resCE.fAlpha;
            // Incline codes below 3 use 50 × epsilon and all others use 25 × epsilon. Example:
            // epsilon = 0.9 gives 45 for a roof code and 22.5 for a vertical code.
            float Dividend;
            //
            // Bestimmung des Kutbatwertes für einen konditionierten Raum im Sommer ( KÜHLUNG).
            // 
            // Dabei müssen die Faktoren für den Dividenden angepasst werden.
            // 
            if (pCE.enumIncline < 3)
            {
                // Es liegt ein Dachfläche vor.
                Dividend = 50f * resCE.fepsilon;
            }
            else
            {
                // Es liegt eine senkrechte Fläche vor.
                Dividend = 25f * resCE.fepsilon;
            }
            //
            //CT-Auswertung eingebaut.:20.10.2014
            //
            // Wird für den effektiven Strom verwendet.
            //
            if (pZone.ResultsParameterZone.IsCooled == true)
            {
                // Added even when negative, so a weakly irradiated element lowers the peak.
                // Example: SolarHeatGains 0.12, alpha 0.5, July peak 400 and Dividend 22.5 give
                // 0.12 × 177.5 × 0.001 = 0.0213.
                pZone.P2Results.Qdot_c_max.Qdot_c_max_july.Qdot_source_max.Q_S.fQ_s_op += SolarHeatGains * (fAlpha * pI_s_MaxCooling_Jul - Dividend) * 0.001f;
                // September uses the same formula with the September peak radiation.
                pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.Qdot_source_max.Q_S.fQ_s_op += SolarHeatGains * (fAlpha * pI_s_MaxCooling_Sept - Dividend) * 0.001f;
            }

            //
            //
            // Bestimmung der solaren Gewinne im anderen
            // Berechnungsfall(entweder Heizen oder Kühlen.
            //
            // Bestimmung in kWh
            //
            float erg;
            // Each month's result goes either to a sink or to a source, never to both.
            for (short i = 0; i < 12; i++)
            {
                // 0.024 is 24 × 0.001, the same daily and scaling factors the window methods apply
                // separately. Example: SolarHeatGains 0.12, alpha 0.5, I = 100 and Dividend 22.5
                // give 0.12 × 27.5 × 0.024 = 0.0792, a source; with I = 30 the bracket is −7.5 and
                // erg = −0.0216, a sink.
                erg =  SolarHeatGains * (fAlpha * pI_s[i] - Dividend) * 0.024f;
                //
                //Hier muss der gewinn umgerechnet werden.
                //
                if (erg < 0)
                {
                    // Subtracting the negative erg adds its magnitude, so sinks hold positive
                    // values: erg = −0.0216 raises the sink by 0.0216.
                    if (pZone.ResultsParameterZone.IsHeated == true)
                    {
                        //invertiert da gewinn abzuziehen ist.
                        pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.Q_sink.Q_S.fQ_s_op -= erg;//Heizung
                        if (pZone.bHasNonOperatingTimes == true)
                        {
                            pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_we.Q_sink.Q_S.fQ_s_op -= erg;
                        }
                    }
                    // A cooled zone records the same loss in its cooling balance, checked
                    // independently of the heating flag.
                    if (pZone.ResultsParameterZone.IsCooled == true)
                    {
                        //invertiert da gewinn abzuziehen ist.
                        pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_nutz.Q_sink.Q_S.fQ_s_op -= erg;//Kühlung
                        if (pZone.bHasNonOperatingTimes == true)
                        {
                            pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_we.Q_sink.Q_S.fQ_s_op -= erg;
                        }
                    }
                }
                else
                {
                    // Non-negative results, exactly zero included, go to the source accumulators.
                    if (pZone.ResultsParameterZone.IsHeated == true)
                    {
                        pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_S.fQ_s_op += erg;//Heizung
                        if (pZone.bHasNonOperatingTimes == true)
                        {
                            pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_S.fQ_s_op += erg;
                        }
                    }
                    if (pZone.ResultsParameterZone.IsCooled == true)
                    {
                        pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_S.fQ_s_op += erg;//Kühlung
                        if (pZone.bHasNonOperatingTimes == true)
                        {
                            pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_S.fQ_s_op += erg;
                        }
                    }
                }

                //
                // Variante ist mit den "alten" Verfahren kompatibel.
                //
                res.Q_S.fValues[i] += erg;
                // Unlike the zone accumulators, both element records keep erg signed, so a loss
                // month lowers their totals instead of being stored apart.
                resGeneral.Q_S.fValues[i] += erg;
            }
            // Called once after the twelve months; the combined record gets AddUp again each time
            // another method for the same element or one of its windows adds to it.
            res.Q_S.AddUp();
            resGeneral.Q_S.AddUp();
        }
        /// <summary>
        /// Hier wird noch geprüft ob der Erg diesen Bedingungen entspricht.
        /// </summary>
        /// <param name="pBuild"></param>
        /// <param name="pZone"></param>
        /// <param name="pCE"></param>
        /// <param name="pI_s"></param>
        /// <param name="pI_s_MaxCooling"></param>
        internal void DetermineSolarHeatGainsViaOpaqueConstructionElementWithTransparentThermalInsulation(DIN18599Building pBuild,
                                                                                           P0Zone pZone,
                                                                                           P0ConstructionElement pCE,
                                                                                           float[] pI_s,
                                                                                           float pI_s_MaxCooling_Jul,
                                                                                           float pI_s_MaxCooling_Sept,
                                                                                           bool pForEnEV07)
        {
            // res is the element-only record and resGeneral the combined element-and-window
            // record; both receive the same monthly gains.
            P2ResultsParameterConstructionElement resCE = pCE.ResultsParameter;
            P2ResultsTransmissionAndSolar res = pCE.GetResultsForCe(pZone.strObjectID);
            // The shading call that follows must run before ergSummer and ergWinter are computed,
            // because it creates the F_s_summer and F_s_winter objects they read.
            P2ResultsTransmissionAndSolar resGeneral = pCE.GetResultsForCeAndFs(pZone.strObjectID);

            //Bestimmung des Verschattungsfaktors für das Doppelfenster.
            DetermineShadingCorrectionFactorForTI(pCE);
            //
            float ergWinter;
            float ergSummer;
            //Normen Verfahren
            float SolarHeatGains = resCE.fR_e * resCE.fU * pCE.fA * resCE.fF_F * resCE.fAlpha * 0.001f;
            // Same reference-building rule as the opaque method: U becomes 0.5.
            if (pForEnEV07 == true && pBuild.IsReferenceBuilding == true)
            {
                SolarHeatGains = resCE.fR_e * 0.5f * pCE.fA * resCE.fF_F * resCE.fAlpha * 0.001f;
            }

            //
            //CT-Auswertung eingebaut: 20.10.2014
            //
            //
            // Wird für den effektiven Strom verwendet.
            //
            if (pZone.ResultsParameterZone.IsCooled == true)
            {
                // The peak shares use only the base factor and peak radiation; shading, F_w and
                // g_TI do not enter here.
                pZone.P2Results.Qdot_c_max.Qdot_c_max_july.Qdot_source_max.Q_S.fQ_s_op_TI += SolarHeatGains * pI_s_MaxCooling_Jul;
                pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.Qdot_source_max.Q_S.fQ_s_op_TI += SolarHeatGains * pI_s_MaxCooling_Sept;
            }

            //
            ergSummer = SolarHeatGains * pCE.TransparentThermalInsulation.F_s_summer.fValue * resCE.fF_w * 24;
            // Winter and summer factors differ only in the shading factor, and 24 is the same
            // daily factor the window methods use. Example: base 0.003, F_s_winter 0.9 and F_w
            // 0.95 give 0.003 × 0.9 × 0.95 × 24 = 0.06156.
            ergWinter = SolarHeatGains * pCE.TransparentThermalInsulation.F_s_winter.fValue * resCE.fF_w * 24;
            //Bestimmung der solaren Gewinne im anderen
            // Berechnungsfall(entweder Heizen oder Kühlen.
            //
            // Bestimmung in kWh

            for (short i = 0; i < 12; i++)
            {
                // Indices 0–2 and 9–11 take the winter factor and 3–8 the summer factor; from here
                // on SolarHeatGains holds the month's result, not the base factor. Example:
                // 0.06156 × I 50 × g_TI 0.5 = 1.539.
                if (i < 3 || i > 8)
                {
                    SolarHeatGains = ergWinter * pI_s[i] * resCE.fg_TI;
                }
                else
                {
                    SolarHeatGains = ergSummer * pI_s[i] * resCE.fg_TI;
                }
                //
                //Hier muss der gewinn umgerechnet werden.
                //
                if (pZone.ResultsParameterZone.IsHeated == true)
                {
                    // Gains through transparent insulation only go to sources, in the separate
                    // fQ_s_op_TI field, and never to a sink.
                    pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_S.fQ_s_op_TI += SolarHeatGains;
                    if (pZone.bHasNonOperatingTimes == true)
                    {
                        pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_S.fQ_s_op_TI += SolarHeatGains;
                    }
                }
                if (pZone.ResultsParameterZone.IsCooled == true)
                {
                    pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_S.fQ_s_op_TI += SolarHeatGains;
                    if (pZone.bHasNonOperatingTimes == true)
                    {
                        pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_S.fQ_s_op_TI += SolarHeatGains;
                    }
                }
                res.Q_S.fValues[i] += SolarHeatGains;
                resGeneral.Q_S.fValues[i] += SolarHeatGains;
            }
            // Called once per element after the twelve months.
            res.Q_S.AddUp();
            resGeneral.Q_S.AddUp();
        }
        /// <summary>
        /// Bestimmt die Verluste/Gewinne über Fenster eines konditionierten Raumes
        /// </summary>
        /// <param name="pBuild"></param>
        /// <param name="pZone"></param>
        /// <param name="pCE"></param>
        /// <param name="pFS"></param>
        /// <param name="pI_s"></param>
        /// <param name="pI_s_MaxCooling"></param>
        protected internal virtual void DetermineSolarHeatGainsViaFenestrationSystemsToOutside_HeatedZone(
            DIN18599Building pBuild,
            P0Zone pZone,
            P0ConstructionElement pCE,
            P0FenestrationSystem pFS,
            float[] pI_s,
            float pI_s_MaxCooling_Jul,
            float pI_s_MaxCooling_Sept)
        {
            // resFS holds the window's computed factors; res is the window-only record, and
            // resGeneral is the element's combined record, shared with its opaque part and its
            // other windows.
            P2ResultsParameterFenestrationSystem resFS = pFS.ResultsParameter;
            P2ResultsTransmissionAndSolar res = pFS.GetResultsForFs(pZone.strObjectID);
            // The effective-transmission call that follows refreshes the g_eff records read below,
            // so it must come before the monthly factors are built.
            P2ResultsTransmissionAndSolar resGeneral = pCE.GetResultsForCeAndFs(pZone.strObjectID);

            //
            // Effektive Wärmedurchgangskoeffizienten bestimmen.
            //
            DetermineEffectiveTransmission(pBuild, pZone, pFS, resFS);
            //
            // Erläuterungen im Verzeichnis: Erzeugung von Ergebnissen für Standard-Wert-Berechnungen
            //
            // Bestimmung des Bezugswertes
            //

            float Faktor_A = pFS.fA * resFS.fF_F * 0.001f;

            //
            //CT-Auswertung 20.10.2014.
            //
            //
            // Wird für den effektiven Strom verwendet.
            //
            if (pZone.ResultsParameterZone.IsCooled == true)
            {
                // For the peak, g is a g-value times the July peak radiation: the plain fg without
                // solar protection, otherwise the g_tot stored in the summer cooling record, which
                // the call above has just set.
                float g;
                if (pFS.enumTypeSolarProtection == (int)DIN18599DataModel.DIN18599Enumerations.P2Enums.eTypeSolarProtection.noSolarProtection)
                {
                    g = resFS.fg * pI_s_MaxCooling_Jul;
                }
                else
                {
                    g = resFS.g_eff_summer_cooling.fg_tot * pI_s_MaxCooling_Jul;
                }

                // fg × 139 is a lower bound for July, and the larger of g and the bound is used.
                // Example: fg = 0.6 gives 83.4; a peak of 500 without protection gives g = 300, so
                // 300 is used; a peak of 100 gives g = 60, so 83.4 is used.
                float erg2 = resFS.fg * 139f;

                if (g < erg2) //Sommer gut (F<139W/m²) / sommer schlecht (F>108W/md²)
                {
                    // The chosen value is scaled by Faktor_A (A × F_F × 0.001) and by the window's
                    // F_V.
                    pZone.P2Results.Qdot_c_max.Qdot_c_max_july.Qdot_source_max.Q_S.fQ_s_tr += Faktor_A * resFS.fF_V * erg2;
                }
                else
                {
                    pZone.P2Results.Qdot_c_max.Qdot_c_max_july.Qdot_source_max.Q_S.fQ_s_tr += Faktor_A * resFS.fF_V * g;
                }
                // September repeats the same choice with its own peak radiation.
                if (pFS.enumTypeSolarProtection == (int)DIN18599DataModel.DIN18599Enumerations.P2Enums.eTypeSolarProtection.noSolarProtection)
                {

                    g = resFS.fg * pI_s_MaxCooling_Sept;
                }
                else
                {
                    g = resFS.g_eff_summer_cooling.fg_tot * pI_s_MaxCooling_Sept;
                }

                // September's lower bound is fg × 108, so fg = 0.6 gives 64.8.
                erg2 = resFS.fg * 108f;
                if (g < erg2) //Sommer gut (F<139W/m²) / sommer schlecht (F>108W/md²)
                {
                    pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.Qdot_source_max.Q_S.fQ_s_tr += Faktor_A * resFS.fF_V * erg2;
                }
                else
                {
                    pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.Qdot_source_max.Q_S.fQ_s_tr += Faktor_A * resFS.fF_V * g;
                }
            }
            //
            // Bestimmung zweier Hilfswerte da nur zweimal die Berechnung durchgeführt werden 
            //          muss und nicht X-mal
            //
            float erg, summerTS, winterTS, winterFS, summerCS, winterCS;
            // Heating and cooling each get a summer and a winter factor from their own effective g
            // record, times the daily factor 24. Example: A = 2 and F_F = 0.7 give Faktor_A =
            // 0.0014, and with g_eff = 0.5 the factor is 0.0014 × 0.5 × 24 = 0.0168.
            summerTS = Faktor_A * resFS.g_eff_summer_heating.fValue * 24;
            summerCS = Faktor_A * resFS.g_eff_summer_cooling.fValue * 24;
            winterTS = Faktor_A * resFS.g_eff_winter_heating.fValue * 24;
            winterCS = Faktor_A * resFS.g_eff_winter_cooling.fValue * 24;

            for (short i = 0; i < 12; i++)
            {
                // Indices 0–2 and 9–11 use the winter factors and 3–8 the summer factors; erg
                // carries the heating-case value and winterFS the cooling-case value in every
                // month. Example: 0.0168 × I 100 = 1.68.
                if (i < 3 || i > 8)
                {
                    erg = winterTS * pI_s[i];
                    winterFS = winterCS * pI_s[i];
                }
                else
                {
                    erg = summerTS * pI_s[i];
                    winterFS = summerCS * pI_s[i];
                }

                // Window gains always go to sources, in the fQ_s_tr field, never to sinks.
                if (pZone.ResultsParameterZone.IsHeated == true)
                {
                    //
                    //Effektive Wärmemenne
                    //
                    pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_S.fQ_s_tr += erg;//Heizung
                    if (pZone.bHasNonOperatingTimes == true)
                    {
                        pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_S.fQ_s_tr += erg;
                    }
                }
                // The cooling balance gets the cooling-case value, which differs from the heating
                // value whenever the two g_eff records differ.
                if (pZone.ResultsParameterZone.IsCooled == true)
                {
                    //
                    //Effektiver Kältebedarf
                    //
                    pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_S.fQ_s_tr += winterFS;//Kühlung
                    if (pZone.bHasNonOperatingTimes == true)
                    {
                        pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_S.fQ_s_tr += winterFS;
                    }
                }
                // Only the heating-case value goes to the window and element records, for
                // cooling-only zones as well.
                res.Q_S.fValues[i] += erg;
                resGeneral.Q_S.fValues[i] += erg;
            }
            // AddUp on the combined record runs once for each window, after that window's months
            // are in.
            res.Q_S.AddUp();
            resGeneral.Q_S.AddUp();
        }
        /// <summary>
        /// Bestimmt die solaren Gewinne einer Glasfassade die als Pufferraum verwendet wird. (Solarisierung)
        /// </summary>
        /// <param name="pBuild">Das Gebäude</param>
        /// <param name="pZone">Der Raum</param>
        /// <param name="pCE">Das BT</param>
        /// <param name="pFS">Die Verglasung</param>
        /// <param name="pI_s">Die Intensität</param>
        /// <param name="pI_s_MaxCooling">Die Intensität mit der am höchsten zu berechnen ist.</param>
        internal void DetermineSolarHeatGainsViaFenestrationSystemsToGlazedBuffer_HeatedZone(
            DIN18599Building pBuild,
            P0Zone pZone,
            P0ConstructionElement pCE,
            P0FenestrationSystem pFS,
            float[] pI_s,
            float pI_s_MaxCooling_Jul,
            float pI_s_MaxCooling_Sept,
            bool IsGlazedBuffer,
            P0Zone pZoneAdj
            )
        {
            // Same record layout as the window-to-outside method, but here the window faces a
            // buffer zone, and both this zone and the buffer can receive shares.
            P2ResultsParameterFenestrationSystem resFS = pFS.ResultsParameter;
            P2ResultsTransmissionAndSolar res = pFS.GetResultsForFs(pZone.strObjectID);
            P2ResultsTransmissionAndSolar resGeneral = pCE.GetResultsForCeAndFs(pZone.strObjectID);

            //
            // Effektive Wärmedurchgangskoeffizienten bestimmen.
            //
            DetermineEffectiveTransmission(pBuild, pZone, pFS, resFS);
            //
            //
            //
            float F_w = pFS.fF_F_ue;
            // F_w starts from the window's fF_F_ue, and F_f defaults to 0.7 unless the window
            // defines its own F_F.
            float F_f = 0.7f;
            //
            // Erläuterungen im Verzeichnis: Erzeugung von Ergebnissen für Standard-Wert-Berechnungen
            //
            if (F_w < 0.01f)
            {
                // F_F_ue values below 0.01 count as unset: 0.9 is used when IsGlazedBuffer is
                // true, otherwise 0.95.
                if (IsGlazedBuffer == true)
                {
                    F_w = 0.9f;
                }
                else
                {
                    F_w = 0.95f;
                }
            }
            // A window F_F above 0.0001 replaces the 0.7 default.
            if (pFS.Window.fF_F > 0.0001f)
            {
                F_f = pFS.Window.fF_F;
            }
            // A tau_ue below 0.01 raises warning 0011 for the element, but the calculation goes on
            // with that value, so every gain of this window is scaled by it; tau_ue = 0 makes them
            // all zero.
            if (pFS.ftau_ue < 0.01f)
            {
                // With no event sink attached, the warning is skipped and nothing else changes.
                if( theAdditionalInterfaces.theEvents != null )
                {
                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuild.strObjectID, pCE.strObjectID, pCE.strName, (short) DIN18599DataModel.DIN18599Enumerations.P2Enums.TypeErrorOrWarning.P2_Preparation_Warning_0011, "P2_Calculator_Warning_0011", "tau_ue");

                }
            }
            //
            // F(s) ist von den derzeitig Parmetern abhängig.
            //
            //
            float Faktor_A = pFS.fA * F_f * F_w * pFS.ftau_ue * 0.001f;
            
            //
            //CT-Auswertung 20.10.2014
            //
            //
            // Wird für den effektiven Strom verwendet.
            //
            if (pZone.ResultsParameterZone.IsCooled == true)
            {
                //============================================
                float erg2 = Faktor_A * resFS.fF_V * resFS.g_eff_summer_cooling.fg_tot * pI_s_MaxCooling_Jul;
                // Faktor_A = A × F_f × F_w × tau_ue × 0.001; for example A = 2, F_f = 0.7, F_w =
                // 0.9 and tau_ue = 0.8 give 0.001008. The July peak is this times F_V, the summer
                // cooling g_tot and the July peak radiation, with no lower bound, unlike the
                // outside window method.
                pZone.P2Results.Qdot_c_max.Qdot_c_max_july.Qdot_source_max.Q_S.fQ_s_tr += erg2;
                // The same peak share also goes into the buffer zone's July peak balance when that
                // zone is included in the uncooled-zone calculation.
                if (pZoneAdj.ResultsParameterZone.IsConsideredForCalculationUncooledZones == true)
                {
                    pZoneAdj.P2Results.Theta_u_c.theta_u_c_Max_CoolingPower_July.Phi_U.fSum_Q_s_tr_t += erg2;
                }
                //============================================
                erg2 = Faktor_A * resFS.fF_V * resFS.g_eff_summer_cooling.fg_tot * pI_s_MaxCooling_Sept;
                // September repeats both steps with the September peak radiation.
                pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.Qdot_source_max.Q_S.fQ_s_tr += erg2;
                if (pZoneAdj.ResultsParameterZone.IsConsideredForCalculationUncooledZones == true)
                {
                    pZoneAdj.P2Results.Theta_u_c.theta_u_c_Max_CoolingPower_September.Phi_U.fSum_Q_s_tr_t += erg2;
                }
            }

            //Berechnung der effektiven Gewinne im Sommer und im Winter
            //
            // Bestimmung zweier Hilfswerte da nur zweimal die Berechnung durchgeführt werden 
            //          muss und nicht X-mal
            //
            float erg, summerTS, winterTS, winterFS, summerCS, winterCS;
            // Monthly factors as in the outside window method, but built on this reduced Faktor_A,
            // which includes F_w and tau_ue.
            summerTS = Faktor_A * resFS.g_eff_summer_heating.fValue * 24;
            summerCS = Faktor_A * resFS.g_eff_summer_cooling.fValue * 24;
            winterTS = Faktor_A * resFS.g_eff_winter_heating.fValue * 24;
            winterCS = Faktor_A * resFS.g_eff_winter_cooling.fValue * 24;
            //
            // Bestimmung der solaren Gewinne im anderen
            // Berechnungsfall(entweder Heizen oder Kühlen.
            //
            // Bestimmung in kWh
            for (short i = 0; i < 12; i++)
            {
                // Same season split: indices 0–2 and 9–11 winter, 3–8 summer.
                if (i < 3 || i > 8)
                {
                    erg = winterTS * pI_s[i];
                    winterFS = winterCS * pI_s[i];
                }
                else
                {
                    erg = summerTS * pI_s[i];
                    winterFS = summerCS * pI_s[i];
                }

                if (pZone.ResultsParameterZone.IsHeated == true)
                {
                    //
                    //Effektive Wärmemenne
                    //
                    //AbsatzInOderKonDurch
                    pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_S.fQ_s_tr += erg;//Heizung
                    if (pZone.bHasNonOperatingTimes == true)
                    {
                        pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_S.fQ_s_tr += erg;
                    }
                    // An unheated buffer gets the heating-case gain divided by 24, which removes
                    // the daily factor. Example: erg = 1.2 adds 0.05 to that month's Phi_U sum; a
                    // heated neighbour gets nothing.
                    if (pZoneAdj != null)
                    {
                        if (pZoneAdj.ResultsParameterZone.IsHeated == false)
                        {
                            pZoneAdj.P2Results.Theta_u_h.theta_u_h[i].Phi_U.fSum_Q_s_tr_t += erg / 24;
                        }
                    }


                }
                if (pZone.ResultsParameterZone.IsCooled == true)
                {
                    //
                    //Effektiver Kältebedarf
                    //
                    pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_S.fQ_s_tr += winterFS;//Kühlung
                    if (pZone.bHasNonOperatingTimes == true)
                    {
                        pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_S.fQ_s_tr += winterFS;
                    }
                    // The buffer's cooling balance gets winterFS / 24 only when the buffer is not
                    // cooled and is included in the uncooled-zone calculation.
                    if (pZoneAdj != null)
                    {
                        if (pZoneAdj.ResultsParameterZone.IsCooled == false
                            && pZoneAdj.ResultsParameterZone.IsConsideredForCalculationUncooledZones == true )
                        {
                            pZoneAdj.P2Results.Theta_u_c.theta_u_c[i].Phi_U.fSum_Q_s_tr_t += winterFS / 24f;
                        }
                    }
                }
                //
                // Variante ist mit den "alten" Verfahren kompatibel.
                //
                res.Q_S.fValues[i] += erg;
                // Both records again receive only the heating-case value.
                resGeneral.Q_S.fValues[i] += erg;
            }
            res.Q_S.AddUp();
            resGeneral.Q_S.AddUp();
        }
        /// <summary>
        /// Bestimmt die solaren Gewinne der Fenster in einer Glasfassade die als Pufferraum verwendet wird. (Solarisierung)
        /// </summary>
        /// <param name="pBuild"></param>
        /// <param name="pZone"></param>
        /// <param name="pCE"></param>
        /// <param name="pFS"></param>
        /// <param name="pI_s"></param>
        /// <param name="pI_s_MaxCooling"></param>
        internal void DetermineSolarHeatGainsViaFenestrationSystemsToGlazedBuffer_HeatedZone_CalcultedWithFX(
            DIN18599Building pBuild,
            P0Zone pZone,
            P0ConstructionElement pCE,
            P0FenestrationSystem pFS,
            float[] pI_s,
            float pI_s_MaxCooling_Jul,
            float pI_s_MaxCooling_Sept)
        {
            // Fx variant of the glazed-buffer method: the same factors and zone sums, but without
            // an adjacent-zone parameter, so no share reaches a buffer's own balance.
            P2ResultsParameterFenestrationSystem resFS = pFS.ResultsParameter;
            P2ResultsTransmissionAndSolar res = pFS.GetResultsForFs(pZone.strObjectID);
            P2ResultsTransmissionAndSolar resGeneral = pCE.GetResultsForCeAndFs(pZone.strObjectID);

            //
            // Effektive Wärmedurchgangskoeffizienten bestimmen.
            //
            DetermineEffectiveTransmission(pBuild, pZone, pFS, resFS);

            float F_w = pFS.fF_F_ue;
            // F_w and F_f start as in the non-Fx method, but an unset F_w has a single fallback
            // here, since there is no IsGlazedBuffer switch.
            float F_f = 0.7f;
            //
            // Erläuterungen im Verzeichnis: Erzeugung von Ergebnissen für Standard-Wert-Berechnungen
            //
            if (F_w < 0.01f)
            {
                F_w = 0.9f; //Hier wird immer wie bei einer Pufferzone damit gerechnet.
            }
            if (pFS.Window.fF_F > 0.0001f)
            {
                F_f = pFS.Window.fF_F;
            }
            // A low tau_ue raises the same warning as in the non-Fx method and is still used in
            // Faktor_A.
            if (pFS.ftau_ue < 0.01f)
            {
                if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuild.strObjectID, pCE.strObjectID, pCE.strName, (short) DIN18599DataModel.DIN18599Enumerations.P2Enums.TypeErrorOrWarning.P2_Preparation_Warning_0011, "P2_Calculator_Warning_0011", "tau_ue");

                }
            }
            //
            // F(s) ist von den derzeitig Parmetern abhängig.
            //
            //
            float Faktor_A = pFS.fA * F_f * F_w * pFS.ftau_ue * 0.001f;

            //
            //CT-Auswertung 20.10.2014
            //
            //
            // Wird für den effektiven Strom verwendet.
            //
            if (pZone.ResultsParameterZone.IsCooled == true)
            {
                //============================================
                float erg2 = Faktor_A * resFS.fF_V * resFS.g_eff_summer_cooling.fg_tot * pI_s_MaxCooling_Jul;
                // The peak shares go to this zone only, with the same formula as the non-Fx
                // method.
                pZone.P2Results.Qdot_c_max.Qdot_c_max_july.Qdot_source_max.Q_S.fQ_s_tr += erg2;
                //============================================
                erg2 = Faktor_A * resFS.fF_V * resFS.g_eff_summer_cooling.fg_tot * pI_s_MaxCooling_Sept;
                pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.Qdot_source_max.Q_S.fQ_s_tr += erg2;
            }
            //Berechnung der effektiven Gewinne im Sommer und im Winter
            //
            // Bestimmung zweier Hilfswerte da nur zweimal die Berechnung durchgeführt werden 
            //          muss und nicht X-mal
            //
            float erg, summerTS, winterTS, winterFS, summerCS, winterCS;
            // The monthly factors and the season split match the non-Fx method exactly.
            summerTS = Faktor_A * resFS.g_eff_summer_heating.fValue * 24;
            summerCS = Faktor_A * resFS.g_eff_summer_cooling.fValue * 24;
            winterTS = Faktor_A * resFS.g_eff_winter_heating.fValue * 24;
            winterCS = Faktor_A * resFS.g_eff_winter_cooling.fValue * 24;
            //
            // Bestimmung der solaren Gewinne im anderen
            // Berechnungsfall(entweder Heizen oder Kühlen.
            //
            // Bestimmung in kWh
            for (short i = 0; i < 12; i++)
            {
                if (i < 3 || i > 8)
                {
                    erg = winterTS * pI_s[i];
                    winterFS = winterCS * pI_s[i];
                }
                else
                {
                    erg = summerTS * pI_s[i];
                    winterFS = summerCS * pI_s[i];
                }

                // Heating sources get the heating-case value, cooling sources the cooling-case
                // value, and both records the heating-case value.
                if (pZone.ResultsParameterZone.IsHeated == true)
                {
                    //
                    //Effektive Wärmemenne
                    //
                    //AbsatzInOderKonDurch
                    pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_S.fQ_s_tr += erg;//Heizung
                    if (pZone.bHasNonOperatingTimes == true)
                    {
                        pZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_S.fQ_s_tr += erg;
                    }

                }
                if (pZone.ResultsParameterZone.IsCooled == true)
                {
                    //
                    //Effektiver Kältebedarf
                    //
                    pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_S.fQ_s_tr += winterFS;//Kühlung
                    if (pZone.bHasNonOperatingTimes == true)
                    {
                        pZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_we.Q_source.Q_S.fQ_s_tr += winterFS;
                    }
                }
                //
                // Variante ist mit den "alten" Verfahren kompatibel.
                //
                res.Q_S.fValues[i] += erg;
                resGeneral.Q_S.fValues[i] += erg;
            }
            // AddUp follows the twelve months for both records.
            res.Q_S.AddUp();
            resGeneral.Q_S.AddUp();
        }
        /// <summary>
        /// Bestimmt die solaren Gewinne durch Fenster wenn es sich um einen unbeheizten Raum/Pufferraum handelt.
        /// </summary>
        /// <param name="pBuild">Das Gebäude</param>
        /// <param name="pZone">Der Raum</param>
        /// <param name="pCE">Das BT</param>
        /// <param name="pFS">Das Fenster</param>
        /// <param name="pI_s">Die Intensität</param>
        /// <param name="pF_v">Der Faktor für die Berechnung</param>
        protected internal virtual void DetermineSolarHeatGainsViaFenestrationSystemsToOutside_UnheatedZone(
            DIN18599Building pBuild,
            P0Zone pZone,
            P0ConstructionElement pCE,
            P0FenestrationSystem pFS,
            float[] pI_s,
            float pF_v,
            float pI_s_MaxCooling_Jul,
            float pI_s_MaxCooling_Sept,
            bool pForEnEV)
        {
            //
            // Effektive Wärmedurchgangskoeffizienten bestimmen.
            //
            P2ResultsParameterFenestrationSystem resFS = pFS.ResultsParameter;
            
            // For unheated zones the g_eff records are refreshed, but no result records are
            // touched; gains go only to the zone's temperature-balance sums.
            DetermineEffectiveTransmission(pBuild, pZone, pFS, resFS);

            //
            // Erläuterungen im Verzeichnis: Erzeugung von Ergebnissen für Standard-Wert-Berechnungen
            //
            float F_f = 0.7f;
            // F_f defaults to 0.7 as in the buffer methods; there is no F_w or tau_ue factor here,
            // so Faktor_A = A × F_f × 0.001.
            if (pFS.Window.fF_F > 0.0001f)
            {
                F_f = pFS.Window.fF_F; //DIN18599 Seite 255 Tabelle D3.1.1
            }
            //
            // F(s) ist von den derzeitig Parmetern abhängig.
            //
            float Faktor_A = pFS.fA * F_f * 0.001f;
            //
            //CT-Auswertung 20.10.2014
            //
            //
            // Wird für den effektiven Strom verwendet.
            //
            if (pZone.P2Results.Theta_u_c != null)
            {
                // Peak shares are added only when the zone has a cooling temperature result
                // object, using pF_v from the caller with the summer cooling g_tot and the peak
                // radiation. Example: Faktor_A 0.0014, pF_v 0.9, g_tot 0.3 and peak 500 give
                // 0.189.
                pZone.P2Results.Theta_u_c.theta_u_c_Max_CoolingPower_July.Phi_U.fSum_Phi_S_u += Faktor_A * pF_v * resFS.g_eff_summer_cooling.fg_tot * pI_s_MaxCooling_Jul;
                pZone.P2Results.Theta_u_c.theta_u_c_Max_CoolingPower_September.Phi_U.fSum_Phi_S_u += Faktor_A * pF_v * resFS.g_eff_summer_cooling.fg_tot * pI_s_MaxCooling_Sept;
            }

            //
            // Bestimmung zweier Hilfswerte da nur zweimal die Berechnung durchgeführt werden 
            //          muss und nicht X-mal
            //
            float erg, summerTS, winterTS, winterFS, summerCS, winterCS;
            //
            //  siehe Matlab Excel Tabelle "F_f*A und F_w wo vorhanden der Wert in g_ein_sommer_Heizen ersetzt. 
            //
            summerTS = Faktor_A * resFS.g_eff_summer_heating.fValue;
            // No factor 24 is applied, unlike the heated-zone methods, so these values are on the
            // same basis as the /24 shares that the buffer method passes to adjacent zones.
            summerCS = Faktor_A * resFS.g_eff_summer_cooling.fValue;
            winterTS = Faktor_A * resFS.g_eff_winter_heating.fValue;
            winterCS = Faktor_A * resFS.g_eff_winter_cooling.fValue;
            //
            // Bestimmung der solaren Gewinne im anderen
            // Berechnungsfall(entweder Heizen oder Kühlen.
            //
            // Bestimmung in kW
            //
            for (short i = 0; i < 12; i++)
            {
                // Season split as elsewhere: indices 0–2 and 9–11 winter, 3–8 summer.
                if (i < 3 || i > 8)
                {
                    erg = winterTS * pI_s[i];
                    winterFS = winterCS * pI_s[i];
                }
                else
                {
                    erg = summerTS * pI_s[i];
                    winterFS = summerCS * pI_s[i];
                }

                // Theta_u_h is used without a null check, so every zone reaching this method needs
                // its heating temperature result object; Theta_u_c is checked first.
                pZone.P2Results.Theta_u_h.theta_u_h[i].Phi_U.fSum_Phi_S_u += erg;

                if (pZone.P2Results.Theta_u_c != null)
                {
                    // Cooling-case values go into the cooling balance only when that object
                    // exists.
                    pZone.P2Results.Theta_u_c.theta_u_c[i].Phi_U.fSum_Phi_S_u += winterFS;
                }
            }
        }
        //
        // internal functions
        //
        /// <summary>
        /// Bestimmt die effektiven Wärmeübergangskoeffizienten
        /// </summary>
        /// <param name="pBuild">Das Gebäude</param>
        /// <param name="pZone">Der Raum</param>
        /// <param name="pFS">Das Fenster</param>
        /// <param name="pResFS">Die Ergebnisse für dasFenster</param>
        protected internal virtual void DetermineEffectiveTransmission(DIN18599Building pBuild, P0Zone pZone, P0FenestrationSystem pFS, P2ResultsParameterFenestrationSystem pResFS)
        {
            // Fills four effective g records in place (heating summer, heating winter, cooling
            // summer, cooling winter); each window method reads them right after calling this.
            P2EffectiveTotalEnergyTransmittance resTSSummer = pResFS.g_eff_summer_heating;
            P2EffectiveTotalEnergyTransmittance resTSWinter = pResFS.g_eff_winter_heating;
            P2EffectiveTotalEnergyTransmittance resFSSummer = pResFS.g_eff_summer_cooling;
            P2EffectiveTotalEnergyTransmittance resFSWinter = pResFS.g_eff_winter_cooling;
            //
            // Neue Verschattungsberechnung F_S Start
            //
            switch (pFS.enumCalculationShadingByBuildings)
            {
                // Without shading by buildings every F_s is 1; the default option sets 0.9.
                case (int)DIN18599DataModel.DIN18599Enumerations.P2Enums.eTypeShadingByBuildings.noShadingByBuildings:
                    resTSSummer.F_s.fValue = 1f;
                    resTSWinter.F_s.fValue = 1f;
                    resFSSummer.F_s.fValue = 1f;
                    resFSWinter.F_s.fValue = 1f;
                    break;
                case (int)DIN18599DataModel.DIN18599Enumerations.P2Enums.eTypeShadingByBuildings.shadingDefaultValue:
                    resTSSummer.F_s.fValue = 0.9f;
                    resTSWinter.F_s.fValue = 0.9f;
                    resFSSummer.F_s.fValue = 0.9f;
                    resFSWinter.F_s.fValue = 0.9f;
                    break;
                // Angle-based shading needs an obstruction; without one it falls back to 0.9, like
                // the default option.
                case (int)DIN18599DataModel.DIN18599Enumerations.P2Enums.eTypeShadingByBuildings.shadingCalculatedWithAngles:
                    if (pFS.Obstruction == null)
                    {

                        resTSSummer.F_s.fValue = 0.9f;
                        resTSWinter.F_s.fValue = 0.9f;
                        resFSSummer.F_s.fValue = 0.9f;
                        resFSWinter.F_s.fValue = 0.9f;
                    }
                    else
                    {
                        float pTemp = 0f, pTempWinter = 0f;
                        // Each lookup returns a summer value in the first ref argument and a
                        // winter value in the second, for the containing element's incline and
                        // orientation; summer values go to both summer records and winter values
                        // to both winter records.
                        theAdditionalInterfaces.theP2MethodParameters.Get_fF_h(pFS.Obstruction.fgamma_V_lV, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref pTemp, ref pTempWinter);
                        resTSSummer.F_s.fF_h = pTemp;
                        resTSWinter.F_s.fF_h = pTempWinter;
                        resFSSummer.F_s.fF_h = pTemp;
                        resFSWinter.F_s.fF_h = pTempWinter;

                        // pTemp and pTempWinter are reused, so each lookup's results must be
                        // copied out before the next call overwrites them.
                        theAdditionalInterfaces.theP2MethodParameters.Get_fF_0(pFS.Obstruction.fgamma_V_hA, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref pTemp, ref pTempWinter);
                        resTSSummer.F_s.fF_O = pTemp;
                        resTSWinter.F_s.fF_O = pTempWinter;
                        resFSSummer.F_s.fF_O = pTemp;
                        resFSWinter.F_s.fF_O = pTempWinter;

                        // The larger of the left and right angles is passed on. Example: left 20
                        // and right 35 give 35.
                        float pMax = pFS.Obstruction.fgamma_V_vA_left;
                        if (pMax < pFS.Obstruction.fgamma_V_vA_right)
                        {
                            pMax = pFS.Obstruction.fgamma_V_vA_right;
                        }
                        theAdditionalInterfaces.theP2MethodParameters.Get_fF_f(pMax, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation, ref pTemp, ref pTempWinter);
                        resTSSummer.F_s.fF_f = pTemp;
                        resTSWinter.F_s.fF_f = pTempWinter;
                        resFSSummer.F_s.fF_f = pTemp;
                        resFSWinter.F_s.fF_f = pTempWinter;

                        // Large components average the three partial factors, and others pass them
                        // to Utilities.GetMin3Vals. Example: F_f 0.8, F_h 0.9 and F_O 1.0 average
                        // to 0.9.
                        if (pFS.ContainedIn.bIsLargeComponent == true)
                        {
                            resTSSummer.F_s.fValue = (resTSSummer.F_s.fF_f + resTSSummer.F_s.fF_h + resTSSummer.F_s.fF_O) / 3f;
                            resTSWinter.F_s.fValue = (resTSWinter.F_s.fF_f + resTSWinter.F_s.fF_h + resTSWinter.F_s.fF_O) / 3f;
                            resFSSummer.F_s.fValue = (resFSSummer.F_s.fF_f + resFSSummer.F_s.fF_h + resFSSummer.F_s.fF_O) / 3f;
                            resFSWinter.F_s.fValue = (resFSWinter.F_s.fF_f + resFSWinter.F_s.fF_h + resFSWinter.F_s.fF_O) / 3f;
                        }
                        else
                        {
                            resTSSummer.F_s.fValue = Utilities.GetMin3Vals(resTSSummer.F_s.fF_f, resTSSummer.F_s.fF_h, resTSSummer.F_s.fF_O);
                            resTSWinter.F_s.fValue = Utilities.GetMin3Vals(resTSWinter.F_s.fF_f, resTSWinter.F_s.fF_h, resTSWinter.F_s.fF_O);
                            resFSSummer.F_s.fValue = Utilities.GetMin3Vals(resFSSummer.F_s.fF_f, resFSSummer.F_s.fF_h, resFSSummer.F_s.fF_O);
                            resFSWinter.F_s.fValue = Utilities.GetMin3Vals(resFSWinter.F_s.fF_f, resFSWinter.F_s.fF_h, resFSWinter.F_s.fF_O);
                        }
                    }
                    // A shading option outside these three cases leaves every F_s value as it was
                    // before this call.
                    break;
            }
            //
            // Neue Verschattungsberechnung F_S Ende
            //

            //
            // b) und c)
            // Bestimmung von gTSp gTSp,ref gFSp gFSp,ref 
            // bzw. gTSeff gTSeff,ref gFSeff gFSeff,ref
            //
            float gtot;

            // By default, the window's own g_tot is used for all four records.
            gtot = pFS.fg_tot;
            // A reference building with solar protection uses the reference g_tot instead, but
            // only when that value exceeds 0.001, so an unset reference value keeps the window's
            // own.
            if (pBuild.IsReferenceBuilding == true &&
                pFS.enumTypeSolarProtection != (int)DIN18599DataModel.DIN18599Enumerations.P2Enums.eTypeSolarProtection.noSolarProtection &&
                pFS.fg_tot_Reference > 0.001f)
            {
                gtot = pFS.fg_tot_Reference;
            }

            resTSSummer.fg_tot = gtot;
            resTSWinter.fg_tot = gtot;
            resFSSummer.fg_tot = gtot;
            resFSWinter.fg_tot = gtot;

            // The protection type decides how fValue combines F_s, the window's F_w, F_V and the
            // g-values; a type outside the three cases leaves fValue unchanged.
            switch (pFS.enumTypeSolarProtection)
            {
                case (int)DIN18599DataModel.DIN18599Enumerations.P2Enums.eTypeSolarProtection.noSolarProtection:
                    // Without protection the plain glazing g is used, and the g_tot set above does
                    // not enter. Example: F_s 0.9, F_w 0.9, F_V 0.7 and g 0.6 give 0.3402.
                    resTSWinter.fValue = resTSWinter.F_s.fValue * pFS.fF_w * pResFS.fF_V * pResFS.fg;
                    resTSSummer.fValue = resTSSummer.F_s.fValue * pFS.fF_w * pResFS.fF_V * pResFS.fg;
                    resFSWinter.fValue = resFSWinter.F_s.fValue * pFS.fF_w * pResFS.fF_V * pResFS.fg;
                    resFSSummer.fValue = resFSSummer.F_s.fValue * pFS.fF_w * pResFS.fF_V * pResFS.fg;
                    break;

                case (int)DIN18599DataModel.DIN18599Enumerations.P2Enums.eTypeSolarProtection.externalSolarProtection:
                    // External protection replaces g by the record's g_tot, with the other factors
                    // unchanged.
                    resTSWinter.fValue = resTSWinter.F_s.fValue * pFS.fF_w * pResFS.fF_V * resTSWinter.fg_tot;
                    resTSSummer.fValue = resTSSummer.F_s.fValue * pFS.fF_w * pResFS.fF_V * resTSSummer.fg_tot;
                    resFSWinter.fValue = resFSWinter.F_s.fValue * pFS.fF_w * pResFS.fF_V * resFSWinter.fg_tot;
                    resFSSummer.fValue = resFSSummer.F_s.fValue * pFS.fF_w * pResFS.fF_V * resFSSummer.fg_tot;

                    break;

                case (int)DIN18599DataModel.DIN18599Enumerations.P2Enums.eTypeSolarProtection.internalSolarProtection:
                    float pfa_sommer = 0f, pfa_winter = 0f;
                    // Looks up a summer and a winter weighting fa for this window; summer values
                    // go to both summer records and winter values to both winter records.
                    theAdditionalInterfaces.theP2MethodParameters.Get_fa(pFS, pFS.ContainedIn.enumIncline, pFS.ContainedIn.enumOrientation,
                                                     ref pfa_sommer, ref pfa_winter);
                    resTSSummer.fa = pfa_sommer;
                    resTSWinter.fa = pfa_winter;
                    resFSSummer.fa = pfa_sommer;
                    resFSWinter.fa = pfa_winter;

                    // fValue = F_w × F_V × min(fa × g_tot + (1 − fa) × g, F_s × g). Example: fa
                    // 0.5, g_tot 0.2 and g 0.6 give 0.4, against 0.54 for F_s = 0.9, so 0.4 is
                    // taken; F_s only matters when it makes the second term the smaller one.
                    resTSWinter.fValue = pFS.fF_w * pResFS.fF_V * (Math.Min(resTSWinter.fa * resTSWinter.fg_tot + (1 - resTSWinter.fa) * pResFS.fg, resTSWinter.F_s.fValue * pResFS.fg));
                    resTSSummer.fValue = pFS.fF_w * pResFS.fF_V * (Math.Min(resTSSummer.fa * resTSSummer.fg_tot + (1 - resTSSummer.fa) * pResFS.fg, resTSSummer.F_s.fValue * pResFS.fg));
                    resFSWinter.fValue = pFS.fF_w * pResFS.fF_V * (Math.Min(resFSWinter.fa * resFSWinter.fg_tot + (1 - resFSWinter.fa) * pResFS.fg, resFSWinter.F_s.fValue * pResFS.fg));
                    resFSSummer.fValue = pFS.fF_w * pResFS.fF_V * (Math.Min(resFSSummer.fa * resFSSummer.fg_tot + (1 - resFSSummer.fa) * pResFS.fg, resFSSummer.F_s.fValue * pResFS.fg));

                    break;
            }
        }
        /// <summary>
        /// Bestimmt die Verschattungsfaktoren für das Doppelfenster im TI
        /// </summary>
        /// <param name="pCE">Das BT</param>
        protected internal virtual void DetermineShadingCorrectionFactorForTI(P0ConstructionElement pCE)
        {
            // New objects are built on every call and assigned to the transparent insulation at
            // the end, replacing any earlier ones instead of changing them.
            P2ReductionFactorsForRadiation resSummer = new P2ReductionFactorsForRadiation();
            P2ReductionFactorsForRadiation resWinter = new P2ReductionFactorsForRadiation();

            // Same shading options as DetermineEffectiveTransmission, but using the transparent
            // insulation's settings and the element's own incline and orientation.
            switch (pCE.TransparentThermalInsulation.enumCalculationShadingByBuildings)
            {
                case (int)DIN18599DataModel.DIN18599Enumerations.P2Enums.eTypeShadingByBuildings.noShadingByBuildings:
                    resSummer.fValue = 1f;
                    resWinter.fValue = 1f;
                    break;
                case (int)DIN18599DataModel.DIN18599Enumerations.P2Enums.eTypeShadingByBuildings.shadingDefaultValue:
                    resSummer.fValue = 0.9f;
                    resWinter.fValue = 0.9f;
                    break;
                case (int)DIN18599DataModel.DIN18599Enumerations.P2Enums.eTypeShadingByBuildings.shadingCalculatedWithAngles:
                    // Without an obstruction, the angle option falls back to 0.9.
                    if (pCE.TransparentThermalInsulation.Obstruction == null)
                    {
                        resSummer.fValue = 0.9f;
                        resWinter.fValue = 0.9f;
                    }
                    else
                    {
                        float pTemp = 0f, pTempWinter = 0f;
                        // The summer and winter results of each lookup are copied out before the
                        // shared ref variables are reused.
                        theAdditionalInterfaces.theP2MethodParameters.Get_fF_h(pCE.TransparentThermalInsulation.Obstruction.fgamma_V_lV, pCE.enumIncline, pCE.enumOrientation, ref pTemp, ref pTempWinter);
                        resSummer.fF_h = pTemp;
                        resWinter.fF_h = pTempWinter;

                        theAdditionalInterfaces.theP2MethodParameters.Get_fF_0(pCE.TransparentThermalInsulation.Obstruction.fgamma_V_hA, pCE.enumIncline, pCE.enumOrientation, ref pTemp, ref pTempWinter);
                        resSummer.fF_O = pTemp;
                        resWinter.fF_O = pTempWinter;

                        // The larger of the two side angles is used.
                        float pMax = pCE.TransparentThermalInsulation.Obstruction.fgamma_V_vA_left;
                        if (pMax < pCE.TransparentThermalInsulation.Obstruction.fgamma_V_vA_right)
                        {
                            pMax = pCE.TransparentThermalInsulation.Obstruction.fgamma_V_vA_right;
                        }
                        theAdditionalInterfaces.theP2MethodParameters.Get_fF_f(pMax, pCE.enumIncline, pCE.enumOrientation, ref pTemp, ref pTempWinter);
                        resSummer.fF_f = pTemp;
                        resWinter.fF_f = pTempWinter;

                        // Large components average the three partial factors; otherwise
                        // Utilities.GetMin3Vals combines them.
                        if (pCE.TransparentThermalInsulation.bIsLargeComponent == true)
                        {
                            resSummer.fValue = (resSummer.fF_f + resSummer.fF_h + resSummer.fF_O) / 3f;
                            resWinter.fValue = (resWinter.fF_f + resWinter.fF_h + resWinter.fF_O) / 3f;
                        }
                        else
                        {
                            resSummer.fValue = Utilities.GetMin3Vals(resSummer.fF_f, resSummer.fF_h, resSummer.fF_O);
                            resWinter.fValue = Utilities.GetMin3Vals(resWinter.fF_f, resWinter.fF_h, resWinter.fF_O);
                        }
                    }
                    break;
            }
            // With an option outside the three cases, the new objects keep whatever fValue their
            // constructor sets, and they still replace the old ones.
            pCE.TransparentThermalInsulation.F_s_summer = resSummer;
            pCE.TransparentThermalInsulation.F_s_winter = resWinter;
        }
    }
}
