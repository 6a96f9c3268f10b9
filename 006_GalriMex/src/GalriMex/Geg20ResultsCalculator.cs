/*
 * Computes the result figures of an energy assessment for an actual building and its reference
 * building, both passed as DIN18599Building objects whose zone results are already filled.
 * GetPrimaryEnergyExistAndRef_EnEV walks the zones of each building and splits them into
 * residential and non-residential. It adds primary, net and final energy and CO2 into each
 * building's ResultsGEG20 tree and scales the reference building's values by requirement factors.
 * It then either subtracts photovoltaic electricity month by month or sets a capped flat
 * deduction, and finally mirrors the totals between the two trees. CalculateMeanUValuesForEnEV and
 * CalculateMeanUValuesForExtension sum U·A and transmission terms over the envelope of heated
 * zones and compare area-weighted means with limit tables. Nearly every figure is added with +=
 * into result objects owned by the buildings, so those objects must start at zero for each run,
 * and AddUp must run after components change and before a total is read.
 */
using System;
using System.Collections.Generic;
using BeldeRen;
using DIN18599DataModel.EnEV;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.P2HeatingCooling;
using DIN18599DataModel.P9Renewable;
using DIN18599DataModel.P58HeatingDHWSystems;
using static DIN18599DataModel.DIN18599Enumerations.P1Enums;
using static DIN18599DataModel.DIN18599Enumerations.P2Enums;
using DIN18599DataModel.DIN18599Utilities;

namespace GalriMex
{
    /// <summary>
    /// Keeps no state besides Host; each call reads and writes the result objects of the buildings
    /// passed in. The members marked virtual or private protected let a derived calculator replace
    /// the reduction factor or the whole primary-energy pass while still reusing the accumulation
    /// and deduction helpers below.
    /// </summary>
    internal class Geg20ResultsCalculator
    {
        /// <summary>
        /// Host interface. Only its theEvents member is used, to report an oversized cooled area in
        /// the simplified non-residential calculation. When theEvents is null, that report is
        /// skipped and the calculation continues with the oversized area.
        /// </summary>
        internal AdditionalInterfaces Host;
        /// <summary>
        /// Stores the host as given without any check; the host is first dereferenced when the
        /// simplified cooling branch reaches its error check, so other paths run even without a
        /// usable host.
        /// </summary>
        internal Geg20ResultsCalculator(AdditionalInterfaces host)
        {
            this.Host = host;
        }
        /// <summary>
        /// Fills Q_p_exist from the actual building and Q_p_max from the reference building,
        /// applies photovoltaic credit to the actual building, and copies the pairs across so both
        /// result trees hold the same figures. pForExistingBuilding decides whether reference
        /// values are scaled with the existing-building factor or the new-building factor.
        /// bIsSimplifiedCalculation changes only the non-residential pass. pWithOverrulingByKfW
        /// sets the new-building factor to 1 and forces the detailed monthly PV method. AddUp on
        /// each Q_p total must run before the PV step reads its thresholds and reference limits,
        /// which fixes the order of the steps.
        /// </summary>
        internal virtual void GetPrimaryEnergyExistAndRef_EnEV(DIN18599Building pOriginalBuilding, DIN18599Building pReferenceBuilding, bool pForExistingBuilding, bool bIsSimplifiedCalculation, string pESrcIDSafedBeforeRestore, bool pWithOverrulingByKfW)
        {
            // Actual-building pass: bIsReferenceBuilding is false, so every scale factor inside
            // the accumulators stays at 1 and the zone's primary energy enters Q_p_exist
            // unchanged.
            foreach (P0Zone zone in pOriginalBuilding.Zones.Values)
            {
                // A zone without a user profile contributes nothing, neither energy nor its area
                // and volume.
                if (zone.BoundaryCondition.UserProfile == null) continue;
                // Zones that are neither heated nor cooled are left out, which also keeps their
                // floor area out of fA_NGF and fA_N and their volume out of fV_e.
                if (zone.ResultsParameterZone.IsNeitherHeatedNorCooled) continue;
                if (zone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    // Non-residential primary energy is added to three places at once: the
                    // whole-building Q_p_exist, the non-residential Q_p_exist and the zone's own
                    // Q_p_zone.
                    AccumulateNonResidentialZonePrimaryEnergy(pOriginalBuilding, false, pOriginalBuilding.ResultsGEG20, pOriginalBuilding.ResultsGEG20.Q_p_exist,
                                    pOriginalBuilding.ResultsGEG20.NonResidential,
                                    pOriginalBuilding.ResultsGEG20.NonResidential.Q_p_exist,
                                    zone, zone.PrimaryEnergy, zone.ResultsEnEV13, pForExistingBuilding, bIsSimplifiedCalculation, pWithOverrulingByKfW);
                    // Non-residential zones also feed net energy, the per-source monthly
                    // final-energy and CO2 tables, and PrimaryEnergy_Exist; the detailed
                    // photovoltaic step later reduces exactly those tables.
                    AccumulateNonResidentialExistingNetEnergy(pOriginalBuilding, zone, pOriginalBuilding.ResultsGEG20.NonResidential);
                }
                else
                {
                    // Residential zones take the same route through the residential accumulator,
                    // which has no simplified-calculation switch and no lighting component.
                    AccumulateResidentialZonePrimaryEnergy(pOriginalBuilding, false, pOriginalBuilding.ResultsGEG20, pOriginalBuilding.ResultsGEG20.Q_p_exist,
                                    pOriginalBuilding.ResultsGEG20.Residential,
                                    pOriginalBuilding.ResultsGEG20.Residential.Q_p_exist,
                                    zone, zone.PrimaryEnergy, zone.ResultsEnEV13, pForExistingBuilding, pWithOverrulingByKfW);
                    // Fills the residential per-source final-energy and CO2 tables and the annual
                    // Qf_tot and CO2_tot; the detailed PV method reduces these, and residential
                    // CO2 is later taken from CO2_tot.
                    AccumulateResidentialExistingFinalEnergy(pOriginalBuilding, zone, pOriginalBuilding.ResultsGEG20.Residential);
                }
            }

            // The three Q_p_exist totals are rebuilt from their components before any is read.
            // AllocatePhotovoltaicUse tests the residential and non-residential fValue against 0.1
            // and would otherwise see stale totals.
            pOriginalBuilding.ResultsGEG20.Q_p_exist.AddUp();
            pOriginalBuilding.ResultsGEG20.NonResidential.Q_p_exist.AddUp();
            pOriginalBuilding.ResultsGEG20.Residential.Q_p_exist.AddUp();

            foreach (P0Zone zone in pReferenceBuilding.Zones.Values)
            {
                if (zone.BoundaryCondition.UserProfile == null) continue ;
                // Unlike the actual-building pass, the reference pass also skips zones flagged
                // bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5, so such a zone can
                // count in Q_p_exist but not in Q_p_max.
                if (zone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5) continue;
                if (zone.ResultsParameterZone.IsNeitherHeatedNorCooled) continue;
                if (zone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    // Reference pass: bIsReferenceBuilding is true, so each component is
                    // multiplied by the applied factor, and the new-building, reference and
                    // existing-building comparison sums are collected at the same time.
                    AccumulateNonResidentialZonePrimaryEnergy(pReferenceBuilding, true, pReferenceBuilding.ResultsGEG20, pReferenceBuilding.ResultsGEG20.Q_p_max,
                                    pReferenceBuilding.ResultsGEG20.NonResidential,
                                    pReferenceBuilding.ResultsGEG20.NonResidential.Q_p_max,
                                    zone, zone.PrimaryEnergy, zone.ResultsEnEV13, pForExistingBuilding, bIsSimplifiedCalculation, pWithOverrulingByKfW);
                    // Reference net, final and CO2 figures for non-residential zones land in the
                    // _Reference fields of the reference building's own non-residential results;
                    // CopyResultsBetweenBuildings later carries them over to the actual building.
                    AccumulateNonResidentialReferenceNetEnergy(pReferenceBuilding, zone, pReferenceBuilding.ResultsGEG20.NonResidential);
                }
                else
                {
                    AccumulateResidentialZonePrimaryEnergy(pReferenceBuilding, true, pReferenceBuilding.ResultsGEG20, pReferenceBuilding.ResultsGEG20.Q_p_max,
                                    pReferenceBuilding.ResultsGEG20.Residential,
                                    pReferenceBuilding.ResultsGEG20.Residential.Q_p_max,
                                    zone, zone.PrimaryEnergy, zone.ResultsEnEV13, pForExistingBuilding, pWithOverrulingByKfW);
                    // The residential reference final energy and CO2 are written into the actual
                    // building's residential results, in their _Reference fields. The reference
                    // CO2 maximum further down is read from that same object.
                    AccumulateResidentialReferenceFinalEnergy(pReferenceBuilding, zone, pOriginalBuilding.ResultsGEG20.Residential);
                }
            }


            // The Q_p_max totals must be current before the flat PV deduction, which caps the
            // credit at a share of the reference building's residential and non-residential
            // Q_p_max.fValue.
            pReferenceBuilding.ResultsGEG20.Q_p_max.AddUp();
            pReferenceBuilding.ResultsGEG20.NonResidential.Q_p_max.AddUp();
            pReferenceBuilding.ResultsGEG20.Residential.Q_p_max.AddUp();

            // The detailed monthly method is chosen when the actual building has an electric heat
            // generator, or when a building that is not purely residential has more electric
            // demand than heating demand. KfW overruling always selects it. Otherwise the flat
            // deduction runs.
            bool bUsePV = false;
            if (GetCheckIfPVSystemIsInBuilding(pOriginalBuilding))
                bUsePV = true;

            if (pWithOverrulingByKfW)
                bUsePV = true;

            if (bUsePV)
            {
                // The detailed method subtracts PV from the per-source tables and from primary
                // energy directly, and it rebuilds the Q_p_exist totals itself before returning.
                pOriginalBuilding.ResultsGEG20.Residential.PVResults.bUseDetailedMethod = true;
                pOriginalBuilding.ResultsGEG20.NonResidential.PVResults.bUseDetailedMethod = true;
                AllocatePhotovoltaicUse(pOriginalBuilding);
            }
            else
            {
                // In the flat path nothing is subtracted from the monthly tables; the credit is
                // stored only in the fDeductionPVFromAdditionalCalculationOfGEG fields of the
                // Q_p_exist objects.
                pOriginalBuilding.ResultsGEG20.Residential.PVResults.bUseDetailedMethod = false ;
                pOriginalBuilding.ResultsGEG20.NonResidential.PVResults.bUseDetailedMethod = false;
                CalculatePVDeductionAccordingKfW40Standard(pOriginalBuilding, pReferenceBuilding);
                // AddUp runs again after the deduction fields have been set, so the three totals
                // are rebuilt with those fields as they now stand.
                pOriginalBuilding.ResultsGEG20.Q_p_exist.AddUp();
                pOriginalBuilding.ResultsGEG20.NonResidential.Q_p_exist.AddUp();
                pOriginalBuilding.ResultsGEG20.Residential.Q_p_exist.AddUp();
            }

            // The building-wide primary energy value is taken from the whole-building total.
            pOriginalBuilding.ResultsGEG20.fQ_p_exist = pOriginalBuilding.ResultsGEG20.Q_p_exist.fValue;
            // Residential CO2 is taken from CO2_tot. In the detailed PV path, that total has
            // already been reduced by the electricity covered from PV.
            pOriginalBuilding.ResultsGEG20.Residential.fCO2_exist = pOriginalBuilding.ResultsGEG20.Residential.CO2_tot.fValue;
            // The building CO2 is first set to the residential figure, and the non-residential
            // figure is added a few steps later.
            pOriginalBuilding.ResultsGEG20.fCO2_exist = pOriginalBuilding.ResultsGEG20.Residential.fCO2_exist;


            // The reference residential CO2 is read from the actual building's CO2_tot_Reference,
            // because the residential reference accumulation wrote into that object rather than
            // into the reference building's results.
            pReferenceBuilding.ResultsGEG20.Residential.fCO2_max = pOriginalBuilding.ResultsGEG20.Residential.CO2_tot_Reference.fValue;
            pReferenceBuilding.ResultsGEG20.fCO2_max = pReferenceBuilding.ResultsGEG20.Residential.fCO2_max;


            //Nichtwohngebäude
            pOriginalBuilding.ResultsGEG20.NonResidential.fCO2_exist += pOriginalBuilding.ResultsGEG20.NonResidential.CO2_Exist.fValue;
            // Non-residential CO2 was first added with += into its own field; the building total
            // then adds that field, giving residential plus non-residential.
            pOriginalBuilding.ResultsGEG20.fCO2_exist += pOriginalBuilding.ResultsGEG20.NonResidential.fCO2_exist;


            // Same build-up for the reference building: the non-residential reference CO2 is added
            // on top of whatever the residential step above placed in fCO2_max.
            pReferenceBuilding.ResultsGEG20.NonResidential.fCO2_max += pReferenceBuilding.ResultsGEG20.NonResidential.CO2_Reference.fValue;
            pReferenceBuilding.ResultsGEG20.fCO2_max += pReferenceBuilding.ResultsGEG20.NonResidential.fCO2_max;


            // Mirrors the figures. Existing values flow from the actual building to the reference
            // building, and maximum and comparison values flow back, so either tree can be
            // reported on its own.
            CopyResultsBetweenBuildings(pOriginalBuilding.ResultsGEG20, pReferenceBuilding.ResultsGEG20,
                pOriginalBuilding.ResultsGEG20.Residential, pReferenceBuilding.ResultsGEG20.Residential, pOriginalBuilding.ResultsGEG20.NonResidential, pReferenceBuilding.ResultsGEG20.NonResidential);
        }

        /// <summary>
        /// Detailed PV method. For each month, PV production is split between residential and
        /// non-residential electric demand in proportion to that demand, then within each side
        /// between its electric main sources. Each share is subtracted from final energy, CO2 and
        /// primary energy by the Deduct methods. Example: production 100, non-residential
        /// electricity 300 and residential 100 give shares 0.75 and 0.25; a non-residential source
        /// holding 150 of the 300 gets 100 × 0.75 × 0.5 = 37.5. The covered amounts are stored as
        /// PVProducedAndUsed and Q_f_prod_PV, then all totals are rebuilt.
        /// </summary>
        internal void AllocatePhotovoltaicUse(DIN18599Building clOrigBuilding)
        {
            // These fallback factors are used only when the building's final energy has no entry
            // for its electricity source ID.
            float fPrimaryEnergyFactorElectricity = 1.8f;
            float fCO2FactorElectricity = 0.55f;
            string strElectricityID = clOrigBuilding.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy.strObjectID;
            if (clOrigBuilding.FinalEnergy.FinalEnergyByEnergySource.ContainsKey(strElectricityID))
            {
                P1FinalEnergyValues electricity = clOrigBuilding.FinalEnergy.FinalEnergyByEnergySource[strElectricityID] as P1FinalEnergyValues;
                fPrimaryEnergyFactorElectricity = electricity.fConversionFactor;
                // The source's CO2 value is scaled by 0.001, the same scaling the accumulators use
                // when they fill the CO2 tables, so a deduction and the table it reduces share one
                // unit.
                fCO2FactorElectricity = electricity.fCO2 * 0.001f;
            }

            ResultsGEG20Building results = clOrigBuilding.ResultsGEG20;
            // Monthly PV production of the whole building; months below 0.01 are skipped in the
            // split.
            P0MonthlyValue producedPV = clOrigBuilding.FinalEnergy.TotalFinalEnergy.Q_f_prod;

            // Working sums: the total monthly electricity of each side, the electric entries
            // found, and their CO2 twins. The lists hold the table entries themselves, so the
            // deductions below change the stored tables directly.
            P0MonthlyValue electricityNonResidential = new P0MonthlyValue();
            List<ResultsEnEVEnergySummaryFinalEnergy> finalEnergyNonResidential = new List<ResultsEnEVEnergySummaryFinalEnergy>();
            P0MonthlyValue co2NonResidential = new P0MonthlyValue();
            List<ResultsEnEVEnergySummaryFinalEnergy> co2ListNonResidential = new List<ResultsEnEVEnergySummaryFinalEnergy>();
            P0MonthlyValue electricityResidential = new P0MonthlyValue();
            List<ResultsEnEVFinalEnergyMonthly> finalEnergyResidential = new List<ResultsEnEVFinalEnergyMonthly>();
            P0MonthlyValue co2Residential = new P0MonthlyValue();
            List<ResultsEnEVFinalEnergyMonthly> co2ListResidential = new List<ResultsEnEVFinalEnergyMonthly>();
            P1EnergySource energySource = null;

            //Strom der Nichtwohnzonen
            bool bHasElectricityNonResidential = false;
            // Non-residential electricity is collected only when the non-residential Q_p_exist is
            // above 0.1. Otherwise bHasElectricityNonResidential stays false and that side
            // receives no PV in any month.
            if (results.NonResidential.Q_p_exist.fValue > 0.1f)
            {
                foreach (ResultsEnEVEnergySummaryFinalEnergy current in results.NonResidential.htFinalEnergyByEnergySource_Exist.Values)
                {
                    // Entries whose source ID does not resolve to an energy source are ignored.
                    energySource = clOrigBuilding.GetEnergySource(current.strEnergySourceID);
                    if (energySource == null) continue;
                    // Only main sources of category Strom count as electric demand that PV can
                    // cover.
                    if ((energySource.enTypeOfEnergySource == TypeOfEnergySource.main) && (energySource.enCategory == CategoryEnergySource.Strom))
                    {
                        finalEnergyNonResidential.Add(current);
                        for (int i = 0; i < 12; i++)
                            electricityNonResidential[i] += current[i];
                    }
                }
                // The CO2 table is filtered the same way, so every electric final-energy entry has
                // a CO2 twin with the same source ID for FindEnergySummaryById to find.
                foreach (ResultsEnEVEnergySummaryFinalEnergy current in results.NonResidential.htCO2ByEnergySource_Exist.Values)
                {
                    energySource = clOrigBuilding.GetEnergySource(current.strEnergySourceID);
                    if (energySource == null) continue;
                    if ((energySource.enTypeOfEnergySource == TypeOfEnergySource.main) && (energySource.enCategory == CategoryEnergySource.Strom))
                    {
                        co2ListNonResidential.Add(current);
                        for (int i = 0; i < 12; i++)
                            co2NonResidential[i] += current[i];
                    }
                }
                electricityNonResidential.AddUp();
                co2NonResidential.AddUp();
                // A side counts as having electricity only when its annual electric sum exceeds
                // 0.1 after AddUp.
                bHasElectricityNonResidential = electricityNonResidential.fValue > 0.1f;
            }

            //Strom der Wohnzonen
            bool bHasElectricityResidential = false;
            // Residential side: it uses htQfByEnergySource and htCO2ByEnergySource, whose entries
            // also carry auxiliary heating, DHW and cooling columns.
            if (results.Residential.Q_p_exist.fValue > 0.1f)
            {
                foreach (ResultsEnEVFinalEnergyMonthly current in results.Residential.htQfByEnergySource.Values)
                {
                    energySource = clOrigBuilding.GetEnergySource(current.strEnergySourceID);
                    if (energySource == null) continue;
                    if ((energySource.enTypeOfEnergySource == TypeOfEnergySource.main) && (energySource.enCategory == CategoryEnergySource.Strom))
                    {
                        finalEnergyResidential.Add(current);
                        for (int i = 0; i < 12; i++)
                            electricityResidential[i] += current[i];
                    }
                }
                foreach (ResultsEnEVFinalEnergyMonthly current in results.Residential.htCO2ByEnergySource.Values)
                {
                    energySource = clOrigBuilding.GetEnergySource(current.strEnergySourceID);
                    if (energySource == null) continue;
                    if ((energySource.enTypeOfEnergySource == TypeOfEnergySource.main) && (energySource.enCategory == CategoryEnergySource.Strom))
                    {
                        co2ListResidential.Add(current);
                        for (int i = 0; i < 12; i++)
                            co2Residential[i] += current[i];
                    }
                }
                electricityResidential.AddUp();
                co2Residential.AddUp();
                bHasElectricityResidential = electricityResidential.fValue > 0.1f;
            }

            //Aufteilung des erzeugten Stroms nach Monaten
            float fTotalElectricity = 0.0f;
            float fShareResidential = 0.0f;
            float fShareNonResidential = 0.0f;
            float fShareSource = 0.0f;
            P0MonthlyValue usedNonResidential = new P0MonthlyValue();
            P0MonthlyValue usedResidential = new P0MonthlyValue();
            // The month loop resets the share variables at its start, so a side that is absent
            // this month does not inherit last month's share.
            for (int iMonth = 0; iMonth < 12; iMonth++)
            {
                // With no production this month, there is nothing to split.
                if (producedPV[iMonth] < 0.01f) continue;

                fTotalElectricity = 0.0f;
                fShareResidential = 0.0f;
                fShareNonResidential = 0.0f;
                if (bHasElectricityNonResidential)
                    fTotalElectricity = electricityNonResidential[iMonth];
                if (bHasElectricityResidential)
                    fTotalElectricity += electricityResidential[iMonth];
                // Below 0.1 of total electric demand the month is skipped, which also keeps the
                // share divisions below from dividing by zero.
                if (fTotalElectricity < 0.1f) continue;

                if (bHasElectricityResidential)
                    fShareResidential = electricityResidential[iMonth] / fTotalElectricity;
                if (bHasElectricityNonResidential)
                    fShareNonResidential = electricityNonResidential[iMonth] / fTotalElectricity;

                // A side whose share is 0.001 or less gets no deduction this month.
                if (fShareNonResidential > 0.001f)
                {
                    foreach (ResultsEnEVEnergySummaryFinalEnergy current in finalEnergyNonResidential)
                    {
                        ResultsEnEVEnergySummaryFinalEnergy co2 = FindEnergySummaryById(co2ListNonResidential, current.strEnergySourceID);
                        // fShareSource is this source's part of the side's electricity in the
                        // month. A positive side share guarantees the divisor is positive.
                        fShareSource = current[iMonth] / electricityNonResidential[iMonth];
                        // The amount passed can exceed what the entry holds;
                        // DeductPvFromExistingEnergy clamps each component to what is left.
                        DeductPvFromExistingEnergy(iMonth, producedPV[iMonth] * fShareNonResidential * fShareSource, results, current, co2, fPrimaryEnergyFactorElectricity, fCO2FactorElectricity);
                    }
                    // Used PV is the side's share of production, capped by its demand. With
                    // production 100, share 0.75 and demand 300, 75 is recorded; with demand 60,
                    // 60 is recorded.
                    if (producedPV[iMonth] * fShareNonResidential > electricityNonResidential[iMonth])
                        usedNonResidential[iMonth] = electricityNonResidential[iMonth];
                    else
                        usedNonResidential[iMonth] = producedPV[iMonth] * fShareNonResidential;
                }

                // Residential side: same split, using the residential deduction method and its CO2
                // twins.
                if (fShareResidential > 0.001f)
                {
                    foreach (ResultsEnEVFinalEnergyMonthly current in finalEnergyResidential)
                    {
                        ResultsEnEVFinalEnergyMonthly co2 = FindFinalEnergyMonthlyById(co2ListResidential, current.strEnergySourceID);
                        fShareSource = current[iMonth] / electricityResidential[iMonth];
                        DeductPvFromResidentialEnergy(iMonth, producedPV[iMonth] * fShareResidential * fShareSource, results, current, co2, fPrimaryEnergyFactorElectricity, fCO2FactorElectricity);
                    }
                    if (producedPV[iMonth] * fShareResidential > electricityResidential[iMonth])
                        usedResidential[iMonth] = electricityResidential[iMonth];
                    else
                        usedResidential[iMonth] = producedPV[iMonth] * fShareResidential;
                }
            }

            // Used monthly PV per side is totalled and stored; the two are also summed into
            // Q_f_prod_PV for the building's final energy.
            usedResidential.AddUp();
            results.Residential.PVResults.PVProducedAndUsed = usedResidential;
            usedNonResidential.AddUp();
            results.NonResidential.PVResults.PVProducedAndUsed = usedNonResidential;
            // the used share, which the use of renewable energies reads
            clOrigBuilding.FinalEnergy.TotalFinalEnergy.Q_f_prod_used.Q_f_prod_PV = usedResidential + usedNonResidential;

            // The Deduct methods changed only monthly values of these entries, so each entry is
            // totalled again.
            foreach (ResultsEnEVEnergySummaryFinalEnergy current in finalEnergyNonResidential)
                current.AddUp();
            foreach (ResultsEnEVEnergySummaryFinalEnergy current in co2ListNonResidential)
                current.AddUp();
            foreach (ResultsEnEVFinalEnergyMonthly current in finalEnergyResidential)
                current.AddUp();
            foreach (ResultsEnEVFinalEnergyMonthly current in co2ListResidential)
                current.AddUp();

            // Primary-energy components are reduced by final energy times the electricity factor
            // with no lower clamp, and the annual components by the clamped amounts. Each total
            // therefore passes through RemoveValuesBelowZero before AddUp rebuilds it.
            results.Residential.Qf_tot.RemoveValuesBelowZero();
            results.Residential.Qf_tot.AddUp();
            results.Residential.CO2_tot.RemoveValuesBelowZero();
            results.Residential.CO2_tot.AddUp();
            results.Residential.Q_p_exist.RemoveValuesBelowZero();
            results.Residential.Q_p_exist.AddUp();
            results.NonResidential.FinalEnergy_Exist.RemoveValuesBelowZero();
            results.NonResidential.FinalEnergy_Exist.AddUp();
            results.NonResidential.CO2_Exist.RemoveValuesBelowZero();
            results.NonResidential.CO2_Exist.AddUp();
            results.NonResidential.PrimaryEnergy_Exist.RemoveValuesBelowZero();
            results.NonResidential.PrimaryEnergy_Exist.AddUp();

            // The non-residential deductions reduced PrimaryEnergy_Exist, not Q_p_exist, so
            // Q_p_exist takes its total and components from the reduced object.
            results.NonResidential.Q_p_exist.fValue = results.NonResidential.PrimaryEnergy_Exist.fValue;
            results.NonResidential.Q_p_exist.fHeating = results.NonResidential.PrimaryEnergy_Exist.fHeating;
            results.NonResidential.Q_p_exist.fDHW = results.NonResidential.PrimaryEnergy_Exist.fDHW;
            results.NonResidential.Q_p_exist.fLighting = results.NonResidential.PrimaryEnergy_Exist.fLighting;
            results.NonResidential.Q_p_exist.fVentilation = results.NonResidential.PrimaryEnergy_Exist.fVentilation;
            results.NonResidential.Q_p_exist.fCooling = results.NonResidential.PrimaryEnergy_Exist.fCooling;
            results.NonResidential.Q_p_exist.AddUp();

            // The building Q_p_exist is rebuilt as non-residential plus residential components,
            // including the PV deduction fields, then totalled.
            results.Q_p_exist.fDeductionPVFromAdditionalCalculationOfGEG = results.NonResidential.Q_p_exist.fDeductionPVFromAdditionalCalculationOfGEG;
            results.Q_p_exist.fHeating = results.NonResidential.PrimaryEnergy_Exist.fHeating;
            results.Q_p_exist.fDHW = results.NonResidential.PrimaryEnergy_Exist.fDHW;
            results.Q_p_exist.fLighting = results.NonResidential.PrimaryEnergy_Exist.fLighting;
            results.Q_p_exist.fVentilation = results.NonResidential.PrimaryEnergy_Exist.fVentilation;
            results.Q_p_exist.fCooling = results.NonResidential.PrimaryEnergy_Exist.fCooling;

            results.Q_p_exist.fDeductionPVFromAdditionalCalculationOfGEG += results.Residential.Q_p_exist.fDeductionPVFromAdditionalCalculationOfGEG;
            results.Q_p_exist.fHeating += results.Residential.Q_p_exist.fHeating;
            results.Q_p_exist.fDHW += results.Residential.Q_p_exist.fDHW;
            results.Q_p_exist.fLighting += results.Residential.Q_p_exist.fLighting;
            results.Q_p_exist.fVentilation += results.Residential.Q_p_exist.fVentilation;
            results.Q_p_exist.fCooling += results.Residential.Q_p_exist.fCooling;
            results.Q_p_exist.AddUp();
            // fQ_p_exist mirrors the rebuilt total.
            results.fQ_p_exist = results.Q_p_exist.fValue;

            results.Residential.Qf_tot.AddUp();
            results.Residential.Q_p_exist.AddUp();
            results.NonResidential.FinalEnergy_Exist.AddUp();
        }

