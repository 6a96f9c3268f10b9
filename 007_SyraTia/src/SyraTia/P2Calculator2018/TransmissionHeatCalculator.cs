/*
 * Computes transmission terms for a zone's DIN 18599 part 2 balance: the zone's specific
 * transmission heat transfer coefficients for heating and cooling, and monthly cooling-case
 * transmission sinks and sources for construction elements facing an unconditioned zone or the
 * ground. The coefficient method sums each construction element's per-case results into the zone's
 * H_T_h and H_T_c by adjacency, then totals them. The two sink/source methods share one pattern:
 * derive twelve monthly temperature differences from the element type, multiply them by the
 * element's cooling coefficient, book positive results as sinks and negative ones as sources, and
 * copy the signed monthly values into the element's reporting arrays. Every method works by side
 * effect on objects owned by the building, zone, element and fenestration systems and returns
 * nothing.
 */
using DIN18599DataModel.P0GeneralModel;
using DIN18599P2Calculator;
using DIN18599DataModel.P2HeatingCooling;
using static DIN18599DataModel.DIN18599Enumerations.P2Enums;

namespace SyraTia.P2Calculator2018
{
    /// <summary>
    /// Overrides three transmission steps of the base calculator and keeps no state of its own; all
    /// inputs come in as parameters and all results go into the passed objects.
    /// </summary>
    internal class TransmissionHeatCalculator : P2CalculatorTransmission
    {
        /// <summary>
        /// Only forwards the interfaces object to the base class; nothing else is set up here.
        /// </summary>
        internal TransmissionHeatCalculator(BeldeRen.AdditionalInterfaces additionalInterfaces)
            : base(additionalInterfaces)
        {

        }

