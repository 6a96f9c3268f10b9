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
            this.CheckConsistency = new ZoneCalculationEnEV13(pAdditionalInterfaces, pCalculatorsInterfaces);
        }
        protected internal override float GetPrimaryEnergyFactor(DIN18599Building pBuilding, P1EnergySource pESrc)
        {
            // Electricity uses 1.8 when the calculation follows EnEV16, otherwise the energy
            // source's own factor; other categories are left to the base class.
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
            float num = 0f;
            float num2 = 0f;
            float num3 = 0f;
            float num4 = 0f;
            float num5 = 0f;
            float num6 = 0f;
            float num7 = 1f;
            P2ResultsParameterConstructionElement p2ResultsParameterConstructionElement = null;
            P2ResultsTransmissionAndSolar p2ResultsTransmissionAndSolar = null;
            P2ResultsTransmissionAndSolar p2ResultsTransmissionAndSolar2 = null;
            foreach (P0Zone value in pBuilding.Zones.Values)
            {
                if (!value.ResultsParameterZone.IsNeitherHeatedNorCooled)
                {
                    // The zone's thermal-bridge term starts both zone sums, so it counts in the
                    // numerators but adds no area.
                    num5 = value.P2Results.H_T_h.fH_T_WB;
                    num6 = value.P2Results.H_T_h.fH_T_WB;
                    num2 = 0f;
                    foreach (P0ConstructionElement value2 in value.ConstructionElements.Values)
                    {
                        p2ResultsParameterConstructionElement = value2.ResultsParameter;
                        num7 = p2ResultsParameterConstructionElement.fFx;
                        p2ResultsTransmissionAndSolar = value2.GetResultsForCe(value.strObjectID);
                        // Boundaries to another heated zone (EG) add nothing, and neither do their
                        // fenestration systems.
                        if (p2ResultsTransmissionAndSolar.enAdjacentToCaseHeating != P2Enums.AdjacentTo.EG)
                        {
                            if (value2.enumEnEV09ConstructionElementType != (int) P2Enums.EnEV09ConstructionElementType.AW || value2.enumEnEV09ConstructionElementType != (int) P2Enums.EnEV09ConstructionElementType.IW || value2.enumEnEV09ConstructionElementType != (int) P2Enums.EnEV09ConstructionElementType.KD)
                            {
                                num5 += p2ResultsTransmissionAndSolar.Heating.fH_T_D;
                                num6 += p2ResultsTransmissionAndSolar.Heating.fH_T_D;
                                num5 += p2ResultsTransmissionAndSolar.Heating.fH_T_iu;
                                // Fx weights only the unheated-space and ground terms in the
                                // Fx-including sum; direct losses count in full in both sums.
                                num6 += num7 * p2ResultsTransmissionAndSolar.Heating.fH_T_iu;
                                if (p2ResultsTransmissionAndSolar.bUseValueOfDIN13370)
                                {
                                    num5 += p2ResultsTransmissionAndSolar.Heating.fH_T_s;
                                    num6 += p2ResultsTransmissionAndSolar.Heating.fH_T_s;
                                }
                                else
                                {
                                    num5 += num7 * p2ResultsTransmissionAndSolar.Heating.fH_T_s;
                                    num6 += num7 * p2ResultsTransmissionAndSolar.Heating.fH_T_s;
                                }

                                num2 += value2.fA;
                            }

                            foreach (P0FenestrationSystem fenestrationSystem in value2.FenestrationSystems)
                            {
                                p2ResultsTransmissionAndSolar2 = fenestrationSystem.GetResultsForFs(value.strObjectID);
                                // Fenestration types FF and FL are excluded from both transmission
                                // and area.
                                if (fenestrationSystem.enumEnEV09FenestrationSystemType != (int) P2Enums.EnEV09FenestrationSystemType.FF && fenestrationSystem.enumEnEV09FenestrationSystemType != (int) P2Enums.EnEV09FenestrationSystemType.FL)
                                {
                                    num5 += p2ResultsTransmissionAndSolar2.Heating.fH_T_D;
                                    num6 += p2ResultsTransmissionAndSolar2.Heating.fH_T_D;
                                    num5 += p2ResultsTransmissionAndSolar2.Heating.fH_T_iu;
                                    num6 += num7 * p2ResultsTransmissionAndSolar2.Heating.fH_T_iu;
                                    num2 += fenestrationSystem.fA;
                                }
                            }
                        }
                    }

                    // A zone with no counted area keeps its earlier relative value instead of
                    // dividing by zero.
                    if (num2 > 0.0001f)
                    {
                        value.ResultsParameterZone.fH_T_rel_18599 = num5 / num2;
                        value.ResultsParameterZone.fH_T_rel_IncludingFX = num6 / num2;
                    }

                    num += num2;
                    num3 += num5;
                    num4 += num6;
                }
            }

            // Building values are area-weighted sums of the zone results, for example 120 W/K over
            // 200 m² gives 0.6 W/(m²K).
            if (num > 0.0001f)
            {
                pBuilding.ResultsParameterBuilding.fH_T_rel_18599 = num3 / num;
                pBuilding.ResultsParameterBuilding.fH_T_rel_IncludingFX = num4 / num;
            }
        }
    }
}