        /// <summary>
        /// Linear search that returns the first entry with the given source ID, or null when none
        /// matches.
        /// </summary>
        private protected ResultsEnEVEnergySummaryFinalEnergy FindEnergySummaryById(List<ResultsEnEVEnergySummaryFinalEnergy> summaries, string strEnergySourceID)
        {
            foreach (ResultsEnEVEnergySummaryFinalEnergy current in summaries)
            {
                if (current.strEnergySourceID == strEnergySourceID)
                    return current;
            }
            return null;
        }

        /// <summary>
        /// The same search over residential monthly entries: the first match wins, and null is
        /// returned when the ID is absent.
        /// </summary>
        private ResultsEnEVFinalEnergyMonthly FindFinalEnergyMonthlyById(List<ResultsEnEVFinalEnergyMonthly> summaries, string strEnergySourceID)
        {
            foreach (ResultsEnEVFinalEnergyMonthly current in summaries)
            {
                if (current.strEnergySourceID == strEnergySourceID)
                    return current;
            }
            return null;
        }

        /// <summary>
        /// Subtracts one month's PV amount from a non-residential electric entry. The amount is
        /// split across heating, DHW, lighting, ventilation and cooling by each component's share
        /// of the month value finalEnergy[iMonth], and each part is clamped to what the component
        /// holds. The same part comes off the annual FinalEnergy_Exist component, off the CO2 entry
        /// and CO2_Exist (times fCO2Factor, clamped), and off PrimaryEnergy_Exist (times
        /// fPrimaryEnergyFactor, unclamped). Example: month value 200 with heating 50 and lighting
        /// 150 and a deduction of 40: heating loses 10 and lighting 30.
        /// </summary>
        private protected void DeductPvFromExistingEnergy(int iMonth, float fDeduction, ResultsGEG20Building results, ResultsEnEVEnergySummaryFinalEnergy finalEnergy, ResultsEnEVEnergySummaryFinalEnergy co2, float fPrimaryEnergyFactor, float fCO2Factor)
        {
            // Months with less than 0.01 are left untouched, which also avoids dividing by zero
            // below.
            if (finalEnergy[iMonth] < 0.01f)
                return;

            float fShare = 0.0f;
            float fDeductedFinal = 0.0f;
            float fDeductedCO2 = 0.0f;
            // Taken once before any component is reduced, so every share is measured against the
            // month value as it was on entry; recomputing it after each block would shift the
            // later shares.
            float fInverseTotal = 1.0f / finalEnergy[iMonth];

            // Components at 0.001 or below are skipped.
            if (finalEnergy.Heating[iMonth] > 0.001f)
            {
                fShare = finalEnergy.Heating[iMonth] * fInverseTotal;
                fDeductedFinal = fDeduction * fShare;
                // When the share exceeds the component, only what is there is removed and the
                // component becomes zero.
                if (fDeductedFinal > finalEnergy.Heating[iMonth])
                {
                    fDeductedFinal = finalEnergy.Heating[iMonth];
                    finalEnergy.Heating[iMonth] = 0.0f;
                }
                else
                {
                    finalEnergy.Heating[iMonth] = finalEnergy.Heating[iMonth] - fDeductedFinal;
                    // Remainders below 0.0001 are set to zero to drop float residue.
                    if (finalEnergy.Heating[iMonth] < 0.0001f)
                        finalEnergy.Heating[iMonth] = 0.0f;
                }
                // The annual component is reduced by the clamped amount, so annual and monthly
                // reductions stay equal.
                results.NonResidential.FinalEnergy_Exist.fHeating -= fDeductedFinal;
                // The CO2 removed is the deducted final energy times the electricity CO2 factor,
                // clamped to the CO2 entry's component in the same way.
                fDeductedCO2 = fDeductedFinal * fCO2Factor;
                if (fDeductedCO2 > co2.Heating[iMonth])
                {
                    fDeductedCO2 = co2.Heating[iMonth];
                    co2.Heating[iMonth] = 0.0f;
                }
                else
                {
                    co2.Heating[iMonth] = co2.Heating[iMonth] - fDeductedCO2;
                    if (co2.Heating[iMonth] < 0.0001f)
                        co2.Heating[iMonth] = 0.0f;
                }
                results.NonResidential.CO2_Exist.fHeating -= fDeductedCO2;
                // Primary energy is reduced by the deducted final energy times the electricity
                // primary-energy factor; no clamp is applied here.
                results.NonResidential.PrimaryEnergy_Exist.fHeating -= fDeductedFinal * fPrimaryEnergyFactor;
            }

            // DHW block: the same steps against the DHW fields of the entry, FinalEnergy_Exist,
            // CO2_Exist and PrimaryEnergy_Exist.
            if (finalEnergy.DHW[iMonth] > 0.001f)
            {
                fShare = finalEnergy.DHW[iMonth] * fInverseTotal;
                fDeductedFinal = fDeduction * fShare;
                if (fDeductedFinal > finalEnergy.DHW[iMonth])
                {
                    fDeductedFinal = finalEnergy.DHW[iMonth];
                    finalEnergy.DHW[iMonth] = 0.0f;
                }
                else
                {
                    finalEnergy.DHW[iMonth] = finalEnergy.DHW[iMonth] - fDeductedFinal;
                    if (finalEnergy.DHW[iMonth] < 0.0001f)
                        finalEnergy.DHW[iMonth] = 0.0f;
                }
                results.NonResidential.FinalEnergy_Exist.fDHW -= fDeductedFinal;
                fDeductedCO2 = fDeductedFinal * fCO2Factor;
                if (fDeductedCO2 > co2.DHW[iMonth])
                {
                    fDeductedCO2 = co2.DHW[iMonth];
                    co2.DHW[iMonth] = 0.0f;
                }
                else
                {
                    co2.DHW[iMonth] = co2.DHW[iMonth] - fDeductedCO2;
                    if (co2.DHW[iMonth] < 0.0001f)
                        co2.DHW[iMonth] = 0.0f;
                }
                results.NonResidential.CO2_Exist.fDHW -= fDeductedCO2;
                results.NonResidential.PrimaryEnergy_Exist.fDHW -= fDeductedFinal * fPrimaryEnergyFactor;
            }

            // Lighting block: the same steps against the lighting fields.
            if (finalEnergy.Lighting[iMonth] > 0.001f)
            {
                fShare = finalEnergy.Lighting[iMonth] * fInverseTotal;
                fDeductedFinal = fDeduction * fShare;
                if (fDeductedFinal > finalEnergy.Lighting[iMonth])
                {
                    fDeductedFinal = finalEnergy.Lighting[iMonth];
                    finalEnergy.Lighting[iMonth] = 0.0f;
                }
                else
                {
                    finalEnergy.Lighting[iMonth] = finalEnergy.Lighting[iMonth] - fDeductedFinal;
                    if (finalEnergy.Lighting[iMonth] < 0.0001f)
                        finalEnergy.Lighting[iMonth] = 0.0f;
                }
                results.NonResidential.FinalEnergy_Exist.fLighting -= fDeductedFinal;
                fDeductedCO2 = fDeductedFinal * fCO2Factor;
                if (fDeductedCO2 > co2.Lighting[iMonth])
                {
                    fDeductedCO2 = co2.Lighting[iMonth];
                    co2.Lighting[iMonth] = 0.0f;
                }
                else
                {
                    co2.Lighting[iMonth] = co2.Lighting[iMonth] - fDeductedCO2;
                    if (co2.Lighting[iMonth] < 0.0001f)
                        co2.Lighting[iMonth] = 0.0f;
                }
                results.NonResidential.CO2_Exist.fLighting -= fDeductedCO2;
                results.NonResidential.PrimaryEnergy_Exist.fLighting -= fDeductedFinal * fPrimaryEnergyFactor;
            }

            // Ventilation block: the same steps against the ventilation fields.
            if (finalEnergy.Ventilation[iMonth] > 0.001f)
            {
                fShare = finalEnergy.Ventilation[iMonth] * fInverseTotal;
                fDeductedFinal = fDeduction * fShare;
                if (fDeductedFinal > finalEnergy.Ventilation[iMonth])
                {
                    fDeductedFinal = finalEnergy.Ventilation[iMonth];
                    finalEnergy.Ventilation[iMonth] = 0.0f;
                }
                else
                {
                    finalEnergy.Ventilation[iMonth] = finalEnergy.Ventilation[iMonth] - fDeductedFinal;
                    if (finalEnergy.Ventilation[iMonth] < 0.0001f)
                        finalEnergy.Ventilation[iMonth] = 0.0f;
                }
                results.NonResidential.FinalEnergy_Exist.fVentilation -= fDeductedFinal;
                fDeductedCO2 = fDeductedFinal * fCO2Factor;
                if (fDeductedCO2 > co2.Ventilation[iMonth])
                {
                    fDeductedCO2 = co2.Ventilation[iMonth];
                    co2.Ventilation[iMonth] = 0.0f;
                }
                else
                {
                    co2.Ventilation[iMonth] = co2.Ventilation[iMonth] - fDeductedCO2;
                    if (co2.Ventilation[iMonth] < 0.0001f)
                        co2.Ventilation[iMonth] = 0.0f;
                }
                results.NonResidential.CO2_Exist.fVentilation -= fDeductedCO2;
                results.NonResidential.PrimaryEnergy_Exist.fVentilation -= fDeductedFinal * fPrimaryEnergyFactor;
            }

            // Cooling block: the same steps against the cooling fields.
            if (finalEnergy.Cooling[iMonth] > 0.001f)
            {
                fShare = finalEnergy.Cooling[iMonth] * fInverseTotal;
                fDeductedFinal = fDeduction * fShare;
                if (fDeductedFinal > finalEnergy.Cooling[iMonth])
                {
                    fDeductedFinal = finalEnergy.Cooling[iMonth];
                    finalEnergy.Cooling[iMonth] = 0.0f;
                }
                else
                {
                    finalEnergy.Cooling[iMonth] = finalEnergy.Cooling[iMonth] - fDeductedFinal;
                    if (finalEnergy.Cooling[iMonth] < 0.0001f)
                        finalEnergy.Cooling[iMonth] = 0.0f;
                }
                results.NonResidential.FinalEnergy_Exist.fCooling -= fDeductedFinal;
                fDeductedCO2 = fDeductedFinal * fCO2Factor;
                if (fDeductedCO2 > co2.Cooling[iMonth])
                {
                    fDeductedCO2 = co2.Cooling[iMonth];
                    co2.Cooling[iMonth] = 0.0f;
                }
                else
                {
                    co2.Cooling[iMonth] = co2.Cooling[iMonth] - fDeductedCO2;
                    if (co2.Cooling[iMonth] < 0.0001f)
                        co2.Cooling[iMonth] = 0.0f;
                }
                results.NonResidential.CO2_Exist.fCooling -= fDeductedCO2;
                results.NonResidential.PrimaryEnergy_Exist.fCooling -= fDeductedFinal * fPrimaryEnergyFactor;
            }
        }

        /// <summary>
        /// Residential counterpart. The split covers heating, auxiliary heating, DHW, auxiliary
        /// DHW, cooling and auxiliary cooling, and it reduces Qf_tot and CO2_tot in their separate
        /// fields. Primary energy of an auxiliary component is booked onto the matching main
        /// component of Q_p_exist. Example: month value 100 with heating 80 and auxiliary heating
        /// 20 and a deduction of 50: 40 and 10 are removed, and primary energy fHeating drops by 50
        /// times the factor.
        /// </summary>
        private protected void DeductPvFromResidentialEnergy(int iMonth, float fDeduction, ResultsGEG20Building results, ResultsEnEVFinalEnergyMonthly finalEnergy, ResultsEnEVFinalEnergyMonthly co2, float fPrimaryEnergyFactor, float fCO2Factor)
        {
            // Months below 0.01 are skipped, which keeps the inverse below finite.
            if (finalEnergy[iMonth] < 0.01f)
                return;

            float fShare = 0.0f;
            float fDeductedFinal = 0.0f;
            float fDeductedCO2 = 0.0f;
            // Computed once before any component changes, for the same reason as in the
            // non-residential method.
            float fInverseTotal = 1.0f / finalEnergy[iMonth];

            // Heating block: clamp the share to the component, reduce the entry and
            // Qf_tot.fHeating, then remove CO2 and primary energy.
            if (finalEnergy.Heating[iMonth] > 0.001f)
            {
                fShare = finalEnergy.Heating[iMonth] * fInverseTotal;
                fDeductedFinal = fDeduction * fShare;
                if (fDeductedFinal > finalEnergy.Heating[iMonth])
                {
                    fDeductedFinal = finalEnergy.Heating[iMonth];
                    finalEnergy.Heating[iMonth] = 0.0f;
                }
                else
                {
                    finalEnergy.Heating[iMonth] = finalEnergy.Heating[iMonth] - fDeductedFinal;
                    if (finalEnergy.Heating[iMonth] < 0.0001f)
                        finalEnergy.Heating[iMonth] = 0.0f;
                }
                results.Residential.Qf_tot.fHeating -= fDeductedFinal;
                fDeductedCO2 = fDeductedFinal * fCO2Factor;
                if (fDeductedCO2 > co2.Heating[iMonth])
                {
                    fDeductedCO2 = co2.Heating[iMonth];
                    co2.Heating[iMonth] = 0.0f;
                }
                else
                {
                    co2.Heating[iMonth] = co2.Heating[iMonth] - fDeductedCO2;
                    if (co2.Heating[iMonth] < 0.0001f)
                        co2.Heating[iMonth] = 0.0f;
                }
                results.Residential.CO2_tot.fHeating -= fDeductedCO2;
                results.Residential.Q_p_exist.fHeating -= fDeductedFinal * fPrimaryEnergyFactor;
            }

            // Auxiliary heating has its own final-energy and CO2 fields.
            if (finalEnergy.Aux_Heating[iMonth] > 0.001f)
            {
                fShare = finalEnergy.Aux_Heating[iMonth] * fInverseTotal;
                fDeductedFinal = fDeduction * fShare;
                if (fDeductedFinal > finalEnergy.Aux_Heating[iMonth])
                {
                    fDeductedFinal = finalEnergy.Aux_Heating[iMonth];
                    finalEnergy.Aux_Heating[iMonth] = 0.0f;
                }
                else
                {
                    finalEnergy.Aux_Heating[iMonth] = finalEnergy.Aux_Heating[iMonth] - fDeductedFinal;
                    if (finalEnergy.Aux_Heating[iMonth] < 0.0001f)
                        finalEnergy.Aux_Heating[iMonth] = 0.0f;
                }
                results.Residential.Qf_tot.fAux_Heating -= fDeductedFinal;
                fDeductedCO2 = fDeductedFinal * fCO2Factor;
                if (fDeductedCO2 > co2.Aux_Heating[iMonth])
                {
                    fDeductedCO2 = co2.Aux_Heating[iMonth];
                    co2.Aux_Heating[iMonth] = 0.0f;
                }
                else
                {
                    co2.Aux_Heating[iMonth] = co2.Aux_Heating[iMonth] - fDeductedCO2;
                    if (co2.Aux_Heating[iMonth] < 0.0001f)
                        co2.Aux_Heating[iMonth] = 0.0f;
                }
                results.Residential.CO2_tot.fAux_Heating -= fDeductedCO2;
                // Auxiliary heating primary energy is booked onto fHeating.
                results.Residential.Q_p_exist.fHeating -= fDeductedFinal * fPrimaryEnergyFactor;
            }

            // DHW block, same steps against the DHW fields.
            if (finalEnergy.DHW[iMonth] > 0.001f)
            {
                fShare = finalEnergy.DHW[iMonth] * fInverseTotal;
                fDeductedFinal = fDeduction * fShare;
                if (fDeductedFinal > finalEnergy.DHW[iMonth])
                {
                    fDeductedFinal = finalEnergy.DHW[iMonth];
                    finalEnergy.DHW[iMonth] = 0.0f;
                }
                else
                {
                    finalEnergy.DHW[iMonth] = finalEnergy.DHW[iMonth] - fDeductedFinal;
                    if (finalEnergy.DHW[iMonth] < 0.0001f)
                        finalEnergy.DHW[iMonth] = 0.0f;
                }
                results.Residential.Qf_tot.fDHW -= fDeductedFinal;
                fDeductedCO2 = fDeductedFinal * fCO2Factor;
                if (fDeductedCO2 > co2.DHW[iMonth])
                {
                    fDeductedCO2 = co2.DHW[iMonth];
                    co2.DHW[iMonth] = 0.0f;
                }
                else
                {
                    co2.DHW[iMonth] = co2.DHW[iMonth] - fDeductedCO2;
                    if (co2.DHW[iMonth] < 0.0001f)
                        co2.DHW[iMonth] = 0.0f;
                }
                results.Residential.CO2_tot.fDHW -= fDeductedCO2;
                results.Residential.Q_p_exist.fDHW -= fDeductedFinal * fPrimaryEnergyFactor;
            }

            // Auxiliary DHW block; it has its own fields in the entry, Qf_tot and CO2_tot.
            if (finalEnergy.Aux_DHW[iMonth] > 0.001f)
            {
                fShare = finalEnergy.Aux_DHW[iMonth] * fInverseTotal;
                fDeductedFinal = fDeduction * fShare;
                if (fDeductedFinal > finalEnergy.Aux_DHW[iMonth])
                {
                    fDeductedFinal = finalEnergy.Aux_DHW[iMonth];
                    finalEnergy.Aux_DHW[iMonth] = 0.0f;
                }
                else
                {
                    finalEnergy.Aux_DHW[iMonth] = finalEnergy.Aux_DHW[iMonth] - fDeductedFinal;
                    if (finalEnergy.Aux_DHW[iMonth] < 0.0001f)
                        finalEnergy.Aux_DHW[iMonth] = 0.0f;
                }
                results.Residential.Qf_tot.fAux_DHW -= fDeductedFinal;
                fDeductedCO2 = fDeductedFinal * fCO2Factor;
                if (fDeductedCO2 > co2.Aux_DHW[iMonth])
                {
                    fDeductedCO2 = co2.Aux_DHW[iMonth];
                    co2.Aux_DHW[iMonth] = 0.0f;
                }
                else
                {
                    co2.Aux_DHW[iMonth] = co2.Aux_DHW[iMonth] - fDeductedCO2;
                    if (co2.Aux_DHW[iMonth] < 0.0001f)
                        co2.Aux_DHW[iMonth] = 0.0f;
                }
                results.Residential.CO2_tot.fAux_DHW -= fDeductedCO2;
                // Auxiliary DHW primary energy is booked onto fDHW.
                results.Residential.Q_p_exist.fDHW -= fDeductedFinal * fPrimaryEnergyFactor;
            }

            // Cooling block, same steps against the cooling fields.
            if (finalEnergy.Cooling[iMonth] > 0.001f)
            {
                fShare = finalEnergy.Cooling[iMonth] * fInverseTotal;
                fDeductedFinal = fDeduction * fShare;
                if (fDeductedFinal > finalEnergy.Cooling[iMonth])
                {
                    fDeductedFinal = finalEnergy.Cooling[iMonth];
                    finalEnergy.Cooling[iMonth] = 0.0f;
                }
                else
                {
                    finalEnergy.Cooling[iMonth] = finalEnergy.Cooling[iMonth] - fDeductedFinal;
                    if (finalEnergy.Cooling[iMonth] < 0.0001f)
                        finalEnergy.Cooling[iMonth] = 0.0f;
                }
                results.Residential.Qf_tot.fCooling -= fDeductedFinal;
                fDeductedCO2 = fDeductedFinal * fCO2Factor;
                if (fDeductedCO2 > co2.Cooling[iMonth])
                {
                    fDeductedCO2 = co2.Cooling[iMonth];
                    co2.Cooling[iMonth] = 0.0f;
                }
                else
                {
                    co2.Cooling[iMonth] = co2.Cooling[iMonth] - fDeductedCO2;
                    if (co2.Cooling[iMonth] < 0.0001f)
                        co2.Cooling[iMonth] = 0.0f;
                }
                results.Residential.CO2_tot.fCooling -= fDeductedCO2;
                results.Residential.Q_p_exist.fCooling -= fDeductedFinal * fPrimaryEnergyFactor;
            }

            // Auxiliary cooling block; its primary energy is booked onto fCooling below.
            if (finalEnergy.Aux_Cooling[iMonth] > 0.001f)
            {
                fShare = finalEnergy.Aux_Cooling[iMonth] * fInverseTotal;
                fDeductedFinal = fDeduction * fShare;
                if (fDeductedFinal > finalEnergy.Aux_Cooling[iMonth])
                {
                    fDeductedFinal = finalEnergy.Aux_Cooling[iMonth];
                    finalEnergy.Aux_Cooling[iMonth] = 0.0f;
                }
                else
                {
                    finalEnergy.Aux_Cooling[iMonth] = finalEnergy.Aux_Cooling[iMonth] - fDeductedFinal;
                    if (finalEnergy.Aux_Cooling[iMonth] < 0.0001f)
                        finalEnergy.Aux_Cooling[iMonth] = 0.0f;
                }
                results.Residential.Qf_tot.fAux_Cooling -= fDeductedFinal;
                fDeductedCO2 = fDeductedFinal * fCO2Factor;
                if (fDeductedCO2 > co2.Aux_Cooling[iMonth])
                {
                    fDeductedCO2 = co2.Aux_Cooling[iMonth];
                    co2.Aux_Cooling[iMonth] = 0.0f;
                }
                else
                {
                    co2.Aux_Cooling[iMonth] = co2.Aux_Cooling[iMonth] - fDeductedCO2;
                    if (co2.Aux_Cooling[iMonth] < 0.0001f)
                        co2.Aux_Cooling[iMonth] = 0.0f;
                }
                results.Residential.CO2_tot.fAux_Cooling -= fDeductedCO2;
                results.Residential.Q_p_exist.fCooling -= fDeductedFinal * fPrimaryEnergyFactor;
            }
        }

