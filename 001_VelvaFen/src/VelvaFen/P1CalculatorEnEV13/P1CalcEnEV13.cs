/*
 * Adjusts the 2011 primary energy calculator in two ways. Electricity gets a fixed primary energy
 * factor of 1.8 when the building results are marked "EnEV16". GetHt computes area-related
 * transmission heat loss values for each heated or cooled zone and for the whole building. For
 * each zone it adds the thermal-bridge term to the transmission terms of the zone's construction
 * elements and their fenestration systems. It keeps two sums that differ only in where the
 * element's Fx factor is applied, and divides each by the counted area. The zone sums also build
 * the building totals, which are divided by the total counted area.
 */
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P2HeatingCooling;
using BeldeRen;
using QuavoNix.P1Calculator2011;

namespace VelvaFen.P1CalculatorEnEV13
{
    /// <inheritdoc />
    public class P1CalcEnEV13 : P1Calc2011
    {
        /// <inheritdoc />
        public P1CalcEnEV13(AdditionalInterfaces pAdditionalInterfaces, CalculatorsInterfaces pCalculatorsInterfaces) : base(pAdditionalInterfaces, pCalculatorsInterfaces)
        {
            // This is assigned after the base constructor has run, so it replaces whatever
            // consistency check the base set.
            this.CheckConsistency = new ZoneCalculationEnEV13(pAdditionalInterfaces, pCalculatorsInterfaces);
        }
        /// <summary>
        /// Only electricity is handled here. The string comparison is exact and case-sensitive, so
        /// "EnEV16" gives 1.8, and any other value, including null, falls back to the source's own
        /// ff_p. Every other category uses the base rule.
        /// </summary>
        protected internal override float GetPrimaryEnergyFactor(DIN18599Building pBuilding, P1EnergySource pESrc)
        {
            if (pESrc.enumCategory == (int) P1Enums.EnergySourceCategory.electricity)
            {
                if (pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "EnEV16")
                {
                    return 1.8f;
                }

                return pESrc.ff_p;
            }

            return base.GetPrimaryEnergyFactor(pBuilding, pESrc);
        }
        protected internal override void GetHt(DIN18599Building pBuilding)
        {
            // The building sums accumulate across zones, while the zone sums and fAreaZone are
            // reset at the start of each zone.
            float fAreaBuilding = 0f;
            float fAreaZone = 0f;
            float fH_T_18599Building = 0f;
            float fH_T_IncludingFxBuilding = 0f;
            float fH_T_18599Zone = 0f;
            float fH_T_IncludingFxZone = 0f;
            float fFx = 1f;
            P2ResultsParameterConstructionElement p2ResultsParameterConstructionElement = null;
            P2ResultsTransmissionAndSolar p2ResultsTransmissionAndSolar = null;
            P2ResultsTransmissionAndSolar p2ResultsTransmissionAndSolar2 = null;
            // Zones flagged as neither heated nor cooled add nothing to the zone results or to the
            // building sums.
            foreach (P0Zone value in pBuilding.Zones.Values)
            {
                if (!value.ResultsParameterZone.IsNeitherHeatedNorCooled)
                {
                    // The zone's thermal-bridge term starts both zone sums, so it counts in the
                    // numerators but adds no area.
                    fH_T_18599Zone = value.P2Results.H_T_h.fH_T_WB;
                    fH_T_IncludingFxZone = value.P2Results.H_T_h.fH_T_WB;
                    fAreaZone = 0f;
                    foreach (P0ConstructionElement value2 in value.ConstructionElements.Values)
                    {
                        p2ResultsParameterConstructionElement = value2.ResultsParameter;
                        fFx = p2ResultsParameterConstructionElement.fFx;
                        // Transmission results are looked up by this zone's ID. fFx is the
                        // element's own factor, and the fenestration loop below reuses it for this
                        // element's windows.
                        p2ResultsTransmissionAndSolar = value2.GetResultsForCe(value.strObjectID);
                        // Boundaries to another heated zone (EG) add nothing, and neither do their
                        // fenestration systems.
                        if (p2ResultsTransmissionAndSolar.enAdjacentToCaseHeating != P2Enums.AdjacentTo.EG)
                        {
                            if (value2.enumEnEV09ConstructionElementType != (int) P2Enums.EnEV09ConstructionElementType.AW || value2.enumEnEV09ConstructionElementType != (int) P2Enums.EnEV09ConstructionElementType.IW || value2.enumEnEV09ConstructionElementType != (int) P2Enums.EnEV09ConstructionElementType.KD)
                            {
                                // The D term enters both sums unweighted, but the iu term is
                                // weighted by Fx only in the IncludingFx sum. For example, an
                                // fH_T_iu of 10 with an fFx of 0.5 adds 10 to the 18599 sum and 5
                                // to the other.
                                fH_T_18599Zone += p2ResultsTransmissionAndSolar.Heating.fH_T_D;
                                fH_T_IncludingFxZone += p2ResultsTransmissionAndSolar.Heating.fH_T_D;
                                fH_T_18599Zone += p2ResultsTransmissionAndSolar.Heating.fH_T_iu;
                                fH_T_IncludingFxZone += fFx * p2ResultsTransmissionAndSolar.Heating.fH_T_iu;
                                // When the DIN 13370 value is used, the ground term goes into both
                                // sums unweighted. Otherwise both sums apply Fx, so this term is
                                // always equal in the two sums.
                                if (p2ResultsTransmissionAndSolar.bUseValueOfDIN13370)
                                {
                                    fH_T_18599Zone += p2ResultsTransmissionAndSolar.Heating.fH_T_s;
                                    fH_T_IncludingFxZone += p2ResultsTransmissionAndSolar.Heating.fH_T_s;
                                }
                                else
                                {
                                    fH_T_18599Zone += fFx * p2ResultsTransmissionAndSolar.Heating.fH_T_s;
                                    fH_T_IncludingFxZone += fFx * p2ResultsTransmissionAndSolar.Heating.fH_T_s;
                                }

                                fAreaZone += value2.fA;
                            }

                            foreach (P0FenestrationSystem fenestrationSystem in value2.FenestrationSystems)
                            {
                                p2ResultsTransmissionAndSolar2 = fenestrationSystem.GetResultsForFs(value.strObjectID);
                                // FF and FL fenestration types are left out. The others add their
                                // D term unweighted and their iu term weighted by the parent
                                // element's fFx, and their area joins the zone area.
                                if (fenestrationSystem.enumEnEV09FenestrationSystemType != (int) P2Enums.EnEV09FenestrationSystemType.FF && fenestrationSystem.enumEnEV09FenestrationSystemType != (int) P2Enums.EnEV09FenestrationSystemType.FL)
                                {
                                    fH_T_18599Zone += p2ResultsTransmissionAndSolar2.Heating.fH_T_D;
                                    fH_T_IncludingFxZone += p2ResultsTransmissionAndSolar2.Heating.fH_T_D;
                                    fH_T_18599Zone += p2ResultsTransmissionAndSolar2.Heating.fH_T_iu;
                                    fH_T_IncludingFxZone += fFx * p2ResultsTransmissionAndSolar2.Heating.fH_T_iu;
                                    fAreaZone += fenestrationSystem.fA;
                                }
                            }
                        }
                    }

                    // A zone with no counted area keeps its previous relative values. Its sums,
                    // including the thermal-bridge term, still go into the building totals below.
                    // Example: a sum of 120 over an area of 200 gives 0.6.
                    if (fAreaZone > 0.0001f)
                    {
                        value.ResultsParameterZone.fH_T_rel_18599 = fH_T_18599Zone / fAreaZone;
                        value.ResultsParameterZone.fH_T_rel_IncludingFX = fH_T_IncludingFxZone / fAreaZone;
                    }

                    fAreaBuilding += fAreaZone;
                    fH_T_18599Building += fH_T_18599Zone;
                    fH_T_IncludingFxBuilding += fH_T_IncludingFxZone;
                }
            }

            // The result is an area-weighted mean of the zones. Zone sums of 120 and 60 over areas
            // of 200 and 100 give 180 / 300 = 0.6. If no area was counted, the building values
            // stay unchanged.
            if (fAreaBuilding > 0.0001f)
            {
                pBuilding.ResultsParameterBuilding.fH_T_rel_18599 = fH_T_18599Building / fAreaBuilding;
                pBuilding.ResultsParameterBuilding.fH_T_rel_IncludingFX = fH_T_IncludingFxBuilding / fAreaBuilding;
            }
        }
    }
}
