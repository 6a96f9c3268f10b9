/*
 * Collects GEG primary energy and CO2 results for the real and the notional building from their
 * zone results. GetPrimaryEnergyExistAndRef_EnEV walks the zones of each building and sends each
 * zone to the residential or non-residential accumulators. It then totals the Q_p_exist and
 * Q_p_max sums, allocates photovoltaic use, combines the CO2 values and passes both result sets to
 * CopyResultsBetweenBuildings. The kernel calls it after both buildings have been fully
 * calculated, and it relies on the accumulators, totals and copy method inherited from
 * Geg20ResultsCalculator.
 */
using System;

using DIN18599DataModel.P0GeneralModel;
using BeldeRen;

namespace GalriMex
{
    internal class PrimaryEnergyCalculatorGEG20 : Geg20ResultsCalculator
    {
        internal PrimaryEnergyCalculatorGEG20(AdditionalInterfaces pAI) : base(pAI)
        {
            // Host is set to the same interfaces object that was passed to the base constructor.
            Host = pAI;
        }

        internal override void GetPrimaryEnergyExistAndRef_EnEV(DIN18599Building pOriginalBuilding, DIN18599Building pReferenceBuilding, Boolean pForExistingBuilding, Boolean bIsSimplifiedCalculation, String pESrcIDSafedBeforeRestore, Boolean pWithOverrulingByKfW)
        {
            // Zones with no user profile, or that are neither heated nor cooled, add nothing to
            // the real building's totals.
            foreach (P0Zone zone in pOriginalBuilding.Zones.Values)
            {
                if (zone.BoundaryCondition.UserProfile == null)
                    continue;
                if (zone.ResultsParameterZone.IsNeitherHeatedNorCooled)
                    continue;

                // Non-residential zones feed both the building-wide and the non-residential
                // Q_p_exist, and only they receive the simplified-calculation flag. The false
                // argument marks these as results of the real building.
                if (zone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    AccumulateNonResidentialZonePrimaryEnergy(pOriginalBuilding,
                                                              false,
                                                              pOriginalBuilding.ResultsGEG20,
                                                              pOriginalBuilding.ResultsGEG20.Q_p_exist,
                                                              pOriginalBuilding.ResultsGEG20.NonResidential,
                                                              pOriginalBuilding.ResultsGEG20.NonResidential.Q_p_exist,
                                                              zone,
                                                              zone.PrimaryEnergy,
                                                              zone.ResultsEnEV13,
                                                              pForExistingBuilding,
                                                              bIsSimplifiedCalculation,
                                                              pWithOverrulingByKfW);
                    AccumulateNonResidentialExistingNetEnergy(pOriginalBuilding, zone, pOriginalBuilding.ResultsGEG20.NonResidential);
                }
                else
                {
                    AccumulateResidentialZonePrimaryEnergy(pOriginalBuilding,
                                                           false,
                                                           pOriginalBuilding.ResultsGEG20,
                                                           pOriginalBuilding.ResultsGEG20.Q_p_exist,
                                                           pOriginalBuilding.ResultsGEG20.Residential,
                                                           pOriginalBuilding.ResultsGEG20.Residential.Q_p_exist,
                                                           zone,
                                                           zone.PrimaryEnergy,
                                                           zone.ResultsEnEV13,
                                                           pForExistingBuilding,
                                                           pWithOverrulingByKfW);
                    AccumulateResidentialExistingFinalEnergy(pOriginalBuilding, zone, pOriginalBuilding.ResultsGEG20.Residential);
                }
            }

            // The totals are summed only after every zone has added its share, and before
            // fQ_p_exist reads the whole-building value below.
            pOriginalBuilding.ResultsGEG20.Q_p_exist.AddUp();
            pOriginalBuilding.ResultsGEG20.NonResidential.Q_p_exist.AddUp();
            pOriginalBuilding.ResultsGEG20.Residential.Q_p_exist.AddUp();


            foreach (P0Zone zone in pReferenceBuilding.Zones.Values)
            {
                if (zone.BoundaryCondition.UserProfile == null)
                    continue;
                // The reference loop also skips zones that carry this flag, which the
                // real-building loop does not test.
                if (zone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5)
                    continue;
                if (zone.ResultsParameterZone.IsNeitherHeatedNorCooled)
                    continue;

                if (zone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    // The true argument marks these as reference results, which go into Q_p_max
                    // instead of Q_p_exist.
                    AccumulateNonResidentialZonePrimaryEnergy(pReferenceBuilding,
                                                              true,
                                                              pReferenceBuilding.ResultsGEG20,
                                                              pReferenceBuilding.ResultsGEG20.Q_p_max,
                                                              pReferenceBuilding.ResultsGEG20.NonResidential,
                                                              pReferenceBuilding.ResultsGEG20.NonResidential.Q_p_max,
                                                              zone,
                                                              zone.PrimaryEnergy,
                                                              zone.ResultsEnEV13,
                                                              pForExistingBuilding,
                                                              bIsSimplifiedCalculation,
                                                              pWithOverrulingByKfW);
                    AccumulateNonResidentialReferenceNetEnergy(pReferenceBuilding, zone, pReferenceBuilding.ResultsGEG20.NonResidential);
                }

                else
                {
                    AccumulateResidentialZonePrimaryEnergy(pReferenceBuilding,
                                                           true,
                                                           pReferenceBuilding.ResultsGEG20,
                                                           pReferenceBuilding.ResultsGEG20.Q_p_max,
                                                           pReferenceBuilding.ResultsGEG20.Residential,
                                                           pReferenceBuilding.ResultsGEG20.Residential.Q_p_max,
                                                           zone,
                                                           zone.PrimaryEnergy,
                                                           zone.ResultsEnEV13,
                                                           pForExistingBuilding,
                                                           pWithOverrulingByKfW);
                    // The residential reference final energy is added to the original building's
                    // residential results object.
                    AccumulateResidentialReferenceFinalEnergy(pReferenceBuilding, zone, pOriginalBuilding.ResultsGEG20.Residential);
                }
            }

            pReferenceBuilding.ResultsGEG20.Q_p_max.AddUp();
            pReferenceBuilding.ResultsGEG20.NonResidential.Q_p_max.AddUp();
            pReferenceBuilding.ResultsGEG20.Residential.Q_p_max.AddUp();

            // Both PV flags are set before AllocatePhotovoltaicUse runs.
            pOriginalBuilding.ResultsGEG20.Residential.PVResults.bUseDetailedMethod = true;
            pOriginalBuilding.ResultsGEG20.NonResidential.PVResults.bUseDetailedMethod = true;

            AllocatePhotovoltaicUse(pOriginalBuilding);

            // The building-wide primary energy value is taken from the whole-building total.
            pOriginalBuilding.ResultsGEG20.fQ_p_exist = pOriginalBuilding.ResultsGEG20.Q_p_exist.fValue;
            // The residential CO2 value is assigned, and the building-wide value is then set equal
            // to it. These assignments must come before the non-residential additions below, which
            // add on top of them.
            pOriginalBuilding.ResultsGEG20.Residential.fCO2_exist = pOriginalBuilding.ResultsGEG20.Residential.CO2_tot.fValue;
            pOriginalBuilding.ResultsGEG20.fCO2_exist = pOriginalBuilding.ResultsGEG20.Residential.fCO2_exist;

            // The reference building's residential CO2 value is taken from the original building's
            // CO2_tot_Reference total.
            pReferenceBuilding.ResultsGEG20.Residential.fCO2_max = pOriginalBuilding.ResultsGEG20.Residential.CO2_tot_Reference.fValue;
            pReferenceBuilding.ResultsGEG20.fCO2_max = pReferenceBuilding.ResultsGEG20.Residential.fCO2_max;


            // The += adds onto whatever the field already holds. For example, with a residential
            // value of 20, a CO2_Exist of 15 and a non-residential field starting at 0,
            // NonResidential.fCO2_exist becomes 15 and the building-wide fCO2_exist becomes 20 +
            // 15 = 35.
            pOriginalBuilding.ResultsGEG20.NonResidential.fCO2_exist += pOriginalBuilding.ResultsGEG20.NonResidential.CO2_Exist.fValue;
            pOriginalBuilding.ResultsGEG20.fCO2_exist += pOriginalBuilding.ResultsGEG20.NonResidential.fCO2_exist;

            // The reference side is combined in the same way: the non-residential reference CO2 is
            // added onto the residential value already set in fCO2_max.
            pReferenceBuilding.ResultsGEG20.NonResidential.fCO2_max += pReferenceBuilding.ResultsGEG20.NonResidential.CO2_Reference.fValue;
            pReferenceBuilding.ResultsGEG20.fCO2_max += pReferenceBuilding.ResultsGEG20.NonResidential.fCO2_max;

            // Runs last, so the copied results include the totals and the CO2 values set above.
            CopyResultsBetweenBuildings(pOriginalBuilding.ResultsGEG20,
                                        pReferenceBuilding.ResultsGEG20,
                                        pOriginalBuilding.ResultsGEG20.Residential,
                                        pReferenceBuilding.ResultsGEG20.Residential,
                                        pOriginalBuilding.ResultsGEG20.NonResidential,
                                        pReferenceBuilding.ResultsGEG20.NonResidential);
        }

        /// <summary>
        /// This override supplies the fixed factor 0.55 to the base calculator.
        /// </summary>
        private protected override float GetReductionFactorForNotionalBuilding()
        {
            return 0.55f;
        }

    }
}