        /// <summary>
        /// Returns 0.75, the factor by which the reference building's values are multiplied for the
        /// new-building comparison; both zone accumulators call it, and a derived calculator can
        /// override it. Example: reference heating 100 becomes 75.
        /// </summary>
        private protected virtual float GetReductionFactorForNotionalBuilding()
        {
            return 0.75f;
        }

        /// <summary>
        /// Adds one non-residential zone's primary energy, component by component, into the zone,
        /// building and non-residential totals. For the reference building each value is scaled,
        /// and three comparison sums are built from the same raw values: new-building, reference
        /// and existing-building. The simplified calculation replaces the zone's cooling with a
        /// value derived from the building's cooled area, for both buildings.
        /// </summary>
        private protected void AccumulateNonResidentialZonePrimaryEnergy(DIN18599Building building, bool bIsReferenceBuilding, ResultsGEG20Building results, ResultsEnEVPrimaryEnergy primaryEnergyBuilding,
            ResultsGEG20BuildingNonResidential nonResidentialResults, ResultsEnEVPrimaryEnergy primaryEnergyNonResidential, P0Zone zone, P1EnergySummary zonePrimaryEnergy, ResultsEnEV09Zone zoneResults,
            bool bForExistingBuilding, bool bIsSimplifiedCalculation, bool bWithOverrulingByKfW)
        {
            float fPrimaryEnergyNew = 0.0f;
            float fValue = 0.0f;
            float fFactorNew = 1.0f;
            float fFactorExisting = 1.0f;
            float fFactorApplied = 1.0f;
            float fCoolingFactor = 1.0f;

            // Only the reference building is scaled. Traced: not simplified and no KfW gives
            // fFactorNew 0.75 and fFactorExisting 1.4; simplified without KfW gives 0.9 × 0.75 =
            // 0.675 and 0.9 × 1.4 = 1.26; KfW without simplified gives 1.0 and 1.4. fFactorApplied
            // picks one of the two according to bForExistingBuilding.
            if (bIsReferenceBuilding)
            {
                if (bIsSimplifiedCalculation)
                {
                    fFactorNew = fFactorExisting = 0.9f;
                }
                if (!bWithOverrulingByKfW)
                {
                    fFactorNew *= GetReductionFactorForNotionalBuilding();
                }
                fFactorExisting *= 1.4f;
                if (bForExistingBuilding)
                    fFactorApplied = fFactorExisting;
                else
                    fFactorApplied = fFactorNew;

                // For the listed user-profile IDs, the reference building's pure cooling primary
                // energy is halved; humidification added below stays unhalved. All other profiles
                // keep a cooling factor of 1.
                switch (zone.BoundaryCondition.UserProfile.strObjectID)
                {
                    case "u01_Single_Office":
                    case "u02_office_small":
                    case "u03_office_big":
                    case "u08_classroom_school":
                    case "u10_bed_room":
                    case "u16_toilet_sanitary_facilities":
                    case "u18_auxiliary_spaces":
                    case "u19_circulation_area":
                    case "u20_storage_plant_archive":
                    case "u31_sports_hall":
                        fCoolingFactor = 0.5f;
                        break;
                }
            }

            // Area and volume are counted for each heated or cooled zone, whether or not any
            // energy component is considered.
            if (!zone.ResultsParameterZone.IsNeitherHeatedNorCooled)
            {
                nonResidentialResults.fA_NGF += zone.ResultsParameterZone.fA_NGF;
                results.fA_NGF += zone.ResultsParameterZone.fA_NGF;
                nonResidentialResults.fV_e += zone.Geometry.fV_e;
                results.fV_e_NonRes += zone.Geometry.fV_e;
            }

            // Each considered component follows one pattern: the raw value times fFactorNew feeds
            // the new-building sum, and the value times fFactorApplied is stored on the zone and
            // added to both totals.
            if (zone.ResultsEnEV13.bConsiderHeating)
            {
                fValue = zonePrimaryEnergy.GetTotalHeating();
                fPrimaryEnergyNew += fValue * fFactorNew;
                fValue *= fFactorApplied;
                zoneResults.Q_p_zone.fHeating = fValue;
                primaryEnergyBuilding.fHeating += fValue;
                primaryEnergyNonResidential.fHeating += fValue;
            }

            if (zone.ResultsEnEV13.bConsiderCooling)
            {
                // With steam considered, humidification is added to cooling.
                if (zone.ResultsEnEV13.bConsiderSteam)
                    fValue = zonePrimaryEnergy.GetTotalJustCooling() * fCoolingFactor + zonePrimaryEnergy.GetTotalJustHumidification();
                else
                    fValue = zonePrimaryEnergy.GetTotalJustCooling() * fCoolingFactor;

                // The simplified calculation ignores the zone's own cooling and uses the
                // building's cooled service area times 50, so every non-residential zone with
                // cooling considered gets this same building-level figure. Example: an area of 200
                // gives 10000. An area above 450.01 raises the error but is still used.
                if (bIsSimplifiedCalculation)
                {
                    fValue = 0.0f;
                    if (building.InputEnEV.fAreaOfCooledServiceArea > 0.0001f)
                    {
                        if ((building.InputEnEV.fAreaOfCooledServiceArea > 450.01f) && (Host.theEvents != null))
                        {
                            Host.theEvents.TriggerError(building.strObjectID, 44, "EnEV_Error_0006", "", true);
                        }
                        fValue = building.InputEnEV.fAreaOfCooledServiceArea * 50.0f;
                    }
                }

                // Non-positive cooling leaves Q_p_zone.fCooling and the totals unchanged.
                if (fValue > 0.001f)
                {
                    fPrimaryEnergyNew += fValue * fFactorNew;
                    fValue *= fFactorApplied;
                    zoneResults.Q_p_zone.fCooling = fValue;
                    primaryEnergyBuilding.fCooling += fValue;
                    primaryEnergyNonResidential.fCooling += fValue;
                }
            }

            if (zone.ResultsEnEV13.bConsiderDHW)
            {
                fValue = zonePrimaryEnergy.GetTotalDHW();
                fPrimaryEnergyNew += fValue * fFactorNew;
                fValue *= fFactorApplied;
                zoneResults.Q_p_zone.fDHW = fValue;
                primaryEnergyBuilding.fDHW += fValue;
                primaryEnergyNonResidential.fDHW += fValue;
            }

            if (zone.ResultsEnEV13.bConsiderLigthing)
            {
                fValue = zonePrimaryEnergy.GetTotalLighting();
                fPrimaryEnergyNew += fValue * fFactorNew;
                fValue *= fFactorApplied;
                zoneResults.Q_p_zone.fLighting = fValue;
                primaryEnergyBuilding.fLighting += fValue;
                primaryEnergyNonResidential.fLighting += fValue;
            }

            if (zone.ResultsEnEV13.bConsiderAuxVentilation)
            {
                fValue = zonePrimaryEnergy.GetTotalVentilation();
                fPrimaryEnergyNew += fValue * fFactorNew;
                fValue *= fFactorApplied;
                zoneResults.Q_p_zone.fVentilation = fValue;
                primaryEnergyBuilding.fVentilation += fValue;
                primaryEnergyNonResidential.fVentilation += fValue;
            }

            // The zone total is rebuilt after its components are set.
            zoneResults.Q_p_zone.AddUp();

            // Reference comparison sums: new-building (scaled by fFactorNew), reference
            // (fFactorNew divided out again) and existing-building (reference times
            // fFactorExisting). Example, not simplified: raw 100 gives 75, 100 and 140.
            // Simplified: 67.5, 100 and 126.
            if (bIsReferenceBuilding)
            {
                results.fQ_p_max_NewBuildings += fPrimaryEnergyNew;
                nonResidentialResults.fQ_p_max_NewBuildings += fPrimaryEnergyNew;
                results.fQ_p_ReferenceBuilding += fPrimaryEnergyNew / fFactorNew;
                nonResidentialResults.fQ_p_ReferenceBuilding += fPrimaryEnergyNew / fFactorNew;
                results.fQ_p_max_ExistingBuildings += fPrimaryEnergyNew / fFactorNew * fFactorExisting;
                nonResidentialResults.fQ_p_max_ExistingBuildings += fPrimaryEnergyNew / fFactorNew * fFactorExisting;
            }
        }

        /// <summary>
        /// Adds one non-residential zone of the actual building into net energy, the per-source
        /// monthly final-energy and CO2 tables, the annual final-energy and CO2 components, and
        /// PrimaryEnergy_Exist. Final energy is converted per source with the calorific factor, and
        /// CO2 is derived from converted final energy and the source's CO2 value.
        /// </summary>
        private protected void AccumulateNonResidentialExistingNetEnergy(DIN18599Building pBuilding, P0Zone zone, ResultsGEG20BuildingNonResidential pResults)
        {
            // Residential zones leave all totals unchanged.
            if ((zone.ResultsParameterZone.bIsNonResidentialZone) == false) return;

            ResultsEnEVEnergySummary t1 = pResults.NetEnergy_Exist;
            t1.fValue += zone.NetEnergy.fValue;
            pResults.NetEnergy_Exist.fHeating += zone.NetEnergy.Heating.fValue;
            pResults.NetEnergy_Exist.fDHW += zone.NetEnergy.DHW.fValue;
            pResults.NetEnergy_Exist.fLighting += zone.NetEnergy.Lighting.fValue;
            pResults.NetEnergy_Exist.fCooling += zone.NetEnergy.Cooling.fValue;

            ResultsEnEVEnergySummaryFinalEnergy current;
            ResultsEnEVEnergySummaryFinalEnergy current2;
            ResultsEnEVEnergySummary co2 = pResults.CO2_Exist;
            float fFactorConvertHi = 1.0f;
            float fDivider = 0.0f;

            foreach (P1EnergySummary ens in zone.FinalEnergy.FinalEnergyByEnergySource.Values)
            {
                // Only main energy sources count.
                if (ens.enTypeOfEnergySource != TypeOfEnergySource.main) continue;

                // When the zone does not show final energy on the lower calorific value and
                // ff_HS_HI is above 0.01, values are divided by ff_HS_HI; otherwise they are taken
                // as they are. Example: ff_HS_HI 1.11 turns 111 into 100.
                if ((zone.FinalEnergy.bShowFinalEnergyBasedOnLowerCalorficValue == false) && (ens.ff_HS_HI > 0.01f))
                    fFactorConvertHi = 1.0f / ens.ff_HS_HI;
                else
                    fFactorConvertHi = 1.0f;
                // Gets or creates the per-source entry. The first zone that brings a source fixes
                // the factors copied into it, and later zones add into the same entry.
                current = getSumEndEnergySetEntryByEnergysrcID(pResults, pResults.htFinalEnergyByEnergySource_Exist, ens);
                if (current == null) continue;
                current2 = getCO2SetEntryByEnergysrcID(pResults.htCO2ByEnergySource_Exist, ens);
                // Combined CO2 factor: conversion factor times the entry's fCO2 times 0.001.
                // Example: conversion 1 and fCO2 200 give 0.2, so 1000 of final energy gives 200.
                // fCO2 comes from the entry, that is, from the zone that created it.
                fDivider = fFactorConvertHi * current2.fCO2 * 0.001f;

                // Monthly values; the cooling column includes humidification.
                for (int i = 0; i < 12; i++)
                {
                    current.Heating[i] += ens.GetTotalHeatingPerMonth(i) * fFactorConvertHi;
                    current.DHW[i] += ens.GetTotalDHWPerMonth(i) * fFactorConvertHi;
                    current.Lighting[i] += ens.GetTotalLightingPerMonth(i) * fFactorConvertHi;
                    current.Ventilation[i] += ens.GetTotalVentilationPerMonth(i) * fFactorConvertHi;
                    current.Cooling[i] += ens.GetTotalCoolingIncludingHumidificationPerMonth(i) * fFactorConvertHi;

                    //CO2
                    current2.Heating[i] += ens.GetTotalHeatingPerMonth(i) * fDivider;
                    current2.DHW[i] += ens.GetTotalDHWPerMonth(i) * fDivider;
                    current2.Lighting[i] += ens.GetTotalLightingPerMonth(i) * fDivider;
                    current2.Ventilation[i] += ens.GetTotalVentilationPerMonth(i) * fDivider;
                    current2.Cooling[i] += ens.GetTotalCoolingIncludingHumidificationPerMonth(i) * fDivider;
                }

                // Entries are totalled after each zone so their fValue stays current for later
                // readers.
                current.AddUp();
                current2.AddUp();

                // Annual final energy per component includes auxiliary energy.
                ResultsEnEVEnergySummary t3 = pResults.FinalEnergy_Exist;
                t3.fValue += ens.fValue * fFactorConvertHi;
                pResults.FinalEnergy_Exist.fHeating += (ens.Heating.fValue + ens.Aux.Heating.fValue) * fFactorConvertHi;
                pResults.FinalEnergy_Exist.fDHW += (ens.DHW.fValue + ens.Aux.DHW.fValue) * fFactorConvertHi;
                pResults.FinalEnergy_Exist.fLighting += (ens.Lighting.fValue + ens.Aux.Lighting.fValue) * fFactorConvertHi;
                pResults.FinalEnergy_Exist.fVentilation += (ens.Ventilation.fValue + ens.Aux.Ventilation.fValue) * fFactorConvertHi;
                pResults.FinalEnergy_Exist.fCooling += (ens.Cooling.fValue + ens.Aux.Cooling.fValue) * fFactorConvertHi;

                // Annual CO2 per component: ventilation takes the auxiliary ventilation value, and
                // production goes to fQ_prod_x.
                co2.fHeating += ens.Heating.fValue * fDivider;
                co2.fCooling += ens.Cooling.fValue * fDivider;
                co2.fCooling += ens.Aux.Cooling.fValue * fDivider;
                co2.fHeating += ens.Aux.Heating.fValue * fDivider;
                co2.fDHW += ens.DHW.fValue * fDivider;
                co2.fDHW += ens.Aux.DHW.fValue * fDivider;
                co2.fLighting += ens.Lighting.fValue * fDivider;
                co2.fVentilation += ens.Aux.Ventilation.fValue * fDivider;
                co2.fQ_prod_x += ens.Prod.fValue * fDivider;
                co2.AddUp();
            }


            //Primärenergie Gebäude
            ResultsEnEVEnergySummary t4 = pResults.PrimaryEnergy_Exist;
            // Zone primary energy is added unscaled into PrimaryEnergy_Exist;
            // AllocatePhotovoltaicUse later reduces this object and copies it into Q_p_exist.
            t4.fValue += zone.PrimaryEnergy.fValue;
            pResults.PrimaryEnergy_Exist.fHeating += zone.PrimaryEnergy.GetTotalHeating();
            pResults.PrimaryEnergy_Exist.fDHW += zone.PrimaryEnergy.GetTotalDHW();
            pResults.PrimaryEnergy_Exist.fLighting += zone.PrimaryEnergy.GetTotalLighting();
            pResults.PrimaryEnergy_Exist.fVentilation += zone.PrimaryEnergy.GetTotalVentilation();
            pResults.PrimaryEnergy_Exist.fCooling += zone.PrimaryEnergy.GetTotalCoolingIncludingHumidification();
        }

        /// <summary>
        /// Reference-building counterpart of the method above: the same conversion and CO2 steps,
        /// written into the _Reference net, final, per-source and CO2 fields.
        /// </summary>
        private protected void AccumulateNonResidentialReferenceNetEnergy(DIN18599Building pBuilding, P0Zone zone, ResultsGEG20BuildingNonResidential pResults)
        {
            if ((zone.ResultsParameterZone.bIsNonResidentialZone) == false) return;

            ResultsEnEVEnergySummary t1 = pResults.NetEnergy_Reference;
            t1.fValue += zone.NetEnergy.fValue;
            pResults.NetEnergy_Reference.fHeating += zone.NetEnergy.Heating.fValue;
            pResults.NetEnergy_Reference.fDHW += zone.NetEnergy.DHW.fValue;
            pResults.NetEnergy_Reference.fLighting += zone.NetEnergy.Lighting.fValue;
            pResults.NetEnergy_Reference.fCooling += zone.NetEnergy.Cooling.fValue;

            ResultsEnEVEnergySummaryFinalEnergy current;
            ResultsEnEVEnergySummaryFinalEnergy current2;
            ResultsEnEVEnergySummary t5 = pResults.CO2_Reference;
            float fFactorConvertHi = 1.0f;
            float fDivider = 0.0f;

            foreach (P1EnergySummary ens in zone.FinalEnergy.FinalEnergyByEnergySource.Values)
            {
                if (ens.enTypeOfEnergySource != TypeOfEnergySource.main) continue;

                // Same calorific conversion rule as for the actual building.
                if ((zone.FinalEnergy.bShowFinalEnergyBasedOnLowerCalorficValue == false) && (ens.ff_HS_HI > 0.01f))
                    fFactorConvertHi = 1.0f / ens.ff_HS_HI;
                else
                    fFactorConvertHi = 1.0f;
                // Gets or creates the entry in the reference final-energy table.
                current = getSumEndEnergySetEntryByEnergysrcID(pResults, pResults.htFinalEnergyByEnergySource_Reference, ens);
                if (current == null) continue;
                current2 = getCO2SetEntryByEnergysrcID(pResults.htCO2ByEnergySource_Reference, ens);
                // CO2 factor from the reference CO2 entry, built as for the actual building.
                fDivider = fFactorConvertHi * current2.fCO2 * 0.001f;

                for (int i = 0; i < 12; i++)
                {
                    current.Heating[i] += ens.GetTotalHeatingPerMonth(i) * fFactorConvertHi;
                    current.DHW[i] += ens.GetTotalDHWPerMonth(i) * fFactorConvertHi;
                    current.Lighting[i] += ens.GetTotalLightingPerMonth(i) * fFactorConvertHi;
                    current.Ventilation[i] += ens.GetTotalVentilationPerMonth(i) * fFactorConvertHi;
                    current.Cooling[i] += ens.GetTotalCoolingIncludingHumidificationPerMonth(i) * fFactorConvertHi;

                    //CO2
                    current2.Heating[i] += ens.GetTotalHeatingPerMonth(i) * fDivider;
                    current2.DHW[i] += ens.GetTotalDHWPerMonth(i) * fDivider;
                    current2.Lighting[i] += ens.GetTotalLightingPerMonth(i) * fDivider;
                    current2.Ventilation[i] += ens.GetTotalVentilationPerMonth(i) * fDivider;
                    current2.Cooling[i] += ens.GetTotalCoolingIncludingHumidificationPerMonth(i) * fDivider;
                }

                current.AddUp();
                current2.AddUp();

                ResultsEnEVEnergySummary t4 = pResults.FinalEnergy_Reference;
                t4.fValue += ens.fValue * fFactorConvertHi;
                pResults.FinalEnergy_Reference.fHeating += (ens.Heating.fValue + ens.Aux.Heating.fValue) * fFactorConvertHi;
                pResults.FinalEnergy_Reference.fDHW += (ens.DHW.fValue + ens.Aux.DHW.fValue) * fFactorConvertHi;
                pResults.FinalEnergy_Reference.fLighting += (ens.Lighting.fValue + ens.Aux.Lighting.fValue) * fFactorConvertHi;
                pResults.FinalEnergy_Reference.fVentilation += (ens.Ventilation.fValue + ens.Aux.Ventilation.fValue) * fFactorConvertHi;
                pResults.FinalEnergy_Reference.fCooling += (ens.Cooling.fValue + ens.Aux.Cooling.fValue) * fFactorConvertHi;

                t5.fHeating += ens.Heating.fValue * fDivider;
                t5.fCooling += ens.Cooling.fValue * fDivider;
                t5.fCooling += ens.Aux.Cooling.fValue * fDivider;
                t5.fHeating += ens.Aux.Heating.fValue * fDivider;
                t5.fDHW += ens.DHW.fValue * fDivider;
                t5.fDHW += ens.Aux.DHW.fValue * fDivider;
                t5.fLighting += ens.Lighting.fValue * fDivider;
                t5.fVentilation += ens.Aux.Ventilation.fValue * fDivider;
                t5.fQ_prod_x += ens.Prod.fValue * fDivider;
                t5.AddUp();
            }

            //Primärenergie Referenzgebäude
            ResultsEnEVEnergySummary t7 = pResults.PrimaryEnergy_Reference;
            // Reference primary energy is added unscaled, separate from the scaled Q_p_max.
            t7.fValue += zone.PrimaryEnergy.fValue;
            pResults.PrimaryEnergy_Reference.fHeating += zone.PrimaryEnergy.GetTotalHeating();
            pResults.PrimaryEnergy_Reference.fDHW += zone.PrimaryEnergy.GetTotalDHW();
            pResults.PrimaryEnergy_Reference.fLighting += zone.PrimaryEnergy.GetTotalLighting();
            pResults.PrimaryEnergy_Reference.fVentilation += zone.PrimaryEnergy.GetTotalVentilation();
            pResults.PrimaryEnergy_Reference.fCooling += zone.PrimaryEnergy.GetTotalCoolingIncludingHumidification();
        }