        /// <summary>
        /// Sums each construction element's heating and cooling transmission parts into the zone's
        /// H_T_h and H_T_c and then calls AddUp on both; the sums use +=, so they add onto whatever
        /// the zone's result objects already hold when this is called.
        /// </summary>
        protected internal override void CalculateSpecificHeatTransferCoefficientsForTransmission(DIN18599Building pBuild, P0Zone pZone, bool pForEnev, bool pForEnEV09)
        {
            P2ResultsParameterConstructionElement pECR = null;
            P2ResultsTransmissionAndSolar pTSR = null;
            // Reference-building path for the older EnEV rules: applies only when pForEnev is
            // true, pForEnEV09 is false, the building is a reference building and the zone is
            // heated or cooled; per-element results are not used at all in that case.
            if (pForEnev && !pForEnEV09 && pBuild.IsReferenceBuilding && !pZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
            {
                // EnEV 2007 / Referenzgebaeude
                if (pZone.ResultsParameterZone.IsHeated)
                {
                    // Coefficient is the reference value times the area; e.g. fH_T_ref 0.5 and A
                    // 200 give 100. A zone that is only heated gets no H_T_c value here.
                    pZone.P2Results.H_T_h.fValue = pZone.ResultsEnEV07.fH_T_ref * pZone.ResultsEnEV07.A.fValue;
                }
                if (pZone.ResultsParameterZone.IsCooled)
                {
                    pZone.P2Results.H_T_c.fValue = pZone.ResultsEnEV07.fH_T_ref * pZone.ResultsEnEV07.A.fValue;
                }
                // Returning early skips both the element loop and the AddUp calls, so the
                // reference values stay as written above.
                return;
            }
            // Results are looked up per zone by strObjectID, since one element can border two
            // zones and holds separate results for each.
            foreach (P0ConstructionElement pCE in pZone.ConstructionElements.Values)
            {
                // ResultsParameter geht als Abkuerzung fuer Zugriffe auf die CE-Fenster-Ergebnisse
                pECR = pCE.ResultsParameter;
                // These combined results hold the element's own values plus those of its
                // fenestration systems, as filled by the cooling methods below.
                pTSR = pCE.GetResultsForCeAndFs(pZone.strObjectID);
                AdjacentTo enNeighbourCaseHeating = pTSR.enAdjacentToCaseHeating;
                // Heating and cooling are switched separately because an element may have a
                // different adjacency case for each.
                switch (enNeighbourCaseHeating)
                {
                    // Every bordering case adds its own direct term plus the thermal bridge term
                    // fH_T_WB; only the case's own direct term is taken, the others in pTSR are
                    // ignored.
                    case AdjacentTo.bordersOnZone:
                        // CE-Ergebnis in zone-Ergebnis aufsummieren
                        pZone.P2Results.H_T_h.fH_T_iz += pTSR.Heating.fH_T_iz;
                        pZone.P2Results.H_T_h.fH_T_WB += pTSR.Heating.fH_T_WB;
                        break;
                    case AdjacentTo.bordersOnOutside:
                        pZone.P2Results.H_T_h.fH_T_D += pTSR.Heating.fH_T_D;
                        pZone.P2Results.H_T_h.fH_T_WB += pTSR.Heating.fH_T_WB;
                        break;
                    case AdjacentTo.bordersOnUnconditionedZone:
                        pZone.P2Results.H_T_h.fH_T_iu += pTSR.Heating.fH_T_iu;
                        pZone.P2Results.H_T_h.fH_T_WB += pTSR.Heating.fH_T_WB;
                        break;
                    case AdjacentTo.bordersOnGround:
                        pZone.P2Results.H_T_h.fH_T_s += pTSR.Heating.fH_T_s;
                        pZone.P2Results.H_T_h.fH_T_WB += pTSR.Heating.fH_T_WB;
                        break;
                    // Elements in this case, or with any adjacency value not listed, add nothing
                    // to either the direct or the thermal bridge sums.
                    case AdjacentTo.unobstructedTo:
                        // nichts muss addiert werden
                        break;
                }
                // Same mapping as for heating, but read from the cooling adjacency case and the
                // element's Cooling results.
                switch (pTSR.enAdjacentToCaseCooling)
                {
                    case AdjacentTo.bordersOnZone:
                        pZone.P2Results.H_T_c.fH_T_iz += pTSR.Cooling.fH_T_iz;
                        pZone.P2Results.H_T_c.fH_T_WB += pTSR.Cooling.fH_T_WB;
                        break;
                    case AdjacentTo.bordersOnOutside:
                        pZone.P2Results.H_T_c.fH_T_D += pTSR.Cooling.fH_T_D;
                        pZone.P2Results.H_T_c.fH_T_WB += pTSR.Cooling.fH_T_WB;
                        break;
                    case AdjacentTo.bordersOnUnconditionedZone:
                        pZone.P2Results.H_T_c.fH_T_iu += pTSR.Cooling.fH_T_iu;
                        pZone.P2Results.H_T_c.fH_T_WB += pTSR.Cooling.fH_T_WB;
                        break;
                    case AdjacentTo.bordersOnGround:
                        pZone.P2Results.H_T_c.fH_T_s += pTSR.Cooling.fH_T_s;
                        pZone.P2Results.H_T_c.fH_T_WB += pTSR.Cooling.fH_T_WB;
                        break;
                    case AdjacentTo.unobstructedTo:
                        break;
                }
            }
            // Totals are formed only after all elements have been added, so a partial loop would
            // leave fValue out of step with its components.
            pZone.P2Results.H_T_h.AddUp();
            pZone.P2Results.H_T_c.AddUp();
        }

        /// <summary>
        /// Books the monthly cooling-case transmission of one element toward an unconditioned zone,
        /// plus each of its fenestration systems, into the u-terms of the annual net energy demand;
        /// pSecondIteration clears earlier per-element results first.
        /// </summary>
        protected internal override void CalculateSinksAndSourcesTransmissionCEForCaseCooling_FX_ZoneUnconditionedZone(DIN18599Building pBuild, P0Zone pZone, P2NetEnergyAnnual pQ_b_a, P0ConstructionElement pCE, bool pSecondIteration)
        {
            short shMonth;
            float fQ_T_month;
            P2ResultsSinksAndSources pMonthlyNetEnergyDemand;
            P2ResultsTransmissionAndSolar pCER = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar pCERFs = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            P2ResultsTransmissionAndSolar pFSR = null;
            // Starts at zero for all twelve months, so element types missed by the switch yield
            // zero energy in every month.
            float[] pfDeltaT = new float[12];
            // Any element type not listed keeps ΔT at 0 for every month, so it counts as a source
            // of zero. Type 3 is listed here as in the ground variant.
            switch (pCE.Fx.enConstructionElementType)
            {
                case ConstructionElementType.oTypeWallAboveGround: // 0
                case ConstructionElementType.oTypeWindow: // 1
                case ConstructionElementType.oTypeRoofHorizontal: //21
                    // bei Dach, AW, Fenster Aussentemperatur als Referenz
                    for (shMonth = 0; shMonth < 12; shMonth++)
                    {
                        // ΔT is the month's room temperature minus that month's outside
                        // temperature of the building's climate zone; e.g. 26 minus 18 gives 8.
                        pfDeltaT[shMonth] = pQ_b_a.Q_b_mth[shMonth].Q_b_nutz.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[shMonth];
                    }
                    break;
                // These types use a fixed 35 degree neighbour temperature, so ΔT is negative
                // whenever the room is below 35, making the element a source.
                case ConstructionElementType.oTypeWallTowardsNeighbouringProperty: // 2
                case ConstructionElementType.oTypeWallAgainstUnheatedOrNotExistingParts: // 3
                case ConstructionElementType.oTypeRoofSlopedLowSlope: // 5
                case ConstructionElementType.oTypeRoofSlopedLargeSlopeToEast: // 6
                case ConstructionElementType.oTypeRoofSlopedLargeSlopeToWestToSouth: // 7
                case ConstructionElementType.oTypeWallToRoomBehindAccessibleRoofSpace: // 23
                    for (shMonth = 0; shMonth < 12; shMonth++)
                    {
                        // bei unbeheizter Zone Pauschale 35C°
                        pfDeltaT[shMonth] = pQ_b_a.Q_b_mth[shMonth].Q_b_nutz.ftheta_i - 35f;
                    }
                    break;
                // Floors toward an unconditioned zone use a fixed 30 degrees instead.
                case ConstructionElementType.oTypeFloorTowardsUnconditionedZone: // 4
                    for (shMonth = 0; shMonth < 12; shMonth++)
                    {
                        // 30 C°
                        pfDeltaT[shMonth] = pQ_b_a.Q_b_mth[shMonth].Q_b_nutz.ftheta_i - 30f;
                    }
                    break;
                case ConstructionElementType.oTypeRoofFlatUnheated: // 8
                case ConstructionElementType.oTypeRoofFlatUnheatedAbove2ndHeatedUseArea: // 9
                case ConstructionElementType.oTypeRoofWithNonAccessibleRoofSpace: // 10
                case ConstructionElementType.oTypeRoofWithNonAccessibleRoofSpaceFlat: // 11
                case ConstructionElementType.oTypeRoofWithNonAccessibleRoofSpaceAbove2ndHeatedUseArea: // 12
                case ConstructionElementType.oTypeRoofWithNonAccessibleRoofSpaceFlatAbove2ndHeatedUseArea: // 13
                case ConstructionElementType.oTypeCeilingAboveHeatedLivingSpace: // 14
                case ConstructionElementType.oTypeCeilingAboveHeatedNonLivingSpace: // 15
                case ConstructionElementType.oTypeCeilingAboveHeatedNonLivingSpaceFlat: // 16
                case ConstructionElementType.oTypeCeilingToHeatedAttic: // 17
                case ConstructionElementType.oTypeFloorTowardsOuterAir: // 18
                case ConstructionElementType.oTypeFloorAboveNonEnclosedArea: // 19
                case ConstructionElementType.oTypeCeilingAbove2ndHeatedUseArea: // 20
                case ConstructionElementType.oTypeFloorTowards2ndHeatedUseArea: // 22
                    // Threshold on fRx picks the fixed temperature: e.g. fRx 1.5 gives 18 degrees,
                    // while fRx exactly 1 or lower gives 21 degrees.
                    if (pCE.Fx.fRx > 1)
                    {
                        // mit waermedaemmung, 18 C°
                        for (shMonth = 0; shMonth < 12; shMonth++)
                        {
                            pfDeltaT[shMonth] = pQ_b_a.Q_b_mth[shMonth].Q_b_nutz.ftheta_i - 18f;
                        }
                    }
                    else
                    {
                        for (shMonth = 0; shMonth < 12; shMonth++)
                        {
                            // ohnne Waermedaemmung, 21 C°
                            pfDeltaT[shMonth] = pQ_b_a.Q_b_mth[shMonth].Q_b_nutz.ftheta_i - 21f;
                        }
                    }
                    break;
            }
            // The fenestration and combined results are filled with += further down, so without
            // this reset a second call would add onto the values of the first.
            if (pSecondIteration)
            {
                // fuer die zweite Iteration die bisherigen Werte loeschen
                pCER.Cooling.Q_T.Reset(); //sonst schaukelt das beim 2. Mal immer weiter.
                pCER.Cooling.Q_T_op.Reset();
                pCER.Cooling.Q_T_we.Reset();
                pCERFs.Cooling.Q_T.Reset();
                pCERFs.Cooling.Q_T_op.Reset();
                pCERFs.Cooling.Q_T_we.Reset();
                // Each fenestration system keeps its own per-zone results, so each one has to be
                // cleared separately.
                foreach (P0FenestrationSystem pFS in pCE.FenestrationSystems)
                {
                    pFSR = pFS.GetResultsForFs(pZone.strObjectID);
                    pFSR.Cooling.Q_T.Reset();
                    pFSR.Cooling.Q_T_op.Reset();
                    pFSR.Cooling.Q_T_we.Reset();
                }
            }
            // positive Temperaturdifferenz zaehlt als Senke, ansonsten als Quelle
            for (shMonth = 0; shMonth < 12; shMonth++)
            {
                // Usage-time demand of the month; both sinks and sources are stored as positive
                // quantities there.
                pMonthlyNetEnergyDemand = pQ_b_a.Q_b_mth[shMonth].Q_b_nutz;
                // Worked example: fValue 100 and ΔT 8 give 100 × 8 × 0.024 = 19.2, booked as a
                // sink; ΔT −4 gives −9.6, and subtracting it raises the source by 9.6.
                fQ_T_month = pCER.Cooling.fValue * pfDeltaT[shMonth] * 0.024f; //kWh
                if (pfDeltaT[shMonth] > 0)
                {
                    pMonthlyNetEnergyDemand.Q_sink.Q_T.fQ_T_u += fQ_T_month;
                }
                else
                {
                    // Subtracting the negative value keeps the source positive; a ΔT of exactly 0
                    // lands here too and adds nothing.
                    pMonthlyNetEnergyDemand.Q_source.Q_T.fQ_T_u -= fQ_T_month;
                }
                // in custom-Membervariable speichern fuer Reporting
                pCER.Cooling.Q_T[shMonth] = fQ_T_month;
                // Reporting arrays keep the signed value, unlike the sink and source sums; the
                // combined results are assigned here with = so that the fenestration loop below
                // can add onto them.
                pCER.Cooling.Q_T_op[shMonth] = fQ_T_month;
                pCERFs.Cooling.Q_T[shMonth] = fQ_T_month;
                pCERFs.Cooling.Q_T_op[shMonth] = fQ_T_month;
            }
            // Must run after the element loop above, because it adds to the combined arrays that
            // loop has just overwritten; the fenestration systems reuse the element's monthly ΔT.
            foreach (P0FenestrationSystem pFS in pCE.FenestrationSystems)
            {
                pFSR = pFS.GetResultsForFs(pZone.strObjectID);
                for (shMonth = 0; shMonth < 12; shMonth++)
                {
                    pMonthlyNetEnergyDemand = pQ_b_a.Q_b_mth[shMonth].Q_b_nutz;
                    fQ_T_month = pFSR.Cooling.fValue * pfDeltaT[shMonth] * 0.024f; //kWh
                    if (pfDeltaT[shMonth] > 0)
                    {
                        pMonthlyNetEnergyDemand.Q_sink.Q_T.fQ_T_u += fQ_T_month;
                    }
                    else
                    {
                        pMonthlyNetEnergyDemand.Q_source.Q_T.fQ_T_u -= fQ_T_month;
                    }
                    // in custom-Membervariable speichern fuer Reporting
                    pFSR.Cooling.Q_T[shMonth] += fQ_T_month;
                    pFSR.Cooling.Q_T_op[shMonth] += fQ_T_month;
                    // Combined results end up as element value plus the sum over all fenestration
                    // systems for each month.
                    pCERFs.Cooling.Q_T[shMonth] += fQ_T_month;
                    pCERFs.Cooling.Q_T_op[shMonth] += fQ_T_month;
                }
                // Annual sums of the fenestration results are formed here whether or not the zone
                // has non-operating times.
                pFSR.Cooling.Q_T.AddUp();
                pFSR.Cooling.Q_T_op.AddUp();
            }
            // Non-operating times add a second booking into the month's Q_b_we demand, using the
            // same ΔT and sink/source rule.
            if (pZone.bHasNonOperatingTimes) // nutzungsfreie Zeiten
            {
                for (shMonth = 0; shMonth < 12; shMonth++)
                {
                    pMonthlyNetEnergyDemand = pQ_b_a.Q_b_mth[shMonth].Q_b_we;
                    // und noch nutzungsfreier Bereich dazu
                    fQ_T_month = pCER.Cooling.fValue * pfDeltaT[shMonth];
                    // The sign of ΔT alone decides sink or source, as in the usage-time loop.
                    if (pfDeltaT[shMonth] > 0)
                    {
                        pMonthlyNetEnergyDemand.Q_sink.Q_T.fQ_T_u += fQ_T_month;
                    }
                    else
                    {
                        pMonthlyNetEnergyDemand.Q_source.Q_T.fQ_T_u -= fQ_T_month;
                    }
                    // in custom-Membervariable speichern fuer Reporting
                    pCER.Cooling.Q_T[shMonth] += fQ_T_month;
                    // Q_T collects usage and non-operating parts together, while Q_T_we holds only
                    // the non-operating part.
                    pCER.Cooling.Q_T_we[shMonth] = fQ_T_month;
                    pCERFs.Cooling.Q_T[shMonth] += fQ_T_month;
                    pCERFs.Cooling.Q_T_we[shMonth] = fQ_T_month;
                }
                // Fenestration systems get the same non-operating booking, added onto their
                // usage-time values.
                foreach (P0FenestrationSystem pFS in pCE.FenestrationSystems)
                {
                    pFSR = pFS.GetResultsForFs(pZone.strObjectID);
                    for (shMonth = 0; shMonth < 12; shMonth++)
                    {
                        pMonthlyNetEnergyDemand = pQ_b_a.Q_b_mth[shMonth].Q_b_we;
                        // und noch nutzungsfreier Bereich dazu
                        fQ_T_month = pFSR.Cooling.fValue * pfDeltaT[shMonth];
                        if (pfDeltaT[shMonth] > 0)
                        {
                            pMonthlyNetEnergyDemand.Q_sink.Q_T.fQ_T_u += fQ_T_month;
                        }
                        else
                        {
                            pMonthlyNetEnergyDemand.Q_source.Q_T.fQ_T_u -= fQ_T_month;
                        }
                        // in custom-Membervariable speichern fuer Reporting
                        pFSR.Cooling.Q_T[shMonth] += fQ_T_month;
                        pFSR.Cooling.Q_T_we[shMonth] += fQ_T_month;
                        pCERFs.Cooling.Q_T[shMonth] += fQ_T_month;
                        pCERFs.Cooling.Q_T_we[shMonth] += fQ_T_month;
                    }
                    // output-Member fuellen (Jahressumme)
                    pFSR.Cooling.Q_T.AddUp();
                    pFSR.Cooling.Q_T_we.AddUp();
                }
                // output-Member fuellen (Jahressumme)
                pCER.Cooling.Q_T.AddUp();
                // The annual sums of the element and combined results are formed only inside this
                // branch, after both the usage and the non-operating values are in place.
                pCER.Cooling.Q_T_op.AddUp();
                pCER.Cooling.Q_T_we.AddUp();
                pCERFs.Cooling.Q_T.AddUp();
                pCERFs.Cooling.Q_T_op.AddUp();
                pCERFs.Cooling.Q_T_we.AddUp();
            }
        }

        /// <summary>
        /// Counterpart of the unconditioned-zone method for elements toward the ground: same ΔT
        /// rules and sink/source split, but booked into the s-terms, without fenestration systems
        /// and without a reset step.
        /// </summary>
        protected internal override void CalculateSinksAndSourcesTransmissionCEForCaseCooling_FX_ZoneGround(DIN18599Building pBuild, P0Zone pZone, P2NetEnergyAnnual pQ_b_a, P0ConstructionElement pCE)
        {
            short shMonth;
            float fQ_T_month;
            P2ResultsSinksAndSources pMonthlyNetEnergyDemand;
            P2ResultsParameterConstructionElement pECR = pCE.ResultsParameter;
            P2ResultsTransmissionAndSolar pCER = pCE.GetResultsForCe(pZone.strObjectID);
            P2ResultsTransmissionAndSolar pCERFs = pCE.GetResultsForCeAndFs(pZone.strObjectID);
            float[] pfDeltaT = new float[12];
            // Same type-to-temperature mapping as in the unconditioned-zone method, with the same
            // fRx threshold and zero ΔT for unlisted types.
            switch (pCE.Fx.enConstructionElementType)
            {
                case ConstructionElementType.oTypeWallAboveGround: // 0
                case ConstructionElementType.oTypeWindow: // 1
                case ConstructionElementType.oTypeRoofHorizontal: //21
                    // bei Dach, AW, Fenster Aussenlufttemperatur als Referenz
                    for (shMonth = 0; shMonth < 12; shMonth++)
                    {
                        pfDeltaT[shMonth] = pQ_b_a.Q_b_mth[shMonth].Q_b_nutz.ftheta_i - pBuild.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[shMonth];
                    }
                    break;
                case ConstructionElementType.oTypeWallTowardsNeighbouringProperty: // 2
                case ConstructionElementType.oTypeWallAgainstUnheatedOrNotExistingParts: // 3
                case ConstructionElementType.oTypeRoofSlopedLowSlope: // 5
                case ConstructionElementType.oTypeRoofSlopedLargeSlopeToEast: // 6
                case ConstructionElementType.oTypeRoofSlopedLargeSlopeToWestToSouth: // 7
                case ConstructionElementType.oTypeWallToRoomBehindAccessibleRoofSpace: // 23
                    for (shMonth = 0; shMonth < 12; shMonth++)
                    {
                        // bei unbeheizter Zone Pauschale 35C°
                        pfDeltaT[shMonth] = pQ_b_a.Q_b_mth[shMonth].Q_b_nutz.ftheta_i - 35f;
                    }
                    break;
                case ConstructionElementType.oTypeFloorTowardsUnconditionedZone: // 4
                    for (shMonth = 0; shMonth < 12; shMonth++)
                    {
                        // 30 C°
                        pfDeltaT[shMonth] = pQ_b_a.Q_b_mth[shMonth].Q_b_nutz.ftheta_i - 30f;
                    }
                    break;
                case ConstructionElementType.oTypeRoofFlatUnheated: // 8
                case ConstructionElementType.oTypeRoofFlatUnheatedAbove2ndHeatedUseArea: // 9
                case ConstructionElementType.oTypeRoofWithNonAccessibleRoofSpace: // 10
                case ConstructionElementType.oTypeRoofWithNonAccessibleRoofSpaceFlat: // 11
                case ConstructionElementType.oTypeRoofWithNonAccessibleRoofSpaceAbove2ndHeatedUseArea: // 12
                case ConstructionElementType.oTypeRoofWithNonAccessibleRoofSpaceFlatAbove2ndHeatedUseArea: // 13
                case ConstructionElementType.oTypeCeilingAboveHeatedLivingSpace: // 14
                case ConstructionElementType.oTypeCeilingAboveHeatedNonLivingSpace: // 15
                case ConstructionElementType.oTypeCeilingAboveHeatedNonLivingSpaceFlat: // 16
                case ConstructionElementType.oTypeCeilingToHeatedAttic: // 17
                case ConstructionElementType.oTypeFloorTowardsOuterAir: // 18
                case ConstructionElementType.oTypeFloorAboveNonEnclosedArea: // 19
                case ConstructionElementType.oTypeCeilingAbove2ndHeatedUseArea: // 20
                case ConstructionElementType.oTypeFloorTowards2ndHeatedUseArea: // 22
                    if (pCE.Fx.fRx > 1)
                    {
                        // mit_waermedaemmung, 18 C°
                        for (shMonth = 0; shMonth < 12; shMonth++)
                        {
                            pfDeltaT[shMonth] = pQ_b_a.Q_b_mth[shMonth].Q_b_nutz.ftheta_i - 18f;
                        }
                    }
                    else
                    {
                        for (shMonth = 0; shMonth < 12; shMonth++)
                        {
                            // ohnne Waermedaemmung, 21 C°
                            pfDeltaT[shMonth] = pQ_b_a.Q_b_mth[shMonth].Q_b_nutz.ftheta_i - 21f;
                        }
                    }
                    break;
            }
            // Element values are assigned with = here, so the usage-time values of a repeated call
            // replace the earlier ones rather than adding to them.
            for (shMonth = 0; shMonth < 12; shMonth++)
            {
                pMonthlyNetEnergyDemand = pQ_b_a.Q_b_mth[shMonth].Q_b_nutz;
                // Worked example: fValue 50 and ΔT 3 give 50 × 3 × 0.024 = 3.6, which becomes a
                // ground sink of 3.6.
                fQ_T_month = pCER.Cooling.fValue * pfDeltaT[shMonth] * 0.024f; //kWh 
                if (pfDeltaT[shMonth] > 0)
                {
                    // Positive results go to fQ_T_s of the sink, negative ones are subtracted from
                    // fQ_T_s of the source, so both stay positive.
                    pMonthlyNetEnergyDemand.Q_sink.Q_T.fQ_T_s += fQ_T_month;
                }
                else
                {
                    pMonthlyNetEnergyDemand.Q_source.Q_T.fQ_T_s -= fQ_T_month;
                }
                // in custom-Membervariable speichern fuer Reporting
                pCER.Cooling.Q_T[shMonth] = fQ_T_month;
                pCER.Cooling.Q_T_op[shMonth] = fQ_T_month;
                pCERFs.Cooling.Q_T[shMonth] = fQ_T_month;
                pCERFs.Cooling.Q_T_op[shMonth] = fQ_T_month;
            }
            // Non-operating times add a booking into the month's Q_b_we demand, again into the
            // ground terms.
            if (pZone.bHasNonOperatingTimes) // nutzungsfreie Zeiten
            {
                for (shMonth = 0; shMonth < 12; shMonth++)
                {
                    pMonthlyNetEnergyDemand = pQ_b_a.Q_b_mth[shMonth].Q_b_we;
                    // und noch nutzungsfreier Bereich dazu
                    fQ_T_month = pCER.Cooling.fValue * pfDeltaT[shMonth];
                    if (pfDeltaT[shMonth] > 0)
                    {
                        pMonthlyNetEnergyDemand.Q_sink.Q_T.fQ_T_s += fQ_T_month;
                    }
                    else
                    {
                        pMonthlyNetEnergyDemand.Q_source.Q_T.fQ_T_s -= fQ_T_month;
                    }
                    // in custom-Membervariable speichern fuer Reporting
                    pCER.Cooling.Q_T[shMonth] += fQ_T_month;
                    pCER.Cooling.Q_T_we[shMonth] += fQ_T_month;
                    pCERFs.Cooling.Q_T[shMonth] += fQ_T_month;
                    pCERFs.Cooling.Q_T_we[shMonth] += fQ_T_month;
                }
                // output-Member fuellen (Jahressumme)
                pCER.Cooling.Q_T.AddUp();
                // As in the unconditioned-zone method, the annual sums are formed only when the
                // zone has non-operating times.
                pCER.Cooling.Q_T_op.AddUp();
                pCER.Cooling.Q_T_we.AddUp();
                pCERFs.Cooling.Q_T.AddUp();
                pCERFs.Cooling.Q_T_op.AddUp();
                pCERFs.Cooling.Q_T_we.AddUp();
            }
        }
    }
}