        /// <summary>
        /// Returns the table entry for the summary's source ID, creating and inserting one with
        /// copied name and factors on first use. With a table that already holds the ID, the stored
        /// object is returned, cast to the final-energy summary type.
        /// </summary>
        private ResultsEnEVEnergySummaryFinalEnergy getSumEndEnergySetEntryByEnergysrcID(ResultsGEG20BuildingNonResidential pResults, IBPHashtable pHTs, P1EnergySummary pens)
        {
            if (pHTs.ContainsKey(pens.strEnergySourceID) == false)
            {
                ResultsEnEVEnergySummaryFinalEnergy s = new ResultsEnEVEnergySummaryFinalEnergy();
                s.strEnergySourceID = pens.strEnergySourceID;
                s.strEnergySourceName = pens.strEnergySourceName;
                s.fConversionFactor = pens.fConversionFactor;
                s.ff_HS_HI = pens.ff_HS_HI;
                s.fCO2 = pens.fCO2;
                pHTs.Add(pens.strEnergySourceID, s);
                return s;
            }
            return pHTs[pens.strEnergySourceID] as ResultsEnEVEnergySummaryFinalEnergy;
        }


        /// <summary>
        /// Same get-or-create for a CO2 table, so each source has one CO2 entry per table.
        /// </summary>
        private ResultsEnEVEnergySummaryFinalEnergy getCO2SetEntryByEnergysrcID(IBPHashtable pHTs, P1EnergySummary pens)
        {
            if (pHTs.ContainsKey(pens.strEnergySourceID) == false)
            {
                ResultsEnEVEnergySummaryFinalEnergy s = new ResultsEnEVEnergySummaryFinalEnergy();
                s.strEnergySourceID = pens.strEnergySourceID;
                s.strEnergySourceName = pens.strEnergySourceName;
                s.fConversionFactor = pens.fConversionFactor;
                s.ff_HS_HI = pens.ff_HS_HI;
                s.fCO2 = pens.fCO2;
                pHTs.Add(pens.strEnergySourceID, s);
                return s;
            }
            return pHTs[pens.strEnergySourceID] as ResultsEnEVEnergySummaryFinalEnergy;
        }

        /// <summary>
        /// Residential counterpart of the non-residential zone accumulator: the same pattern over
        /// heating, cooling, DHW and ventilation, with no lighting, no simplified switch and no
        /// cooling factor. Area is taken from ResultsEnEV13.fA_N.
        /// </summary>
        private protected void AccumulateResidentialZonePrimaryEnergy(DIN18599Building building, bool bIsReferenceBuilding, ResultsGEG20Building results, ResultsEnEVPrimaryEnergy primaryEnergyBuilding,
            ResultsGEG20BuildingResidential residentialResults, ResultsEnEVPrimaryEnergy primaryEnergyResidential, P0Zone zone, P1EnergySummary zonePrimaryEnergy, ResultsEnEV09Zone zoneResults,
            bool bForExistingBuilding, bool bWithOverrulingByKfW)
        {
            float fPrimaryEnergyNew = 0.0f;
            float fValue = 0.0f;
            float fFactorNew = 1.0f;
            float fFactorExisting = 1.0f;
            float fFactorApplied = 1.0f;

            // Residential reference factors: fFactorNew from GetReductionFactorForNotionalBuilding
            // (1 under KfW overruling) and fFactorExisting 1.4; fFactorApplied picks one by
            // bForExistingBuilding.
            if (bIsReferenceBuilding)
            {
                fFactorNew = GetReductionFactorForNotionalBuilding();
                fFactorExisting = 1.4f;
                if (bWithOverrulingByKfW)
                    fFactorNew = 1.0f;
                if (bForExistingBuilding)
                    fFactorApplied = fFactorExisting;
                else
                    fFactorApplied = fFactorNew;
            }

            // The residential area is the zone's fA_N from ResultsEnEV13, not fA_NGF.
            if (!zone.ResultsParameterZone.IsNeitherHeatedNorCooled)
            {
                residentialResults.fA_N += zone.ResultsEnEV13.fA_N;
                results.fA_N += zone.ResultsEnEV13.fA_N;
                residentialResults.fV_e += zone.Geometry.fV_e;
                results.fV_e_Residential += zone.Geometry.fV_e;
            }

            if (zone.ResultsEnEV13.bConsiderHeating)
            {
                fValue = zonePrimaryEnergy.GetTotalHeating();
                fPrimaryEnergyNew += fValue * fFactorNew;
                fValue *= fFactorApplied;
                zoneResults.Q_p_zone.fHeating = fValue;
                primaryEnergyBuilding.fHeating += fValue;
                primaryEnergyResidential.fHeating += fValue;
            }

            if (zone.ResultsEnEV13.bConsiderCooling)
            {
                // With steam, cooling includes humidification; otherwise only pure cooling counts.
                if (zone.ResultsEnEV13.bConsiderSteam)
                    fValue = zonePrimaryEnergy.GetTotalCoolingIncludingHumidification();
                else
                    fValue = zonePrimaryEnergy.GetTotalJustCooling();

                // Non-positive cooling is not booked.
                if (fValue > 0.001f)
                {
                    fPrimaryEnergyNew += fValue * fFactorNew;
                    fValue *= fFactorApplied;
                    zoneResults.Q_p_zone.fCooling = fValue;
                    primaryEnergyBuilding.fCooling += fValue;
                    primaryEnergyResidential.fCooling += fValue;
                }
            }

            if (zone.ResultsEnEV13.bConsiderDHW)
            {
                fValue = zonePrimaryEnergy.GetTotalDHW();
                fPrimaryEnergyNew += fValue * fFactorNew;
                fValue *= fFactorApplied;
                zoneResults.Q_p_zone.fDHW = fValue;
                primaryEnergyBuilding.fDHW += fValue;
                primaryEnergyResidential.fDHW += fValue;
            }

            if (zone.ResultsEnEV13.bConsiderAuxVentilation)
            {
                fValue = zonePrimaryEnergy.GetTotalVentilation();
                fPrimaryEnergyNew += fValue * fFactorNew;
                fValue *= fFactorApplied;
                zoneResults.Q_p_zone.fVentilation = fValue;
                primaryEnergyBuilding.fVentilation += fValue;
                primaryEnergyResidential.fVentilation += fValue;
            }

            zoneResults.Q_p_zone.AddUp();

            // Example, new building without KfW: heating 100 gives 75 in Q_p_max and the
            // new-building sum, 100 as the reference and 140 for existing buildings.
            if (bIsReferenceBuilding)
            {
                results.fQ_p_max_NewBuildings += fPrimaryEnergyNew;
                residentialResults.fQ_p_max_NewBuildings += fPrimaryEnergyNew;
                results.fQ_p_ReferenceBuilding += fPrimaryEnergyNew / fFactorNew;
                residentialResults.fQ_p_ReferenceBuilding += fPrimaryEnergyNew / fFactorNew;
                results.fQ_p_max_ExistingBuildings += fPrimaryEnergyNew / fFactorNew * fFactorExisting;
                residentialResults.fQ_p_max_ExistingBuildings += fPrimaryEnergyNew / fFactorNew * fFactorExisting;
            }
        }

        /// <summary>
        /// Adds one residential zone's main sources into the annual Qf_tot and CO2_tot and into the
        /// per-source monthly tables. It uses the same calorific conversion and CO2 factor as the
        /// non-residential methods, with auxiliary energy kept in separate columns.
        /// </summary>
        private protected void AccumulateResidentialExistingFinalEnergy(DIN18599Building pBuilding, P0Zone zone, ResultsGEG20BuildingResidential pResults)
        {
            // Starts at 0 but is set for each source before use.
            float fFactorConvertHi = 0.0f;
            float fDivider = 0.0f;

            ResultsGEG20BuildingResidential resResults = pResults;
            ResultsEnEVFinalEnergy t1 = resResults.Qf_tot;
            ResultsEnEVFinalEnergyMonthly current;
            ResultsEnEVFinalEnergy t2 = resResults.CO2_tot;
            ResultsEnEVFinalEnergyMonthly current2;

            foreach (P1EnergySummary ens in zone.FinalEnergy.FinalEnergyByEnergySource.Values)
            {
                if (ens.enTypeOfEnergySource != TypeOfEnergySource.main) continue;

                if ((zone.FinalEnergy.bShowFinalEnergyBasedOnLowerCalorficValue == false) && (ens.ff_HS_HI > 0.01f))
                    fFactorConvertHi = 1.0f / ens.ff_HS_HI;
                else
                    fFactorConvertHi = 1.0f;
                // Gets or creates the residential per-source entry in htQfByEnergySource.
                current = getWHSumEndEnergySetEntryByEnergysrcID(resResults, resResults.htQfByEnergySource, ens);
                if (current == null) continue;
                current2 = getWHCO2SetEntryByEnergysrcID(resResults.htCO2ByEnergySource, ens);
                // CO2 factor from the CO2 entry, as in the non-residential methods.
                fDivider = fFactorConvertHi * current2.fCO2 * 0.001f;

                // Annual components are added one by one, each paired with its CO2 value.
                t1.fHeating += ens.Heating.fValue * fFactorConvertHi;
                t2.fHeating += ens.Heating.fValue * fDivider;
                t1.fCooling += ens.Cooling.fValue * fFactorConvertHi;
                t2.fCooling += ens.Cooling.fValue * fDivider;
                t1.fAux_Cooling += ens.Aux.Cooling.fValue * fFactorConvertHi;
                t2.fAux_Cooling += ens.Aux.Cooling.fValue * fDivider;
                t1.fAux_Heating += ens.Aux.Heating.fValue * fFactorConvertHi;
                t2.fAux_Heating += ens.Aux.Heating.fValue * fDivider;
                t1.fDHW += ens.DHW.fValue * fFactorConvertHi;
                t2.fDHW += ens.DHW.fValue * fDivider;
                t1.fAux_DHW += ens.Aux.DHW.fValue * fFactorConvertHi;
                t2.fAux_DHW += ens.Aux.DHW.fValue * fDivider;
                t1.fAux_Ventilation += ens.Aux.Ventilation.fValue * fFactorConvertHi;
                t2.fAux_Ventilation += ens.Aux.Ventilation.fValue * fDivider;
                t1.fQ_prod_x += ens.Prod.fValue * fFactorConvertHi;
                t2.fQ_prod_x += ens.Prod.fValue * fDivider;

                // Totals are rebuilt after every source so they stay current.
                t1.AddUp();
                t2.AddUp();

                // Monthly values go into fValues arrays of each column, twelve months per column.
                for (int i = 0; i < 12; i++)
                {
                    current.Heating.fValues[i] += ens.Heating.fValues[i] * fFactorConvertHi;
                    current.Cooling.fValues[i] += ens.Cooling.fValues[i] * fFactorConvertHi;
                    current.Aux_Cooling.fValues[i] += ens.Aux.Cooling.fValues[i] * fFactorConvertHi;
                    current.Aux_Heating.fValues[i] += ens.Aux.Heating.fValues[i] * fFactorConvertHi;
                    current.DHW.fValues[i] += ens.DHW.fValues[i] * fFactorConvertHi;
                    current.Aux_DHW.fValues[i] += ens.Aux.DHW.fValues[i] * fFactorConvertHi;
                    current.Aux_Ventilation.fValues[i] += ens.Aux.Ventilation.fValues[i] * fFactorConvertHi;
                    current.fQ_prod_x.fValues[i] += ens.Prod.fValues[i] * fFactorConvertHi;

                    current2.Heating.fValues[i] += ens.Heating.fValues[i] * fDivider;
                    current2.Cooling.fValues[i] += ens.Cooling.fValues[i] * fDivider;
                    current2.Aux_Cooling.fValues[i] += ens.Aux.Cooling.fValues[i] * fDivider;
                    current2.Aux_Heating.fValues[i] += ens.Aux.Heating.fValues[i] * fDivider;
                    current2.DHW.fValues[i] += ens.DHW.fValues[i] * fDivider;
                    current2.Aux_DHW.fValues[i] += ens.Aux.DHW.fValues[i] * fDivider;
                    current2.Aux_Ventilation.fValues[i] += ens.Aux.Ventilation.fValues[i] * fDivider;
                    current2.fQ_prod_x.fValues[i] += ens.Prod.fValues[i] * fDivider;
                }
                // Per-source entries are totalled after each source.
                current.AddUp();
                current2.AddUp();
            }
        }

        /// <summary>
        /// Reference counterpart, writing into Qf_tot_Reference, CO2_tot_Reference and the
        /// _Reference tables of the residential results passed in.
        /// </summary>
        private protected void AccumulateResidentialReferenceFinalEnergy(DIN18599Building pBuilding, P0Zone zone, ResultsGEG20BuildingResidential pResults)
        {
            float fFactorConvertHi = 0.0f;
            float fDivider = 0.0f;

            ResultsGEG20BuildingResidential resResults = pResults;
            ResultsEnEVFinalEnergy t1 = resResults.Qf_tot_Reference;
            ResultsEnEVFinalEnergyMonthly current;
            ResultsEnEVFinalEnergy t2 = resResults.CO2_tot_Reference;
            ResultsEnEVFinalEnergyMonthly current2;

            foreach (P1EnergySummary ens in zone.FinalEnergy.FinalEnergyByEnergySource.Values)
            {
                if (ens.enTypeOfEnergySource != TypeOfEnergySource.main) continue;

                if ((zone.FinalEnergy.bShowFinalEnergyBasedOnLowerCalorficValue == false) && (ens.ff_HS_HI > 0.01f))
                    fFactorConvertHi = 1.0f / ens.ff_HS_HI;
                else
                    fFactorConvertHi = 1.0f;
                // Gets or creates the entry in the residential reference table.
                current = getWHSumEndEnergySetEntryByEnergysrcID(resResults, resResults.htQfByEnergySource_Reference, ens);
                if (current == null) continue;
                current2 = getWHCO2SetEntryByEnergysrcID(resResults.htCO2ByEnergySource_Reference, ens);
                fDivider = fFactorConvertHi * current2.fCO2 * 0.001f;

                t1.fHeating += ens.Heating.fValue * fFactorConvertHi;
                t2.fHeating += ens.Heating.fValue * fDivider;
                t1.fCooling += ens.Cooling.fValue * fFactorConvertHi;
                t2.fCooling += ens.Cooling.fValue * fDivider;
                t1.fAux_Cooling += ens.Aux.Cooling.fValue * fFactorConvertHi;
                t2.fAux_Cooling += ens.Aux.Cooling.fValue * fDivider;
                t1.fAux_Heating += ens.Aux.Heating.fValue * fFactorConvertHi;
                t2.fAux_Heating += ens.Aux.Heating.fValue * fDivider;
                t1.fDHW += ens.DHW.fValue * fFactorConvertHi;
                t2.fDHW += ens.DHW.fValue * fDivider;
                t1.fAux_DHW += ens.Aux.DHW.fValue * fFactorConvertHi;
                t2.fAux_DHW += ens.Aux.DHW.fValue * fDivider;
                t1.fAux_Ventilation += ens.Aux.Ventilation.fValue * fFactorConvertHi;
                t2.fAux_Ventilation += ens.Aux.Ventilation.fValue * fDivider;
                t1.fQ_prod_x += ens.Prod.fValue * fFactorConvertHi;
                t2.fQ_prod_x += ens.Prod.fValue * fDivider;

                t1.AddUp();
                t2.AddUp();

                for (int i = 0; i < 12; i++)
                {
                    current.Heating.fValues[i] += ens.Heating.fValues[i] * fFactorConvertHi;
                    current.Cooling.fValues[i] += ens.Cooling.fValues[i] * fFactorConvertHi;
                    current.Aux_Cooling.fValues[i] += ens.Aux.Cooling.fValues[i] * fFactorConvertHi;
                    current.Aux_Heating.fValues[i] += ens.Aux.Heating.fValues[i] * fFactorConvertHi;
                    current.DHW.fValues[i] += ens.DHW.fValues[i] * fFactorConvertHi;
                    current.Aux_DHW.fValues[i] += ens.Aux.DHW.fValues[i] * fFactorConvertHi;
                    current.Aux_Ventilation.fValues[i] += ens.Aux.Ventilation.fValues[i] * fFactorConvertHi;
                    current.fQ_prod_x.fValues[i] += ens.Prod.fValues[i] * fFactorConvertHi;

                    current2.Heating.fValues[i] += ens.Heating.fValues[i] * fDivider;
                    current2.Cooling.fValues[i] += ens.Cooling.fValues[i] * fDivider;
                    current2.Aux_Cooling.fValues[i] += ens.Aux.Cooling.fValues[i] * fDivider;
                    current2.Aux_Heating.fValues[i] += ens.Aux.Heating.fValues[i] * fDivider;
                    current2.DHW.fValues[i] += ens.DHW.fValues[i] * fDivider;
                    current2.Aux_DHW.fValues[i] += ens.Aux.DHW.fValues[i] * fDivider;
                    current2.Aux_Ventilation.fValues[i] += ens.Aux.Ventilation.fValues[i] * fDivider;
                    current2.fQ_prod_x.fValues[i] += ens.Prod.fValues[i] * fDivider;
                }
                current.AddUp();
                current2.AddUp();
            }
        }

        /// <summary>
        /// Get-or-create for the residential final-energy table; a new entry copies source ID, name
        /// and factors from the summary.
        /// </summary>
        private ResultsEnEVFinalEnergyMonthly getWHSumEndEnergySetEntryByEnergysrcID(ResultsGEG20BuildingResidential pResults, IBPHashtable pHTs, P1EnergySummary pens)
        {
            if (pHTs.ContainsKey(pens.strEnergySourceID) == false)
            {
                ResultsEnEVFinalEnergyMonthly s = new ResultsEnEVFinalEnergyMonthly();
                s.strEnergySourceID = pens.strEnergySourceID;
                s.strEnergySourceName = pens.strEnergySourceName;
                s.fConversionFactor = pens.fConversionFactor;
                s.ff_HS_HI = pens.ff_HS_HI;
                s.fCO2 = pens.fCO2;
                pHTs.Add(pens.strEnergySourceID, s);
                return s;
            }
            return pHTs[pens.strEnergySourceID] as ResultsEnEVFinalEnergyMonthly;
        }

        /// <summary>
        /// Same get-or-create for the residential CO2 table.
        /// </summary>
        private ResultsEnEVFinalEnergyMonthly getWHCO2SetEntryByEnergysrcID(IBPHashtable pHTs, P1EnergySummary pens)
        {
            if (pHTs.ContainsKey(pens.strEnergySourceID) == false)
            {
                ResultsEnEVFinalEnergyMonthly s = new ResultsEnEVFinalEnergyMonthly();
                s.strEnergySourceID = pens.strEnergySourceID;
                s.strEnergySourceName = pens.strEnergySourceName;
                s.fConversionFactor = pens.fConversionFactor;
                s.ff_HS_HI = pens.ff_HS_HI;
                s.fCO2 = pens.fCO2;
                pHTs.Add(pens.strEnergySourceID, s);
                return s;
            }
            return pHTs[pens.strEnergySourceID] as ResultsEnEVFinalEnergyMonthly;
        }

        /// <summary>
        /// Copies results between the two trees. Existing figures go from actual to reference, and
        /// maximum and comparison figures go from reference to actual, for the building,
        /// residential and non-residential levels. Per-source tables are added into the target's
        /// tables entry by entry.
        /// </summary>
        private protected void CopyResultsBetweenBuildings(ResultsGEG20Building pOriginalBuilding, ResultsGEG20Building pReferenceBuilding,
            ResultsGEG20BuildingResidential pResidentialOriginalBuilding, ResultsGEG20BuildingResidential pResidentialReferenceBuilding,
            ResultsGEG20BuildingNonResidential pNonResidentialOriginalBuilding, ResultsGEG20BuildingNonResidential pNonResidentialReferenceBuilding)
        {
            float fValue;

            //Gesamtes Gebäude
            fValue = pOriginalBuilding.Q_p_exist.fValue;
            // The actual building's existing total is set on both trees, then its components are
            // copied to the reference tree.
            pReferenceBuilding.fQ_p_exist = fValue;
            pOriginalBuilding.fQ_p_exist = fValue;
            pReferenceBuilding.Q_p_exist.fValue = pOriginalBuilding.Q_p_exist.fValue;
            pReferenceBuilding.Q_p_exist.fHeating = pOriginalBuilding.Q_p_exist.fHeating;
            pReferenceBuilding.Q_p_exist.fDHW = pOriginalBuilding.Q_p_exist.fDHW;
            pReferenceBuilding.Q_p_exist.fLighting = pOriginalBuilding.Q_p_exist.fLighting;
            pReferenceBuilding.Q_p_exist.fVentilation = pOriginalBuilding.Q_p_exist.fVentilation;
            pReferenceBuilding.Q_p_exist.fCooling = pOriginalBuilding.Q_p_exist.fCooling;
            pReferenceBuilding.Q_p_exist.fProd = pOriginalBuilding.Q_p_exist.fProd;
            pReferenceBuilding.Q_p_exist.fDeductionPVFromAdditionalCalculationOfGEG = pOriginalBuilding.Q_p_exist.fDeductionPVFromAdditionalCalculationOfGEG;

            // Maximum figures flow the other way, from the reference tree into the actual
            // building.
            fValue = pReferenceBuilding.Q_p_max.fValue;
            pReferenceBuilding.fQ_p_max = fValue;
            pOriginalBuilding.fQ_p_max = fValue;
            pOriginalBuilding.Q_p_max.fValue = pReferenceBuilding.Q_p_max.fValue;
            pOriginalBuilding.Q_p_max.fHeating = pReferenceBuilding.Q_p_max.fHeating;
            pOriginalBuilding.Q_p_max.fDHW = pReferenceBuilding.Q_p_max.fDHW;
            pOriginalBuilding.Q_p_max.fLighting = pReferenceBuilding.Q_p_max.fLighting;
            pOriginalBuilding.Q_p_max.fVentilation = pReferenceBuilding.Q_p_max.fVentilation;
            pOriginalBuilding.Q_p_max.fCooling = pReferenceBuilding.Q_p_max.fCooling;
            pOriginalBuilding.Q_p_max.fProd = pReferenceBuilding.Q_p_max.fProd;

            // CO2 existing and maximum are exchanged the same way.
            pReferenceBuilding.fCO2_exist = pOriginalBuilding.fCO2_exist;
            pOriginalBuilding.fCO2_max = pReferenceBuilding.fCO2_max;

            //Wohngebäude
            fValue = pResidentialOriginalBuilding.Q_p_exist.fValue;
            // Residential level, existing figures.
            pResidentialReferenceBuilding.fQ_p_exist = fValue;
            pResidentialOriginalBuilding.fQ_p_exist = fValue;
            pResidentialReferenceBuilding.Q_p_exist.fValue = pResidentialOriginalBuilding.Q_p_exist.fValue;
            pResidentialReferenceBuilding.Q_p_exist.fHeating = pResidentialOriginalBuilding.Q_p_exist.fHeating;
            pResidentialReferenceBuilding.Q_p_exist.fDHW = pResidentialOriginalBuilding.Q_p_exist.fDHW;
            pResidentialReferenceBuilding.Q_p_exist.fLighting = pResidentialOriginalBuilding.Q_p_exist.fLighting;
            pResidentialReferenceBuilding.Q_p_exist.fVentilation = pResidentialOriginalBuilding.Q_p_exist.fVentilation;
            pResidentialReferenceBuilding.Q_p_exist.fCooling = pResidentialOriginalBuilding.Q_p_exist.fCooling;
            pResidentialReferenceBuilding.Q_p_exist.fProd = pResidentialOriginalBuilding.Q_p_exist.fProd;
            pResidentialReferenceBuilding.Q_p_exist.fDeductionPVFromAdditionalCalculationOfGEG = pResidentialOriginalBuilding.Q_p_exist.fDeductionPVFromAdditionalCalculationOfGEG;

            // Residential level, maximum figures.
            fValue = pResidentialReferenceBuilding.Q_p_max.fValue;
            pResidentialReferenceBuilding.fQ_p_max = fValue;
            pResidentialOriginalBuilding.fQ_p_max = fValue;
            pResidentialOriginalBuilding.Q_p_max.fValue = pResidentialReferenceBuilding.Q_p_max.fValue;
            pResidentialOriginalBuilding.Q_p_max.fHeating = pResidentialReferenceBuilding.Q_p_max.fHeating;
            pResidentialOriginalBuilding.Q_p_max.fDHW = pResidentialReferenceBuilding.Q_p_max.fDHW;
            pResidentialOriginalBuilding.Q_p_max.fLighting = pResidentialReferenceBuilding.Q_p_max.fLighting;
            pResidentialOriginalBuilding.Q_p_max.fVentilation = pResidentialReferenceBuilding.Q_p_max.fVentilation;
            pResidentialOriginalBuilding.Q_p_max.fCooling = pResidentialReferenceBuilding.Q_p_max.fCooling;
            pResidentialOriginalBuilding.Q_p_max.fProd = pResidentialReferenceBuilding.Q_p_max.fProd;
            pResidentialOriginalBuilding.Q_p_max.fDeductionPVFromAdditionalCalculationOfGEG = pResidentialReferenceBuilding.Q_p_max.fDeductionPVFromAdditionalCalculationOfGEG;

            // Residential final-energy components are copied to the reference tree and totalled
            // there.
            pResidentialReferenceBuilding.Qf_tot.fHeating = pResidentialOriginalBuilding.Qf_tot.fHeating;
            pResidentialReferenceBuilding.Qf_tot.fDHW = pResidentialOriginalBuilding.Qf_tot.fDHW;
            pResidentialReferenceBuilding.Qf_tot.fAux_Heating = pResidentialOriginalBuilding.Qf_tot.fAux_Heating;
            pResidentialReferenceBuilding.Qf_tot.fAux_DHW = pResidentialOriginalBuilding.Qf_tot.fAux_DHW;
            pResidentialReferenceBuilding.Qf_tot.fAux_Ventilation = pResidentialOriginalBuilding.Qf_tot.fAux_Ventilation;
            pResidentialReferenceBuilding.Qf_tot.fAux_Cooling = pResidentialOriginalBuilding.Qf_tot.fAux_Cooling;
            pResidentialReferenceBuilding.Qf_tot.fQ_prod_x = pResidentialOriginalBuilding.Qf_tot.fQ_prod_x;
            pResidentialReferenceBuilding.Qf_tot.AddUp();

            // Per-source entries are rebuilt with the constructor that takes an existing entry and
            // added under their source ID; entries are added, not merged.
            foreach (ResultsEnEVFinalEnergyMonthly current in pResidentialOriginalBuilding.htQfByEnergySource.Values)
            {
                ResultsEnEVFinalEnergyMonthly copy = new ResultsEnEVFinalEnergyMonthly(current);
                pResidentialReferenceBuilding.htQfByEnergySource.Add(copy.strEnergySourceID, copy);
            }
            foreach (ResultsEnEVFinalEnergyMonthly current in pResidentialOriginalBuilding.htCO2ByEnergySource.Values)
            {
                ResultsEnEVFinalEnergyMonthly copy = new ResultsEnEVFinalEnergyMonthly(current);
                pResidentialReferenceBuilding.htCO2ByEnergySource.Add(copy.strEnergySourceID, copy);
            }
            // Residential CO2 maximum is copied back to the actual building.
            pResidentialOriginalBuilding.fCO2_max = pResidentialReferenceBuilding.fCO2_max;

            //Nichtwohngebäude
            fValue = pNonResidentialOriginalBuilding.Q_p_exist.fValue;
            // Non-residential level, existing figures.
            pNonResidentialReferenceBuilding.fQ_p_exist = fValue;
            pNonResidentialOriginalBuilding.fQ_p_exist = fValue;
            pNonResidentialReferenceBuilding.Q_p_exist.fValue = pNonResidentialOriginalBuilding.Q_p_exist.fValue;
            pNonResidentialReferenceBuilding.Q_p_exist.fHeating = pNonResidentialOriginalBuilding.Q_p_exist.fHeating;
            pNonResidentialReferenceBuilding.Q_p_exist.fDHW = pNonResidentialOriginalBuilding.Q_p_exist.fDHW;
            pNonResidentialReferenceBuilding.Q_p_exist.fLighting = pNonResidentialOriginalBuilding.Q_p_exist.fLighting;
            pNonResidentialReferenceBuilding.Q_p_exist.fVentilation = pNonResidentialOriginalBuilding.Q_p_exist.fVentilation;
            pNonResidentialReferenceBuilding.Q_p_exist.fCooling = pNonResidentialOriginalBuilding.Q_p_exist.fCooling;
            pNonResidentialReferenceBuilding.Q_p_exist.fProd = pNonResidentialOriginalBuilding.Q_p_exist.fProd;
            pNonResidentialReferenceBuilding.Q_p_exist.fDeductionPVFromAdditionalCalculationOfGEG = pNonResidentialOriginalBuilding.Q_p_exist.fDeductionPVFromAdditionalCalculationOfGEG;

            fValue = pNonResidentialReferenceBuilding.Q_p_max.fValue;
            // Non-residential level, maximum figures.
            pNonResidentialReferenceBuilding.fQ_p_max = fValue;
            pNonResidentialOriginalBuilding.fQ_p_max = fValue;
            pNonResidentialOriginalBuilding.Q_p_max.fValue = pNonResidentialReferenceBuilding.Q_p_max.fValue;
            pNonResidentialOriginalBuilding.Q_p_max.fHeating = pNonResidentialReferenceBuilding.Q_p_max.fHeating;
            pNonResidentialOriginalBuilding.Q_p_max.fDHW = pNonResidentialReferenceBuilding.Q_p_max.fDHW;
            pNonResidentialOriginalBuilding.Q_p_max.fLighting = pNonResidentialReferenceBuilding.Q_p_max.fLighting;
            pNonResidentialOriginalBuilding.Q_p_max.fVentilation = pNonResidentialReferenceBuilding.Q_p_max.fVentilation;
            pNonResidentialOriginalBuilding.Q_p_max.fCooling = pNonResidentialReferenceBuilding.Q_p_max.fCooling;
            pNonResidentialOriginalBuilding.Q_p_max.fProd = pNonResidentialReferenceBuilding.Q_p_max.fProd;
            pNonResidentialOriginalBuilding.Q_p_max.fDeductionPVFromAdditionalCalculationOfGEG = pNonResidentialReferenceBuilding.Q_p_max.fDeductionPVFromAdditionalCalculationOfGEG;

            //Nutzenergie
            pNonResidentialReferenceBuilding.NetEnergy_Exist.fValue = pNonResidentialOriginalBuilding.NetEnergy_Exist.fValue;
            // Net energy of the actual building is copied to the reference tree.
            pNonResidentialReferenceBuilding.NetEnergy_Exist.fHeating = pNonResidentialOriginalBuilding.NetEnergy_Exist.fHeating;
            pNonResidentialReferenceBuilding.NetEnergy_Exist.fDHW = pNonResidentialOriginalBuilding.NetEnergy_Exist.fDHW;
            pNonResidentialReferenceBuilding.NetEnergy_Exist.fLighting = pNonResidentialOriginalBuilding.NetEnergy_Exist.fLighting;
            pNonResidentialReferenceBuilding.NetEnergy_Exist.fVentilation = pNonResidentialOriginalBuilding.NetEnergy_Exist.fVentilation;
            pNonResidentialReferenceBuilding.NetEnergy_Exist.fCooling = pNonResidentialOriginalBuilding.NetEnergy_Exist.fCooling;
            pNonResidentialReferenceBuilding.NetEnergy_Exist.fQ_f_x = pNonResidentialOriginalBuilding.NetEnergy_Exist.fQ_f_x;
            pNonResidentialReferenceBuilding.NetEnergy_Exist.fQ_prod_x = pNonResidentialOriginalBuilding.NetEnergy_Exist.fQ_prod_x;

            // Reference net energy is copied to the actual building.
            pNonResidentialOriginalBuilding.NetEnergy_Reference.fValue = pNonResidentialReferenceBuilding.NetEnergy_Reference.fValue;
            pNonResidentialOriginalBuilding.NetEnergy_Reference.fHeating = pNonResidentialReferenceBuilding.NetEnergy_Reference.fHeating;
            pNonResidentialOriginalBuilding.NetEnergy_Reference.fDHW = pNonResidentialReferenceBuilding.NetEnergy_Reference.fDHW;
            pNonResidentialOriginalBuilding.NetEnergy_Reference.fLighting = pNonResidentialReferenceBuilding.NetEnergy_Reference.fLighting;
            pNonResidentialOriginalBuilding.NetEnergy_Reference.fVentilation = pNonResidentialReferenceBuilding.NetEnergy_Reference.fVentilation;
            pNonResidentialOriginalBuilding.NetEnergy_Reference.fCooling = pNonResidentialReferenceBuilding.NetEnergy_Reference.fCooling;
            pNonResidentialOriginalBuilding.NetEnergy_Reference.fQ_f_x = pNonResidentialReferenceBuilding.NetEnergy_Reference.fQ_f_x;
            pNonResidentialOriginalBuilding.NetEnergy_Reference.fQ_prod_x = pNonResidentialReferenceBuilding.NetEnergy_Reference.fQ_prod_x;

            //Endenergie
            pNonResidentialReferenceBuilding.FinalEnergy_Exist.fValue = pNonResidentialOriginalBuilding.FinalEnergy_Exist.fValue;
            // Final energy of the actual building is copied to the reference tree.
            pNonResidentialReferenceBuilding.FinalEnergy_Exist.fHeating = pNonResidentialOriginalBuilding.FinalEnergy_Exist.fHeating;
            pNonResidentialReferenceBuilding.FinalEnergy_Exist.fDHW = pNonResidentialOriginalBuilding.FinalEnergy_Exist.fDHW;
            pNonResidentialReferenceBuilding.FinalEnergy_Exist.fLighting = pNonResidentialOriginalBuilding.FinalEnergy_Exist.fLighting;
            pNonResidentialReferenceBuilding.FinalEnergy_Exist.fVentilation = pNonResidentialOriginalBuilding.FinalEnergy_Exist.fVentilation;
            pNonResidentialReferenceBuilding.FinalEnergy_Exist.fCooling = pNonResidentialOriginalBuilding.FinalEnergy_Exist.fCooling;
            pNonResidentialReferenceBuilding.FinalEnergy_Exist.fQ_f_x = pNonResidentialOriginalBuilding.FinalEnergy_Exist.fQ_f_x;
            pNonResidentialReferenceBuilding.FinalEnergy_Exist.fQ_prod_x = pNonResidentialOriginalBuilding.FinalEnergy_Exist.fQ_prod_x;

            // Reference final energy is copied to the actual building.
            pNonResidentialOriginalBuilding.FinalEnergy_Reference.fValue = pNonResidentialReferenceBuilding.FinalEnergy_Reference.fValue;
            pNonResidentialOriginalBuilding.FinalEnergy_Reference.fHeating = pNonResidentialReferenceBuilding.FinalEnergy_Reference.fHeating;
            pNonResidentialOriginalBuilding.FinalEnergy_Reference.fDHW = pNonResidentialReferenceBuilding.FinalEnergy_Reference.fDHW;
            pNonResidentialOriginalBuilding.FinalEnergy_Reference.fLighting = pNonResidentialReferenceBuilding.FinalEnergy_Reference.fLighting;
            pNonResidentialOriginalBuilding.FinalEnergy_Reference.fVentilation = pNonResidentialReferenceBuilding.FinalEnergy_Reference.fVentilation;
            pNonResidentialOriginalBuilding.FinalEnergy_Reference.fCooling = pNonResidentialReferenceBuilding.FinalEnergy_Reference.fCooling;
            pNonResidentialOriginalBuilding.FinalEnergy_Reference.fQ_f_x = pNonResidentialReferenceBuilding.FinalEnergy_Reference.fQ_f_x;
            pNonResidentialOriginalBuilding.FinalEnergy_Reference.fQ_prod_x = pNonResidentialReferenceBuilding.FinalEnergy_Reference.fQ_prod_x;

            // Per-source final energy of the actual building is added to the reference tree's
            // table.
            foreach (ResultsEnEVEnergySummaryFinalEnergy current in pNonResidentialOriginalBuilding.htFinalEnergyByEnergySource_Exist.Values)
            {
                ResultsEnEVEnergySummaryFinalEnergy t4 = new ResultsEnEVEnergySummaryFinalEnergy(current);
                pNonResidentialReferenceBuilding.htFinalEnergyByEnergySource_Exist.Add(t4.strEnergySourceID, t4);
            }

            // Per-source reference final energy is added to the actual building's table.
            foreach (ResultsEnEVEnergySummaryFinalEnergy current in pNonResidentialReferenceBuilding.htFinalEnergyByEnergySource_Reference.Values)
            {
                ResultsEnEVEnergySummaryFinalEnergy t4 = new ResultsEnEVEnergySummaryFinalEnergy(current);
                pNonResidentialOriginalBuilding.htFinalEnergyByEnergySource_Reference.Add(t4.strEnergySourceID, t4);
            }

            //Primärenergie
            pNonResidentialReferenceBuilding.PrimaryEnergy_Exist.fValue = pNonResidentialOriginalBuilding.PrimaryEnergy_Exist.fValue;
            // Primary energy of the actual building, as reduced by any PV deduction, is copied to
            // the reference tree.
            pNonResidentialReferenceBuilding.PrimaryEnergy_Exist.fHeating = pNonResidentialOriginalBuilding.PrimaryEnergy_Exist.fHeating;
            pNonResidentialReferenceBuilding.PrimaryEnergy_Exist.fDHW = pNonResidentialOriginalBuilding.PrimaryEnergy_Exist.fDHW;
            pNonResidentialReferenceBuilding.PrimaryEnergy_Exist.fLighting = pNonResidentialOriginalBuilding.PrimaryEnergy_Exist.fLighting;
            pNonResidentialReferenceBuilding.PrimaryEnergy_Exist.fVentilation = pNonResidentialOriginalBuilding.PrimaryEnergy_Exist.fVentilation;
            pNonResidentialReferenceBuilding.PrimaryEnergy_Exist.fCooling = pNonResidentialOriginalBuilding.PrimaryEnergy_Exist.fCooling;
            pNonResidentialReferenceBuilding.PrimaryEnergy_Exist.fQ_f_x = pNonResidentialOriginalBuilding.PrimaryEnergy_Exist.fQ_f_x;
            pNonResidentialReferenceBuilding.PrimaryEnergy_Exist.fQ_prod_x = pNonResidentialOriginalBuilding.PrimaryEnergy_Exist.fQ_prod_x;
            pNonResidentialReferenceBuilding.PrimaryEnergy_Exist.fDeductionPVFromAdditionalCalculationOfGEG = pNonResidentialOriginalBuilding.PrimaryEnergy_Exist.fDeductionPVFromAdditionalCalculationOfGEG;

            // Reference primary energy is copied to the actual building.
            pNonResidentialOriginalBuilding.PrimaryEnergy_Reference.fValue = pNonResidentialReferenceBuilding.PrimaryEnergy_Reference.fValue;
            pNonResidentialOriginalBuilding.PrimaryEnergy_Reference.fHeating = pNonResidentialReferenceBuilding.PrimaryEnergy_Reference.fHeating;
            pNonResidentialOriginalBuilding.PrimaryEnergy_Reference.fDHW = pNonResidentialReferenceBuilding.PrimaryEnergy_Reference.fDHW;
            pNonResidentialOriginalBuilding.PrimaryEnergy_Reference.fLighting = pNonResidentialReferenceBuilding.PrimaryEnergy_Reference.fLighting;
            pNonResidentialOriginalBuilding.PrimaryEnergy_Reference.fVentilation = pNonResidentialReferenceBuilding.PrimaryEnergy_Reference.fVentilation;
            pNonResidentialOriginalBuilding.PrimaryEnergy_Reference.fCooling = pNonResidentialReferenceBuilding.PrimaryEnergy_Reference.fCooling;
            pNonResidentialOriginalBuilding.PrimaryEnergy_Reference.fQ_f_x = pNonResidentialReferenceBuilding.PrimaryEnergy_Reference.fQ_f_x;
            pNonResidentialOriginalBuilding.PrimaryEnergy_Reference.fQ_prod_x = pNonResidentialReferenceBuilding.PrimaryEnergy_Reference.fQ_prod_x;
            pNonResidentialOriginalBuilding.PrimaryEnergy_Reference.fDeductionPVFromAdditionalCalculationOfGEG = pNonResidentialReferenceBuilding.PrimaryEnergy_Reference.fDeductionPVFromAdditionalCalculationOfGEG;

            //Vergleichswerte weitergeben
            pOriginalBuilding.fQ_p_max_NewBuildings = pReferenceBuilding.fQ_p_max_NewBuildings;
            // Comparison sums exist only on the reference tree, since only the reference pass
            // fills them; they are copied to the actual building at each level.
            pOriginalBuilding.Residential.fQ_p_max_NewBuildings = pReferenceBuilding.Residential.fQ_p_max_NewBuildings;
            pOriginalBuilding.NonResidential.fQ_p_max_NewBuildings = pReferenceBuilding.NonResidential.fQ_p_max_NewBuildings;

            pOriginalBuilding.fQ_p_max_ExistingBuildings = pReferenceBuilding.fQ_p_max_ExistingBuildings;
            pOriginalBuilding.Residential.fQ_p_max_ExistingBuildings = pReferenceBuilding.Residential.fQ_p_max_ExistingBuildings;
            pOriginalBuilding.NonResidential.fQ_p_max_ExistingBuildings = pReferenceBuilding.NonResidential.fQ_p_max_ExistingBuildings;

            pOriginalBuilding.fQ_p_ReferenceBuilding = pReferenceBuilding.fQ_p_ReferenceBuilding;
            pOriginalBuilding.Residential.fQ_p_ReferenceBuilding = pReferenceBuilding.Residential.fQ_p_ReferenceBuilding;
            pOriginalBuilding.NonResidential.fQ_p_ReferenceBuilding = pReferenceBuilding.NonResidential.fQ_p_ReferenceBuilding;

            //CO2
            pNonResidentialReferenceBuilding.fCO2_exist = pNonResidentialOriginalBuilding.fCO2_exist;
            // Non-residential CO2 exchange.
            pNonResidentialOriginalBuilding.fCO2_max = pNonResidentialReferenceBuilding.fCO2_max;

            // The actual building's CO2_Reference is replaced by a new object built from the
            // reference tree's.
            pNonResidentialOriginalBuilding.CO2_Reference = new ResultsEnEVEnergySummary(pNonResidentialReferenceBuilding.CO2_Reference);

            ResultsEnEVEnergySummaryFinalEnergy temp = null;
            // Reference CO2 per source is added to the actual building's table.
            foreach (ResultsEnEVEnergySummaryFinalEnergy t11 in pNonResidentialReferenceBuilding.htCO2ByEnergySource_Reference.Values)
            {
                temp = new ResultsEnEVEnergySummaryFinalEnergy(t11);
                pNonResidentialOriginalBuilding.htCO2ByEnergySource_Reference.Add(temp.strEnergySourceID, temp);
            }
        }

        /// <summary>
        /// Flat PV deduction. The building is classed by area: no residential area means purely
        /// non-residential, no non-residential area means purely residential, and anything else is
        /// mixed. Self-use is computed first, then each side's deduction, and the building
        /// deduction is their sum.
        /// </summary>
        private void CalculatePVDeductionAccordingKfW40Standard(DIN18599Building clOrigBuilding, DIN18599Building clRefBuilding)
        {
            // Residential fA_N below 0.0001 classes the building as non-residential; this is
            // tested first, so a building with neither area lands here.
            if (clOrigBuilding.ResultsGEG20.NonResidential != null && clOrigBuilding.ResultsGEG20.Residential.fA_N < 0.0001f) //Nichtwohngebäude
            {
                CalculateProducedPVElectricIcorporatedInNetEnergyDemand(clOrigBuilding, 1.0f); //100% der Fläche wird zugeordnet.
                ApportionPVInValidRangeNonResidential(clOrigBuilding, clRefBuilding, 1.0f);
            }
            else if (clOrigBuilding.ResultsGEG20.Residential != null && clOrigBuilding.ResultsGEG20.NonResidential.fA_NGF < 0.0001f) //Wohngebäude
            {
                // A factor of 0 assigns all production to the residential side.
                CalculateProducedPVElectricIcorporatedInNetEnergyDemand(clOrigBuilding, 0.0f); //0% der Fläche wird zugeordnet.
                ApportionPVInValidRangeResidential(clOrigBuilding, clRefBuilding, 1.0f);
            }
            else //Mischgebäude
            {
                // Mixed building: non-residential share of the total area. Example: fA_NGF 300 and
                // fA_N 700 give 0.3. Both areas are at least 0.0001 here, so the divisor is
                // positive.
                float fApportionmentFactorNonResidential = clOrigBuilding.ResultsGEG20.NonResidential.fA_NGF / (clOrigBuilding.ResultsGEG20.Residential.fA_N + clOrigBuilding.ResultsGEG20.NonResidential.fA_NGF);

                CalculateProducedPVElectricIcorporatedInNetEnergyDemand(clOrigBuilding, fApportionmentFactorNonResidential);

                ApportionPVInValidRangeNonResidential(clOrigBuilding, clRefBuilding, fApportionmentFactorNonResidential);
                ApportionPVInValidRangeResidential(clOrigBuilding, clRefBuilding, 1.0f - fApportionmentFactorNonResidential);
            }

            // Building deduction equals the sum of both sides' deductions.
            clOrigBuilding.ResultsGEG20.Q_p_exist.fDeductionPVFromAdditionalCalculationOfGEG = clOrigBuilding.ResultsGEG20.Residential.Q_p_exist.fDeductionPVFromAdditionalCalculationOfGEG
                    + clOrigBuilding.ResultsGEG20.NonResidential.Q_p_exist.fDeductionPVFromAdditionalCalculationOfGEG;
        }

        /// <summary>
        /// Residential deduction. Q_e_AT sums the annual electric main-source final energy, and
        /// P_total sums apportioned PV peak power plus wind output. The eligible amount is 200 or
        /// 150 × P_total depending on the battery, plus 1.0 or 0.7 × Q_e_AT when peak power reaches
        /// the threshold. The deduction is that amount capped at 0.45 or 0.30 × the reference
        /// Q_p_max.
        /// </summary>
        private void ApportionPVInValidRangeResidential(DIN18599Building clOrigBuilding, DIN18599Building clRefBuilding, float fApportionmentFactorResidential = 1.0f)
        {
            ResultsGEG20BuildingResidential clResidential = clOrigBuilding.ResultsGEG20.Residential;
            ResultsGEG20PVResults clPVRes = clResidential.PVResults;

            // Reset before summing, since the method adds into the stored results.
            clPVRes.fQ_e_AT = 0.0f;
            foreach (ResultsEnEVFinalEnergyMonthly current in clResidential.htQfByEnergySource.Values)
            {
                // Only main electric sources count.
                if ((clOrigBuilding.GetEnergySource(current.strEnergySourceID).enCategory == CategoryEnergySource.Strom)
                    && (clOrigBuilding.GetEnergySource(current.strEnergySourceID).enTypeOfEnergySource == TypeOfEnergySource.main))
                {
                        clPVRes.fQ_e_AT += current.fValue;
                }
            }

            // Reset before summing generators.
            clPVRes.fP_total = 0.0f;
            foreach (P9RenewableGenerator generator in clOrigBuilding.UnitRenewable.Generators)
            {
                if (generator is P9RenewableGeneratorPV)
                {
                    P9RenewableGeneratorPV pv = generator as P9RenewableGeneratorPV;
                    // PV peak power is apportioned by the factor.
                    clPVRes.fP_total += pv.fP_pk * fApportionmentFactorResidential;
                }
                else if (generator is P9RenewableGeneratorWind)
                {
                    P9RenewableGeneratorWind wind = generator as P9RenewableGeneratorWind;
                    // Wind output is added in full, not apportioned.
                    clPVRes.fP_total += wind.fP_WEA;
                }
            }           
            // The battery has to reach at least the total generator power.
            clPVRes.fMinimumSizeOfBatteryForBonus = clPVRes.fP_total;

            //Battery large enough?
            if (clOrigBuilding.UnitRenewable.Battery != null)
            {
                // Battery capacity is apportioned like PV before comparison. Example: fC_eff 12
                // with factor 1 against P_total 10 passes.
                clPVRes.bPV_Battery_large_enough = (clOrigBuilding.UnitRenewable.Battery.fC_eff * fApportionmentFactorResidential) >= clPVRes.fMinimumSizeOfBatteryForBonus;
            } else
            {
                clPVRes.bPV_Battery_large_enough = false;
            }
            
            // Example: P_total 10 gives 2000 with a large enough battery, 1500 without.
            if (clPVRes.bPV_Battery_large_enough) 
                clPVRes.fEligibleAmount = 200.0f * clPVRes.fP_total;           
            else
                clPVRes.fEligibleAmount = 150.0f * clPVRes.fP_total;
            
            //PeakPower large enough ?
            clPVRes.fMinimumSizeOfPeakPowerForBonus = 0.03f * clResidential.fA_N / clOrigBuilding.BuildingGeometry.sn_G;
            // The threshold is 0.03 × fA_N / sn_G. Example: fA_N 600 and sn_G 2 give 9, so P_total
            // 10 passes and adds 0.7 × Q_e_AT without battery: Q_e_AT 2000 adds 1400, giving 2900.
            if (clPVRes.fP_total >= clPVRes.fMinimumSizeOfPeakPowerForBonus)
            {
                clPVRes.bPeakPower_high_enough = true;
                if (!clPVRes.bPV_Battery_large_enough)
                    clPVRes.fEligibleAmount += 0.7f * clPVRes.fQ_e_AT;
                else
                    clPVRes.fEligibleAmount += 1.0f * clPVRes.fQ_e_AT;
            }
            else
            {
                clPVRes.bPeakPower_high_enough = false;
            }


            // Cap from the reference residential Q_p_max. Example: 8000 without battery gives
            // 2400.
            if (clPVRes.bPV_Battery_large_enough) 
                clPVRes.fLimit_Q_P_ref = 0.45f * clRefBuilding.ResultsGEG20.Residential.Q_p_max.fValue;
            else
                clPVRes.fLimit_Q_P_ref = 0.30f * clRefBuilding.ResultsGEG20.Residential.Q_p_max.fValue;

            // These two limits are set to -1 and take no part in the residential minimum.
            clPVRes.fLimit_Q_Ertrag = -1.0f;
            clPVRes.fLimit_Q_P = -1.0f;

            // Example: min(2900, 2400) = 2400.
            clPVRes.fDeduction = Math.Min(clPVRes.fEligibleAmount, clPVRes.fLimit_Q_P_ref);

            // Stored on the residential Q_p_exist, where the caller sums both sides.
            clResidential.Q_p_exist.fDeductionPVFromAdditionalCalculationOfGEG = clPVRes.fDeduction;
        }

        /// <summary>
        /// Non-residential deduction: same structure as the residential one, but with a peak
        /// threshold of 0.01 × fA_NGF and an extra cap of 1.8 × the building's annual production.
        /// </summary>
        private void ApportionPVInValidRangeNonResidential(DIN18599Building clOrigBuilding, DIN18599Building clRefBuilding, float fApportionmentFactorNonResidential = 1.0f)
        {
            ResultsGEG20BuildingNonResidential clNonResidential = clOrigBuilding.ResultsGEG20.NonResidential;
            ResultsGEG20PVResults clPVRes = clNonResidential.PVResults;

            // Reset before summing electric final energy.
            clPVRes.fQ_e_AT = 0.0f;

            // Only main electric sources of the non-residential table count.
            foreach (ResultsEnEVEnergySummaryFinalEnergy current in clNonResidential.htFinalEnergyByEnergySource_Exist.Values)
            {
                if ((clOrigBuilding.GetEnergySource(current.strEnergySourceID).enCategory == CategoryEnergySource.Strom)
                    && (clOrigBuilding.GetEnergySource(current.strEnergySourceID).enTypeOfEnergySource == TypeOfEnergySource.main))
                {
                    clPVRes.fQ_e_AT += current.fValue;
                }
            }

            // PV is apportioned; wind is added in full.
            clPVRes.fP_total = 0.0f;
            foreach (P9RenewableGenerator generator in clOrigBuilding.UnitRenewable.Generators)
            {
                if (generator is P9RenewableGeneratorPV)
                {
                    P9RenewableGeneratorPV pv = generator as P9RenewableGeneratorPV;
                    clPVRes.fP_total += pv.fP_pk * fApportionmentFactorNonResidential;
                }
                else if (generator is P9RenewableGeneratorWind)
                {
                    P9RenewableGeneratorWind wind = generator as P9RenewableGeneratorWind;
                    clPVRes.fP_total += wind.fP_WEA;
                }
            }

            // Battery threshold equals total generator power.
            clPVRes.fMinimumSizeOfBatteryForBonus = clPVRes.fP_total;

            //Battery large enough?
            if (clOrigBuilding.UnitRenewable.Battery != null)
            {
                // Battery capacity is apportioned before comparison.
                clPVRes.bPV_Battery_large_enough = (clOrigBuilding.UnitRenewable.Battery.fC_eff * fApportionmentFactorNonResidential) >= clPVRes.fMinimumSizeOfBatteryForBonus;
            }
            else
            {
                clPVRes.bPV_Battery_large_enough = false;
            }

            // Base amount of 200 or 150 per unit of generator power.
            if (clPVRes.bPV_Battery_large_enough)
                clPVRes.fEligibleAmount = 200.0f * clPVRes.fP_total;
            else
                clPVRes.fEligibleAmount = 150.0f * clPVRes.fP_total;

            //PeakPower large enough ?
            clPVRes.fMinimumSizeOfPeakPowerForBonus = 0.01f * clNonResidential.fA_NGF;
            // The threshold is 0.01 × fA_NGF of the whole non-residential side. Example: fA_NGF
            // 1000 gives 10, so P_total 10 passes; without battery, 1500 + 0.7 × 3000 = 3600.
            if (clPVRes.fP_total >= clPVRes.fMinimumSizeOfPeakPowerForBonus)
            {
                clPVRes.bPeakPower_high_enough = true;
                if (clPVRes.bPV_Battery_large_enough)
                    clPVRes.fEligibleAmount += clPVRes.fQ_e_AT;
                else
                    clPVRes.fEligibleAmount += 0.7f * clPVRes.fQ_e_AT;
            }
            else
            {
                clPVRes.bPeakPower_high_enough = false;
            }


            // Cap from the reference non-residential Q_p_max: 0.45 or 0.30 of it.
            if (clPVRes.bPV_Battery_large_enough)
                clPVRes.fLimit_Q_P_ref = 0.45f * clRefBuilding.ResultsGEG20.NonResidential.Q_p_max.fValue;
            else
                clPVRes.fLimit_Q_P_ref = 0.30f * clRefBuilding.ResultsGEG20.NonResidential.Q_p_max.fValue;

            // Set to -1 and not used in the minimum.
            clPVRes.fLimit_Q_P = -1.0f;
            // 1.8 times the building's whole annual production, not apportioned;
            // CalculateProducedPV ran AddUp first, so the value is current.
            clPVRes.fLimit_Q_Ertrag = 1.8f * clOrigBuilding.UnitRenewable.ResultsEnergy.Q_f_prod.fValue;

            // Smallest of the three. Example: min(3600, 6000, 1.8 × 1500 = 2700) = 2700.
            clPVRes.fDeduction = Math.Min(clPVRes.fEligibleAmount, Math.Min(clPVRes.fLimit_Q_P_ref, clPVRes.fLimit_Q_Ertrag));

            // Stored on the non-residential Q_p_exist.
            clNonResidential.Q_p_exist.fDeductionPVFromAdditionalCalculationOfGEG = clPVRes.fDeduction;
        }

        /// <summary>
        /// Computes monthly self-use of generated electricity. Electric final energy of every zone
        /// is summed per month into building, residential and non-residential totals, together with
        /// the heating, DHW and cooling part of each. Self-use per side is the smaller of that part
        /// and the side's share of production. The electricity totals are added to and not reset,
        /// so they must start at zero.
        /// </summary>
        private void CalculateProducedPVElectricIcorporatedInNetEnergyDemand(DIN18599Building clOrigBuilding, float fApportionmentFactorNonResidential)
        {
            // Totalled first so Q_f_prod.fValue reflects the monthly production.
            clOrigBuilding.UnitRenewable.ResultsEnergy.AddUp();

            // With no production, self-use and Q_f_prod_PV are not written.
            if (clOrigBuilding.UnitRenewable.ResultsEnergy.Q_f_prod.fValue < 0.1f)
                return; //Es gibt nichts anzurechnen

            // All zones of the building are visited, including ones the primary-energy pass
            // skipped.
            foreach (P0Zone currentZone in clOrigBuilding.Zones.Values)
            {
                foreach (P1EnergySummary currentFinalEnergy in currentZone.FinalEnergy.FinalEnergyByEnergySource.Values)
                {
                    P1EnergySource clT = clOrigBuilding.GetEnergySource(currentFinalEnergy.strEnergySourceID);
                    if (clT == null)
                        continue;

                    // Only sources with enumCategory 3 are summed, whether main or not.
                    if (clT.enumCategory == 3) //Strom
                    {
                        for (short i = 0; i < 12; i++)
                        {
                            clOrigBuilding.UnitRenewable.ResultsEnergy.TotalElectricityBuilding.fValues[i] += currentFinalEnergy.fValues[i];
                            if (currentZone.ResultsParameterZone.bIsNonResidentialZone == false)
                            {
                                clOrigBuilding.UnitRenewable.ResultsEnergy.TotalElectricityResidentialZones.fValues[i] += currentFinalEnergy.fValues[i];
                                // Only heating, DHW and cooling of the electric source enter the
                                // part PV can cover.
                                clOrigBuilding.UnitRenewable.ResultsEnergy.TotalElectricityResidentialZonesHeatingCooling[i] += currentFinalEnergy.Heating[i] + currentFinalEnergy.DHW[i] + currentFinalEnergy.Cooling[i];
                            }
                            else
                            {
                                clOrigBuilding.UnitRenewable.ResultsEnergy.TotalElectricityNonResidentialZones.fValues[i] += currentFinalEnergy.fValues[i];
                                clOrigBuilding.UnitRenewable.ResultsEnergy.TotalElectricityNonResidentialZonesHeatingCooling[i] += currentFinalEnergy.Heating[i] + currentFinalEnergy.DHW[i] + currentFinalEnergy.Cooling[i];
                            }
                        }
                    }
                }
            }

            // Example: a month with production 100 and factor 0.3 gives the non-residential side
            // min(20, 30) = 20 and the residential side min(90, 70) = 70.
            for (short i = 0; i < 12; i++)
            {
                clOrigBuilding.UnitRenewable.ResultsEnergy.Q_selfuse_nonres[i] = Math.Min(clOrigBuilding.UnitRenewable.ResultsEnergy.TotalElectricityNonResidentialZonesHeatingCooling[i], clOrigBuilding.UnitRenewable.ResultsEnergy.Q_f_prod[i] * fApportionmentFactorNonResidential);
                clOrigBuilding.UnitRenewable.ResultsEnergy.Q_selfuse_res[i] = Math.Min(clOrigBuilding.UnitRenewable.ResultsEnergy.TotalElectricityResidentialZonesHeatingCooling[i], clOrigBuilding.UnitRenewable.ResultsEnergy.Q_f_prod[i] * (1.0f - fApportionmentFactorNonResidential));
            }

            // Totals rebuilt before the sum is stored.
            clOrigBuilding.UnitRenewable.ResultsEnergy.AddUp();
            // the used share, which the use of renewable energies reads
            clOrigBuilding.FinalEnergy.TotalFinalEnergy.Q_f_prod_used.Q_f_prod_PV = clOrigBuilding.UnitRenewable.ResultsEnergy.Q_selfuse_res + clOrigBuilding.UnitRenewable.ResultsEnergy.Q_selfuse_nonres;
        }

        /// <summary>
        /// Decides the PV method. It returns true when any heat generation unit has a generator
        /// whose Generator object is P5HeatGeneratorElectric. Otherwise, for a building that is not
        /// purely residential, it returns true when main-source heating final energy is less than
        /// the electric main-source sum.
        /// </summary>
        private bool GetCheckIfPVSystemIsInBuilding(DIN18599Building clBuilding)
        {
            foreach (P5HeatGenerationUnit unit in clBuilding.UnitHeating.Values)
            {
                foreach (P58HeatGeneratorComponent component in unit.Generators)
                {
                    // The first electric generator ends the search.
                    if (component.Generator is P5HeatGeneratorElectric)
                        return true;
                }
            }

            // Purely residential buildings skip the demand comparison and return false.
            if (!clBuilding.ResultsParameterBuilding.IsPureResidentialBuilding)
            {
                float fFinalEnergyHeating = 0.0f;
                float fFinalEnergyElectricity = 0.0f;
                foreach (P1FinalEnergyValues finalEnergy in clBuilding.FinalEnergy.FinalEnergyByEnergySource.Values)
                {
                    if (finalEnergy.enTypeOfEnergySource != TypeOfEnergySource.main) continue;

                    // Heating of every main source counts, electric or not.
                    fFinalEnergyHeating += finalEnergy.Q_f.Heating.fValue;
                    if (finalEnergy.enCategoryOfEnergySource == CategoryEnergySource.Strom)
                    {
                        // The electric sum adds the listed components of each electric main
                        // source.
                        fFinalEnergyElectricity += finalEnergy.Q_f.W.Heating.fValue + finalEnergy.Q_f.DHW.fValue + finalEnergy.Q_f.Lighting.fValue
                            + finalEnergy.Q_f.Ventilation.fValue + finalEnergy.Q_f.Cooling.fValue;
                    }
                }
                if (fFinalEnergyHeating < fFinalEnergyElectricity)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Mean U values and transmission loss per area. It creates the four non-residential limit
        /// sets, collects U·A sums and H_T over heated zones of the actual building and reference
        /// H_T over the reference building, and divides by envelope area. It then sets the
        /// residential H_T maximum, checks every limit set, and copies everything to the reference
        /// tree.
        /// </summary>
        internal void CalculateMeanUValuesForEnEV(DIN18599Building clDinNach, DIN18599Building clDinRef, bool bForBEG)
        {
            // The limit sets are rebuilt on each call. The WithoutHalls pair is created with the
            // same arguments as the plain pair.
            clDinNach.ResultsGEG20.NonResidential.MeanUValueLowTemperature = CreateMaxMeanUValueLimits(false, clDinNach.InputEnEV.bIsExistingBuilding, bForBEG, false);
            clDinNach.ResultsGEG20.NonResidential.MeanUValueNormalTemperature = CreateMaxMeanUValueLimits(true, clDinNach.InputEnEV.bIsExistingBuilding, bForBEG, false);

            clDinNach.ResultsGEG20.NonResidential.MeanUValueLowTemperature_WithoutHalls_OnlyForParagraph45GEG = CreateMaxMeanUValueLimits(false, clDinNach.InputEnEV.bIsExistingBuilding, bForBEG, false);
            clDinNach.ResultsGEG20.NonResidential.MeanUValueNormalTemperature_WithoutHalls_OnlyForParagraph45GEG = CreateMaxMeanUValueLimits(true, clDinNach.InputEnEV.bIsExistingBuilding, bForBEG, false);

            foreach (P0Zone clZone in clDinNach.Zones.Values)
            {
                // Only heated zones count, and the skip flag excludes extension zones.
                if (clZone.ResultsParameterZone.IsHeated)
                {
                    if (clZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5) continue;

                    if (clZone.ResultsParameterZone.bIsNonResidentialZone)
                    {
                        // Non-residential zones feed both the mean-U sets and the H_T sum.
                        CurtainWallCalculation_Zone(clDinNach, clZone, bForBEG);
                        CurtainWallCalculation_Zone_Component_NonReodential(clDinNach, clZone);
                    }
                    else
                    {
                        CurtainWallCalculation_Zone_Component_Residential(clDinNach, clZone);
                    }
                }
            }

            // Reference zones need only be heated; the skip flag is not checked here.
            foreach (P0Zone clZone in clDinRef.Zones.Values)
            {
                if (clZone.ResultsParameterZone.IsHeated)
                {
                    if (!clZone.ResultsParameterZone.bIsNonResidentialZone)
                    {
                        CurtainWallCalculation_Zone_Component_Residential_Reference(clDinRef, clZone, bForBEG);
                    }
                    else
                    {
                        CurtainWallCalculation_Zone_Component_NonReodential_Reference(clDinRef, clZone, bForBEG);
                    }
                }
                
            }

            // Sums become per-area values. Example: fH_T_exist 300 over fA 600 gives 0.5.
            if (clDinNach.ResultsGEG20.Residential.fA > 0.0001f)
            {
                clDinNach.ResultsGEG20.Residential.fH_T_exist = clDinNach.ResultsGEG20.Residential.fH_T_exist / clDinNach.ResultsGEG20.Residential.fA;
                // The reference sum is divided by the actual building's area, since the reference
                // methods do not add area.
                clDinRef.ResultsGEG20.Residential.fH_T_Ref_KfW = clDinRef.ResultsGEG20.Residential.fH_T_Ref_KfW / clDinNach.ResultsGEG20.Residential.fA;                
            }
            else
            {
                clDinNach.ResultsGEG20.Residential.fH_T_Ref_KfW = 0.0f;
            }

            if (clDinNach.ResultsGEG20.NonResidential.fA > 0.0001f)
            {
                clDinNach.ResultsGEG20.NonResidential.fH_T_exist = clDinNach.ResultsGEG20.NonResidential.fH_T_exist / clDinNach.ResultsGEG20.NonResidential.fA;
                clDinRef.ResultsGEG20.NonResidential.fH_T_Ref_KfW = clDinRef.ResultsGEG20.NonResidential.fH_T_Ref_KfW / clDinNach.ResultsGEG20.NonResidential.fA;
                // The reference tree takes the actual building's area.
                clDinRef.ResultsGEG20.NonResidential.fA = clDinNach.ResultsGEG20.NonResidential.fA;
            }
            else
            {
                clDinNach.ResultsGEG20.NonResidential.fH_T_exist = 0.0f;
                clDinNach.ResultsGEG20.NonResidential.fH_T_Ref_KfW = 0.0f;
            }

            // Existing building: residential maximum from a table by building type, times 1.4.
            // Case 0 gives 0.7 above fA_N 350 and 0.56 otherwise; case 1 gives 0.63; cases 2 and 3
            // give 0.91. Other type values leave fH_T_max unchanged.
            if (clDinNach.InputEnEV.bIsExistingBuilding)
            {
                const float fUmaxScaledCorrectionFactorForResidentialAccordingKfW40 = 1.4f;

                switch (clDinNach.InputEnEV.enumResidentialBuildingType)
                {
                    case 0: //EFH
                        if (clDinNach.ResultsGEG20.Residential.fA_N > 350.0f)
                        {
                            clDinNach.ResultsGEG20.Residential.fH_T_max = 0.5f * fUmaxScaledCorrectionFactorForResidentialAccordingKfW40;
                        }
                        else
                        {
                            clDinNach.ResultsGEG20.Residential.fH_T_max = 0.4f * fUmaxScaledCorrectionFactorForResidentialAccordingKfW40;
                        }
                        break;
                    case 1: //RH
                        clDinNach.ResultsGEG20.Residential.fH_T_max = 0.45f * fUmaxScaledCorrectionFactorForResidentialAccordingKfW40;
                        break;
                    case 2: //MFH
                        clDinNach.ResultsGEG20.Residential.fH_T_max = 0.65f * fUmaxScaledCorrectionFactorForResidentialAccordingKfW40;
                        break;
                    case 3: //AB
                        clDinNach.ResultsGEG20.Residential.fH_T_max = 0.65f * fUmaxScaledCorrectionFactorForResidentialAccordingKfW40;
                        break;
                }
            }
            else
            {
                // New building: the maximum is the reference building's H_T per area.
                clDinNach.ResultsGEG20.Residential.fH_T_max = clDinRef.ResultsGEG20.Residential.fH_T_Ref_KfW;
            }
            
            // Residential figures are mirrored to the reference tree.
            clDinRef.ResultsGEG20.Residential.fH_T_exist = clDinNach.ResultsGEG20.Residential.fH_T_exist;
            clDinRef.ResultsGEG20.Residential.fH_T_max = clDinNach.ResultsGEG20.Residential.fH_T_max;
            clDinNach.ResultsGEG20.Residential.fH_T_Ref_KfW = clDinRef.ResultsGEG20.Residential.fH_T_Ref_KfW;

            // Non-residential figures are mirrored.
            clDinRef.ResultsGEG20.NonResidential.fH_T_exist = clDinNach.ResultsGEG20.NonResidential.fH_T_exist;
            clDinNach.ResultsGEG20.NonResidential.fH_T_Ref_KfW = clDinRef.ResultsGEG20.NonResidential.fH_T_Ref_KfW;

            // Starts true; CalculateHValues only ever sets it false, so it stays true only if
            // every group of all four sets passes.
            clDinNach.ResultsGEG20.NonResidential.bIsMaxMeanUValueNotExceeded = true;
            CalculateHValues(clDinNach, clDinNach.ResultsGEG20.NonResidential.MeanUValueLowTemperature);
            CalculateHValues(clDinNach, clDinNach.ResultsGEG20.NonResidential.MeanUValueNormalTemperature);
            CalculateHValues(clDinNach, clDinNach.ResultsGEG20.NonResidential.MeanUValueLowTemperature_WithoutHalls_OnlyForParagraph45GEG);
            CalculateHValues(clDinNach, clDinNach.ResultsGEG20.NonResidential.MeanUValueNormalTemperature_WithoutHalls_OnlyForParagraph45GEG);

            // Sums, means, limits, flags and zone IDs are copied to the reference tree.
            CopyNachRef_EnEV09MeanU(clDinNach.ResultsGEG20.NonResidential.MeanUValueLowTemperature, clDinRef.ResultsGEG20.NonResidential.MeanUValueLowTemperature);
            CopyNachRef_EnEV09MeanU(clDinNach.ResultsGEG20.NonResidential.MeanUValueNormalTemperature, clDinRef.ResultsGEG20.NonResidential.MeanUValueNormalTemperature);

            CopyNachRef_EnEV09MeanU(clDinNach.ResultsGEG20.NonResidential.MeanUValueLowTemperature_WithoutHalls_OnlyForParagraph45GEG, 
                                    clDinRef.ResultsGEG20.NonResidential.MeanUValueLowTemperature_WithoutHalls_OnlyForParagraph45GEG);

            CopyNachRef_EnEV09MeanU(clDinNach.ResultsGEG20.NonResidential.MeanUValueNormalTemperature_WithoutHalls_OnlyForParagraph45GEG, 
                                    clDinRef.ResultsGEG20.NonResidential.MeanUValueNormalTemperature_WithoutHalls_OnlyForParagraph45GEG);
            
            // The overall flag is copied after all checks.
            clDinRef.ResultsGEG20.NonResidential.bIsMaxMeanUValueNotExceeded = clDinNach.ResultsGEG20.NonResidential.bIsMaxMeanUValueNotExceeded;
        }

        /// <summary>
        /// Extension variant: only heated zones flagged as extension count, and limits use the
        /// extension tables. The area and volume of these zones are also summed. The residential
        /// maximum is 1.2 × the reference H_T per area, rounded to one decimal.
        /// </summary>
        internal void CalculateMeanUValuesForExtension(DIN18599Building clDinNach)
        {
            // Only the low- and normal-temperature sets are created here.
            clDinNach.ResultsGEG20.NonResidential.MeanUValueLowTemperature = CreateMaxMeanUValueLimits(false, false, false, true);
            clDinNach.ResultsGEG20.NonResidential.MeanUValueNormalTemperature = CreateMaxMeanUValueLimits(true, false, false, true);

            foreach (P0Zone clZone in clDinNach.Zones.Values)
            {
                if (clZone.ResultsParameterZone.IsHeated && clZone.InputForEnEV.bIsExtensionAccordingEnEVArticle9Chapter5)
                {
                    if (clZone.ResultsParameterZone.bIsNonResidentialZone)
                    {
                        CurtainWallCalculation_Zone(clDinNach, clZone, false);
                        // Non-residential extension area goes into fA_NGF of the building and the
                        // non-residential side.
                        clDinNach.ResultsGEG20.NonResidential.fA_NGF += clZone.ResultsParameterZone.fA_NGF;
                        clDinNach.ResultsGEG20.fA_NGF +=clZone.ResultsParameterZone.fA_NGF;

                        clDinNach.ResultsGEG20.NonResidential.fV_e += clZone.Geometry.fV_e;
                        clDinNach.ResultsGEG20.fV_e_NonRes += clZone.Geometry.fV_e;
                    }
                    else
                    {
                        CurtainWallCalculation_Zone_Component_Residential_Extension(clDinNach, clZone);
                        // Residential extension area is taken from fA_NGF and added to fA_N.
                        clDinNach.ResultsGEG20.Residential.fA_N += clZone.ResultsParameterZone.fA_NGF;
                        clDinNach.ResultsGEG20.fA_NGF +=  clZone.ResultsParameterZone.fA_NGF;

                        clDinNach.ResultsGEG20.Residential.fV_e += clZone.Geometry.fV_e;
                        clDinNach.ResultsGEG20.fV_e_Residential += clZone.Geometry.fV_e;
                    }
                }
            }

            // Per-area values. With no area, both are set to 0.
            if (clDinNach.ResultsGEG20.Residential.fA > 0.0001f)
            {
                clDinNach.ResultsGEG20.Residential.fH_T_exist = clDinNach.ResultsGEG20.Residential.fH_T_exist / clDinNach.ResultsGEG20.Residential.fA;
                clDinNach.ResultsGEG20.Residential.fH_T_max = clDinNach.ResultsGEG20.Residential.fH_T_max / clDinNach.ResultsGEG20.Residential.fA;
            }
            else
            {
                clDinNach.ResultsGEG20.Residential.fH_T_exist = 0.0f;
                clDinNach.ResultsGEG20.Residential.fH_T_max = 0.0f;
            }

            // Example: reference 0.45 gives 1.2 × 0.45 = 0.54, rounded to 0.5.
            clDinNach.ResultsGEG20.Residential.fH_T_max = (float)Math.Round(1.2f * clDinNach.ResultsGEG20.Residential.fH_T_max, 1);

            // Only the two sets created here are checked.
            clDinNach.ResultsGEG20.NonResidential.bIsMaxMeanUValueNotExceeded = true;
            CalculateHValues(clDinNach, clDinNach.ResultsGEG20.NonResidential.MeanUValueLowTemperature);
            CalculateHValues(clDinNach, clDinNach.ResultsGEG20.NonResidential.MeanUValueNormalTemperature);                      
        }

        /// <summary>
        /// Mean U of one non-residential zone. It builds zone limits by temperature class, then
        /// adds each outer element's area and A·U·Fx into the zone set and the building's set, plus
        /// the without-halls set unless the zone is a high hall with decentral heating. Opaque
        /// elements, curtain walls, rooflights and transparent systems are kept apart, and zone
        /// means are rounded and checked.
        /// </summary>
        private void CurtainWallCalculation_Zone(DIN18599Building clDinNach, P0Zone zone, bool bForBEG)
        {
            // Zones with a heating setpoint below 12 are ignored.
            if (zone.ResultsParameterZone.ftheta_i_h_setpoint < 12.0f) return; //Nicht relevante Zonen ignorieren

            // Normal temperature applies unless the setpoint is flagged below 19.
            zone.ResultsEnEV13.MeanUValues = CreateMaxMeanUValueLimits(!zone.ResultsParameterZone.btheta_i_h_setpointIsBelow19, clDinNach.InputEnEV.bIsExistingBuilding, bForBEG, false);
            ResultsEnEV09MeanUandA mean1 = zone.ResultsEnEV13.MeanUValues;
            mean1.alConsideredZones.Add(zone.strObjectID);
            mean1.ftheta_i_h_setpoint = zone.ResultsParameterZone.ftheta_i_h_setpoint;

            // The building set matching the zone's temperature class.
            ResultsEnEV09MeanUandA mean2 = GetMeanUValueResults(clDinNach, !zone.ResultsParameterZone.btheta_i_h_setpointIsBelow19, false);
            mean2.alConsideredZones.Add(zone.strObjectID);

            ResultsEnEV09MeanUandA mean3 = null;
            // High halls with decentral heating stay out of the without-halls set.
            if (!zone.ResultsParameterZone.IsZoneHigherThan4mAndHasDecentralHallHeating)
            {
                mean3 = GetMeanUValueResults(clDinNach, !zone.ResultsParameterZone.btheta_i_h_setpointIsBelow19, true);
                mean3.alConsideredZones.Add(zone.strObjectID);
            }

            float f_Fx = 1.0f;
            bool bStansAgainstGround = false;
            float fArea = 0.0f;
            float f_U = 0.0f;
            float f_fth_tot = 0.0f;
            float fUmax = 0.0f;
            
            P2ResultsParameterConstructionElement ceResults = null;
            P2ResultsTransmissionAndSolar ceResultsforzone = null;
            P2ResultsParameterFenestrationSystem fsResults = null;
            P0LineOfResultsHTorUQuer setLine = null;
            bool bCountAsRooflight = false;

            foreach (P0ConstructionElement currentCe in zone.ConstructionElements.Values )
            {
                ceResults = currentCe.ResultsParameter;
                ceResultsforzone = currentCe.GetResultsForCe(zone.strObjectID);
                bCountAsRooflight = false;

                // Elements adjacent to another heated zone are not part of the envelope.
                if (ceResultsforzone.enAdjacentToCaseHeating == AdjacentTo.HeatedZone) continue;

                bStansAgainstGround = false;
                // Negative or tiny U values are set to zero.
                f_U = ceResults.fU;

                if (f_U < 0.0001f) 
                    f_U = 0.0f;

                // Fx by adjacency. Undefined skips the element, outside air gives 1, ventilated
                // constructions give 1 for element types 2, 3 and 23 and 0.5 for others, and
                // ground gives 0.5.
                switch (ceResultsforzone.enAdjacentToCaseHeating)                    
                {
                    case AdjacentTo.Undefined:
                        continue;

                    case AdjacentTo.OutsideAir: // Außenluft
                        f_Fx = 1.0f;
                        break;

                    case AdjacentTo.VentilatedConstruction: // Durchlüftete Konstruktion
                        switch (currentCe.Fx.enumConstructionElementType)
                        {
                            case 2:
                            case 3:
                            case 23:
                                f_Fx = 1.0f; //Aussenwand
                                break;
                            default:
                                f_Fx = 0.5f; //Dach/Decke
                                break;
                        }
                        break;

                    case AdjacentTo.Ground: //Erdreich
                        // Ground elements lose their subtraction area when one is set.
                        bStansAgainstGround = currentCe.fSubtractionAreaForEnEV09_CEsToGround_MoreThan5m > 0.0001f;
                        // The DIN13370 U value replaces the element's U when flagged and positive.
                        if ((ceResultsforzone.bUseValueOfDIN13370) && (currentCe.fUValueForUMean_CEsToGround > 0.0001f))
                            f_U = currentCe.fUValueForUMean_CEsToGround;
                        f_Fx = 0.5f;
                        break;

                    // Unheated neighbouring spaces are weighted like ventilated constructions.
                    case AdjacentTo.UnheatedSpace: //unbeheizter Nachbarraum
                       goto case AdjacentTo.VentilatedConstruction;
                }

                // Area is clamped at zero after subtraction.
                fArea = currentCe.fA;
                if (bStansAgainstGround)
                {
                    fArea -= currentCe.fSubtractionAreaForEnEV09_CEsToGround_MoreThan5m;
                }

                if (fArea < 0.0001f)
                    fArea = 0.0f;

                // Example: wall area 100, U 0.3, Fx 1 gives 30; ground floor 80 with U 0.4 and Fx
                // 0.5 gives 16.
                f_fth_tot = fArea * f_U * f_Fx;

                fUmax = ceResults.fU_Max;

                // A result line for the element list; fFx_Umax_A carries Fx the same way as
                // fUmax_A.
                setLine = new P0LineOfResultsHTorUQuer()
                {
                    strName = currentCe.strName,
                    strObjectID = currentCe.strObjectID,
                    fUValue = f_U,
                    fArea = fArea,
                    fU_A = f_U * fArea,
                    fFx = f_Fx,
                    fFx_U_A = f_U * fArea * f_Fx, 
                    fUMax = fUmax,
                    fUmax_A = fUmax * fArea * f_Fx,
                    fFx_Umax_A = fUmax * fArea * f_Fx
                };

                // Element types 0 and 5 add zero area and zero U·A, and their line is not listed
                // because fU_A becomes 0.
                if (currentCe.enumEnEV09ConstructionElementType == 0) //Einstieg ausschließen
                {
                    fArea = 0.0f;
                    f_fth_tot = 0.0f;
                    setLine.fU_A = 0f;
                }

                if (currentCe.enumEnEV09ConstructionElementType == 5)  //Traufpunkt ist ausgeschlossen
                {
                    fArea = 0.0f;
                    f_fth_tot = 0.0f;
                    setLine.fU_A = 0f;
                }

                // For BEG, types 4 and 8 flagged for it count as rooflights.
                if (bForBEG)
                {
                    if ((currentCe.enumEnEV09ConstructionElementType == 4) && currentCe.bConsiderExternalDoorsOrGateAsRoofLightForBEG)
                        bCountAsRooflight = true;
                    if ((currentCe.enumEnEV09ConstructionElementType == 8) && currentCe.bConsiderExternalDoorsOrGateAsRoofLightForBEG)
                        bCountAsRooflight = true;
                }

                if (bCountAsRooflight)
                {
                    mean1.Rooflights.fSumA += fArea;
                    mean1.Rooflights.fSumUmultA += f_fth_tot;
                    mean2.Rooflights.fSumA += fArea;
                    mean2.Rooflights.fSumUmultA += f_fth_tot;

                    if (mean3 != null)
                    {
                        mean3.Rooflights.fSumA += fArea;
                        mean3.Rooflights.fSumUmultA += f_fth_tot;
                    }

                    // Element lines are listed only when U·A exceeds 0.001, and only in the zone
                    // and building sets.
                    if (setLine.fU_A > 0.001f) 
                    {
                        mean1.Rooflights.ElementsConsideredInThisGroup.Add(setLine);
                        mean2.Rooflights.ElementsConsideredInThisGroup.Add(setLine);
                    }
                }
                else
                {
                    mean1.OpaqueCEsToOutside.fSumA += fArea;
                    mean1.OpaqueCEsToOutside.fSumUmultA += f_fth_tot;
                    mean2.OpaqueCEsToOutside.fSumA += fArea;
                    mean2.OpaqueCEsToOutside.fSumUmultA += f_fth_tot;

                    if (mean3 != null)
                    {
                        mean3.OpaqueCEsToOutside.fSumA += fArea;
                        mean3.OpaqueCEsToOutside.fSumUmultA += f_fth_tot;
                    }

                    if (setLine.fU_A > 0.001f)
                    {
                        mean1.OpaqueCEsToOutside.ElementsConsideredInThisGroup.Add(setLine);
                        mean2.OpaqueCEsToOutside.ElementsConsideredInThisGroup.Add(setLine);
                    }
                }

                // Fenestration systems of the element use the element's Fx.
                foreach (P0FenestrationSystem fenestrationSystem in currentCe.FenestrationSystems)
                {
                    fsResults = fenestrationSystem.ResultsParameter;

                    fArea = fenestrationSystem.fA;
                    if (fArea < 0.0001f) 
                        fArea = 0.0f;

                    f_U = fsResults.fU;
                    if (f_U < 0.0001f) 
                        f_U = 0.0f;
                    f_fth_tot = fArea * f_U * f_Fx;
                    fUmax = fsResults.fU_Max;

                    setLine = new P0LineOfResultsHTorUQuer()
                    {
                        strName = fenestrationSystem.strName,
                        strObjectID = fenestrationSystem.strObjectID,
                        strNameOfParentElement = currentCe.strName,
                        strIDofParentElement = currentCe.strObjectID,
                        fUValue = f_U,
                        fArea = fArea,
                        fU_A = f_U * fArea,
                        fFx = f_Fx,
                        fFx_U_A = f_U * fArea * f_Fx,
                        fUMax = fUmax,
                        fUmax_A = fUmax * fArea * f_Fx,
                        fFx_Umax_A = fUmax * fArea * f_Fx
                    };

                    // Types 1 and 2 count as curtain walls, 3 to 5 as rooflights, and 6 to 9 as
                    // transparent systems; other types add nothing.
                    switch (fenestrationSystem.enumEnEV09FenestrationSystemType)
                    {
                        case 1: //Vorhangfassade
                        case 2:
                            mean1.CurtainWalls.fSumA += fArea;
                            mean1.CurtainWalls.fSumUmultA += f_fth_tot;
                            mean2.CurtainWalls.fSumA += fArea;
                            mean2.CurtainWalls.fSumUmultA += f_fth_tot;

                            if (mean3 != null)
                            {
                                mean3.CurtainWalls.fSumA += fArea;
                                mean3.CurtainWalls.fSumUmultA += f_fth_tot;
                            }
                            mean1.CurtainWalls.ElementsConsideredInThisGroup.Add(setLine);
                            mean2.CurtainWalls.ElementsConsideredInThisGroup.Add(setLine);
                            break;
                        case 3: //Lichtband
                        case 4:
                        case 5:
                            mean1.Rooflights.fSumA += fArea;
                            mean1.Rooflights.fSumUmultA += f_fth_tot;
                            mean2.Rooflights.fSumA += fArea;
                            mean2.Rooflights.fSumUmultA += f_fth_tot;

                            if (mean3 != null)
                            {
                                mean3.Rooflights.fSumA += fArea;
                                mean3.Rooflights.fSumUmultA += f_fth_tot;
                            }
                            mean1.Rooflights.ElementsConsideredInThisGroup.Add(setLine);
                            mean2.Rooflights.ElementsConsideredInThisGroup.Add(setLine);
                            break;
                        case 6: //Fenster etc.
                        case 7:
                        case 8:
                        case 9:
                            mean1.TransparentFenestrationSystems.fSumA += fArea;
                            mean1.TransparentFenestrationSystems.fSumUmultA += f_fth_tot;
                            mean2.TransparentFenestrationSystems.fSumA += fArea;
                            mean2.TransparentFenestrationSystems.fSumUmultA += f_fth_tot;

                            if (mean3 != null)
                            {
                                mean3.TransparentFenestrationSystems.fSumA += fArea;
                                mean3.TransparentFenestrationSystems.fSumUmultA += f_fth_tot;
                            }
                            mean1.TransparentFenestrationSystems.ElementsConsideredInThisGroup.Add(setLine);
                            mean2.TransparentFenestrationSystems.ElementsConsideredInThisGroup.Add(setLine);
                            break;
                    }
                }
            }


            // Zone mean: U·A sum over area, rounded by Utilities.RoundF2ValueDigits, or 0 without
            // area. Example: 46 over 150.
            if (mean1.OpaqueCEsToOutside.fSumA > 0.0001f)
            {
                mean1.OpaqueCEsToOutside.MeanUValue = Utilities.RoundF2ValueDigits(mean1.OpaqueCEsToOutside.fSumUmultA / mean1.OpaqueCEsToOutside.fSumA);
            }
            else
            {
                mean1.OpaqueCEsToOutside.MeanUValue = 0.0f;
            }
            // Not exceeded when the mean is at or below the limit.
            mean1.OpaqueCEsToOutside.bIsMaxMeanUValueNotExceeded = !(mean1.OpaqueCEsToOutside.MeanUValue > mean1.OpaqueCEsToOutside.MaxMeanUValue);

            if (mean1.TransparentFenestrationSystems.fSumA > 0.0001f)
            {
                mean1.TransparentFenestrationSystems.MeanUValue = Utilities.RoundF2ValueDigits(mean1.TransparentFenestrationSystems.fSumUmultA / mean1.TransparentFenestrationSystems.fSumA);
            }
            else
            {
                mean1.TransparentFenestrationSystems.MeanUValue = 0.0f;
            }
            mean1.TransparentFenestrationSystems.bIsMaxMeanUValueNotExceeded = !(mean1.TransparentFenestrationSystems.MeanUValue > mean1.TransparentFenestrationSystems.MaxMeanUValue);

            if (mean1.CurtainWalls.fSumA > 0.0001f)
            {
                mean1.CurtainWalls.MeanUValue = Utilities.RoundF2ValueDigits(mean1.CurtainWalls.fSumUmultA / mean1.CurtainWalls.fSumA);
            }
            else
            {
                mean1.CurtainWalls.MeanUValue = 0.0f;
            }
            mean1.CurtainWalls.bIsMaxMeanUValueNotExceeded = !(mean1.CurtainWalls.MeanUValue > mean1.CurtainWalls.MaxMeanUValue);

            if (mean1.Rooflights.fSumA > 0.0001f)
            {
                mean1.Rooflights.MeanUValue = Utilities.RoundF2ValueDigits(mean1.Rooflights.fSumUmultA / mean1.Rooflights.fSumA);
            }
            else
            {
                mean1.Rooflights.MeanUValue = 0.0f;
            }
            mean1.Rooflights.bIsMaxMeanUValueNotExceeded = !(mean1.Rooflights.MeanUValue > mean1.Rooflights.MaxMeanUValue);
        }

        /// <summary>
        /// Computes each group's mean of a set from its sums and checks it against the limit. Any
        /// exceedance sets both the group flag and the building's non-residential flag to false,
        /// and nothing here sets the building flag to true. Opaque, transparent and rooflight
        /// groups allow a 0.0001 margin; curtain walls are compared without it.
        /// </summary>
        private void CalculateHValues(DIN18599Building clDinNach, ResultsEnEV09MeanUandA meanU)
        {
            if (meanU.OpaqueCEsToOutside.fSumA > 0.0001f)
                meanU.OpaqueCEsToOutside.MeanUValue = Utilities.RoundF2ValueDigits(meanU.OpaqueCEsToOutside.fSumUmultA / meanU.OpaqueCEsToOutside.fSumA);
            else
                meanU.OpaqueCEsToOutside.MeanUValue = 0.0f;

            // Example: mean 0.5001 against limit 0.5 passes, and 0.51 fails.
            if (meanU.OpaqueCEsToOutside.MeanUValue - meanU.OpaqueCEsToOutside.MaxMeanUValue > 0.0001f)
            {
                meanU.OpaqueCEsToOutside.bIsMaxMeanUValueNotExceeded = false;
                clDinNach.ResultsGEG20.NonResidential.bIsMaxMeanUValueNotExceeded = false;
            }
            else
            {
                meanU.OpaqueCEsToOutside.bIsMaxMeanUValueNotExceeded = true;
            }

            if (meanU.TransparentFenestrationSystems.fSumA > 0.0001f)
                meanU.TransparentFenestrationSystems.MeanUValue = Utilities.RoundF2ValueDigits(meanU.TransparentFenestrationSystems.fSumUmultA / meanU.TransparentFenestrationSystems.fSumA);
            else
                meanU.TransparentFenestrationSystems.MeanUValue = 0.0f;

            if (meanU.TransparentFenestrationSystems.MeanUValue - meanU.TransparentFenestrationSystems.MaxMeanUValue > 0.0001f)
            {
                meanU.TransparentFenestrationSystems.bIsMaxMeanUValueNotExceeded = false;
                clDinNach.ResultsGEG20.NonResidential.bIsMaxMeanUValueNotExceeded = false;
            }
            else
            {
                meanU.TransparentFenestrationSystems.bIsMaxMeanUValueNotExceeded = true;
            }

            if (meanU.CurtainWalls.fSumA > 0.0001f)
                meanU.CurtainWalls.MeanUValue = Utilities.RoundF2ValueDigits(meanU.CurtainWalls.fSumUmultA / meanU.CurtainWalls.fSumA);
            else
                meanU.CurtainWalls.MeanUValue = 0.0f;

            // Plain comparison, no margin.
            if (meanU.CurtainWalls.MeanUValue > meanU.CurtainWalls.MaxMeanUValue)
            {
                meanU.CurtainWalls.bIsMaxMeanUValueNotExceeded = false;
                clDinNach.ResultsGEG20.NonResidential.bIsMaxMeanUValueNotExceeded = false;
            }
            else
            {
                meanU.CurtainWalls.bIsMaxMeanUValueNotExceeded = true;
            }

            if (meanU.Rooflights.fSumA > 0.0001f)
                meanU.Rooflights.MeanUValue = Utilities.RoundF2ValueDigits(meanU.Rooflights.fSumUmultA / meanU.Rooflights.fSumA);
            else
                meanU.Rooflights.MeanUValue = 0.0f;

            // An exceeding rooflight group sets the flags and returns.
            if (meanU.Rooflights.MeanUValue - meanU.Rooflights.MaxMeanUValue > 0.0001f)
            {
                meanU.Rooflights.bIsMaxMeanUValueNotExceeded = false;
                clDinNach.ResultsGEG20.NonResidential.bIsMaxMeanUValueNotExceeded = false;
                return;
            }
            meanU.Rooflights.bIsMaxMeanUValueNotExceeded = true;
        }

        /// <summary>
        /// Limit table for the four groups. The factor 1.4 applies only to existing buildings
        /// outside BEG. Traced: low temperature gives 0.6, 3.5, 3.8, 3.9 for extensions, 0.84, 4.9,
        /// 5.32, 5.46 for existing buildings and 0.5, 2.8, 3.0, 3.1 for new ones. Normal
        /// temperature gives 0.35, 1.9, 1.9, 3.1 for BEG, 0.4, 1.9, 1.9, 3.1 for extensions, 0.56,
        /// 2.66, 2.66, 4.34 for existing buildings and 0.28, 1.5, 1.5, 2.5 for new ones.
        /// </summary>
        public ResultsEnEV09MeanUandA CreateMaxMeanUValueLimits(bool bNormalTemperature, bool bIsExistingBuilding, bool bForBEG, bool bIsExtension)
        {
            float fFactor = 1.0f;
            // With BEG, the factor stays 1 even for existing buildings.
            if (!bForBEG && bIsExistingBuilding)
                fFactor = 1.4f;

            ResultsEnEV09MeanUandA meanU = new ResultsEnEV09MeanUandA();
            if (!bNormalTemperature)
            {
                //Niedrigtemperatur
                if (bIsExtension)
                {
                    meanU.OpaqueCEsToOutside.MaxMeanUValue = 0.6f;
                    meanU.TransparentFenestrationSystems.MaxMeanUValue = 3.5f;
                    meanU.CurtainWalls.MaxMeanUValue = 3.8f;
                    meanU.Rooflights.MaxMeanUValue = 3.9f;
                    return meanU;
                }
                // Existing building with BEG reaches here with factor 1, giving the plain values.
                if (bIsExistingBuilding)
                {
                    meanU.OpaqueCEsToOutside.MaxMeanUValue = 0.6f * fFactor;
                    meanU.TransparentFenestrationSystems.MaxMeanUValue = 3.5f * fFactor;
                    meanU.CurtainWalls.MaxMeanUValue = 3.8f * fFactor;
                    meanU.Rooflights.MaxMeanUValue = 3.9f * fFactor;
                    return meanU;
                }
                // Reached only for non-existing buildings, so the factor is 1.
                meanU.OpaqueCEsToOutside.MaxMeanUValue = 0.5f * fFactor;
                meanU.TransparentFenestrationSystems.MaxMeanUValue = 2.8f * fFactor;
                meanU.CurtainWalls.MaxMeanUValue = 3.0f * fFactor;
                meanU.Rooflights.MaxMeanUValue = 3.1f * fFactor;
                return meanU;
            }

            //Normaltemperatur
            if (bForBEG)
            {
                // BEG is checked before extension at normal temperature, unlike at low
                // temperature.
                meanU.OpaqueCEsToOutside.MaxMeanUValue = Utilities.RoundF2ValueDigits(0.35f * fFactor);
                meanU.TransparentFenestrationSystems.MaxMeanUValue = Utilities.RoundF2ValueDigits(1.9f * fFactor);
                meanU.CurtainWalls.MaxMeanUValue = Utilities.RoundF2ValueDigits(1.9f * fFactor);
                meanU.Rooflights.MaxMeanUValue = Utilities.RoundF2ValueDigits(3.1f * fFactor);
                return meanU;
            }
            // Extension limits carry no factor.
            if (bIsExtension)
            {
                meanU.OpaqueCEsToOutside.MaxMeanUValue = 0.4f;
                meanU.TransparentFenestrationSystems.MaxMeanUValue = 1.9f;
                meanU.CurtainWalls.MaxMeanUValue = 1.9f;
                meanU.Rooflights.MaxMeanUValue = 3.1f;
                return meanU;
            }
            if (bIsExistingBuilding)
            {
                meanU.OpaqueCEsToOutside.MaxMeanUValue = 0.4f * fFactor;
                meanU.TransparentFenestrationSystems.MaxMeanUValue = 1.9f * fFactor;
                meanU.CurtainWalls.MaxMeanUValue = 1.9f * fFactor;
                meanU.Rooflights.MaxMeanUValue = 3.1f * fFactor;
                return meanU;
            }
            // New building, normal temperature.
            meanU.OpaqueCEsToOutside.MaxMeanUValue = 0.28f;
            meanU.TransparentFenestrationSystems.MaxMeanUValue = 1.5f;
            meanU.CurtainWalls.MaxMeanUValue = 1.5f;
            meanU.Rooflights.MaxMeanUValue = 2.5f;
            return meanU;
        }

        /// <summary>
        /// Picks one of the building's four non-residential sets by temperature class and hall
        /// option.
        /// </summary>
        public ResultsEnEV09MeanUandA GetMeanUValueResults(DIN18599Building clDinNach, bool bNormalTemperature, bool bWithoutHalls)
        {
            if (!bWithoutHalls)
            {
                if (!bNormalTemperature)
                    return clDinNach.ResultsGEG20.NonResidential.MeanUValueLowTemperature;
                return clDinNach.ResultsGEG20.NonResidential.MeanUValueNormalTemperature;
            }
            if (!bNormalTemperature)
                return clDinNach.ResultsGEG20.NonResidential.MeanUValueLowTemperature_WithoutHalls_OnlyForParagraph45GEG;
            return clDinNach.ResultsGEG20.NonResidential.MeanUValueNormalTemperature_WithoutHalls_OnlyForParagraph45GEG;
        }

        /// <summary>
        /// Copies one mean-U set into another. Zone IDs are appended rather than replaced; sums,
        /// limits, means and flags are overwritten; element lists are not copied.
        /// </summary>
        private void CopyNachRef_EnEV09MeanU(ResultsEnEV09MeanUandA source, ResultsEnEV09MeanUandA target)
        {
            foreach (string strZoneID in source.alConsideredZones)
            {
                target.alConsideredZones.Add(strZoneID);
            }
            target.ftheta_i_h_setpoint = source.ftheta_i_h_setpoint;

            target.OpaqueCEsToOutside.bIsMaxMeanUValueNotExceeded = source.OpaqueCEsToOutside.bIsMaxMeanUValueNotExceeded;
            target.OpaqueCEsToOutside.fSumA = source.OpaqueCEsToOutside.fSumA;
            target.OpaqueCEsToOutside.fSumUmultA = source.OpaqueCEsToOutside.fSumUmultA;
            target.OpaqueCEsToOutside.MaxMeanUValue = source.OpaqueCEsToOutside.MaxMeanUValue;
            target.OpaqueCEsToOutside.MeanUValue = source.OpaqueCEsToOutside.MeanUValue;

            target.TransparentFenestrationSystems.bIsMaxMeanUValueNotExceeded = source.TransparentFenestrationSystems.bIsMaxMeanUValueNotExceeded;
            target.TransparentFenestrationSystems.fSumA = source.TransparentFenestrationSystems.fSumA;
            target.TransparentFenestrationSystems.fSumUmultA = source.TransparentFenestrationSystems.fSumUmultA;
            target.TransparentFenestrationSystems.MaxMeanUValue = source.TransparentFenestrationSystems.MaxMeanUValue;
            target.TransparentFenestrationSystems.MeanUValue = source.TransparentFenestrationSystems.MeanUValue;

            target.CurtainWalls.bIsMaxMeanUValueNotExceeded = source.CurtainWalls.bIsMaxMeanUValueNotExceeded;
            target.CurtainWalls.fSumA = source.CurtainWalls.fSumA;
            target.CurtainWalls.fSumUmultA = source.CurtainWalls.fSumUmultA;
            target.CurtainWalls.MaxMeanUValue = source.CurtainWalls.MaxMeanUValue;
            target.CurtainWalls.MeanUValue = source.CurtainWalls.MeanUValue;

            target.Rooflights.bIsMaxMeanUValueNotExceeded = source.Rooflights.bIsMaxMeanUValueNotExceeded;
            target.Rooflights.fSumA = source.Rooflights.fSumA;
            target.Rooflights.fSumUmultA = source.Rooflights.fSumUmultA;
            target.Rooflights.MaxMeanUValue = source.Rooflights.MaxMeanUValue;
            target.Rooflights.MeanUValue = source.Rooflights.MeanUValue;
        }

        /// <summary>
        /// Transmission loss of a residential zone. It starts from the zone's fH_T_WB and adds net
        /// H_T (when DIN13370 is flagged) or Fx·U·A for each outer element except types 0 and 5,
        /// plus Fx·U·A of fenestration systems except types 0 and 10. Example: 5 + 100 × 0.3 + 20 ×
        /// 1.3 = 61 over area 120 gives 0.508.
        /// </summary>
        private void CurtainWallCalculation_Zone_Component_Residential(DIN18599Building clDinNach, P0Zone zone)
        {
            zone.ResultsEnEV13.fA = 0.0f;
            zone.ResultsEnEV13.fH_T = 0.0f;
            zone.ResultsEnEV13.fH_T_strich = 0.0f;

            float fA = 0.0f;
            // The zone's fH_T_WB is the starting value.
            float fHT = zone.P2Results.H_T_h.fH_T_WB;
            float fFx = 1.0f;          

            P2ResultsParameterConstructionElement ceResults = null;
            P2ResultsTransmissionAndSolar ceResultsforCeandZone = null;
            P2ResultsParameterFenestrationSystem fsResults = null;
            P2ResultsTransmissionAndSolar fsResultsforCeandZone = null;
                      
            foreach (P0ConstructionElement currentCe in zone.ConstructionElements.Values)
            {
                ceResults = currentCe.ResultsParameter;
                ceResultsforCeandZone = currentCe.GetResultsForCe(zone.strObjectID);
                fFx = ceResults.fFx;
                // Elements adjacent to a heated zone are skipped.
                if (ceResultsforCeandZone.enAdjacentToCaseHeating != AdjacentTo.HeatedZone)
                {
                    if ((currentCe.enumEnEV09ConstructionElementType != 0) && (currentCe.enumEnEV09ConstructionElementType != 5))
                    {
                        if (ceResultsforCeandZone.bUseValueOfDIN13370)
                        {
                            fHT += ceResultsforCeandZone.fH_T_net;
                        }
                        else
                        {
                            fHT += fFx * ceResults.fU * currentCe.fA;
                        }
                        fA += currentCe.fA;
                    }
                    // Fenestration is checked separately, so a window in an excluded element type
                    // still counts.
                    foreach (P0FenestrationSystem fenestrationSystem in currentCe.FenestrationSystems)
                    {
                        fsResults = fenestrationSystem.ResultsParameter;
                        fsResultsforCeandZone = fenestrationSystem.GetResultsForFs(zone.strObjectID);
                        if ((fenestrationSystem.enumEnEV09FenestrationSystemType != 0) && (fenestrationSystem.enumEnEV09FenestrationSystemType != 10))
                        {                                                                                                                                                        
                            fHT += fFx * fsResults.fU * fenestrationSystem.fA;
                            fA += fenestrationSystem.fA;
                        }

                    }
                }
            }
            zone.ResultsEnEV13.fA = fA;
            zone.ResultsEnEV13.fH_T = fHT;
            // Per-area value only with positive area; otherwise it stays 0.
            if (fA > 0.0001f)
            {
                zone.ResultsEnEV13.fH_T_strich = fHT / fA;
            }
            
            // Building sums are divided by area later.
            clDinNach.ResultsGEG20.Residential.fH_T_exist += fHT;
            clDinNach.ResultsGEG20.Residential.fA += fA;
        }

        /// <summary>
        /// Non-residential counterpart. For each outer element and fenestration system, it adds the
        /// zone's heating transmission parts fH_T_D, Fx·fH_T_iu and fH_T_s; fH_T_s gets Fx unless
        /// DIN13370 is flagged for an element.
        /// </summary>
        private void CurtainWallCalculation_Zone_Component_NonReodential(DIN18599Building clDinNach, P0Zone zone)
        {            
            zone.ResultsEnEV13.fA = 0.0f;
            zone.ResultsEnEV13.fH_T = 0.0f;
            zone.ResultsEnEV13.fH_T_strich = 0.0f;

            float fA = 0.0f;
            // The zone's fH_T_WB is the starting value.
            float fHT = zone.P2Results.H_T_h.fH_T_WB;
            float fFx = 1.0f;

            P2ResultsParameterConstructionElement ceResults = null;
            P2ResultsTransmissionAndSolar ceResultsforCeandZone = null;
            P2ResultsTransmissionAndSolar fsResultsforCeandZone = null;

            foreach (P0ConstructionElement currentCe in zone.ConstructionElements.Values)
            {
                ceResults = currentCe.ResultsParameter;
                ceResultsforCeandZone = currentCe.GetResultsForCe(zone.strObjectID);
                fFx = ceResults.fFx;
                
                if (ceResultsforCeandZone.enAdjacentToCaseHeating != AdjacentTo.HeatedZone)
                {
                    if ((currentCe.enumEnEV09ConstructionElementType != 0) && (currentCe.enumEnEV09ConstructionElementType != 5)) //Einstieg/Traufpunkt darf nicht berücksichtigt werden
                    {
                        fHT += ceResultsforCeandZone.Heating.fH_T_D;
                        fHT += fFx * ceResultsforCeandZone.Heating.fH_T_iu;
                        if (ceResultsforCeandZone.bUseValueOfDIN13370)
                        {
                            fHT += ceResultsforCeandZone.Heating.fH_T_s;
                        }
                        else
                        {
                            fHT += fFx * ceResultsforCeandZone.Heating.fH_T_s;
                        }
                        fA += currentCe.fA;
                    }
                    // Fenestration always applies Fx to fH_T_s.
                    foreach (P0FenestrationSystem fenestrationSystem in currentCe.FenestrationSystems)
                    {
                        fsResultsforCeandZone = fenestrationSystem.GetResultsForFs(zone.strObjectID);
                        if ((fenestrationSystem.enumEnEV09FenestrationSystemType != 0) && (fenestrationSystem.enumEnEV09FenestrationSystemType != 10))
                        {
                            fHT += fsResultsforCeandZone.Heating.fH_T_D;
                            fHT += fFx * fsResultsforCeandZone.Heating.fH_T_iu;
                            fHT += fFx * fsResultsforCeandZone.Heating.fH_T_s;
                            fA += fenestrationSystem.fA;
                        }

                    }
                }
            }
            zone.ResultsEnEV13.fA = fA;
            zone.ResultsEnEV13.fH_T = fHT;
            if (fA > 0.0001f)
            {
                zone.ResultsEnEV13.fH_T_strich = fHT / fA;
            }

            // Building sums are divided by area later.
            clDinNach.ResultsGEG20.NonResidential.fH_T_exist += fHT;
            clDinNach.ResultsGEG20.NonResidential.fA += fA;
        }

        /// <summary>
        /// Extension variant. It keeps two sums, the zone's own U values and reference U values,
        /// with the same exclusions. Element type 6 and fenestration type 11 use their own U as
        /// reference, and DIN13370 elements add fH_T_net to both sums.
        /// </summary>
        private void CurtainWallCalculation_Zone_Component_Residential_Extension(DIN18599Building clDinNach, P0Zone zone)
        {
            float fA = 0.0f;
            float fHT = zone.P2Results.H_T_h.fH_T_WB;
            float fHTRef = zone.P2Results.H_T_h.fH_T_WB;
            float fFx = 1.0f;
            float fU = 0.0f;
            float fUref = 0.0f;

            P2ResultsParameterConstructionElement ceResults = null;
            P2ResultsTransmissionAndSolar ceResultsforCeandZone = null;        
            P2ResultsParameterFenestrationSystem fsResults = null;
            P2ResultsTransmissionAndSolar fsResultsforCeandZone = null;
            
            foreach (P0ConstructionElement currentCe in zone.ConstructionElements.Values)
            {
                ceResults = currentCe.ResultsParameter;
                fFx = ceResults.fFx;
                ceResultsforCeandZone = currentCe.GetResultsForCe(zone.strObjectID);

                if (ceResultsforCeandZone.enAdjacentToCaseHeating != AdjacentTo.HeatedZone)
                {
                    if ((currentCe.enumEnEV09ConstructionElementType != 0) && (currentCe.enumEnEV09ConstructionElementType != 5))
                    {
                        fU = ceResults.fU;
                        fUref = ceResults.fU_Ref;
                        // Type 6 elements take their own U as reference.
                        if (currentCe.enumEnEV09ConstructionElementType == 6)
                            fUref = ceResults.fU;
                        
                        if (ceResultsforCeandZone.bUseValueOfDIN13370)
                        {                        
                            fHT += ceResultsforCeandZone.fH_T_net;
                            fHTRef += ceResultsforCeandZone.fH_T_net;
                        }
                        else
                        {
                            fHT += fFx * fU * currentCe.fA;
                            fHTRef += fFx * fUref * currentCe.fA;
                        }
                        fA += currentCe.fA;
                    }

                    foreach (P0FenestrationSystem fenestrationSystem in currentCe.FenestrationSystems)
                    {
                        fsResults = fenestrationSystem.ResultsParameter;
                        fsResultsforCeandZone = fenestrationSystem.GetResultsForFs(zone.strObjectID);
                        if ((fenestrationSystem.enumEnEV09FenestrationSystemType != 0) && (fenestrationSystem.enumEnEV09FenestrationSystemType != 10))
                        {
                            fU = fsResults.fU;
                            // Fenestration type 11 takes its own U as reference.
                            if (fenestrationSystem.enumEnEV09FenestrationSystemType == 11)
                                fUref = fsResults.fU;
                            else
                                fUref = fsResults.fU_Ref;
                            
                            fHT += fFx * fU * fenestrationSystem.fA;
                            fHTRef += fFx * fUref * fenestrationSystem.fA;
                            fA += fenestrationSystem.fA;
                        }
                    }
                }
            }

            // Zone per-area values only with positive area.
            if (fA > 0.0001f)
            {
                zone.ResultsEnEV13.fH_T = fHT / fA;
                zone.ResultsEnEV13.fH_T_Ref_KfW = fHTRef / fA;                
            }            

            // fH_T_max collects the reference sum here and is divided and scaled by the caller.
            clDinNach.ResultsGEG20.Residential.fH_T_exist += fHT;
            clDinNach.ResultsGEG20.Residential.fH_T_max += fHTRef;
            clDinNach.ResultsGEG20.Residential.fA += fA;
        }

        /// <summary>
        /// Reference H_T of a residential zone of the reference building, from reference U values.
        /// Type 6 elements use their own U, and type 7 elements use the reference U only for BEG.
        /// Fenestration uses the reference U except type 11. Area is not added to building sums.
        /// </summary>
        private void CurtainWallCalculation_Zone_Component_Residential_Reference(DIN18599Building clDinRef, P0Zone zone, bool bForBEG)
        {
            float fA = 0.0f;
            float fHTRef = zone.P2Results.H_T_h.fH_T_WB;
            float fFx = 1.0f;
            float fUref = 0.0f;
            P2ResultsParameterConstructionElement ceResults = null;
            P2ResultsTransmissionAndSolar ceResultsforCeandZone = null;
            P2ResultsParameterFenestrationSystem fsResults = null;
            
            foreach (P0ConstructionElement currentCe in zone.ConstructionElements.Values)
            {
                ceResults = currentCe.ResultsParameter;
                fFx = ceResults.fFx;
                ceResultsforCeandZone = currentCe.GetResultsForCe(zone.strObjectID);
                // Elements adjacent to a heated zone are skipped.
                if (ceResultsforCeandZone.enAdjacentToCaseHeating == AdjacentTo.HeatedZone) continue;

                if ((currentCe.enumEnEV09ConstructionElementType != 0) && (currentCe.enumEnEV09ConstructionElementType != 5))
                {
                    fUref = ceResults.fU_Ref;

                    //durchlüftete Konstruktion
                    if (currentCe.enumEnEV09ConstructionElementType == 6)
                        fUref = ceResults.fU;

                    // Type 7: reference U for BEG, own U otherwise.
                    if (currentCe.enumEnEV09ConstructionElementType == 7)
                    {
                        if (bForBEG)
                            fUref = ceResults.fU_Ref;
                        else
                            fUref = ceResults.fU;
                    }
                    
                    if (ceResultsforCeandZone.bUseValueOfDIN13370)
                    {
                        fHTRef += ceResultsforCeandZone.fH_T_net;
                    }
                    else
                    {
                        fHTRef += fFx * fUref * currentCe.fA;
                    }
                    fA += currentCe.fA;
                }

                // Fenestration is checked separately from the element exclusion.
                foreach (P0FenestrationSystem fenestrationSystem in currentCe.FenestrationSystems)
                {
                    fsResults = fenestrationSystem.ResultsParameter;
                    fenestrationSystem.GetResultsForFs(zone.strObjectID);
                    if ((fenestrationSystem.enumEnEV09FenestrationSystemType != 0) && (fenestrationSystem.enumEnEV09FenestrationSystemType != 10))
                    {
                        if (fenestrationSystem.enumEnEV09FenestrationSystemType == 11)
                            fUref = fsResults.fU;
                        else
                            fUref = fsResults.fU_Ref;

                        fHTRef += fFx * fUref * fenestrationSystem.fA;
                        fA += fenestrationSystem.fA;
                    }
                }                
            }
   
            // Zone per-area value only with positive area.
            if (fA > 0.0001f)
            {
                zone.ResultsEnEV13.fH_T_Ref_KfW = fHTRef / fA;                
            }
            
            // Added to the building sum, which the caller divides by the actual building's area.
            clDinRef.ResultsGEG20.Residential.fH_T_Ref_KfW += fHTRef;              
        }

        /// <summary>
        /// Reference H_T of a non-residential zone of the reference building: the same transmission
        /// parts as for the actual building, with Fx on fH_T_iu and fH_T_s, and no U replacement.
        /// </summary>
        private void CurtainWallCalculation_Zone_Component_NonReodential_Reference(DIN18599Building clDinRef, P0Zone zone, bool bForBEG)
        {
            float fA = 0.0f;
            float fHTRef = zone.P2Results.H_T_h.fH_T_WB;
            float fFx = 1.0f;
            P2ResultsParameterConstructionElement ceResults = null;
            P2ResultsTransmissionAndSolar ceResultsforCeandZone = null;
            P2ResultsTransmissionAndSolar fsResultsforCeandZone = null;

            foreach (P0ConstructionElement currentCe in zone.ConstructionElements.Values)
            {
                ceResults = currentCe.ResultsParameter;
                fFx = ceResults.fFx;
                ceResultsforCeandZone = currentCe.GetResultsForCe(zone.strObjectID);
                if (ceResultsforCeandZone.enAdjacentToCaseHeating == AdjacentTo.HeatedZone) continue;

                if ((currentCe.enumEnEV09ConstructionElementType != 0) && (currentCe.enumEnEV09ConstructionElementType != 5))
                {
                    // fH_T_s always gets Fx here.
                    fHTRef += ceResultsforCeandZone.Heating.fH_T_D;
                    fHTRef += fFx * ceResultsforCeandZone.Heating.fH_T_iu;
                    fHTRef += fFx * ceResultsforCeandZone.Heating.fH_T_s;
                    fA += currentCe.fA;
                }

                foreach (P0FenestrationSystem fenestrationSystem in currentCe.FenestrationSystems)
                {
                    fsResultsforCeandZone = fenestrationSystem.GetResultsForFs(zone.strObjectID);
                    if ((fenestrationSystem.enumEnEV09FenestrationSystemType != 0) && (fenestrationSystem.enumEnEV09FenestrationSystemType != 10))
                    {
                        fHTRef += fsResultsforCeandZone.Heating.fH_T_D;
                        fHTRef += fFx * fsResultsforCeandZone.Heating.fH_T_iu;
                        fHTRef += fFx * fsResultsforCeandZone.Heating.fH_T_s;
                        fA += fenestrationSystem.fA;
                    }
                }                
            } 
    
            // Zone per-area value only with positive area.
            if (fA > 0.0001f)
            {
                zone.ResultsEnEV13.fH_T_Ref_KfW = fHTRef / fA;                
            }
            
            // Added to the building sum, which the caller divides by the actual building's area.
            clDinRef.ResultsGEG20.NonResidential.fH_T_Ref_KfW += fHTRef;               
        }
    }
}
