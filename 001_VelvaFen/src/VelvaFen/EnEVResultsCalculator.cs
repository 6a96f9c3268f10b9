/*
 * Turns the per-zone energy and envelope results of an actual building and its reference building
 * into the figures of an EnEV compliance check. CalculateEnergyBalance walks the zones of the
 * actual building, then those of the reference building. Each zone goes to a residential or
 * non-residential routine that adds scaled primary energy into Q_p_exist or Q_p_max and, for the
 * reference, into the terms of the adjustment factor X; DoSummary then mirrors both sides into
 * each building's results. CalculateMeanUValues runs separately, summing area and transmission per
 * zone into mean U-value containers and H_T' figures, checking them against limits from
 * CreateMaxMeanUValueLimits and copying them to the reference building. Both entry points add onto
 * values already held in the ResultsEnEV13 objects.
 */
using static DIN18599DataModel.DIN18599Enumerations.P1Enums;
using static DIN18599DataModel.DIN18599Enumerations.P2Enums;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.P2HeatingCooling;
using BeldeRen;
using DIN18599DataModel.EnEV;
using DIN18599DataModel.DIN18599Utilities;

namespace VelvaFen
{
    /// <summary>
    /// Keeps no calculation state of its own. Every result is written into the building, zone and
    /// result objects handed in, mostly by adding to their current values, so the caller decides
    /// when those objects start from zero.
    /// </summary>
    internal class EnEVResultsCalculator
    {
        /// <summary>
        /// Gives access to theEvents, which is used only to report an oversized cooled service area
        /// during the non-residential energy balance. When theEvents is null that report is skipped
        /// and the calculation goes on unchanged.
        /// </summary>
        internal AdditionalInterfaces additionalInterfaces;

        /// <summary>
        /// Stores the passed interfaces as they are. aI must be non-null whenever a non-residential
        /// zone is booked with the bAddRiskOfShading_SolarGainsDhw_EnEV13_Paragraph71 flag and a
        /// cooled service area above 450.01, because theEvents is then read from it.
        /// </summary>
        internal EnEVResultsCalculator(AdditionalInterfaces aI)
        {
            additionalInterfaces = aI;
        }

        /// <summary>
        /// Runs the energy balance in a fixed order. The actual building's zones fill Q_p_exist and
        /// the per-source summaries, and production is split between the residential and
        /// non-residential parts. The reference building's zones then fill Q_p_max together with
        /// the sums for factor X, and DoSummary finally exchanges the results of both sides. Each
        /// zone must already carry computed PrimaryEnergy, FinalEnergy and NetEnergy values, since
        /// they are only read here.
        /// </summary>
        internal void CalculateEnergyBalance(DIN18599Building theBuilding, DIN18599Building theReferenceBuilding, bool bAddRiskOfShading, bool bAddRiskOfShading_SolarGainsDhw_EnEV13_Paragraph71, string strCalculationDoneAccordingTo, bool bIfNoCalculationWasDoneWithKWK)
        {
            // fTemp holds the conversion factor applied to the building's production; it is reused
            // for nothing else.
            float fTemp;
            // Share of residential primary energy in the sum of both parts, kept in the range 0 to
            // 1.
            float fPropOfResidential;
            foreach (P0Zone currentZone in theBuilding.Zones.Values)
            {
                // Zones without a user profile, zones excluded under Article 9 chapter 5 and zones
                // that are neither heated nor cooled add nothing to any total. The user-profile
                // test also guards the non-residential routine, which reads
                // UserProfile.strObjectID for reference zones.
                if (((P0Zone)currentZone).BoundaryCondition.UserProfile == null) continue;
                if (currentZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5) continue;
                if (currentZone.ResultsParameterZone.IsNeitherHeatedNorCooled) continue;
                
                // The zone's own flag picks the routine, so in a mixed building each zone feeds
                // either the residential or the non-residential part, while the building-wide
                // Q_p_exist receives both.
                if (currentZone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    
                    // Passing false for bIsReferenceBuilding keeps out the reference factors
                    // chosen from that argument and the halving of cooling, and leaves
                    // fQ_p_max_neu and fFactorX untouched. The zone's demand lands in the
                    // building's Q_p_exist and in NonResidential.Q_p_exist.
                    DoCalculationForNonResidentialBuilding(
                        theBuilding, false, theBuilding.ResultsEnEV13, theBuilding.ResultsEnEV13.Q_p_exist, theBuilding.ResultsEnEV13.NonResidential, theBuilding.ResultsEnEV13.NonResidential.Q_p_exist, 
                        currentZone, currentZone.PrimaryEnergy, currentZone.ResultsEnEV13, bAddRiskOfShading, bAddRiskOfShading_SolarGainsDhw_EnEV13_Paragraph71, bIfNoCalculationWasDoneWithKWK);


                    // Bedarfswerte nach Energieträgern aufsummieren.
                    DoSummaryOfEnergyByEnergySourceForNonResidential(theBuilding, currentZone, theBuilding.ResultsEnEV13.NonResidential);
                }
                else
                {
                    // The shading flag is handed to the residential routine, which reads it under
                    // the name bCalculationAccordingEnEV_Article9_Paragraph5. The residential
                    // routine takes no counterpart to
                    // bAddRiskOfShading_SolarGainsDhw_EnEV13_Paragraph71.
                    DoCalculationForResidentialBuilding(
                        theBuilding, false, theBuilding.ResultsEnEV13, theBuilding.ResultsEnEV13.Q_p_exist, theBuilding.ResultsEnEV13.Residential, theBuilding.ResultsEnEV13.Residential.Q_p_exist,
                        currentZone, currentZone.PrimaryEnergy, currentZone.ResultsEnEV13, bAddRiskOfShading, bIfNoCalculationWasDoneWithKWK);

                    // Bedarfswerte nach Energieträgern aufsummieren.
                    DoSummaryOfEnergyByEnergySourceForResidential(theBuilding, currentZone, theBuilding.ResultsEnEV13.Residential);


                }


            }

            // Production is rated with the conversion factor of the building's electrical energy
            // source. When that source has no entry in the final energy table the factor stays 1,
            // e.g. Q_prod_x 1000 gives fProd 1000, while an entry with factor 1.8 gives 1800.
            fTemp = 1;
            // The lookup key is the object ID of the electrical energy source stored in the
            // building's result parameters.
            if (theBuilding.FinalEnergy.FinalEnergyByEnergySource.ContainsKey(
                theBuilding.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy.strObjectID))
            {
                fTemp = ((P1FinalEnergyValues)theBuilding.FinalEnergy.FinalEnergyByEnergySource[
                    theBuilding.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy.strObjectID]).fConversionFactor;
            }
            // This assignment replaces the building-wide fProd that the zone routines set while
            // the loop ran.
            theBuilding.ResultsEnEV13.Q_p_exist.fProd = theBuilding.FinalEnergy.TotalFinalEnergy.Q_f.Q_prod_x.fValue * fTemp;
            // The two part totals are added up here because their fValue is read next to work out
            // the residential share of production.
            theBuilding.ResultsEnEV13.NonResidential.Q_p_exist.AddUp();
            theBuilding.ResultsEnEV13.Residential.Q_p_exist.AddUp();


            // Starts at 0, so when the combined primary energy of both parts is 0.1 or less all
            // production is booked to the non-residential part.
            fPropOfResidential = 0;
            if ((theBuilding.ResultsEnEV13.Residential.Q_p_exist.fValue + theBuilding.ResultsEnEV13.NonResidential.Q_p_exist.fValue) > 0.1)
            {
                // Residential share of the summed primary energy, e.g. 300 residential and 700
                // non-residential give 0.3.
                fPropOfResidential = theBuilding.ResultsEnEV13.Residential.Q_p_exist.fValue / (theBuilding.ResultsEnEV13.Residential.Q_p_exist.fValue + theBuilding.ResultsEnEV13.NonResidential.Q_p_exist.fValue);
                // A share above 0.99991 snaps to 1 and one below 0.001 to 0, so a building that is
                // almost purely one kind gets all production on that side.
                if (fPropOfResidential > 0.99991f) fPropOfResidential = 1;
                if (fPropOfResidential < 0.001f) fPropOfResidential = 0;
            }             
            // Final-energy production and rated production are split with the same share, e.g. a
            // share of 0.3 books 70 % of Q_prod_x and of fProd to the non-residential side.
            theBuilding.ResultsEnEV13.NonResidential.FinalEnergy_Exist.fQ_prod_x = theBuilding.FinalEnergy.TotalFinalEnergy.Q_f.Q_prod_x.fValue * (1 - fPropOfResidential);
            theBuilding.ResultsEnEV13.NonResidential.Q_p_exist.fProd = theBuilding.ResultsEnEV13.Q_p_exist.fProd * (1 - fPropOfResidential);

            // On the residential side the share is assigned to Qf_tot.fQ_prod_x, replacing the
            // per-source production that DoSummaryOfEnergyByEnergySourceForResidential added there
            // during the zone loop.
            theBuilding.ResultsEnEV13.Residential.Qf_tot.fQ_prod_x = theBuilding.FinalEnergy.TotalFinalEnergy.Q_f.Q_prod_x.fValue * fPropOfResidential;
            theBuilding.ResultsEnEV13.Residential.Q_p_exist.fProd = theBuilding.ResultsEnEV13.Q_p_exist.fProd * fPropOfResidential;

            // After the fProd and fQ_prod_x fields changed, each affected total is added up again
            // so its fValue includes the new production terms.
            theBuilding.ResultsEnEV13.Q_p_exist.AddUp();
            theBuilding.ResultsEnEV13.Residential.Qf_tot.AddUp();
            theBuilding.ResultsEnEV13.NonResidential.Q_p_exist.AddUp();
            theBuilding.ResultsEnEV13.Residential.Q_p_exist.AddUp();
            theBuilding.ResultsEnEV13.NonResidential.FinalEnergy_Exist.AddUp();



            // Nun für das Referenz-Gebäude.
            foreach (P0Zone currentZone in theReferenceBuilding.Zones.Values)
            {
                // The reference zones pass the same three filters as the actual zones.
                if (((P0Zone)currentZone).BoundaryCondition.UserProfile == null) continue;
                if (currentZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5) continue;
                if (currentZone.ResultsParameterZone.IsNeitherHeatedNorCooled) continue;
                
                // Non-residential reference zones get both the scaled balance and a per-source
                // summary into the _Reference fields. Residential reference zones get only the
                // balance; the reference side's residential per-source final energy is later
                // copied from the actual building by DoSummary.
                if (currentZone.ResultsParameterZone.bIsNonResidentialZone)
                {

                    // Passing true switches on the reference factors and makes each zone add its
                    // fFactorProd-weighted sum to fQ_p_max_neu, and also to fFactorX for
                    // qualifying hall zones. The scaled demand goes into Q_p_max instead of
                    // Q_p_exist.
                    DoCalculationForNonResidentialBuilding(
                        theReferenceBuilding, true, theReferenceBuilding.ResultsEnEV13, theReferenceBuilding.ResultsEnEV13.Q_p_max, theReferenceBuilding.ResultsEnEV13.NonResidential, theReferenceBuilding.ResultsEnEV13.NonResidential.Q_p_max,
                        currentZone, currentZone.PrimaryEnergy, currentZone.ResultsEnEV13, bAddRiskOfShading, bAddRiskOfShading_SolarGainsDhw_EnEV13_Paragraph71, bIfNoCalculationWasDoneWithKWK);



                    // Bedarfswerte des Referenz-Gebäudes nach Energieträgern aufsummieren.
                    DoSummaryOfEnergyByEnergySourceForNonResidentialReference(theReferenceBuilding, currentZone, theReferenceBuilding.ResultsEnEV13.NonResidential);
                }
                else
                {
                    // Wohngebäude.
                    DoCalculationForResidentialBuilding(
                        theReferenceBuilding, true, theReferenceBuilding.ResultsEnEV13, theReferenceBuilding.ResultsEnEV13.Q_p_max, theReferenceBuilding.ResultsEnEV13.Residential, theReferenceBuilding.ResultsEnEV13.Residential.Q_p_max,
                        currentZone, currentZone.PrimaryEnergy, currentZone.ResultsEnEV13, bAddRiskOfShading, bIfNoCalculationWasDoneWithKWK);

                }
            }

            // Nun sind die Bedarfswerte vollständig (monatsbezogen). Daraus Werte bestimmen.
            theReferenceBuilding.ResultsEnEV13.Q_p_max.AddUp();
            // The building-wide and both part totals of Q_p_max are completed before factor X is
            // formed and before DoSummary copies them.
            theReferenceBuilding.ResultsEnEV13.NonResidential.Q_p_max.AddUp();
            theReferenceBuilding.ResultsEnEV13.Residential.Q_p_max.AddUp();


            // Anpassungsfaktor X ausrechnen
            if (theReferenceBuilding.ResultsEnEV13.fQ_p_max_neu > 0.1 && theReferenceBuilding.ResultsEnEV13.fFactorX > 0.1)
            {
                // Faktor X
                theReferenceBuilding.ResultsEnEV13.fFactorX = theReferenceBuilding.ResultsEnEV13.fFactorX / theReferenceBuilding.ResultsEnEV13.fQ_p_max_neu;
                // Until here fFactorX held the summed contribution of the hall zones, and it has
                // just been divided by the whole fQ_p_max_neu, e.g. 2000 / 8000 = 0.25. Ratios
                // below 0.001 become 0 and ratios above 1 are capped at 1.
                if (theReferenceBuilding.ResultsEnEV13.fFactorX < 0.001) theReferenceBuilding.ResultsEnEV13.fFactorX = 0;
                if (theReferenceBuilding.ResultsEnEV13.fFactorX > 1) theReferenceBuilding.ResultsEnEV13.fFactorX = 1;
            }
            else
            {
                // When fQ_p_max_neu or the hall sum is 0.1 or less, for instance with no
                // qualifying hall zone at all, X is 0 rather than a ratio of near-zero numbers.
                theReferenceBuilding.ResultsEnEV13.fFactorX = 0;
            }

            // Same ratio, clamping and fallback for the non-residential part, which receives the
            // same per-zone contributions as the building-wide sums.
            if (theReferenceBuilding.ResultsEnEV13.NonResidential.fQ_p_max_neu > 0.1 && theReferenceBuilding.ResultsEnEV13.NonResidential.fFactorX > 0.1)
            {
                // Faktor X
                theReferenceBuilding.ResultsEnEV13.NonResidential.fFactorX = theReferenceBuilding.ResultsEnEV13.NonResidential.fFactorX / theReferenceBuilding.ResultsEnEV13.NonResidential.fQ_p_max_neu;
                if (theReferenceBuilding.ResultsEnEV13.NonResidential.fFactorX < 0.001) theReferenceBuilding.ResultsEnEV13.NonResidential.fFactorX = 0;
                if (theReferenceBuilding.ResultsEnEV13.NonResidential.fFactorX > 1) theReferenceBuilding.ResultsEnEV13.NonResidential.fFactorX = 1;
            }
            else
            {
                theReferenceBuilding.ResultsEnEV13.NonResidential.fFactorX = 0;
            }


            // Called last because it copies Q_p_exist from the actual results to the reference
            // results, and Q_p_max, factor X and fQ_p_max_neu from the reference results to the
            // actual ones. All of these are complete only now.
            DoSummary(theBuilding.ResultsEnEV13, theReferenceBuilding.ResultsEnEV13, theBuilding.ResultsEnEV13.Residential, theReferenceBuilding.ResultsEnEV13.Residential, theBuilding.ResultsEnEV13.NonResidential, theReferenceBuilding.ResultsEnEV13.NonResidential);



            
        }


        /// <summary>
        /// Books one non-residential zone. Each enabled end use is read from
        /// theBuildingEnergyDemand, multiplied by fFactorHeating, stored in the zone's Q_p_zone and
        /// added to both running totals. A parallel sum weighted with fFactorProd is built in
        /// fValueForQ_p_max_neu. For the reference building that parallel sum feeds fQ_p_max_neu
        /// and, for hall zones, fFactorX, which CalculateEnergyBalance later turns into a ratio.
        /// </summary>
        private void DoCalculationForNonResidentialBuilding(
            DIN18599Building theBuilding, bool bIsReferenceBuilding, ResultsEnEV09Building theResults, ResultsEnEVPrimaryEnergy theEnergyValues_Q_p_max_or_Q_p_ex, ResultsEnev09BuildingNonResidential theResultsNonRes, ResultsEnEVPrimaryEnergy theEnergyValues_Q_p_NonRes_max_or_Q_p_ex,
            P0Zone theZone, P1EnergySummary theBuildingEnergyDemand, ResultsEnEV09Zone theZoneResults, bool bAddRiskofShading, bool bAddRiskOfShading_SolarGainsDhw_EnEV13_Paragraph71, bool bIfNoCalculationWasDoneWithKWK)
        {
            // fValue carries the fFactorHeating-weighted figure of the end use currently being
            // booked and is overwritten step by step.
            float fValue;
            // Running fFactorProd-weighted sum over all end uses of this zone; it only reaches the
            // results for the reference building.
            float fValueForQ_p_max_neu;
            float fFactor;
            bool bIncreaseFactor;
            // fFactorHeating weights every stored figure of this zone, and fFactorProd weights the
            // parallel sum; both start at 1 and are only changed by the rules below.
            float fFactorHeating;
            float fFactorProd;

            fValue = 0;
            fValueForQ_p_max_neu = 0;
            // fFactor scales only cooling and stays 1 unless a reference zone has one of the
            // profiles listed in the switch below.
            fFactor = 1;
            // Set for reference zones flagged IsZoneHigherThan4mAndHasDecentralHallHeating; it
            // decides whether this zone's weighted sum also counts towards fFactorX.
            bIncreaseFactor = false;
            fFactorHeating = 1;
            fFactorProd = 1;

            // This test reads the building's own IsReferenceBuilding property rather than the
            // bIsReferenceBuilding argument. When both it and the paragraph-71 flag hold, both
            // factors start at 0.9 and the later factors multiply onto that.
            if (bAddRiskOfShading_SolarGainsDhw_EnEV13_Paragraph71 && theBuilding.IsReferenceBuilding)
            {
                fFactorHeating = 0.9F;
                fFactorProd = 0.9F;
            }


            if (bIsReferenceBuilding)
            {
                // Under EnEV13 only the heating factor changes: with shading set and the KWK flag
                // false it becomes 1.4 times its start, e.g. 0.9 × 1.4 = 1.26 when the 0.9 start
                // applies, while fFactorProd keeps its start value.
                if (theBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "EnEV13")
                {
                    if (bAddRiskofShading && !bIfNoCalculationWasDoneWithKWK)
                    {
                        fFactorHeating = fFactorHeating * 1.4F;
                    }
                }
                else if (!bIfNoCalculationWasDoneWithKWK)
                {
                    // For other rule sets with the KWK flag false and shading set, heating is
                    // raised by 1.4. A hall zone keeps fFactorProd and is marked for factor X, and
                    // any other zone has fFactorProd cut to 0.75 of its start. With the KWK flag
                    // set neither factor changes here.
                    if (bAddRiskofShading)
                    {
                        fFactorHeating = fFactorHeating * 1.4F;
                        if (theZone.ResultsParameterZone.IsZoneHigherThan4mAndHasDecentralHallHeating)
                        {
                            bIncreaseFactor = true;
                        }
                        else
                        {
                            fFactorProd = fFactorProd * 0.75F;
                        }
                    }
                    else
                    {
                        // Without shading both factors are scaled by 0.75, unless the building is
                        // an extension under Article 9 chapter 5 or the zone is a hall zone.
                        // Either of those keeps both factors at their start value, and a hall zone
                        // is also marked for factor X.
                        float fTempHeating;
                        float fTempProd;
                        fTempHeating = 0.75F;
                        fTempProd = 0.75F;
                        if (theBuilding.InputEnEV.bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5)
                        {
                            fTempHeating = 1F;
                            fTempProd = 1F;
                        }
                        if (theZone.ResultsParameterZone.IsZoneHigherThan4mAndHasDecentralHallHeating)
                        {
                            fTempHeating = 1F;
                            fTempProd = 1F;
                            bIncreaseFactor = true;
                        }
                        fFactorHeating = fFactorHeating * fTempHeating;
                        fFactorProd = fFactorProd * fTempProd;
                    }
                }


                // Für diese Nutzungsprofile wird der Kühlbedarf halbiert.
                switch (theZone.BoundaryCondition.UserProfile.strObjectID)
                {
                    // Only these profile IDs halve cooling, and only for the reference building
                    // because the switch sits inside the bIsReferenceBuilding block. A reference
                    // zone with any other profile keeps fFactor at 1, e.g. cooling 4000 with
                    // fFactorHeating 1 is stored as 2000 for u02_office_small and as 4000
                    // otherwise.
                    case "u01_Single_Office":
                    case "u02_office_small":
                    case "u03_office_big":
                    case "u08_classroom_school":
                    case "u10_bed_room":
                    case "u16_toilet_sanitary_facilities":
                    case "u17_miscellaneous_lounge":
                    case "u18_auxiliary_spaces":
                    case "u19_circulation_area":
                    case "u20_storage_plant_archive":
                    case "u31_sports_hall":
                        fFactor = 0.50F;
                        break;
                }
            }


            // CalculateEnergyBalance already drops zones that are neither heated nor cooled, so
            // this test passes for every zone it sends here. Net floor area and volume are added
            // both to the part totals and to the building totals.
            if (theZone.ResultsParameterZone.IsNeitherHeatedNorCooled == false)
            {
                theResultsNonRes.fA_NGF = theResultsNonRes.fA_NGF + theZone.ResultsParameterZone.fA_NGF;
                theResults.fA_NGF = theResults.fA_NGF + theZone.ResultsParameterZone.fA_NGF;
                theResultsNonRes.fV_e = theResultsNonRes.fV_e + theZone.Geometry.fV_e;
                theResults.fV_e_NonRes = theResults.fV_e_NonRes + theZone.Geometry.fV_e; 
            }


            // Werte 1. Heizen
            if (theZone.ResultsEnEV13.bConsiderHeating)
            {
                // The same demand enters twice with different weights, e.g. heating 10000 with
                // fFactorProd 0.75 adds 7500 to the weighted sum, while 14000 is stored with
                // fFactorHeating 1.4.
                fValueForQ_p_max_neu = fValueForQ_p_max_neu + theBuildingEnergyDemand.GetTotalHeating() * fFactorProd;
                fValue = theBuildingEnergyDemand.GetTotalHeating() * fFactorHeating;

                // The zone figure is assigned, so a repeated call for the same zone replaces it,
                // whereas the building and part totals accumulate over all zones.
                theZoneResults.Q_p_zone.fHeating = fValue;
                theEnergyValues_Q_p_max_or_Q_p_ex.fHeating = theEnergyValues_Q_p_max_or_Q_p_ex.fHeating + fValue;
                theEnergyValues_Q_p_NonRes_max_or_Q_p_ex.fHeating = theEnergyValues_Q_p_NonRes_max_or_Q_p_ex.fHeating + fValue;
            }

            // Werte 2. Kühlen
            fValue = 0;
            // Humidification only counts when cooling is also considered; a zone with steam but no
            // cooling adds neither.
            if (theZone.ResultsEnEV13.bConsiderCooling && theZone.ResultsEnEV13.bConsiderSteam)
            {
                // The cooling figure is written even when the zone does not consider cooling, then
                // as 0. Only the halving fFactor applies to cooling; humidification is never halved.
                fValueForQ_p_max_neu = fValueForQ_p_max_neu + theBuildingEnergyDemand.GetTotalJustCooling() * fFactorProd * fFactor + theBuildingEnergyDemand.GetTotalJustHumidification() * fFactorProd;
                fValue = theBuildingEnergyDemand.GetTotalJustCooling() * fFactorHeating * fFactor + theBuildingEnergyDemand.GetTotalJustHumidification() * fFactorHeating;
            }
            else if (theZone.ResultsEnEV13.bConsiderCooling)
            {
                // Cooling alone, with the profile halving applied to both weighted forms, e.g.
                // 4000 × 1 × 0.5 = 2000.
                fValueForQ_p_max_neu = fValueForQ_p_max_neu + theBuildingEnergyDemand.GetTotalJustCooling() * fFactorProd * fFactor;
                fValue = theBuildingEnergyDemand.GetTotalJustCooling() * fFactorHeating * fFactor;
            }


            // With this flag the stored cooling becomes an area-based value, e.g. 200 m² × 50 ×
            // fFactorHeating 1 = 10000, and the demand-based cooling computed above is dropped
            // from fValue. The fFactorProd-weighted sum keeps that demand-based cooling and adds
            // the area term on top. The area is a building input, so every non-residential zone
            // adds the same area term.
            if (bAddRiskOfShading_SolarGainsDhw_EnEV13_Paragraph71)
            {
                // Gekühlte Dienstleistungsfläche mit 50 je m² ansetzen.
                fValue = 0;
                if (theBuilding.InputEnEV.fAreaOfCooledServiceArea > 0.0001F)
                {
                    
                    // An area above 450.01 only raises an error event for the building through
                    // theEvents, when present, and the calculation carries on with the full area.
                    if (theBuilding.InputEnEV.fAreaOfCooledServiceArea > 450.01F && additionalInterfaces.theEvents != null)
                    {
                        additionalInterfaces.theEvents.TriggerError(theBuilding.strObjectID, (short)44, "EnEV_Error_0006", "", true);
                    }
                    fValueForQ_p_max_neu = fValueForQ_p_max_neu + theBuilding.InputEnEV.fAreaOfCooledServiceArea * 50 * fFactorProd;
                    fValue = fValue + theBuilding.InputEnEV.fAreaOfCooledServiceArea * 50 * fFactorHeating;
                }
            }

            // Written whichever branch produced fValue, and added to the Q_p totals even when it
            // is 0.
            theZoneResults.Q_p_zone.fCooling = fValue;
            theEnergyValues_Q_p_max_or_Q_p_ex.fCooling = theEnergyValues_Q_p_max_or_Q_p_ex.fCooling + fValue;
            theEnergyValues_Q_p_NonRes_max_or_Q_p_ex.fCooling = theEnergyValues_Q_p_NonRes_max_or_Q_p_ex.fCooling + fValue;



            // Werte 3. Warmwasser

            if (theZone.ResultsEnEV13.bConsiderDHW | bAddRiskOfShading_SolarGainsDhw_EnEV13_Paragraph71)
            {
                // Hot water counts when the zone considers it or when the paragraph-71 flag is
                // set. The single | evaluates both operands, which changes nothing here because
                // both are plain field reads.
                fValueForQ_p_max_neu = fValueForQ_p_max_neu + theBuildingEnergyDemand.GetTotalDHW() * fFactorProd;
                fValue = theBuildingEnergyDemand.GetTotalDHW() * fFactorHeating;

                theZoneResults.Q_p_zone.fDHW = fValue;
                theEnergyValues_Q_p_max_or_Q_p_ex.fDHW = theEnergyValues_Q_p_max_or_Q_p_ex.fDHW + fValue;
                theEnergyValues_Q_p_NonRes_max_or_Q_p_ex.fDHW = theEnergyValues_Q_p_NonRes_max_or_Q_p_ex.fDHW + fValue;
            }

            // Werte 4. Beleuchtung

            if (theZone.ResultsEnEV13.bConsiderLigthing)
            {
                // Lighting appears only in the non-residential balance; the residential routine
                // has no lighting step.
                fValueForQ_p_max_neu = fValueForQ_p_max_neu + theBuildingEnergyDemand.GetTotalLighting() * fFactorProd;
                fValue = theBuildingEnergyDemand.GetTotalLighting() * fFactorHeating;

                theZoneResults.Q_p_zone.fLighting = fValue;
                theEnergyValues_Q_p_max_or_Q_p_ex.fLighting = theEnergyValues_Q_p_max_or_Q_p_ex.fLighting + fValue;
                theEnergyValues_Q_p_NonRes_max_or_Q_p_ex.fLighting = theEnergyValues_Q_p_NonRes_max_or_Q_p_ex.fLighting + fValue;
            }

            // Werte 5. Luft

            if (theZone.ResultsEnEV13.bConsiderAuxVentilation)
            {
                // Ventilation follows the same pattern: fFactorProd for the weighted sum,
                // fFactorHeating for the stored value.
                fValueForQ_p_max_neu = fValueForQ_p_max_neu + theBuildingEnergyDemand.GetTotalVentilation() * fFactorProd;
                fValue = theBuildingEnergyDemand.GetTotalVentilation() * fFactorHeating;

                theZoneResults.Q_p_zone.fVentilation = fValue;
                theEnergyValues_Q_p_max_or_Q_p_ex.fVentilation = theEnergyValues_Q_p_max_or_Q_p_ex.fVentilation + fValue;
                theEnergyValues_Q_p_NonRes_max_or_Q_p_ex.fVentilation = theEnergyValues_Q_p_NonRes_max_or_Q_p_ex.fVentilation + fValue;
            }

            // Endenergiezufuhr des Gebäudes
            fValueForQ_p_max_neu = fValueForQ_p_max_neu - theBuilding.PrimaryEnergy.Q_p.Q_x.fValue * fFactorProd;
            // Q_x is read from the building rather than the zone, so it is the same figure in
            // every zone call.
            fValue = theBuilding.PrimaryEnergy.Q_p.Q_x.fValue * fFactorHeating;

            theEnergyValues_Q_p_max_or_Q_p_ex.fProd = fValue;
            theEnergyValues_Q_p_NonRes_max_or_Q_p_ex.fProd = fValue;

            // Jetzt noch die Überschüsse (negatives Vorzeichen) berücksichtigen
            fValueForQ_p_max_neu = fValueForQ_p_max_neu + theBuildingEnergyDemand.Prod.fValue * fFactorProd;
            // The zone's own Prod enters the zone figure and both totals with the same two weights
            // as the demands.
            fValue = theBuildingEnergyDemand.Prod.fValue * fFactorHeating;

            theZoneResults.Q_p_zone.fProd = fValue;
            theEnergyValues_Q_p_max_or_Q_p_ex.fProd = theEnergyValues_Q_p_max_or_Q_p_ex.fProd + fValue;
            theEnergyValues_Q_p_NonRes_max_or_Q_p_ex.fProd = theEnergyValues_Q_p_NonRes_max_or_Q_p_ex.fProd + fValue;

            // Completes the zone's Q_p_zone only after every end use and fProd has been set.
            theZoneResults.Q_p_zone.AddUp();

            // Hall zones add their weighted sum to fFactorX as well as to fQ_p_max_neu, so X ends
            // up as the hall share of the whole, e.g. 2000 of 8000 gives 0.25.
            if (bIsReferenceBuilding && bIncreaseFactor)
            {
                theResults.fFactorX = theResults.fFactorX + fValueForQ_p_max_neu;
                theResultsNonRes.fFactorX = theResultsNonRes.fFactorX + fValueForQ_p_max_neu;
            }

            // Only the reference building builds the denominator of X; for the actual building
            // fValueForQ_p_max_neu is computed and then discarded.
            if (bIsReferenceBuilding)
            {
                theResults.fQ_p_max_neu = theResults.fQ_p_max_neu + fValueForQ_p_max_neu;
                theResultsNonRes.fQ_p_max_neu = theResultsNonRes.fQ_p_max_neu + fValueForQ_p_max_neu;
            }
        }


        /// <summary>
        /// Adds one actual-building zone to the non-residential _Exist summaries: net energy by end
        /// use, final energy per energy source and in total, and primary energy by end use. Final
        /// energy is gathered only from energy sources of type FuelUsingBoiler, each converted with
        /// its own factor, while net and primary energy are taken from the zone as a whole.
        /// </summary>
        private void DoSummaryOfEnergyByEnergySourceForNonResidential(DIN18599Building theBuilding, P0Zone theZone, ResultsEnev09BuildingNonResidential theResultsNonRes)
        {
            // Nur Nichtwohngebäude-Zonen betrachten
            if (theZone.ResultsParameterZone.bIsNonResidentialZone == false)
            {
                // Residential zones return without changing anything; CalculateEnergyBalance
                // already sends only non-residential zones.
                return;
            }

            // theSummaryOfEnergy is reused in turn for the net, final and primary energy summaries
            // of the non-residential part.
            ResultsEnEVEnergySummary theSummaryOfEnergy;

            theSummaryOfEnergy = theResultsNonRes.NetEnergy_Exist;
            // Net energy totals take the zone total and four end uses; no ventilation figure is
            // added here.
            theSummaryOfEnergy.fValue = theSummaryOfEnergy.fValue + theZone.NetEnergy.fValue;

            theResultsNonRes.NetEnergy_Exist.fHeating = theResultsNonRes.NetEnergy_Exist.fHeating + theZone.NetEnergy.Heating.fValue;
            theResultsNonRes.NetEnergy_Exist.fDHW = theResultsNonRes.NetEnergy_Exist.fDHW + theZone.NetEnergy.DHW.fValue;
            theResultsNonRes.NetEnergy_Exist.fLighting = theResultsNonRes.NetEnergy_Exist.fLighting + theZone.NetEnergy.Lighting.fValue;
            theResultsNonRes.NetEnergy_Exist.fCooling = theResultsNonRes.NetEnergy_Exist.fCooling + theZone.NetEnergy.Cooling.fValue;

            ResultsEnEVEnergySummaryFinalEnergy theSummaryOfEnergyByEnergySource;
            // Both branches inside the loop set the factor for each source before it is used.
            float fConversionFactor = 1;
            foreach (P1EnergySummary currentEnergyDemandByEnergySource in theZone.FinalEnergy.FinalEnergyByEnergySource.Values)
            {
                // Only sources of type FuelUsingBoiler reach the per-source table and
                // FinalEnergy_Exist. Sources of any other type are left out of both final-energy
                // figures while still counting in primary energy below.
                if (currentEnergyDemandByEnergySource.enTypeOfEnergySource == TypeOfEnergySource.FuelUsingBoiler)
                {
                    // Wenn der Endenergiebedarf in der P1-Berechnung auf Heizwert bezogen wird (unterer Heizwert)
                    // liegt der Faktor "ff_HS_HI" bei 1,10 und der saldierte Endenergiebedarf (der auf Heizwert bezogen wird)
                    // muss somit durch 1,1 dividiert werden. Der Endenergiebedarf wird somit ebenfalls auf Heizwert bezogen 
                    // obwohl der oben eingestellte Systemparameter "Energiebilanzierung auf unteren Heizwert" nicht aktiviert wird.
                    if (theZone.FinalEnergy.bShowFinalEnergyBasedOnLowerCalorficValue == false && currentEnergyDemandByEnergySource.ff_HS_HI > 0.01)
                    {
                        // Divides out ff_HS_HI when the zone does not already show lower-calorific
                        // values, e.g. ff_HS_HI 1.11 gives about 0.9009 and turns 1000 into about
                        // 900.9. The > 0.01 test keeps a zero or tiny ratio from producing a huge
                        // or infinite factor.
                        fConversionFactor = 1 / currentEnergyDemandByEnergySource.ff_HS_HI;
                    }
                    else
                    {
                        // Nichts tun: Der Endenergiebedarf wird auf den "oberen Heizwert" bezogen.
                        fConversionFactor = 1;
                    }


                    // Looks up or creates the entry for this source ID, so several zones using the
                    // same source add into one summary.
                    theSummaryOfEnergyByEnergySource = GetSummaryOfEnergyByEnergySourceForNonResidential(theResultsNonRes, theResultsNonRes.htFinalEnergyByEnergySource_Exist, currentEnergyDemandByEnergySource);
                    // null arises only when the table already holds something under that ID that
                    // is not a ResultsEnEVEnergySummaryFinalEnergy. The source is then skipped
                    // entirely, including the FinalEnergy_Exist totals.
                    if (theSummaryOfEnergyByEnergySource != null)
                    {
                        // Dieses Feld ist ein 12-Monatsfeld fMonthlyValues[12]
                        for (int iPos = 0; iPos < 12; iPos++)
                        {
                            // Months run 0 to 11. The cooling column includes humidification, and
                            // every column gets the same conversion factor.
                            theSummaryOfEnergyByEnergySource.Heating[iPos] = theSummaryOfEnergyByEnergySource.Heating[iPos] + currentEnergyDemandByEnergySource.GetTotalHeatingPerMonth(iPos) * fConversionFactor;
                            theSummaryOfEnergyByEnergySource.DHW[iPos] = theSummaryOfEnergyByEnergySource.DHW[iPos] + currentEnergyDemandByEnergySource.GetTotalDHWPerMonth(iPos) * fConversionFactor;
                            theSummaryOfEnergyByEnergySource.Lighting[iPos] = theSummaryOfEnergyByEnergySource.Lighting[iPos] + currentEnergyDemandByEnergySource.GetTotalLightingPerMonth(iPos) * fConversionFactor;
                            theSummaryOfEnergyByEnergySource.Ventilation[iPos] = theSummaryOfEnergyByEnergySource.Ventilation[iPos] + currentEnergyDemandByEnergySource.GetTotalVentilationPerMonth(iPos) * fConversionFactor;
                            theSummaryOfEnergyByEnergySource.Cooling[iPos] = theSummaryOfEnergyByEnergySource.Cooling[iPos] + currentEnergyDemandByEnergySource.GetTotalCoolingIncludingHumidificationPerMonth(iPos) * fConversionFactor;
                            theSummaryOfEnergyByEnergySource.fQ_prod_x[iPos] = theSummaryOfEnergyByEnergySource.fQ_prod_x[iPos] + currentEnergyDemandByEnergySource.GetTotalProdPerMonth(iPos) * fConversionFactor;
                        }
                        // Called once per source, after all twelve months have been added.
                        theSummaryOfEnergyByEnergySource.AddUp();

                        // Annual totals add the auxiliary energy of each end use to its main
                        // figure, e.g. heating 900 plus auxiliary 50 at factor 0.9 adds 855.
                        theSummaryOfEnergy = theResultsNonRes.FinalEnergy_Exist;
                        theSummaryOfEnergy.fValue = theSummaryOfEnergy.fValue + currentEnergyDemandByEnergySource.fValue * fConversionFactor;
                        theResultsNonRes.FinalEnergy_Exist.fHeating = theResultsNonRes.FinalEnergy_Exist.fHeating + (currentEnergyDemandByEnergySource.Heating.fValue + currentEnergyDemandByEnergySource.Aux.Heating.fValue) * fConversionFactor;
                        theResultsNonRes.FinalEnergy_Exist.fDHW = theResultsNonRes.FinalEnergy_Exist.fDHW + (currentEnergyDemandByEnergySource.DHW.fValue + currentEnergyDemandByEnergySource.Aux.DHW.fValue) * fConversionFactor;
                        theResultsNonRes.FinalEnergy_Exist.fLighting = theResultsNonRes.FinalEnergy_Exist.fLighting + (currentEnergyDemandByEnergySource.Lighting.fValue + currentEnergyDemandByEnergySource.Aux.Lighting.fValue) * fConversionFactor;
                        theResultsNonRes.FinalEnergy_Exist.fVentilation = theResultsNonRes.FinalEnergy_Exist.fVentilation + (currentEnergyDemandByEnergySource.Ventilation.fValue + currentEnergyDemandByEnergySource.Aux.Ventilation.fValue) * fConversionFactor;
                        theResultsNonRes.FinalEnergy_Exist.fCooling = theResultsNonRes.FinalEnergy_Exist.fCooling + (currentEnergyDemandByEnergySource.Cooling.fValue + currentEnergyDemandByEnergySource.Aux.Cooling.fValue) * fConversionFactor;
                    }
                }
            }

            // Primary energy is taken from the zone as a whole, without conversion and regardless
            // of source type, so it also covers the sources skipped above.
            theSummaryOfEnergy = theResultsNonRes.PrimaryEnergy_Exist;
            theSummaryOfEnergy.fValue = theSummaryOfEnergy.fValue + theZone.PrimaryEnergy.fValue;
            theResultsNonRes.PrimaryEnergy_Exist.fHeating = theResultsNonRes.PrimaryEnergy_Exist.fHeating + theZone.PrimaryEnergy.GetTotalHeating();
            theResultsNonRes.PrimaryEnergy_Exist.fDHW = theResultsNonRes.PrimaryEnergy_Exist.fDHW + theZone.PrimaryEnergy.GetTotalDHW();
            theResultsNonRes.PrimaryEnergy_Exist.fLighting = theResultsNonRes.PrimaryEnergy_Exist.fLighting + theZone.PrimaryEnergy.GetTotalLighting();
            theResultsNonRes.PrimaryEnergy_Exist.fVentilation = theResultsNonRes.PrimaryEnergy_Exist.fVentilation + theZone.PrimaryEnergy.GetTotalVentilation();
            theResultsNonRes.PrimaryEnergy_Exist.fCooling = theResultsNonRes.PrimaryEnergy_Exist.fCooling + theZone.PrimaryEnergy.GetTotalCoolingIncludingHumidification();
            theResultsNonRes.PrimaryEnergy_Exist.fQ_prod_x = theResultsNonRes.PrimaryEnergy_Exist.fQ_prod_x + theZone.PrimaryEnergy.GetTotalProd();

        }


        /// <summary>
        /// Reference-side twin of DoSummaryOfEnergyByEnergySourceForNonResidential, with the same
        /// filters and conversion. It writes NetEnergy_Reference, FinalEnergy_Reference,
        /// PrimaryEnergy_Reference and htFinalEnergyByEnergySource_Reference instead. It is called
        /// only for reference zones, and DoSummary later copies these figures into the actual
        /// building's results.
        /// </summary>
        private void DoSummaryOfEnergyByEnergySourceForNonResidentialReference(DIN18599Building theBuilding, P0Zone theZone, ResultsEnev09BuildingNonResidential theResultsNonRes)
        {
            // Nur Nichtwohngebäude-Zonen betrachten
            if (theZone.ResultsParameterZone.bIsNonResidentialZone == false)
            {
                return;
            }

            ResultsEnEVEnergySummary theSummaryOfEnergy;
            theSummaryOfEnergy = theResultsNonRes.NetEnergy_Reference;
            // Net energy again covers the zone total and four end uses, without ventilation.
            theSummaryOfEnergy.fValue = theSummaryOfEnergy.fValue + theZone.NetEnergy.fValue;
            theResultsNonRes.NetEnergy_Reference.fHeating = theResultsNonRes.NetEnergy_Reference.fHeating + theZone.NetEnergy.Heating.fValue;
            theResultsNonRes.NetEnergy_Reference.fDHW = theResultsNonRes.NetEnergy_Reference.fDHW + theZone.NetEnergy.DHW.fValue;
            theResultsNonRes.NetEnergy_Reference.fLighting = theResultsNonRes.NetEnergy_Reference.fLighting + theZone.NetEnergy.Lighting.fValue;
            theResultsNonRes.NetEnergy_Reference.fCooling = theResultsNonRes.NetEnergy_Reference.fCooling + theZone.NetEnergy.Cooling.fValue;

            ResultsEnEVEnergySummaryFinalEnergy theSummaryOfEnergyByEnergySource;
            float fConversionFactor = 1;
            foreach (P1EnergySummary currentEnergyDemandByEnergySource in theZone.FinalEnergy.FinalEnergyByEnergySource.Values)
            {
                // Same rule as on the actual side: only FuelUsingBoiler sources enter the
                // final-energy figures.
                if (currentEnergyDemandByEnergySource.enTypeOfEnergySource == TypeOfEnergySource.FuelUsingBoiler)
                {
                    // Wenn der Endenergiebedarf in der P1-Berechnung auf Heizwert bezogen wird (unterer Heizwert)
                    // liegt der Faktor "ff_HS_HI" bei ~1,10 und der Endenergiebedarf (der auf Heizwert bezogen wird)
                    // muss somit durch 1,10 dividiert werden. Der Endenergiebedarf wird somit ebenfalls auf Heizwert bezogen
                    // obwohl der oben eingestellte Systemparameter "Endenergiebedarf, Endenergiebereitstellung auf unteren 
                    // Heizwert beziehen" nicht aktiviert wird.
                    if (theZone.FinalEnergy.bShowFinalEnergyBasedOnLowerCalorficValue == false && currentEnergyDemandByEnergySource.ff_HS_HI > 0.01)
                    {
                        // Same conversion as on the actual side; a ratio of 0.01 or less keeps the
                        // factor at 1.
                        fConversionFactor = 1 / currentEnergyDemandByEnergySource.ff_HS_HI;
                    }
                    else
                    {
                        // Nichts tun: Der Endenergiebedarf wird auf den "oberen Heizwert" bezogen.
                        fConversionFactor = 1;
                    }

                    // Shares the lookup helper with the actual side but passes the _Reference
                    // table, so the two sides keep separate entries per source ID.
                    theSummaryOfEnergyByEnergySource = this.GetSummaryOfEnergyByEnergySourceForNonResidential(
                        theResultsNonRes,
                        theResultsNonRes.htFinalEnergyByEnergySource_Reference,
                        currentEnergyDemandByEnergySource);

                    // A null result skips both the monthly and the annual final energy of this
                    // source.
                    if (theSummaryOfEnergyByEnergySource != null)
                    {
                        // Twelve monthly columns, converted with the same factor as the annual
                        // totals below.
                        for(int iPos=0; iPos<12; iPos++)
                        {
                            theSummaryOfEnergyByEnergySource.Heating[iPos] = theSummaryOfEnergyByEnergySource.Heating[iPos] + currentEnergyDemandByEnergySource.GetTotalHeatingPerMonth(iPos) * fConversionFactor;
                            theSummaryOfEnergyByEnergySource.DHW[iPos] = theSummaryOfEnergyByEnergySource.DHW[iPos] + currentEnergyDemandByEnergySource.GetTotalDHWPerMonth(iPos) * fConversionFactor;
                            theSummaryOfEnergyByEnergySource.Lighting[iPos] = theSummaryOfEnergyByEnergySource.Lighting[iPos] + currentEnergyDemandByEnergySource.GetTotalLightingPerMonth(iPos) * fConversionFactor;
                            theSummaryOfEnergyByEnergySource.Ventilation[iPos] = theSummaryOfEnergyByEnergySource.Ventilation[iPos] + currentEnergyDemandByEnergySource.GetTotalVentilationPerMonth(iPos) * fConversionFactor;
                            theSummaryOfEnergyByEnergySource.Cooling[iPos] = theSummaryOfEnergyByEnergySource.Cooling[iPos] + currentEnergyDemandByEnergySource.GetTotalCoolingIncludingHumidificationPerMonth(iPos) * fConversionFactor;
                            theSummaryOfEnergyByEnergySource.fQ_prod_x[iPos] = theSummaryOfEnergyByEnergySource.fQ_prod_x[iPos] + currentEnergyDemandByEnergySource.GetTotalProdPerMonth(iPos) * fConversionFactor;
                        }
                        theSummaryOfEnergyByEnergySource.AddUp();


                        // Annual reference totals include auxiliary energy per end use, as on the
                        // actual side.
                        theSummaryOfEnergy = theResultsNonRes.FinalEnergy_Reference;
                        theSummaryOfEnergy.fValue = theSummaryOfEnergy.fValue + currentEnergyDemandByEnergySource.fValue * fConversionFactor;

                        theResultsNonRes.FinalEnergy_Reference.fHeating = theResultsNonRes.FinalEnergy_Reference.fHeating + (currentEnergyDemandByEnergySource.Heating.fValue + currentEnergyDemandByEnergySource.Aux.Heating.fValue) * fConversionFactor;
                        theResultsNonRes.FinalEnergy_Reference.fDHW = theResultsNonRes.FinalEnergy_Reference.fDHW + (currentEnergyDemandByEnergySource.DHW.fValue + currentEnergyDemandByEnergySource.Aux.DHW.fValue) * fConversionFactor;
                        theResultsNonRes.FinalEnergy_Reference.fLighting = theResultsNonRes.FinalEnergy_Reference.fLighting + (currentEnergyDemandByEnergySource.Lighting.fValue + currentEnergyDemandByEnergySource.Aux.Lighting.fValue) * fConversionFactor;
                        theResultsNonRes.FinalEnergy_Reference.fVentilation = theResultsNonRes.FinalEnergy_Reference.fVentilation + (currentEnergyDemandByEnergySource.Ventilation.fValue + currentEnergyDemandByEnergySource.Aux.Ventilation.fValue) * fConversionFactor;
                        theResultsNonRes.FinalEnergy_Reference.fCooling = theResultsNonRes.FinalEnergy_Reference.fCooling + (currentEnergyDemandByEnergySource.Cooling.fValue + currentEnergyDemandByEnergySource.Aux.Cooling.fValue) * fConversionFactor;
                    }
                }
            }

            // Primary energy of the whole reference zone, unconverted.
            theSummaryOfEnergy = theResultsNonRes.PrimaryEnergy_Reference;
            theSummaryOfEnergy.fValue = theSummaryOfEnergy.fValue + theZone.PrimaryEnergy.fValue;
            theResultsNonRes.PrimaryEnergy_Reference.fHeating = theResultsNonRes.PrimaryEnergy_Reference.fHeating + theZone.PrimaryEnergy.GetTotalHeating();
            theResultsNonRes.PrimaryEnergy_Reference.fDHW = theResultsNonRes.PrimaryEnergy_Reference.fDHW + theZone.PrimaryEnergy.GetTotalDHW();
            theResultsNonRes.PrimaryEnergy_Reference.fLighting = theResultsNonRes.PrimaryEnergy_Reference.fLighting + theZone.PrimaryEnergy.GetTotalLighting();
            theResultsNonRes.PrimaryEnergy_Reference.fVentilation = theResultsNonRes.PrimaryEnergy_Reference.fVentilation + theZone.PrimaryEnergy.GetTotalVentilation();
            theResultsNonRes.PrimaryEnergy_Reference.fCooling = theResultsNonRes.PrimaryEnergy_Reference.fCooling + theZone.PrimaryEnergy.GetTotalCoolingIncludingHumidification();
            theResultsNonRes.PrimaryEnergy_Reference.fQ_prod_x = theResultsNonRes.PrimaryEnergy_Reference.fQ_prod_x + theZone.PrimaryEnergy.GetTotalProd();
        }


        /// <summary>
        /// Returns the summary stored under the source's strEnergySourceID. When none exists it
        /// creates one carrying the source's ID, name, conversion factor, ff_HS_HI and CO2 value,
        /// and stores it before returning it. An existing entry of another type yields null.
        /// </summary>
        private ResultsEnEVEnergySummaryFinalEnergy GetSummaryOfEnergyByEnergySourceForNonResidential(ResultsEnev09BuildingNonResidential theResultsNonRes, IBPHashtable theTableWithEnergyByEnergySourceValues, P1EnergySummary theSummaryOfEnergyByEnergySource)
        {
            if (theTableWithEnergyByEnergySourceValues.ContainsKey(theSummaryOfEnergyByEnergySource.strEnergySourceID))
            {
                return theTableWithEnergyByEnergySourceValues[theSummaryOfEnergyByEnergySource.strEnergySourceID] as ResultsEnEVEnergySummaryFinalEnergy;
            }

            // The new entry starts with metadata only; its monthly and annual values are filled by
            // the caller.
            ResultsEnEVEnergySummaryFinalEnergy newSummary = new ResultsEnEVEnergySummaryFinalEnergy();
            newSummary.strEnergySourceID = theSummaryOfEnergyByEnergySource.strEnergySourceID; // Energieträger-ID
            newSummary.strEnergySourceName = theSummaryOfEnergyByEnergySource.strEnergySourceName; // Energieträger-Name
            newSummary.fConversionFactor = theSummaryOfEnergyByEnergySource.fConversionFactor; // Anrechnungsfaktor
            newSummary.ff_HS_HI = theSummaryOfEnergyByEnergySource.ff_HS_HI; // Faktor f_(HS/HI)
            newSummary.fCO2 = theSummaryOfEnergyByEnergySource.fCO2; // CO2
            // Stored before returning, so the next zone with the same source ID finds and adds to
            // this entry.
            theTableWithEnergyByEnergySourceValues.Add(theSummaryOfEnergyByEnergySource.strEnergySourceID, newSummary);

            return newSummary;
        }


        /// <summary>
        /// Books one residential zone like the non-residential routine, but with residential rules:
        /// no profile halving of cooling, no lighting, hot water always included with an optional
        /// deduction, and no contribution to fFactorX. The flag named
        /// bCalculationAccordingEnEV_Article9_Paragraph5 receives the caller's shading flag and
        /// selects the factors below.
        /// </summary>
        private void DoCalculationForResidentialBuilding
        (
            DIN18599Building theBuilding, bool bIsReferenceBuilding, ResultsEnEV09Building theResults, ResultsEnEVPrimaryEnergy theEnergyValues_Q_p_max_or_Q_p_ex,
            ResultsEnev09BuildingResidential theResultsResidential, ResultsEnEVPrimaryEnergy theEnregyValues_Q_p_Res_max_or_Q_p_ex,
            P0Zone theZone, P1EnergySummary theBuildingEnergyDemand, ResultsEnEV09Zone theZoneResults, bool bCalculationAccordingEnEV_Article9_Paragraph5, bool bIfNoCalculationWasDoneWithKWK
        )
        {

            float fFactorHeating;
            float fValue;
            float fValueForQ_p_max_neu;
            float fFactorProd;

            fValue = 0;
            fValueForQ_p_max_neu = 0;
            fFactorHeating = 1;
            fFactorProd = 1;
            // Factors change only for the reference building; the actual building keeps 1 and 1.
            if (bIsReferenceBuilding)
            {
                // Under EnEV13 only heating is raised to 1.4, when the flag is set and the KWK
                // flag is false; fFactorProd stays 1.
                if (theBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "EnEV13")
                {
                    if (bCalculationAccordingEnEV_Article9_Paragraph5 && !bIfNoCalculationWasDoneWithKWK)
                    {

                        fFactorHeating = fFactorHeating * 1.4F;
                    }
                }
                else
                {
                    // For other rule sets a set flag gives heating 1.4 and prod 0.75, whatever the
                    // KWK flag says.
                    if (bCalculationAccordingEnEV_Article9_Paragraph5)
                    {
                        fFactorHeating = fFactorHeating * 1.4F;
                        fFactorProd = fFactorProd * 0.75F;
                    }
                    else
                    {
                        // Without the flag both factors start at 0.75. An extension building
                        // resets both to 1, and the KWK flag resets heating alone, e.g. a KWK flag
                        // on a non-extension building gives heating 1 and prod 0.75.
                        float fTempHeating;
                        float fTempProd;
                        fTempHeating = 0.75F;
                        fTempProd = 0.75F;
                        if (theBuilding.InputEnEV.bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5)
                        {
                            fTempHeating = 1F;
                            fTempProd = 1F;
                        }
                        if (bIfNoCalculationWasDoneWithKWK)
                        {
                            fTempHeating = 1F;
                        }
                        fFactorHeating = fFactorHeating * fTempHeating;
                        fFactorProd = fFactorProd * fTempProd;
                    }
                }
            }


            // Residential area comes from ResultsEnEV13.fA_N, not the fA_NGF used on the
            // non-residential side; volume is added to the part and to fV_e_Residential.
            if (theZone.ResultsParameterZone.IsNeitherHeatedNorCooled == false)
            {
                theResultsResidential.fA_N = theResultsResidential.fA_N + theZone.ResultsEnEV13.fA_N;
                theResults.fA_N = theResults.fA_N + theZone.ResultsEnEV13.fA_N;
                theResultsResidential.fV_e = theResultsResidential.fV_e + theZone.Geometry.fV_e;
                theResults.fV_e_Residential = theResults.fV_e_Residential + theZone.Geometry.fV_e;
            }


            // 1. Heizen
            if (theZone.ResultsEnEV13.bConsiderHeating)
            {
                // Heating enters both weighted forms as in the non-residential routine, e.g. 8000
                // with prod 0.75 and heating 1.4 gives 6000 and 11200.
                fValueForQ_p_max_neu = fValueForQ_p_max_neu + theBuildingEnergyDemand.GetTotalHeating() * fFactorProd;
                fValue = theBuildingEnergyDemand.GetTotalHeating() * fFactorHeating;

                theZoneResults.Q_p_zone.fHeating = fValue;
                theEnergyValues_Q_p_max_or_Q_p_ex.fHeating = theEnergyValues_Q_p_max_or_Q_p_ex.fHeating + fValue;
                theEnregyValues_Q_p_Res_max_or_Q_p_ex.fHeating = theEnregyValues_Q_p_Res_max_or_Q_p_ex.fHeating + fValue;
            }

            // 2. Kühlen

            if (theZone.ResultsEnEV13.bConsiderCooling)
            {
                // With steam considered, the combined cooling and humidification figure is used
                // with both weights.
                if (theZone.ResultsEnEV13.bConsiderSteam)
                {
                    fValueForQ_p_max_neu = fValueForQ_p_max_neu + theBuildingEnergyDemand.GetTotalCoolingIncludingHumidification() * fFactorProd;
                    fValue = theBuildingEnergyDemand.GetTotalCoolingIncludingHumidification() * fFactorHeating;
                }
                else
                {
                    // fValue first serves as scratch for the prod-weighted cooling, which is added
                    // only above 0.001. The stored value is then recomputed with fFactorHeating
                    // and set to 0 below 0.1, e.g. cooling 0.05 with both factors 1 adds 0.05 to
                    // the weighted sum but is stored as 0.
                    fValue = theBuildingEnergyDemand.GetTotalJustCooling() * fFactorProd;
                    if (fValue > 0.001) fValueForQ_p_max_neu = fValueForQ_p_max_neu + fValue;
                    fValue = theBuildingEnergyDemand.GetTotalJustCooling() * fFactorHeating;
                    if (fValue < 0.1) fValue = 0;
                }

                // Written only when cooling is considered, so a zone without cooling keeps
                // whatever fCooling its Q_p_zone already had.
                theZoneResults.Q_p_zone.fCooling = fValue;
                theEnergyValues_Q_p_max_or_Q_p_ex.fCooling = theEnergyValues_Q_p_max_or_Q_p_ex.fCooling + fValue;
                theEnregyValues_Q_p_Res_max_or_Q_p_ex.fCooling = theEnregyValues_Q_p_Res_max_or_Q_p_ex.fCooling + fValue;
            }

            // 3. Warmwasser

            fValue = theBuildingEnergyDemand.GetTotalDHW();
            // Hot water is taken for every residential zone, without a bConsiderDHW test. In the
            // reference building with an electrical hot-water system and the without-reduction
            // flag false, 10 per m² of fA_N is subtracted, e.g. 3000 − 10 × 150 = 1500, and a
            // result below 0.0001 is set to 0.
            if (bIsReferenceBuilding && theBuilding.InputEnEV.bIsElectricalDHWSystemForResidential && theBuilding.InputEnEV.bIsElectricalDHWSystemForResidentialWithoutReductionOfPrimaryEnergy == false)
            {
                // 10 kWh/m² und Jahr abziehen
                fValue = fValue - 10*theZone.ResultsEnEV13.fA_N;
                if (fValue < 0.0001F)
                {
                    fValue = 0;
                }
            }

            // The deduction, when made, lowers both the weighted sum and the stored hot-water
            // figure.
            fValueForQ_p_max_neu = fValueForQ_p_max_neu + fValue * fFactorProd;
            fValue = fValue * fFactorHeating;

            theZoneResults.Q_p_zone.fDHW = fValue;
            theEnergyValues_Q_p_max_or_Q_p_ex.fDHW = theEnergyValues_Q_p_max_or_Q_p_ex.fDHW + fValue;
            theEnregyValues_Q_p_Res_max_or_Q_p_ex.fDHW = theEnregyValues_Q_p_Res_max_or_Q_p_ex.fDHW + fValue;

            // 5. Luft

            if (theZone.ResultsEnEV13.bConsiderAuxVentilation)
            {
                // Ventilation is the last end use; the residential balance has no lighting step
                // between hot water and ventilation.
                fValueForQ_p_max_neu = fValueForQ_p_max_neu + theBuildingEnergyDemand.GetTotalVentilation() * fFactorProd;
                fValue = theBuildingEnergyDemand.GetTotalVentilation() * fFactorHeating;

                theZoneResults.Q_p_zone.fVentilation = fValue;
                theEnergyValues_Q_p_max_or_Q_p_ex.fVentilation = theEnergyValues_Q_p_max_or_Q_p_ex.fVentilation + fValue;
                theEnregyValues_Q_p_Res_max_or_Q_p_ex.fVentilation = theEnregyValues_Q_p_Res_max_or_Q_p_ex.fVentilation + fValue;
            }

            // Stromerzeugung aus KWK oder PV (fProd)

            fValueForQ_p_max_neu = fValueForQ_p_max_neu - theBuilding.PrimaryEnergy.Q_p.Q_x.fValue * fFactorProd;
            // As in the non-residential routine, Q_x is the building's figure and is the same in
            // every zone call.
            fValue = theBuilding.PrimaryEnergy.Q_p.Q_x.fValue * fFactorHeating;

            theEnergyValues_Q_p_max_or_Q_p_ex.fProd = fValue;
            theEnregyValues_Q_p_Res_max_or_Q_p_ex.fProd = fValue;


            // Jetzt noch die Überschüsse (negatives Vorzeichen) berücksichtigen
            fValueForQ_p_max_neu = fValueForQ_p_max_neu + theBuildingEnergyDemand.Prod.fValue * fFactorProd;
            // The zone's own Prod is added with the same two weights as the demands.
            fValue = theBuildingEnergyDemand.Prod.fValue * fFactorHeating;

            theZoneResults.Q_p_zone.fProd = fValue;
            theEnergyValues_Q_p_max_or_Q_p_ex.fProd = theEnergyValues_Q_p_max_or_Q_p_ex.fProd + fValue;
            theEnregyValues_Q_p_Res_max_or_Q_p_ex.fProd =
            theEnregyValues_Q_p_Res_max_or_Q_p_ex.fProd + fValue;


            // Completes the zone total after every component has been set.
            theZoneResults.Q_p_zone.AddUp();

            // Residential zones feed only fQ_p_max_neu, never fFactorX, so they raise the
            // denominator of X but not its numerator.
            if (bIsReferenceBuilding)
            {
                theResults.fQ_p_max_neu = theResults.fQ_p_max_neu + fValueForQ_p_max_neu;
                theResultsResidential.fQ_p_max_neu = theResultsResidential.fQ_p_max_neu + fValueForQ_p_max_neu;
            }
        }


        /// <summary>
        /// Adds one actual-building residential zone to Qf_tot and to the monthly per-source table
        /// htQfByEnergySource, for energy sources of type FuelUsingBoiler only. Unlike the
        /// non-residential summary, it keeps auxiliary energy in separate fields and sums neither
        /// net nor primary energy.
        /// </summary>
        private void DoSummaryOfEnergyByEnergySourceForResidential(DIN18599Building theBuilding, P0Zone theZone, ResultsEnev09BuildingResidential theResultsResidential)
        {
            // Qf_tot of the residential part is the single annual target for all sources of this
            // zone.
            ResultsEnEVFinalEnergy theSummaryOfFinalEnergy;
            theSummaryOfFinalEnergy = theResultsResidential.Qf_tot;
            ResultsEnEVFinalEnergyMonthly theFinalEnergyByEnergySourceMonthly;

            // Both branches inside the loop set the factor before any use, so the start value 0
            // never reaches a sum.
            float fConversionFactor = 0;
            foreach (P1EnergySummary theEnergyDemandByEnergySource in theZone.FinalEnergy.FinalEnergyByEnergySource.Values)
            {
                // Only FuelUsingBoiler sources are summed; sources of any other type leave Qf_tot
                // and the monthly table unchanged.
                if (theEnergyDemandByEnergySource.enTypeOfEnergySource == TypeOfEnergySource.FuelUsingBoiler)
                {
                    // Wenn der Endenergiebedarf in der P1-Berechnung auf Heizwert bezogen wird (unterer Heizwert)
                    // liegt der Faktor "ff_HS_HI" bei 1,10 und der saldierte Endenergiebedarf (der auf Heizwert bezogen wird)
                    // muss somit durch 1,1 dividiert werden. Der Endenergiebedarf wird somit ebenfalls auf Heizwert bezogen 
                    // obwohl der oben eingestellte Systemparameter "Energiebilanzierung auf unteren Heizwert" nicht aktiviert wird.
                    if (theZone.FinalEnergy.bShowFinalEnergyBasedOnLowerCalorficValue == false && theEnergyDemandByEnergySource.ff_HS_HI > 0.01)
                    {
                        // Same lower-calorific conversion as the non-residential summaries, e.g.
                        // ff_HS_HI 1.11 turns 1110 into 1000.
                        fConversionFactor = 1 / theEnergyDemandByEnergySource.ff_HS_HI;
                    }
                    else
                    {
                        // Nichts tun: Der Endenergiebedarf wird auf den "oberen Heizwert" bezogen.
                        fConversionFactor = 1;
                    }


                    // Gets or creates the monthly entry for this source ID in htQfByEnergySource.
                    theFinalEnergyByEnergySourceMonthly = this.GetSummaryOfEnergyByEnergySourceForResidential_Monthly(theResultsResidential, theEnergyDemandByEnergySource);
                    // A null entry skips both the annual and the monthly sums of this source.
                    if (theFinalEnergyByEnergySourceMonthly != null)
                    {
                        // Annual figures keep main and auxiliary energy apart, and ventilation
                        // appears only as auxiliary energy. For the actual building,
                        // CalculateEnergyBalance later assigns Qf_tot.fQ_prod_x anew from the
                        // residential share of production, replacing the production summed here.
                        theSummaryOfFinalEnergy.fHeating = theSummaryOfFinalEnergy.fHeating + theEnergyDemandByEnergySource.Heating.fValue * fConversionFactor;
                        theSummaryOfFinalEnergy.fCooling = theSummaryOfFinalEnergy.fCooling + theEnergyDemandByEnergySource.Cooling.fValue * fConversionFactor;
                        theSummaryOfFinalEnergy.fAux_Cooling = theSummaryOfFinalEnergy.fAux_Cooling + theEnergyDemandByEnergySource.Aux.Cooling.fValue * fConversionFactor;
                        theSummaryOfFinalEnergy.fAux_Heating = theSummaryOfFinalEnergy.fAux_Heating + theEnergyDemandByEnergySource.Aux.Heating.fValue * fConversionFactor;
                        theSummaryOfFinalEnergy.fDHW = theSummaryOfFinalEnergy.fDHW + theEnergyDemandByEnergySource.DHW.fValue * fConversionFactor;
                        theSummaryOfFinalEnergy.fAux_DHW = theSummaryOfFinalEnergy.fAux_DHW + theEnergyDemandByEnergySource.Aux.DHW.fValue * fConversionFactor;
                        theSummaryOfFinalEnergy.fAux_Ventilation = theSummaryOfFinalEnergy.fAux_Ventilation + theEnergyDemandByEnergySource.Aux.Ventilation.fValue * fConversionFactor;
                        theSummaryOfFinalEnergy.fQ_prod_x = theSummaryOfFinalEnergy.fQ_prod_x + theEnergyDemandByEnergySource.Prod.fValue * fConversionFactor;
                        // Qf_tot is added up after each source, so it is current after the last
                        // one.
                        theSummaryOfFinalEnergy.AddUp();
                        // Monthly values are read from and written to the fValues arrays, indexed
                        // 0 to 11.
                        for (int iPos=0; iPos<12; iPos++)
                        {
                            theFinalEnergyByEnergySourceMonthly.Heating.fValues[iPos] = theFinalEnergyByEnergySourceMonthly.Heating.fValues[iPos] + theEnergyDemandByEnergySource.Heating.fValues[iPos] * fConversionFactor;
                            theFinalEnergyByEnergySourceMonthly.Cooling.fValues[iPos] = theFinalEnergyByEnergySourceMonthly.Cooling.fValues[iPos] + theEnergyDemandByEnergySource.Cooling.fValues[iPos] * fConversionFactor;
                            theFinalEnergyByEnergySourceMonthly.Aux_Cooling.fValues[iPos] = theFinalEnergyByEnergySourceMonthly.Aux_Cooling.fValues[iPos] + theEnergyDemandByEnergySource.Aux.Cooling.fValues[iPos] * fConversionFactor;
                            theFinalEnergyByEnergySourceMonthly.Aux_Heating.fValues[iPos] = theFinalEnergyByEnergySourceMonthly.Aux_Heating.fValues[iPos] + theEnergyDemandByEnergySource.Aux.Heating.fValues[iPos] * fConversionFactor;
                            theFinalEnergyByEnergySourceMonthly.DHW.fValues[iPos] = theFinalEnergyByEnergySourceMonthly.DHW.fValues[iPos] + theEnergyDemandByEnergySource.DHW.fValues[iPos] * fConversionFactor;
                            theFinalEnergyByEnergySourceMonthly.Aux_DHW.fValues[iPos] = theFinalEnergyByEnergySourceMonthly.Aux_DHW.fValues[iPos] + theEnergyDemandByEnergySource.Aux.DHW.fValues[iPos] * fConversionFactor;
                            theFinalEnergyByEnergySourceMonthly.Aux_Ventilation.fValues[iPos] = theFinalEnergyByEnergySourceMonthly.Aux_Ventilation.fValues[iPos] + theEnergyDemandByEnergySource.Aux.Ventilation.fValues[iPos] * fConversionFactor;
                            theFinalEnergyByEnergySourceMonthly.fQ_prod_x.fValues[iPos] = theFinalEnergyByEnergySourceMonthly.fQ_prod_x.fValues[iPos] + theEnergyDemandByEnergySource.Prod.fValues[iPos] * fConversionFactor;
                        }
                        // The source's monthly entry is added up once its twelve months are in.
                        theFinalEnergyByEnergySourceMonthly.AddUp();
                    }
                }
            }
        }


        /// <summary>
        /// Residential counterpart of the non-residential lookup. It returns the entry stored under
        /// the source ID in htQfByEnergySource, or creates, stores and returns a new one with the
        /// source's metadata; an existing entry of another type gives null.
        /// </summary>
        private ResultsEnEVFinalEnergyMonthly GetSummaryOfEnergyByEnergySourceForResidential_Monthly(DIN18599DataModel.EnEV.ResultsEnev09BuildingResidential theResultsResidential, DIN18599DataModel.P1Navigator.P1EnergySummary theSummaryOfEnergyByEnergySource)
        {
            if (theResultsResidential.htQfByEnergySource.ContainsKey(theSummaryOfEnergyByEnergySource.strEnergySourceID))
            {
                return theResultsResidential.htQfByEnergySource[theSummaryOfEnergyByEnergySource.strEnergySourceID] as ResultsEnEVFinalEnergyMonthly;
            }

            // Neues Summary für den Energieträger erstellen.
            ResultsEnEVFinalEnergyMonthly newSummary = new ResultsEnEVFinalEnergyMonthly();
            newSummary.strEnergySourceID = theSummaryOfEnergyByEnergySource.strEnergySourceID; // Energieträger-ID
            newSummary.strEnergySourceName = theSummaryOfEnergyByEnergySource.strEnergySourceName; // Energieträger-Name
            newSummary.fConversionFactor = theSummaryOfEnergyByEnergySource.fConversionFactor; // Anrechnungsfaktor
            newSummary.ff_HS_HI = theSummaryOfEnergyByEnergySource.ff_HS_HI; // Faktor f_(HS/HI)
            newSummary.fCO2 = theSummaryOfEnergyByEnergySource.fCO2; // CO2
            // Stored before returning so later zones with the same source add to it.
            theResultsResidential.htQfByEnergySource.Add(theSummaryOfEnergyByEnergySource.strEnergySourceID, newSummary);
            return newSummary;
        }


        /// <summary>
        /// Makes both buildings' results carry the full comparison. Demand figures of the actual
        /// building (Q_p_exist and the _Exist summaries) are copied into the reference results, and
        /// reference figures (Q_p_max, the _Reference summaries, factor X and fQ_p_max_neu) into
        /// the actual results. Per-source tables are copied entry by entry as new objects built
        /// with the copy constructors. Both zone loops and the X calculation must have finished.
        /// </summary>
        private void DoSummary(ResultsEnEV09Building theResults, ResultsEnEV09Building theResultsRef, ResultsEnev09BuildingResidential theResultsResidential, ResultsEnev09BuildingResidential theResultsResidentialRef, ResultsEnev09BuildingNonResidential theResultsNonRes, ResultsEnev09BuildingNonResidential theResultsNonResRef)
        {
            // The cast changes nothing: myResult and theResults refer to the same object.
            ResultsEnEV09Building myResult = (ResultsEnEV09Building)theResults;

            // The scalar fQ_p_exist on both sides is set from the finished Q_p_exist total.
            theResultsRef.fQ_p_exist = myResult.Q_p_exist.fValue;
            myResult.fQ_p_exist = myResult.Q_p_exist.fValue;
            theResultsRef.Q_p_exist.fValue = theResults.Q_p_exist.fValue;
            theResultsRef.Q_p_exist.fHeating = theResults.Q_p_exist.fHeating;
            theResultsRef.Q_p_exist.fDHW = theResults.Q_p_exist.fDHW;
            theResultsRef.Q_p_exist.fLighting = theResults.Q_p_exist.fLighting;
            theResultsRef.Q_p_exist.fVentilation = theResults.Q_p_exist.fVentilation;
            theResultsRef.Q_p_exist.fCooling = theResults.Q_p_exist.fCooling;
            theResultsRef.Q_p_exist.fProd = theResults.Q_p_exist.fProd;

            // The reference's Q_p_max total becomes fQ_p_max on both sides and is copied field by
            // field into the actual building's Q_p_max.
            theResultsRef.fQ_p_max = theResultsRef.Q_p_max.fValue;
            myResult.fQ_p_max = theResultsRef.Q_p_max.fValue;
            theResults.Q_p_max.fValue = theResultsRef.Q_p_max.fValue;
            theResults.Q_p_max.fHeating = theResultsRef.Q_p_max.fHeating;
            theResults.Q_p_max.fDHW = theResultsRef.Q_p_max.fDHW;
            theResults.Q_p_max.fLighting = theResultsRef.Q_p_max.fLighting;
            theResults.Q_p_max.fVentilation = theResultsRef.Q_p_max.fVentilation;
            theResults.Q_p_max.fCooling = theResultsRef.Q_p_max.fCooling;
            theResults.Q_p_max.fProd = theResultsRef.Q_p_max.fProd;


            // Same exchange for the residential part.
            ResultsEnev09BuildingResidential myResultsResidential = theResultsResidential;
            theResultsResidentialRef.fQ_p_exist = myResultsResidential.Q_p_exist.fValue;
            myResultsResidential.fQ_p_exist = myResultsResidential.Q_p_exist.fValue;
            theResultsResidentialRef.Q_p_exist.fValue = myResultsResidential.Q_p_exist.fValue;
            theResultsResidentialRef.Q_p_exist.fHeating = myResultsResidential.Q_p_exist.fHeating;
            theResultsResidentialRef.Q_p_exist.fDHW = myResultsResidential.Q_p_exist.fDHW;
            theResultsResidentialRef.Q_p_exist.fLighting = myResultsResidential.Q_p_exist.fLighting;
            theResultsResidentialRef.Q_p_exist.fVentilation = myResultsResidential.Q_p_exist.fVentilation;
            theResultsResidentialRef.Q_p_exist.fCooling = myResultsResidential.Q_p_exist.fCooling;
            theResultsResidentialRef.Q_p_exist.fProd = myResultsResidential.Q_p_exist.fProd;

            theResultsResidentialRef.fQ_p_max = theResultsResidentialRef.Q_p_max.fValue;
            myResultsResidential.fQ_p_max = theResultsResidentialRef.Q_p_max.fValue;
            myResultsResidential.Q_p_max.fValue = theResultsResidentialRef.Q_p_max.fValue;
            myResultsResidential.Q_p_max.fHeating = theResultsResidentialRef.Q_p_max.fHeating;
            myResultsResidential.Q_p_max.fDHW = theResultsResidentialRef.Q_p_max.fDHW;
            myResultsResidential.Q_p_max.fLighting = theResultsResidentialRef.Q_p_max.fLighting;
            myResultsResidential.Q_p_max.fVentilation = theResultsResidentialRef.Q_p_max.fVentilation;
            myResultsResidential.Q_p_max.fCooling = theResultsResidentialRef.Q_p_max.fCooling;
            myResultsResidential.Q_p_max.fProd = theResultsResidentialRef.Q_p_max.fProd;

            // The actual building's residential final energy is copied into the reference results
            // and added up there.
            theResultsResidentialRef.Qf_tot.fHeating = myResultsResidential.Qf_tot.fHeating;
            theResultsResidentialRef.Qf_tot.fDHW = myResultsResidential.Qf_tot.fDHW;
            theResultsResidentialRef.Qf_tot.fAux_Heating = myResultsResidential.Qf_tot.fAux_Heating;
            theResultsResidentialRef.Qf_tot.fAux_DHW = myResultsResidential.Qf_tot.fAux_DHW;
            theResultsResidentialRef.Qf_tot.fAux_Ventilation = myResultsResidential.Qf_tot.fAux_Ventilation;
            theResultsResidentialRef.Qf_tot.fAux_Cooling = myResultsResidential.Qf_tot.fAux_Cooling;
            theResultsResidentialRef.Qf_tot.fQ_prod_x = myResultsResidential.Qf_tot.fQ_prod_x;

            theResultsResidentialRef.Qf_tot.AddUp();

            ResultsEnEVFinalEnergyMonthly newFinalEnergyByEnergySource;
            // Each per-source monthly entry of the actual building is cloned and added to the
            // reference table under its source ID.
            foreach(ResultsEnEVFinalEnergyMonthly currentEnergyDemandByEnergySource in myResultsResidential.htQfByEnergySource.Values)
            {
                newFinalEnergyByEnergySource = new ResultsEnEVFinalEnergyMonthly(currentEnergyDemandByEnergySource);
                theResultsResidentialRef.htQfByEnergySource.Add(newFinalEnergyByEnergySource.strEnergySourceID, newFinalEnergyByEnergySource);
            }


            // Same exchange for the non-residential part, extended to the net, final and primary
            // energy summaries.
            ResultsEnev09BuildingNonResidential myResultsNonResidential = theResultsNonRes;
            theResultsNonResRef.fQ_p_exist = myResultsNonResidential.Q_p_exist.fValue;
            myResultsNonResidential.fQ_p_exist = myResultsNonResidential.Q_p_exist.fValue;
            theResultsNonResRef.Q_p_exist.fValue = myResultsNonResidential.Q_p_exist.fValue;
            theResultsNonResRef.Q_p_exist.fHeating = myResultsNonResidential.Q_p_exist.fHeating;
            theResultsNonResRef.Q_p_exist.fDHW = myResultsNonResidential.Q_p_exist.fDHW;
            theResultsNonResRef.Q_p_exist.fLighting = myResultsNonResidential.Q_p_exist.fLighting;
            theResultsNonResRef.Q_p_exist.fVentilation = myResultsNonResidential.Q_p_exist.fVentilation;
            theResultsNonResRef.Q_p_exist.fCooling = myResultsNonResidential.Q_p_exist.fCooling;
            theResultsNonResRef.Q_p_exist.fProd = myResultsNonResidential.Q_p_exist.fProd;

            theResultsNonResRef.fQ_p_max = theResultsNonResRef.Q_p_max.fValue;
            myResultsNonResidential.fQ_p_max = theResultsNonResRef.Q_p_max.fValue;
            myResultsNonResidential.Q_p_max.fValue = theResultsNonResRef.Q_p_max.fValue;
            myResultsNonResidential.Q_p_max.fHeating = theResultsNonResRef.Q_p_max.fHeating;
            myResultsNonResidential.Q_p_max.fDHW = theResultsNonResRef.Q_p_max.fDHW;
            myResultsNonResidential.Q_p_max.fLighting = theResultsNonResRef.Q_p_max.fLighting;
            myResultsNonResidential.Q_p_max.fVentilation = theResultsNonResRef.Q_p_max.fVentilation;
            myResultsNonResidential.Q_p_max.fCooling = theResultsNonResRef.Q_p_max.fCooling;
            myResultsNonResidential.Q_p_max.fProd = theResultsNonResRef.Q_p_max.fProd;

            // _Exist summaries go from actual to reference and _Reference summaries from reference
            // to actual, so each side ends up holding both.
            theResultsNonResRef.NetEnergy_Exist.fValue = myResultsNonResidential.NetEnergy_Exist.fValue;
            theResultsNonResRef.NetEnergy_Exist.fHeating = theResultsNonRes.NetEnergy_Exist.fHeating;
            theResultsNonResRef.NetEnergy_Exist.fDHW = theResultsNonRes.NetEnergy_Exist.fDHW;
            theResultsNonResRef.NetEnergy_Exist.fLighting = theResultsNonRes.NetEnergy_Exist.fLighting;
            theResultsNonResRef.NetEnergy_Exist.fVentilation = theResultsNonRes.NetEnergy_Exist.fVentilation;
            theResultsNonResRef.NetEnergy_Exist.fCooling = theResultsNonRes.NetEnergy_Exist.fCooling;
            theResultsNonResRef.NetEnergy_Exist.fQ_f_x = theResultsNonRes.NetEnergy_Exist.fQ_f_x;
            theResultsNonResRef.NetEnergy_Exist.fQ_prod_x = theResultsNonRes.NetEnergy_Exist.fQ_prod_x;

            myResultsNonResidential.NetEnergy_Reference.fValue = theResultsNonResRef.NetEnergy_Reference.fValue;
            myResultsNonResidential.NetEnergy_Reference.fHeating = theResultsNonResRef.NetEnergy_Reference.fHeating;
            myResultsNonResidential.NetEnergy_Reference.fDHW = theResultsNonResRef.NetEnergy_Reference.fDHW;
            myResultsNonResidential.NetEnergy_Reference.fLighting = theResultsNonResRef.NetEnergy_Reference.fLighting;
            myResultsNonResidential.NetEnergy_Reference.fVentilation = theResultsNonResRef.NetEnergy_Reference.fVentilation;
            myResultsNonResidential.NetEnergy_Reference.fCooling = theResultsNonResRef.NetEnergy_Reference.fCooling;
            myResultsNonResidential.NetEnergy_Reference.fQ_f_x = theResultsNonResRef.NetEnergy_Reference.fQ_f_x;
            myResultsNonResidential.NetEnergy_Reference.fQ_prod_x = theResultsNonResRef.NetEnergy_Reference.fQ_prod_x;

            theResultsNonResRef.FinalEnergy_Exist.fValue = myResultsNonResidential.FinalEnergy_Exist.fValue;
            theResultsNonResRef.FinalEnergy_Exist.fHeating = myResultsNonResidential.FinalEnergy_Exist.fHeating;
            theResultsNonResRef.FinalEnergy_Exist.fDHW = myResultsNonResidential.FinalEnergy_Exist.fDHW;
            theResultsNonResRef.FinalEnergy_Exist.fLighting = myResultsNonResidential.FinalEnergy_Exist.fLighting;
            theResultsNonResRef.FinalEnergy_Exist.fVentilation = myResultsNonResidential.FinalEnergy_Exist.fVentilation;
            theResultsNonResRef.FinalEnergy_Exist.fCooling = myResultsNonResidential.FinalEnergy_Exist.fCooling;
            theResultsNonResRef.FinalEnergy_Exist.fQ_f_x = myResultsNonResidential.FinalEnergy_Exist.fQ_f_x;
            theResultsNonResRef.FinalEnergy_Exist.fQ_prod_x = myResultsNonResidential.FinalEnergy_Exist.fQ_prod_x;

            myResultsNonResidential.FinalEnergy_Reference.fValue = theResultsNonResRef.FinalEnergy_Reference.fValue;
            myResultsNonResidential.FinalEnergy_Reference.fHeating = theResultsNonResRef.FinalEnergy_Reference.fHeating;
            myResultsNonResidential.FinalEnergy_Reference.fDHW = theResultsNonResRef.FinalEnergy_Reference.fDHW;
            myResultsNonResidential.FinalEnergy_Reference.fLighting = theResultsNonResRef.FinalEnergy_Reference.fLighting;
            myResultsNonResidential.FinalEnergy_Reference.fVentilation = theResultsNonResRef.FinalEnergy_Reference.fVentilation;
            myResultsNonResidential.FinalEnergy_Reference.fCooling = theResultsNonResRef.FinalEnergy_Reference.fCooling;
            myResultsNonResidential.FinalEnergy_Reference.fQ_f_x = theResultsNonResRef.FinalEnergy_Reference.fQ_f_x;
            myResultsNonResidential.FinalEnergy_Reference.fQ_prod_x = theResultsNonResRef.FinalEnergy_Reference.fQ_prod_x;

            ResultsEnEVEnergySummaryFinalEnergy newSummaryOfEnergyByEnergySource;
            // Per-source tables are crossed the same way: actual _Exist entries are cloned into
            // the reference, and reference _Reference entries into the actual building.
            foreach (ResultsEnEVEnergySummaryFinalEnergy currentSumOfEnergyByEnergySource in myResultsNonResidential.htFinalEnergyByEnergySource_Exist.Values)
            {
                newSummaryOfEnergyByEnergySource = new ResultsEnEVEnergySummaryFinalEnergy(currentSumOfEnergyByEnergySource);
                theResultsNonResRef.htFinalEnergyByEnergySource_Exist.Add(newSummaryOfEnergyByEnergySource.strEnergySourceID, newSummaryOfEnergyByEnergySource);
            }

            foreach (ResultsEnEVEnergySummaryFinalEnergy currentSumOfEnergyByEnergySource in theResultsNonResRef.htFinalEnergyByEnergySource_Reference.Values)
            {
                newSummaryOfEnergyByEnergySource = new ResultsEnEVEnergySummaryFinalEnergy(currentSumOfEnergyByEnergySource);
                myResultsNonResidential.htFinalEnergyByEnergySource_Reference.Add(newSummaryOfEnergyByEnergySource.strEnergySourceID, newSummaryOfEnergyByEnergySource);
            }

            theResultsNonResRef.PrimaryEnergy_Exist.fValue = myResultsNonResidential.PrimaryEnergy_Exist.fValue;
            theResultsNonResRef.PrimaryEnergy_Exist.fHeating = myResultsNonResidential.PrimaryEnergy_Exist.fHeating;
            theResultsNonResRef.PrimaryEnergy_Exist.fDHW = myResultsNonResidential.PrimaryEnergy_Exist.fDHW;
            theResultsNonResRef.PrimaryEnergy_Exist.fLighting = myResultsNonResidential.PrimaryEnergy_Exist.fLighting;
            theResultsNonResRef.PrimaryEnergy_Exist.fVentilation = myResultsNonResidential.PrimaryEnergy_Exist.fVentilation;
            theResultsNonResRef.PrimaryEnergy_Exist.fCooling = myResultsNonResidential.PrimaryEnergy_Exist.fCooling;
            theResultsNonResRef.PrimaryEnergy_Exist.fQ_f_x = myResultsNonResidential.PrimaryEnergy_Exist.fQ_f_x;
            theResultsNonResRef.PrimaryEnergy_Exist.fQ_prod_x = myResultsNonResidential.PrimaryEnergy_Exist.fQ_prod_x;

            myResultsNonResidential.PrimaryEnergy_Reference.fValue = theResultsNonResRef.PrimaryEnergy_Reference.fValue;
            myResultsNonResidential.PrimaryEnergy_Reference.fHeating = theResultsNonResRef.PrimaryEnergy_Reference.fHeating;
            myResultsNonResidential.PrimaryEnergy_Reference.fDHW = theResultsNonResRef.PrimaryEnergy_Reference.fDHW;
            myResultsNonResidential.PrimaryEnergy_Reference.fLighting = theResultsNonResRef.PrimaryEnergy_Reference.fLighting;
            myResultsNonResidential.PrimaryEnergy_Reference.fVentilation = theResultsNonResRef.PrimaryEnergy_Reference.fVentilation;
            myResultsNonResidential.PrimaryEnergy_Reference.fCooling = theResultsNonResRef.PrimaryEnergy_Reference.fCooling;
            myResultsNonResidential.PrimaryEnergy_Reference.fQ_f_x = theResultsNonResRef.PrimaryEnergy_Reference.fQ_f_x;
            myResultsNonResidential.PrimaryEnergy_Reference.fQ_prod_x = theResultsNonResRef.PrimaryEnergy_Reference.fQ_prod_x;

            // Factor X and its denominator exist only on the reference side after the energy
            // balance, so the actual building receives them here; the residential part gets
            // fQ_p_max_neu only.
            myResult.fFactorX = theResultsRef.fFactorX;
            myResultsNonResidential.fFactorX = theResultsNonResRef.fFactorX;
            myResult.fQ_p_max_neu = theResultsRef.fQ_p_max_neu;
            myResultsNonResidential.fQ_p_max_neu = theResultsNonResRef.fQ_p_max_neu;

            myResultsResidential.fQ_p_max_neu = theResultsResidentialRef.fQ_p_max_neu;
        }


        /// <summary>
        /// Computes the envelope figures. Non-residential zones get per-zone and building-wide mean
        /// U-values with their limits, actual zones get H_T and area sums, and reference zones get
        /// H_T sums with reference U-values. It then turns the H_T sums into per-area values, sets
        /// the residential limit from the building type, checks the building-wide mean U-values and
        /// copies them into the reference building.
        /// </summary>
        internal void CalculateMeanUValues(DIN18599Building theBuilding, DIN18599Building theReferenceBuilding, bool bIfNoCalculationWasDoneWithKWK)
        {
            // The three building-level containers are created first with their limits, because
            // each non-residential zone adds its sums into the one chosen by SelectMeanUValues.
            // This one gets the low-temperature limits.
            theBuilding.ResultsEnEV13.NonResidential.MeanUValueLowTemperature = CreateMaxMeanUValueLimits(
                false, 
                theBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "EnEV16", 
                theBuilding.InputEnEV.bIsExistingBuilding, 
                false,
                false, 
                bIfNoCalculationWasDoneWithKWK);
            // With EnEV16, the KWK flag false and a new building, this container gets the
            // tightened limits; otherwise it gets the same looser limits as the next one.
            theBuilding.ResultsEnEV13.NonResidential.MeanUValueNormalTemperature = CreateMaxMeanUValueLimits(
                true,
                theBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "EnEV16", 
                theBuilding.InputEnEV.bIsExistingBuilding, 
                false, 
                false, 
                bIfNoCalculationWasDoneWithKWK);
            // Passing true for bIsExtensionBuildingProportioned forces the looser
            // normal-temperature limits, e.g. 0.35 for opaque elements of a new building, or 0.35
            // × 1.4 = 0.49 for an existing one with the KWK flag false.
            theBuilding.ResultsEnEV13.NonResidential.MeanUValueNormalTemperatureNotTightened = CreateMaxMeanUValueLimits(
                true, 
                theBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "EnEV16",
                theBuilding.InputEnEV.bIsExistingBuilding, 
                false, 
                true, 
                bIfNoCalculationWasDoneWithKWK);

            // fFactor scales the residential H_T' limit below.
            float fFactor;
            foreach(P0Zone theZone in theBuilding.Zones.Values)
            {
                // Only heated zones not excluded under Article 9 chapter 5 count; cooled-only
                // zones add nothing to the envelope figures.
                if (theZone.ResultsParameterZone.IsHeated && theZone.ResultsEnEV13.bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5 == false)
                {
                    if (theZone.ResultsParameterZone.bIsNonResidentialZone)
                    {
                        // Non-residential zones get two passes, first the mean U-values and then
                        // the H_T and area sums; residential zones get only the H_T pass.
                        DoCalculationForHTAndHeattransferAreaAccordingEnEV13NonResidential(theBuilding, theZone, bIfNoCalculationWasDoneWithKWK);
                        DoCalculationForHTAndHeattransferAreaAccordingEnEV13NonResidential_ReductionCalculation(theBuilding, theZone);
                    }
                    else
                    {
                        DoCalculationForHTAndHeattransferAreaAccordingEnEV13Residential(theBuilding, theZone);
                    }
                }
            }

            // Referenz-Gebäude
            foreach (P0Zone theZone in theReferenceBuilding.Zones.Values)
            {
                // Reference zones are filtered by heating alone, without the Article 9 chapter 5
                // exclusion used for the actual zones.
                if (theZone.ResultsParameterZone.IsHeated)
                {
                    if (theZone.ResultsParameterZone.bIsNonResidentialZone == false)
                    {
                        // Wohngebäude-Referenzgebäude
                        DoCalculationForHTAndHeattransferAreaAccordingEnEV13Residential_KfW(theReferenceBuilding, theZone, bIfNoCalculationWasDoneWithKWK);
                    }
                    else
                    {
                        // NWG-Referenzgebäude
                        DoCalculationForHTAndHeattransferAreaAccordingEnEV13NonResidential_KfW(theReferenceBuilding, theZone, bIfNoCalculationWasDoneWithKWK);
                    }
                }
            }

            // H_T sums become per-area values, e.g. 300 over 600 m² gives 0.5. The reference KfW
            // sum is divided by the actual building's area, because the KfW passes add no area to
            // the building totals.
            if(theBuilding.ResultsEnEV13.Residential.fA > 0.0001)
            {
                theBuilding.ResultsEnEV13.Residential.fH_T_exist = theBuilding.ResultsEnEV13.Residential.fH_T_exist / theBuilding.ResultsEnEV13.Residential.fA;
                theReferenceBuilding.ResultsEnEV13.Residential.fH_T_Ref_KfW = theReferenceBuilding.ResultsEnEV13.Residential.fH_T_Ref_KfW / theBuilding.ResultsEnEV13.Residential.fA;
            }
            else
            {
                theBuilding.ResultsEnEV13.Residential.fH_T_Ref_KfW = 0;
            }


            // Same division for the non-residential part; the reference building also takes over
            // the actual area.
            if (theBuilding.ResultsEnEV13.NonResidential.fA > 0.0001)
            {
                theBuilding.ResultsEnEV13.NonResidential.fH_T_exist = theBuilding.ResultsEnEV13.NonResidential.fH_T_exist / theBuilding.ResultsEnEV13.NonResidential.fA;
                theReferenceBuilding.ResultsEnEV13.NonResidential.fH_T_Ref_KfW = theReferenceBuilding.ResultsEnEV13.NonResidential.fH_T_Ref_KfW / theBuilding.ResultsEnEV13.NonResidential.fA;
                theReferenceBuilding.ResultsEnEV13.NonResidential.fA = theBuilding.ResultsEnEV13.NonResidential.fA;
            }
            else
            {
                theBuilding.ResultsEnEV13.NonResidential.fH_T_exist = 0;
                theBuilding.ResultsEnEV13.NonResidential.fH_T_Ref_KfW = 0;
            }

            // The residential H_T' limit is scaled by 1.4 for existing buildings.
            fFactor = 1;
            if (theBuilding.InputEnEV.bIsExistingBuilding)
            {
                fFactor = 1.4F;
            }
            switch (theBuilding.InputEnEV.enumResidentialBuildingType)
            {
                case 0: // Einfamilienhaus
                    // A single-family house with fA_N 400 gets 0.5, or 0.7 when existing; with
                    // fA_N up to 350 it gets 0.4. Building types outside 0 to 3 leave fH_T_max
                    // unchanged.
                    if (theBuilding.ResultsEnEV13.Residential.fA_N > 350)
                    {
                        theBuilding.ResultsEnEV13.Residential.fH_T_max = 0.5F * fFactor;
                    }
                    else
                    {
                        theBuilding.ResultsEnEV13.Residential.fH_T_max = 0.4F * fFactor;
                    }
                    break;
                case 1:// Reihenhaus
                    theBuilding.ResultsEnEV13.Residential.fH_T_max = 0.45F * fFactor;
                    break;
                case 2: // Mehrfamilienhaus/übrige Wohngebäude
                    theBuilding.ResultsEnEV13.Residential.fH_T_max = 0.65F * fFactor;
                    break;
                case 3:
                    theBuilding.ResultsEnEV13.Residential.fH_T_max = 0.65F * fFactor;
                    break;
            }
            // The reference building receives the actual building's H_T' and limit, and the actual
            // building receives the reference KfW value, so each side holds the full comparison.
            theReferenceBuilding.ResultsEnEV13.Residential.fH_T_exist = theBuilding.ResultsEnEV13.Residential.fH_T_exist;
            theReferenceBuilding.ResultsEnEV13.Residential.fH_T_max = theBuilding.ResultsEnEV13.Residential.fH_T_max;
            theBuilding.ResultsEnEV13.Residential.fH_T_Ref_KfW = theReferenceBuilding.ResultsEnEV13.Residential.fH_T_Ref_KfW;



            theReferenceBuilding.ResultsEnEV13.NonResidential.fH_T_exist = theBuilding.ResultsEnEV13.NonResidential.fH_T_exist;
            theBuilding.ResultsEnEV13.NonResidential.fH_T_Ref_KfW = theReferenceBuilding.ResultsEnEV13.NonResidential.fH_T_Ref_KfW;


            // Gesamt
            theBuilding.ResultsEnEV13.NonResidential.bIsMaxMeanUValueNotExceeded = true;

            // CheckU can only clear the building-wide flag, which is why the flag is set to true
            // just before. All three containers are checked; one that received no zone has zero
            // area, so its mean is 0 and it cannot fail.
            CheckU(theBuilding, theBuilding.ResultsEnEV13.NonResidential.MeanUValueLowTemperature);
            CheckU(theBuilding, theBuilding.ResultsEnEV13.NonResidential.MeanUValueNormalTemperature);
            CheckU(theBuilding, theBuilding.ResultsEnEV13.NonResidential.MeanUValueNormalTemperatureNotTightened);

            // Appends the considered zone IDs to the reference containers and overwrites their
            // sums, means, limits and flags.
            CopyMeanUnValuesResult(theBuilding.ResultsEnEV13.NonResidential.MeanUValueLowTemperature, theReferenceBuilding.ResultsEnEV13.NonResidential.MeanUValueLowTemperature);
            CopyMeanUnValuesResult(theBuilding.ResultsEnEV13.NonResidential.MeanUValueNormalTemperature, theReferenceBuilding.ResultsEnEV13.NonResidential.MeanUValueNormalTemperature);
            CopyMeanUnValuesResult(theBuilding.ResultsEnEV13.NonResidential.MeanUValueNormalTemperatureNotTightened, theReferenceBuilding.ResultsEnEV13.NonResidential.MeanUValueNormalTemperatureNotTightened);

            theReferenceBuilding.ResultsEnEV13.NonResidential.bIsMaxMeanUValueNotExceeded = theBuilding.ResultsEnEV13.NonResidential.bIsMaxMeanUValueNotExceeded;


        }


        /// <summary>
        /// Builds the mean U-values of one non-residential zone. It fills a fresh zone-level
        /// container with limits and, in parallel, the building-level container chosen by
        /// SelectMeanUValues with the same arguments, so the zone's sums also count towards the
        /// building-wide check that CheckU makes later. Opaque elements are summed as one category,
        /// and fenestration systems are split into curtain walls, rooflights and transparent
        /// systems.
        /// </summary>
        private void DoCalculationForHTAndHeattransferAreaAccordingEnEV13NonResidential(DIN18599Building theBuilding, P0Zone theZone, bool bIfNoCalculationWasDoneWithKWK)
        {
            if (theZone.ResultsParameterZone.ftheta_i_h_setpoint < 12)
            {
                // In EnEV wird ein Mindestwert von 12 °C für die Heizung veraussetzt.
                // Die Zone wird so behandelt, als wenn sie nicht porportioniert wäre.
                return;
            }

            // A new container with this zone's limits replaces any earlier MeanUValues of the
            // zone, so its sums hold this zone only.
            theZone.ResultsEnEV13.MeanUValues = CreateMaxMeanUValueLimits(
                !theZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19, 
                theBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "EnEV16", 
                theBuilding.InputEnEV.bIsExistingBuilding, 
                theBuilding.InputEnEV.bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5 && theZone.InputForEnEV.bIsExtensionAccordingEnEVArticle9Chapter5,  
                theZone.ResultsParameterZone.IsZoneHigherThan4mAndHasDecentralHallHeating,
                bIfNoCalculationWasDoneWithKWK);

            ResultsEnEV09MeanUandA theResults = theZone.ResultsEnEV13.MeanUValues;

            // The zone's ID is listed in both containers to record which zones each mean covers.
            theResults.alConsideredZones.Add(theZone.strObjectID);
            theResults.ftheta_i_h_setpoint = theZone.ResultsParameterZone.ftheta_i_h_setpoint;

            // Both containers receive the same values below, so building and zone means differ
            // only through the set of zones included.
            ResultsEnEV09MeanUandA theResultsNonRes = SelectMeanUValues(
                theBuilding,
                !theZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19,
                theBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "EnEV16",
                theBuilding.InputEnEV.bIsExistingBuilding,
                theBuilding.InputEnEV.bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5 && theZone.InputForEnEV.bIsExtensionAccordingEnEVArticle9Chapter5,
                theZone.ResultsParameterZone.IsZoneHigherThan4mAndHasDecentralHallHeating,
                bIfNoCalculationWasDoneWithKWK);
            theResultsNonRes.alConsideredZones.Add(theZone.strObjectID);



            float fFactor;
            bool IsCeActive;

            float fAreaTemp;
            float fUTemp;
            float fTempA;
            float fUMax;
            float fTempUmaxA;

            // fFactor weights a U × A product by the kind of boundary and is set by the boundary
            // switch below.
            fFactor = 1;
            IsCeActive = false;

            fAreaTemp = 0;
            fUTemp = 0;
            fTempA = 0;
            fUMax = 0;
            fTempUmaxA = 0;



            // Both are reassigned for each element; the cast of GetResultsForCe assumes per-zone
            // results of type P2ResultsTransmissionAndSolar.
            P2ResultsParameterConstructionElement theCEParameter = null;
            P2ResultsTransmissionAndSolar theCEReszults = null;

            
            foreach (P0ConstructionElement currentCE in theZone.ConstructionElements.Values)
            {
                theCEParameter = currentCE.ResultsParameter;
                theCEReszults = (P2ResultsTransmissionAndSolar)currentCE.GetResultsForCe(theZone.strObjectID);

                // Elements bordering other conditioned heating units are left out together with
                // their fenestration systems.
                if (theCEReszults.enAdjacentToCaseHeating != AdjacentTo.BoundariesToAdjacentConditionedHeatingUnits)
                {
                    IsCeActive = false;

                    // Tiny or negative U-values count as 0.
                    fUTemp = theCEParameter.fU;
                    if (fUTemp < 0.0001F) fUTemp = 0;

                    switch (theCEReszults.enAdjacentToCaseHeating)
                    {
                        // An element with an unspecified boundary is skipped entirely, including
                        // its fenestration systems.
                        case AdjacentTo.NotSpecified:
                            continue;
                        case AdjacentTo.BoundariesToOutsideAir:
                            fFactor = 1;
                            break;
                        case AdjacentTo.BoundariesToForeignCaseVentilation_UnconditionedUnheatedRoomOrConditionedUnheatedRoom:
                            // Element types 2, 3 and 23 keep full weight here; all other types
                            // count half.
                            switch (currentCE.Fx.enumConstructionElementType)
                            {
                                case 2:
                                case 3:
                                case 23:
                                    fFactor = 1;
                                    break;
                                default:
                                    fFactor = 0.5F;
                                    break;
                            }
                            break;
                        case AdjacentTo.BoundariesToFootprint_Difference5m: // Bauteile zum Erdreich.
                            // Ground elements count half. When IsCeActive, the subtraction area is
                            // taken off, e.g. 200 m² minus 50 m² at U 0.3 gives 150 × 0.3 × 0.5 =
                            // 22.5.
                            IsCeActive = currentCE.fSubtractionAreaForEnEV09_CEsToGround_MoreThan5m > 0.0001F;
                            // A positive fUValueForUMean_CEsToGround replaces the element's U only
                            // when bUseValueOfDIN13370 is set.
                            if (theCEReszults.bUseValueOfDIN13370 && (currentCE.fUValueForUMean_CEsToGround > 0.0001))
                            {
                                fUTemp = currentCE.fUValueForUMean_CEsToGround;
                            }
                            fFactor = 0.5F;
                            break;
                        case AdjacentTo.BoundariesToAdjacentNotConditioned_Or_ConditionedNotHeated: // Bauteile zum zB. unbeheizten Treppenhaus
                            // Boundaries to unconditioned rooms are weighted like those to
                            // unheated rooms.
                            goto case AdjacentTo.BoundariesToForeignCaseVentilation_UnconditionedUnheatedRoomOrConditionedUnheatedRoom;
                    }

                    fAreaTemp = currentCE.fA;
                    if (IsCeActive)
                    {
                        fAreaTemp = fAreaTemp - currentCE.fSubtractionAreaForEnEV09_CEsToGround_MoreThan5m;
                    }
                    // Area falls to 0 rather than below it when the subtraction exceeds the
                    // element area.
                    if (fAreaTemp < 0.0001F) fAreaTemp = 0;

                    // Weighted transmission of the opaque element, added to the sums below.
                    fTempA = fAreaTemp * fUTemp * fFactor;

                    fUMax = theCEParameter.fU_Max;
                    if (fUTemp < 0.0001F) fUTemp = 0; // Wichtig!
                    fTempUmaxA = fAreaTemp * fUMax;

                    
                    // zB. innere Wände oder zuviel gezählte Flächen aus dem Erdreich sollen nicht berücksichtigt werden
                    // -> wird so in EnEV so gefordert.
                    // Diese Zonengrenzen bleiben komplett unberücksichtigt.
                    if (currentCE.enumEnEV09ConstructionElementType == 0)
                    {
                        // Element types 0, 4, 5, 7 and 8 contribute no opaque area or U × A. Only
                        // the opaque sums are cleared, so their fenestration systems are still
                        // counted below.
                        fAreaTemp = 0;
                        fTempA = 0;
                        fTempUmaxA = 0;
                    }
                    // Trennwände allgemein werden nicht betrachtet.
                    if (currentCE.enumEnEV09ConstructionElementType == 5)
                    {
                        fAreaTemp = 0;
                        fTempA = 0;
                        fTempUmaxA = 0;
                    }

                    // Al Transmission-Wand muß ausgeschlossen werden.
                    if (currentCE.enumEnEV09ConstructionElementType == 4)
                    {
                        fAreaTemp = 0;
                        fTempA = 0;
                        fTempUmaxA = 0;
                    }


                    // z.B. trennende Glaswand - wird in der EnEV 2013 nicht in der Hüllfläche berücksichtigt.
                    if (currentCE.enumEnEV09ConstructionElementType == 7)
                    {
                        fAreaTemp = 0;
                        fTempA = 0;
                        fTempUmaxA = 0;
                    }

                    // trennende Glasdach - wird in der EnEV 2013 nicht in der Hüllfläche berücksichtigt.
                    if (currentCE.enumEnEV09ConstructionElementType == 8)
                    {
                        fAreaTemp = 0;
                        fTempA = 0;
                        fTempUmaxA = 0;
                    }

                    // Area
                    theResults.OpaqueCEsToOutside.fSumA = theResults.OpaqueCEsToOutside.fSumA + fAreaTemp;
                    // Transmissionswärmestrom
                    theResults.OpaqueCEsToOutside.fSumUmultA = theResults.OpaqueCEsToOutside.fSumUmultA + fTempA;

                    theResultsNonRes.OpaqueCEsToOutside.fSumA = theResultsNonRes.OpaqueCEsToOutside.fSumA + fAreaTemp;
                    theResultsNonRes.OpaqueCEsToOutside.fSumUmultA = theResultsNonRes.OpaqueCEsToOutside.fSumUmultA + fTempA;

                    // Fenestration systems reuse the boundary weight fFactor of their element;
                    // their own U and area are floored at 0 like the element's.
                    foreach (P0FenestrationSystem currentFS in currentCE.FenestrationSystems)
                    {
                        fAreaTemp = currentFS.fA;
                        if (fAreaTemp < 0.0001F) fAreaTemp = 0;

                        fUTemp = ((P2ResultsParameterConstructionElement)currentFS.ResultsParameter).fU;
                        if (fUTemp < 0.0001F) fUTemp = 0;

                        fTempA = fAreaTemp * fUTemp * fFactor;

                        fUMax = ((P2ResultsParameterConstructionElement)currentFS.ResultsParameter).fU_Max;
                        if (fUTemp < 0.0001F) fUTemp = 0; // Wichtig!
                        fTempUmaxA = fAreaTemp * fUMax;

                        // Types 1 and 2 go to curtain walls, 3 to 5 to rooflights and 6 to 9 to
                        // transparent systems; 0, 10 and any value not listed add nothing.
                        switch (currentFS.enumEnEV09FenestrationSystemType)
                        {
                            case 1: // Vorhangsfassade
                            case 2: // Transparente Vorhangsfassade
                                // Area
                                theResults.CurtainWalls.fSumA = theResults.CurtainWalls.fSumA + fAreaTemp;
                                // Transmissionswärmestrom
                                theResults.CurtainWalls.fSumUmultA = theResults.CurtainWalls.fSumUmultA + fTempA;

                                // Area
                                theResultsNonRes.CurtainWalls.fSumA = theResultsNonRes.CurtainWalls.fSumA + fAreaTemp;
                                // Transmissionswärmestrom
                                theResultsNonRes.CurtainWalls.fSumUmultA = theResultsNonRes.CurtainWalls.fSumUmultA + fTempA;
                                break;
                            case 3: // Dachfenster Fachwerk
                            case 4: // Lichtkuppel variabler Rahmenanteil
                            case 5: // Lichtkuppel Rahmenanteil 10%
                                // Area
                                theResults.Rooflights.fSumA = theResults.Rooflights.fSumA + fAreaTemp;
                                // Transmissionswärmestrom
                                theResults.Rooflights.fSumUmultA = theResults.Rooflights.fSumUmultA + fTempA;

                                // Area
                                theResultsNonRes.Rooflights.fSumA = theResultsNonRes.Rooflights.fSumA + fAreaTemp;
                                // Transmissionswärmestrom
                                theResultsNonRes.Rooflights.fSumUmultA = theResultsNonRes.Rooflights.fSumUmultA + fTempA;
                                break;
                            case 6: // Fensteröffnung
                            case 7: // Tür
                            case 8: // Fenstertür
                            case 9: // Dachfenster
                                // Area
                                theResults.TransparentFenestrationSystems.fSumA = theResults.TransparentFenestrationSystems.fSumA + fAreaTemp;
                                // Transmissionswärmestrom
                                theResults.TransparentFenestrationSystems.fSumUmultA = theResults.TransparentFenestrationSystems.fSumUmultA + fTempA;

                                // Area
                                theResultsNonRes.TransparentFenestrationSystems.fSumA = theResultsNonRes.TransparentFenestrationSystems.fSumA + fAreaTemp;
                                // Transmissionswärmestrom
                                theResultsNonRes.TransparentFenestrationSystems.fSumUmultA = theResultsNonRes.TransparentFenestrationSystems.fSumUmultA + fTempA;
                                break;
                            case 0: // Keine Angabe
                            case 10: // Kein FS
                                break;
                        }
                    }
                }
            }


            /// ################################################



            if (theResults.OpaqueCEsToOutside.fSumA > 0.0001F)
            {
                // Mean U is the weighted sum over the area, e.g. 45 over 120 m² gives 0.375 before
                // RoundF2ValueDigits; no area gives 0.
                theResults.OpaqueCEsToOutside.MeanUValue = Utilities.RoundF2ValueDigits(theResults.OpaqueCEsToOutside.fSumUmultA / theResults.OpaqueCEsToOutside.fSumA);
            }
            else
            {
                theResults.OpaqueCEsToOutside.MeanUValue = 0;
            }

            // The zone check compares the rounded mean directly with the limit, so any excess
            // fails.
            if (theResults.OpaqueCEsToOutside.MeanUValue > theResults.OpaqueCEsToOutside.MaxMeanUValue)
            {
                theResults.OpaqueCEsToOutside.bIsMaxMeanUValueNotExceeded = false;
            }
            else
            {
                theResults.OpaqueCEsToOutside.bIsMaxMeanUValueNotExceeded = true;
            }

            /// ################################################


            if (theResults.TransparentFenestrationSystems.fSumA > 0.0001F)
            {
                // Same mean and check for transparent fenestration systems.
                theResults.TransparentFenestrationSystems.MeanUValue = Utilities.RoundF2ValueDigits(theResults.TransparentFenestrationSystems.fSumUmultA / theResults.TransparentFenestrationSystems.fSumA);
            }
            else
            {
                theResults.TransparentFenestrationSystems.MeanUValue = 0;
            }

            if (theResults.TransparentFenestrationSystems.MeanUValue > theResults.TransparentFenestrationSystems.MaxMeanUValue)
            {
                theResults.TransparentFenestrationSystems.bIsMaxMeanUValueNotExceeded = false;
            }
            else
            {
                theResults.TransparentFenestrationSystems.bIsMaxMeanUValueNotExceeded = true;
            }
            /// ################################################


            if (theResults.CurtainWalls.fSumA > 0.0001F)
            {
                // Same mean and check for curtain walls.
                theResults.CurtainWalls.MeanUValue = Utilities.RoundF2ValueDigits(theResults.CurtainWalls.fSumUmultA / theResults.CurtainWalls.fSumA);
            }
            else
            {
                theResults.CurtainWalls.MeanUValue = 0;
            }

            if (theResults.CurtainWalls.MeanUValue > theResults.CurtainWalls.MaxMeanUValue)
            {
                theResults.CurtainWalls.bIsMaxMeanUValueNotExceeded = false;
            }
            else
            {
                theResults.CurtainWalls.bIsMaxMeanUValueNotExceeded = true;
            }
            /// ################################################


            if (theResults.Rooflights.fSumA > 0.0001F)
            {
                // Same mean and check for rooflights.
                theResults.Rooflights.MeanUValue = Utilities.RoundF2ValueDigits(theResults.Rooflights.fSumUmultA / theResults.Rooflights.fSumA);
            }
            else
            {
                theResults.Rooflights.MeanUValue = 0;
            }

            if (theResults.Rooflights.MeanUValue > theResults.Rooflights.MaxMeanUValue)
            {
                theResults.Rooflights.bIsMaxMeanUValueNotExceeded = false;
            }
            else
            {
                theResults.Rooflights.bIsMaxMeanUValueNotExceeded = true;
            }

        }


        /// <summary>
        /// Finishes a building-level container after all zones have added to it. Each category's
        /// mean U is formed as the sum of U × A over the sum of A and compared with its limit. A
        /// failing category clears its own flag and the non-residential building flag, which is
        /// never set back to true here.
        /// </summary>
        private void CheckU(DIN18599Building theBuilding, ResultsEnEV09MeanUandA theResultsTemp)
        {
            if (theResultsTemp.OpaqueCEsToOutside.fSumA > 0.0001F)
            {
                theResultsTemp.OpaqueCEsToOutside.MeanUValue = Utilities.RoundF2ValueDigits(theResultsTemp.OpaqueCEsToOutside.fSumUmultA / theResultsTemp.OpaqueCEsToOutside.fSumA);
            }
            else
            {
                theResultsTemp.OpaqueCEsToOutside.MeanUValue = 0;
            }

            // A mean exceeding the limit by 0.0001 or less still passes.
            if ((theResultsTemp.OpaqueCEsToOutside.MeanUValue - theResultsTemp.OpaqueCEsToOutside.MaxMeanUValue) > 0.0001F)
            {
                theResultsTemp.OpaqueCEsToOutside.bIsMaxMeanUValueNotExceeded = false;
                theBuilding.ResultsEnEV13.NonResidential.bIsMaxMeanUValueNotExceeded = false;
            }
            else
            {
                theResultsTemp.OpaqueCEsToOutside.bIsMaxMeanUValueNotExceeded = true;
            }

            // Transparent systems: same mean, tolerance and flag handling as the opaque category.
            if (theResultsTemp.TransparentFenestrationSystems.fSumA > 0.0001F)
            {
                theResultsTemp.TransparentFenestrationSystems.MeanUValue = Utilities.RoundF2ValueDigits(theResultsTemp.TransparentFenestrationSystems.fSumUmultA / theResultsTemp.TransparentFenestrationSystems.fSumA);
            }
            else
            {
                theResultsTemp.TransparentFenestrationSystems.MeanUValue = 0;
            }

            if (theResultsTemp.TransparentFenestrationSystems.MeanUValue - theResultsTemp.TransparentFenestrationSystems.MaxMeanUValue > 0.0001F)
            {
                theResultsTemp.TransparentFenestrationSystems.bIsMaxMeanUValueNotExceeded = false;
                theBuilding.ResultsEnEV13.NonResidential.bIsMaxMeanUValueNotExceeded = false;
            }
            else
            {
                theResultsTemp.TransparentFenestrationSystems.bIsMaxMeanUValueNotExceeded = true;
            }

            // Curtain walls: same mean, then the comparison with the limit.
            if (theResultsTemp.CurtainWalls.fSumA > 0.0001F)
            {
                theResultsTemp.CurtainWalls.MeanUValue = Utilities.RoundF2ValueDigits(theResultsTemp.CurtainWalls.fSumUmultA / theResultsTemp.CurtainWalls.fSumA);
            }
            else
            {
                theResultsTemp.CurtainWalls.MeanUValue = 0;
            }

            if (theResultsTemp.CurtainWalls.MeanUValue > theResultsTemp.CurtainWalls.MaxMeanUValue)
            {
                theResultsTemp.CurtainWalls.bIsMaxMeanUValueNotExceeded = false;
                theBuilding.ResultsEnEV13.NonResidential.bIsMaxMeanUValueNotExceeded = false;
            }
            else
            {
                theResultsTemp.CurtainWalls.bIsMaxMeanUValueNotExceeded = true;
            }

            // Rooflights: same mean and tolerance as the opaque category.
            if (theResultsTemp.Rooflights.fSumA > 0.0001F)
            {
                theResultsTemp.Rooflights.MeanUValue = Utilities.RoundF2ValueDigits(theResultsTemp.Rooflights.fSumUmultA / theResultsTemp.Rooflights.fSumA);
            }
            else
            {
                theResultsTemp.Rooflights.MeanUValue = 0;
            }

            if (theResultsTemp.Rooflights.MeanUValue - theResultsTemp.Rooflights.MaxMeanUValue > 0.0001F)
            {
                theResultsTemp.Rooflights.bIsMaxMeanUValueNotExceeded = false;
                theBuilding.ResultsEnEV13.NonResidential.bIsMaxMeanUValueNotExceeded = false;
            }
            else
            {
                theResultsTemp.Rooflights.bIsMaxMeanUValueNotExceeded = true;
            }
        }

        /// <summary>
        /// Returns a new container holding only the limits of the four categories. Existing
        /// buildings scale the limits by 1.4 unless the KWK flag is set. Low-temperature limits are
        /// scaled but not rounded. Normal-temperature limits are the fixed tightened set when
        /// EnEV16 applies, the KWK flag is false and the building is neither existing, nor an
        /// extension, nor flagged by bIsExtensionBuildingProportioned; otherwise they are the
        /// scaled and rounded looser set.
        /// </summary>
        public ResultsEnEV09MeanUandA CreateMaxMeanUValueLimits(bool bIsNormalTemperature, bool bCalculationDoneAccordingEnEV2016, bool bIsExistingBuilding, bool bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5, bool bIsExtensionBuildingProportioned, bool bIfNoCalculationWasDoneWithKWK)
        {
            float fFactor = 1;
            if ((false == bIfNoCalculationWasDoneWithKWK) && bIsExistingBuilding)
            {
                fFactor = 1.4F;
            }


            ResultsEnEV09MeanUandA theResults = new ResultsEnEV09MeanUandA();

            if (bIsNormalTemperature == false)
            {
                // e.g. an existing building with the KWK flag false gets an opaque limit of 0.5 ×
                // 1.4 = 0.7.
                theResults.OpaqueCEsToOutside.MaxMeanUValue = 0.5F * fFactor;
                theResults.TransparentFenestrationSystems.MaxMeanUValue = 2.8F * fFactor;
                theResults.CurtainWalls.MaxMeanUValue = 3.0F * fFactor;
                theResults.Rooflights.MaxMeanUValue = 3.1F * fFactor;
            }
            else
            {
                if (bCalculationDoneAccordingEnEV2016 && !bIfNoCalculationWasDoneWithKWK)
                {
                    bool bCondition = bCalculationDoneAccordingEnEV2016;
                    if (bIsExistingBuilding || bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5 || bIsExtensionBuildingProportioned)
                    {
                        bCondition = false;
                    }

                    // The tightened limits are not scaled: with bCondition set the building cannot
                    // be existing, so fFactor would be 1 anyway.
                    if (bCondition)
                    {
                        theResults.OpaqueCEsToOutside.MaxMeanUValue = 0.28F;
                        theResults.TransparentFenestrationSystems.MaxMeanUValue = 1.5F;
                        theResults.CurtainWalls.MaxMeanUValue = 1.5F;
                        theResults.Rooflights.MaxMeanUValue = 2.5F;
                    }
                    else
                    {
                        // Looser set, e.g. 1.9 × 1.4 = 2.66 for transparent systems of an existing
                        // building.
                        theResults.OpaqueCEsToOutside.MaxMeanUValue = Utilities.RoundF2ValueDigits(0.35F * fFactor);
                        theResults.TransparentFenestrationSystems.MaxMeanUValue = Utilities.RoundF2ValueDigits(1.9F * fFactor);
                        theResults.CurtainWalls.MaxMeanUValue = Utilities.RoundF2ValueDigits(1.9F * fFactor);
                        theResults.Rooflights.MaxMeanUValue = Utilities.RoundF2ValueDigits(3.1F * fFactor);
                    }
                }
                else
                {
                    // Reached without EnEV16 or with the KWK flag set; with the KWK flag fFactor
                    // stays 1, so e.g. the opaque limit is 0.35.
                    theResults.OpaqueCEsToOutside.MaxMeanUValue = Utilities.RoundF2ValueDigits(0.35F * fFactor);
                    theResults.TransparentFenestrationSystems.MaxMeanUValue = Utilities.RoundF2ValueDigits(1.9F * fFactor);
                    theResults.CurtainWalls.MaxMeanUValue = Utilities.RoundF2ValueDigits(1.9F * fFactor);
                    theResults.Rooflights.MaxMeanUValue = Utilities.RoundF2ValueDigits(3.1F * fFactor);
                }
            }


            return theResults;
        }


        /// <summary>
        /// Picks which of the three building-level containers a zone adds to, using the same
        /// branching as CreateMaxMeanUValueLimits. Each zone's sums thus land in the container
        /// whose limits match its own: low temperature, tightened normal or not-tightened normal.
        /// The containers must already exist, as CalculateMeanUValues creates them first.
        /// </summary>
        public ResultsEnEV09MeanUandA SelectMeanUValues(DIN18599Building theBuilding, bool bIsNormalTemperature, bool bCalculationDoneAccordingEnEV2016, bool bIsExistingBuilding, bool bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5, bool bIsExtensionBuildingProportioned, bool bIfNoCalculationWasDoneWithKWK)
        {

            if (false == bIsNormalTemperature)
            {
                return theBuilding.ResultsEnEV13.NonResidential.MeanUValueLowTemperature;
            }

            if (bCalculationDoneAccordingEnEV2016 && !bIfNoCalculationWasDoneWithKWK)
            {
                bool bCondition = bCalculationDoneAccordingEnEV2016;
                if (bIsExistingBuilding || bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5 || bIsExtensionBuildingProportioned)
                {
                    bCondition = false;
                }

                if (bCondition)
                {
                    return theBuilding.ResultsEnEV13.NonResidential.MeanUValueNormalTemperature;
                }
                
                // Reached for EnEV16 without the KWK flag when the building is existing or an
                // extension, or bIsExtensionBuildingProportioned is set.
                return theBuilding.ResultsEnEV13.NonResidential.MeanUValueNormalTemperatureNotTightened;
                
            }

            // Without EnEV16, or with the KWK flag set, the normal container is used; its limits
            // were built by the same looser branch.
            return theBuilding.ResultsEnEV13.NonResidential.MeanUValueNormalTemperature;
        }


        /// <summary>
        /// Appends the considered zone IDs, so calling it twice on the same target lists them
        /// twice, and overwrites every scalar of the four categories in the target.
        /// </summary>
        private void CopyMeanUnValuesResult(ResultsEnEV09MeanUandA theResults, ResultsEnEV09MeanUandA theResultsParent)
        {
            foreach (string strObjectID in theResults.alConsideredZones)
            {
                theResultsParent.alConsideredZones.Add(strObjectID);
            }

            theResultsParent.ftheta_i_h_setpoint = theResults.ftheta_i_h_setpoint;

            theResultsParent.OpaqueCEsToOutside.bIsMaxMeanUValueNotExceeded = theResults.OpaqueCEsToOutside.bIsMaxMeanUValueNotExceeded;
            theResultsParent.OpaqueCEsToOutside.fSumA = theResults.OpaqueCEsToOutside.fSumA;
            theResultsParent.OpaqueCEsToOutside.fSumUmultA = theResults.OpaqueCEsToOutside.fSumUmultA;
            theResultsParent.OpaqueCEsToOutside.MaxMeanUValue = theResults.OpaqueCEsToOutside.MaxMeanUValue;
            theResultsParent.OpaqueCEsToOutside.MeanUValue = theResults.OpaqueCEsToOutside.MeanUValue;

            theResultsParent.TransparentFenestrationSystems.bIsMaxMeanUValueNotExceeded = theResults.TransparentFenestrationSystems.bIsMaxMeanUValueNotExceeded;
            theResultsParent.TransparentFenestrationSystems.fSumA = theResults.TransparentFenestrationSystems.fSumA;
            theResultsParent.TransparentFenestrationSystems.fSumUmultA = theResults.TransparentFenestrationSystems.fSumUmultA;
            theResultsParent.TransparentFenestrationSystems.MaxMeanUValue = theResults.TransparentFenestrationSystems.MaxMeanUValue;
            theResultsParent.TransparentFenestrationSystems.MeanUValue = theResults.TransparentFenestrationSystems.MeanUValue;

            theResultsParent.CurtainWalls.bIsMaxMeanUValueNotExceeded = theResults.CurtainWalls.bIsMaxMeanUValueNotExceeded;
            theResultsParent.CurtainWalls.fSumA = theResults.CurtainWalls.fSumA;
            theResultsParent.CurtainWalls.fSumUmultA = theResults.CurtainWalls.fSumUmultA;
            theResultsParent.CurtainWalls.MaxMeanUValue = theResults.CurtainWalls.MaxMeanUValue;
            theResultsParent.CurtainWalls.MeanUValue = theResults.CurtainWalls.MeanUValue;

            theResultsParent.Rooflights.bIsMaxMeanUValueNotExceeded = theResults.Rooflights.bIsMaxMeanUValueNotExceeded;
            theResultsParent.Rooflights.fSumA = theResults.Rooflights.fSumA;
            theResultsParent.Rooflights.fSumUmultA = theResults.Rooflights.fSumUmultA;
            theResultsParent.Rooflights.MaxMeanUValue = theResults.Rooflights.MaxMeanUValue;
            theResultsParent.Rooflights.MeanUValue = theResults.Rooflights.MeanUValue;
        }


        /// <summary>
        /// Sums H_T and envelope area of one actual residential zone into the zone's fA, fH_T and
        /// fH_T_strich and into the building's residential totals. Each counted element adds fFx ×
        /// U × A plus its fH_T_wb, and each counted fenestration system adds its own U × A weighted
        /// by its element's fFx plus its fH_T_wb. For example, a wall of 100 m² at U 0.2 with fFx 1
        /// and fH_T_wb 2 adds 22, and a window of 20 m² at U 1.1 adds 22, giving 44 over 120 m²,
        /// about 0.37.
        /// </summary>
        private void DoCalculationForHTAndHeattransferAreaAccordingEnEV13Residential(DIN18599Building theBuilding, P0Zone theZone)
        {
            float fTotalH_T = 0;
            float fTotalArea = 0;
            float fFactor = 1;

            P2ResultsParameterConstructionElement theCEParameter = null;
            P2ResultsTransmissionAndSolar theCEReszults = null;
            P2ResultsParameterFenestrationSystem theFSParameter = null;
            P2ResultsTransmissionAndSolar theFSReszults = null;

            // Zone figures are reset first so they hold this call's sums only; the building totals
            // keep accumulating.
            theZone.ResultsEnEV13.fA = 0;
            theZone.ResultsEnEV13.fH_T = 0;
            theZone.ResultsEnEV13.fH_T_strich = 0;

            foreach (P0ConstructionElement currentCE in theZone.ConstructionElements.Values)
            {
                theCEParameter = currentCE.ResultsParameter;
                theCEReszults = (P2ResultsTransmissionAndSolar)currentCE.GetResultsForCe(theZone.strObjectID);

                // Element types 0, 5, 7 and 8 are skipped together with their fenestration
                // systems, as are elements bordering other conditioned heating units.
                if (theCEReszults.enAdjacentToCaseHeating != AdjacentTo.BoundariesToAdjacentConditionedHeatingUnits)
                {
                    // zB. innere Wände oder zuviel gezählte Flächen aus dem Erdreich sollen nicht berücksichtigt werden
                    // -> wird so in EnEV so gefordert.
                    // Diese Zonengrenzen bleiben komplett unberücksichtigt.
                    if (currentCE.enumEnEV09ConstructionElementType == 0) continue;
                    // Trennwände allgemein werden nicht betrachtet.
                    if (currentCE.enumEnEV09ConstructionElementType == 5) continue;

                    // Glaswand - wird in der EnEV 2013 nicht in der Hüllfläche berücksichtigt.
                    if (currentCE.enumEnEV09ConstructionElementType == 7) continue;

                    // Glasdach - wird in der EnEV 2013 nicht in der Hüllfläche berücksichtigt.
                    if (currentCE.enumEnEV09ConstructionElementType == 8) continue;

                    fFactor = theCEParameter.fFx;

                    fTotalH_T = fTotalH_T + fFactor * theCEParameter.fU * currentCE.fA;
                    fTotalH_T = fTotalH_T + theCEReszults.fH_T_wb;

                    fTotalArea = fTotalArea + currentCE.fA;

                    foreach(P0FenestrationSystem currentFS in currentCE.FenestrationSystems)
                    {
                        theFSParameter = currentFS.ResultsParameter;
                        theFSReszults = currentFS.GetResultsForFs(theZone.strObjectID);

                        // Fenestration types 0 and 10 add neither H_T nor area.
                        if (currentFS.enumEnEV09FenestrationSystemType != 0 && currentFS.enumEnEV09FenestrationSystemType != 10)
                        {
                            fTotalH_T = fTotalH_T + fFactor * theFSParameter.fU * currentFS.fA;
                            fTotalH_T = fTotalH_T + theFSReszults.fH_T_wb;

                            fTotalArea = fTotalArea + currentFS.fA;
                        }
                    }
                }
            }

            theZone.ResultsEnEV13.fA = fTotalArea;
            theZone.ResultsEnEV13.fH_T = fTotalH_T;
            // With no counted area, fH_T_strich stays at the 0 set above.
            if (fTotalArea > 0.0001F)
            {
                theZone.ResultsEnEV13.fH_T_strich = fTotalH_T / fTotalArea;
            }

            theBuilding.ResultsEnEV13.Residential.fH_T_exist = theBuilding.ResultsEnEV13.Residential.fH_T_exist + fTotalH_T;
            theBuilding.ResultsEnEV13.Residential.fA = theBuilding.ResultsEnEV13.Residential.fA + fTotalArea;
        }


        /// <summary>
        /// Takes H_T and area of one actual non-residential zone from the heating transmission
        /// results. fH_T_D is added as it is, while fH_T_iu and fH_T_s are weighted with the
        /// element's fFx, e.g. 40 + 0.5 × 20 + 0.5 × 10 = 55. Counted fenestration systems add the
        /// same three terms with their element's fFx. Results go into the zone's fA, fH_T and
        /// fH_T_strich and into the building's non-residential totals.
        /// </summary>
        private void DoCalculationForHTAndHeattransferAreaAccordingEnEV13NonResidential_ReductionCalculation(DIN18599Building theBuilding, P0Zone theZone)
        {
            float fTotalH_T = 0;
            float fTotalArea = 0;
            float fFactor = 1;

            P2ResultsParameterConstructionElement theCEParameter = null;
            P2ResultsTransmissionAndSolar theCEReszults = null;
            P2ResultsParameterFenestrationSystem theFSParameter = null;
            P2ResultsTransmissionAndSolar theFSReszults = null;

            // Resetting the zone figures keeps them to this call's sums, while the building totals
            // accumulate over zones.
            theZone.ResultsEnEV13.fA = 0;
            theZone.ResultsEnEV13.fH_T = 0;
            theZone.ResultsEnEV13.fH_T_strich = 0;


            foreach (P0ConstructionElement currentCE in theZone.ConstructionElements.Values)
            {
                theCEParameter = currentCE.ResultsParameter;
                theCEReszults = (P2ResultsTransmissionAndSolar)currentCE.GetResultsForCe(theZone.strObjectID);

                if (theCEReszults.enAdjacentToCaseHeating != AdjacentTo.BoundariesToAdjacentConditionedHeatingUnits)
                {
                    // Same exclusions as the residential pass: types 0, 5, 7 and 8, together with
                    // their fenestration systems.
                    if (currentCE.enumEnEV09ConstructionElementType == 0) continue;
                    if (currentCE.enumEnEV09ConstructionElementType == 5) continue;
                    if (currentCE.enumEnEV09ConstructionElementType == 8) continue;

                    if (currentCE.enumEnEV09ConstructionElementType == 7) continue;

                    fFactor = theCEParameter.fFx;

                    fTotalH_T = fTotalH_T + theCEReszults.Heating.fH_T_D;
                    fTotalH_T = fTotalH_T + fFactor * theCEReszults.Heating.fH_T_iu;
                    fTotalH_T = fTotalH_T + fFactor * theCEReszults.Heating.fH_T_s;

                    fTotalArea = fTotalArea + currentCE.fA;


                    foreach (P0FenestrationSystem currentFS in currentCE.FenestrationSystems)
                    {
                        theFSParameter = currentFS.ResultsParameter;
                        theFSReszults = currentFS.GetResultsForFs(theZone.strObjectID);

                        // Fenestration types 0 and 10 add nothing, as in the residential pass.
                        if (currentFS.enumEnEV09FenestrationSystemType != 0 && currentFS.enumEnEV09FenestrationSystemType != 10)
                        {
                            fTotalH_T = fTotalH_T + theFSReszults.Heating.fH_T_D;
                            fTotalH_T = fTotalH_T + fFactor * theFSReszults.Heating.fH_T_iu;
                            fTotalH_T = fTotalH_T + fFactor * theFSReszults.Heating.fH_T_s;
                            
                            fTotalArea = fTotalArea + currentFS.fA ;
                        }

                    }
                }
            }

            theZone.ResultsEnEV13.fA = fTotalArea;
            theZone.ResultsEnEV13.fH_T = fTotalH_T;
            if (fTotalArea > 0.0001F)
            {
                theZone.ResultsEnEV13.fH_T_strich = fTotalH_T / fTotalArea;
            }

            theBuilding.ResultsEnEV13.NonResidential.fH_T_exist = theBuilding.ResultsEnEV13.NonResidential.fH_T_exist + fTotalH_T;
            theBuilding.ResultsEnEV13.NonResidential.fA = theBuilding.ResultsEnEV13.NonResidential.fA + fTotalArea;
        }


        /// <summary>
        /// Reference-building residential H_T with reference U-values. Each counted element uses
        /// fU_Ref, except type 6, which keeps its own fU, and type 7, which uses fU_Ref only when
        /// the KWK flag is set. Fenestration systems use fU_Ref except type 11, which keeps fU. The
        /// per-area result goes to the zone's fH_T_Ref_KfW, while only H_T, not area, is added to
        /// the building, which is why CalculateMeanUValues divides by the actual building's area.
        /// </summary>
        private void DoCalculationForHTAndHeattransferAreaAccordingEnEV13Residential_KfW(DIN18599Building theBuilding, P0Zone theZone, bool bIfNoCalculationWasDoneWithKWK)
        {
            float fTotalH_T = 0;
            float fTotalArea = 0;

            float fFactor = 1;
            float fUMean = 0;

            P2ResultsParameterConstructionElement theCEParameter = null;
            P2ResultsTransmissionAndSolar theCEReszults = null;
            P2ResultsParameterFenestrationSystem theFSParameter = null;
            P2ResultsTransmissionAndSolar theFSReszults = null;

            foreach (P0ConstructionElement currentCE in theZone.ConstructionElements.Values)
            {
                theCEParameter = currentCE.ResultsParameter;
                theCEReszults = (P2ResultsTransmissionAndSolar)currentCE.GetResultsForCe(theZone.strObjectID);

                if (theCEReszults.enAdjacentToCaseHeating != AdjacentTo.BoundariesToAdjacentConditionedHeatingUnits)
                {
                    // zB. innere Wände oder zuviel gezählte Flächen aus dem Erdreich sollen nicht berücksichtigt werden
                    // -> wird so in EnEV so gefordert.
                    // Diese Zonengrenzen bleiben komplett unberücksichtigt.
                    if (currentCE.enumEnEV09ConstructionElementType == 0) continue;
                    // Trennwände allgemein werden nicht betrachtet.
                    if (currentCE.enumEnEV09ConstructionElementType == 5) continue;

                    // Glasdach wird nicht in der Hüllfläche berücksichtigt.
                    if (currentCE.enumEnEV09ConstructionElementType == 8) continue;

                    // Unlike the actual-building pass, type 7 elements are counted here; only
                    // types 0, 5 and 8 are skipped.
                    fFactor = theCEParameter.fFx;
                    fUMean = theCEParameter.fU_Ref;

                    if (currentCE.enumEnEV09ConstructionElementType == 6)
                    {
                        fUMean = theCEParameter.fU;
                    }
                    if (currentCE.enumEnEV09ConstructionElementType == 7)
                    {
                        if (bIfNoCalculationWasDoneWithKWK)
                        {
                            fUMean = theCEParameter.fU_Ref;
                        }
                        else
                        {
                            fUMean = theCEParameter.fU;
                        }
                    }


                    // e.g. fFx 1, fU_Ref 0.24 and 100 m² with fH_T_wb 5 add 29.
                    fTotalH_T = fTotalH_T + fFactor * fUMean * currentCE.fA;
                    fTotalH_T = fTotalH_T + theCEReszults.fH_T_wb;

                    fTotalArea = fTotalArea + currentCE.fA;

                    foreach (P0FenestrationSystem currentFS in currentCE.FenestrationSystems)
                    {
                        theFSParameter = currentFS.ResultsParameter;
                        theFSReszults = currentFS.GetResultsForFs(theZone.strObjectID);

                        // Fenestration types 0 and 10 add nothing; the others use the element's
                        // fFx with the U chosen just below.
                        if (currentFS.enumEnEV09FenestrationSystemType != 0 && currentFS.enumEnEV09FenestrationSystemType != 10)
                        {
                            // In KfW ist die Verglasung ifs als Dach mit Lichtband/Anderes zu behandeln.
                            if (currentFS.enumEnEV09FenestrationSystemType == 11)
                            {
                                fUMean = theFSParameter.fU;
                            }
                            else
                            {
                                fUMean = theFSParameter.fU_Ref;
                            }


                            fTotalH_T = fTotalH_T + fFactor * fUMean * currentFS.fA;
                            fTotalH_T = fTotalH_T + theFSReszults.fH_T_wb;
                            
                            fTotalArea = fTotalArea + currentFS.fA;
                        }

                    }

                }

            }

            // With no counted area, the zone's fH_T_Ref_KfW keeps its previous value.
            if (fTotalArea > 0.0001F)
            {
                theZone.ResultsEnEV13.fH_T_Ref_KfW = fTotalH_T / fTotalArea;
            }

            theBuilding.ResultsEnEV13.Residential.fH_T_Ref_KfW = theBuilding.ResultsEnEV13.Residential.fH_T_Ref_KfW + fTotalH_T;
        }

        /// <summary>
        /// Reference-building non-residential H_T, built from the heating transmission results of
        /// each counted element and fenestration system: fH_T_D plus fFx-weighted fH_T_iu and
        /// fH_T_s. It works as in the actual-building reduction pass, but with type 7 elements
        /// counted. The per-area value goes to the zone and the H_T sum to the building's
        /// non-residential fH_T_Ref_KfW, which CalculateMeanUValues divides by the actual
        /// building's area.
        /// </summary>
        private void DoCalculationForHTAndHeattransferAreaAccordingEnEV13NonResidential_KfW(DIN18599Building theBuilding, P0Zone theZone, bool bIfNoCalculationWasDoneWithKWK)
        {
            float fTotalH_T = 0;
            float fTotalArea = 0;

            float fFactor = 1;
            float fUMean = 0;

            P2ResultsParameterConstructionElement theCEParameter = null;
            P2ResultsTransmissionAndSolar theCEReszults = null;
            P2ResultsParameterFenestrationSystem theFSParameter = null;
            P2ResultsTransmissionAndSolar theFSReszults = null;

            foreach (P0ConstructionElement currentCE in theZone.ConstructionElements.Values)
            {
                theCEParameter = currentCE.ResultsParameter;
                theCEReszults = (P2ResultsTransmissionAndSolar)currentCE.GetResultsForCe(theZone.strObjectID);

                if (theCEReszults.enAdjacentToCaseHeating != AdjacentTo.BoundariesToAdjacentConditionedHeatingUnits)
                {
                    if (currentCE.enumEnEV09ConstructionElementType == 0) continue;

                    if (currentCE.enumEnEV09ConstructionElementType == 5) continue;

                    // Glasdach wird nicht in der Hüllfläche berücksichtigt.
                    if (currentCE.enumEnEV09ConstructionElementType == 8) continue;

                    fFactor = theCEParameter.fFx;
                    fUMean = theCEParameter.fU_Ref;

                    if (currentCE.enumEnEV09ConstructionElementType == 6)
                    {
                        fUMean = theCEParameter.fU;
                    }
                    if (currentCE.enumEnEV09ConstructionElementType == 7)
                    {
                        if (bIfNoCalculationWasDoneWithKWK)
                        {
                            fUMean = theCEParameter.fU_Ref;
                        }
                        else
                        {
                            fUMean = theCEParameter.fU;
                        }
                    }


                    // e.g. fH_T_D 30 with fFx 0.6, fH_T_iu 10 and fH_T_s 5 adds 30 + 6 + 3 = 39.
                    fTotalH_T = fTotalH_T + theCEReszults.Heating.fH_T_D;
                    fTotalH_T = fTotalH_T + fFactor * theCEReszults.Heating.fH_T_iu;
                    fTotalH_T = fTotalH_T + fFactor * theCEReszults.Heating.fH_T_s;

                    fTotalArea = fTotalArea + currentCE.fA;

                    foreach (P0FenestrationSystem currentFS in currentCE.FenestrationSystems)
                    {
                        theFSParameter = currentFS.ResultsParameter;
                        theFSReszults = currentFS.GetResultsForFs(theZone.strObjectID);

                        if (currentFS.enumEnEV09FenestrationSystemType != 0 && currentFS.enumEnEV09FenestrationSystemType != 10)
                        {
                            // In KfW ist die Verglasung ifs als Dach mit Lichtband/Anderes zu behandeln.
                            if (currentFS.enumEnEV09FenestrationSystemType == 11)
                            {
                                fUMean = theFSParameter.fU;
                            }
                            else
                            {
                                fUMean = theFSParameter.fU_Ref;
                            }

                            fTotalH_T = fTotalH_T + theFSReszults.Heating.fH_T_D;
                            fTotalH_T = fTotalH_T + fFactor * theFSReszults.Heating.fH_T_iu;
                            fTotalH_T = fTotalH_T + fFactor * theFSReszults.Heating.fH_T_s;

                            fTotalArea = fTotalArea + currentFS.fA;
                        }

                    }
                }

            }

            // With no counted area, the zone's fH_T_Ref_KfW keeps its previous value.
            if (fTotalArea > 0.0001F)
            {
                theZone.ResultsEnEV13.fH_T_Ref_KfW = fTotalH_T / fTotalArea;
            }

            theBuilding.ResultsEnEV13.NonResidential.fH_T_Ref_KfW = theBuilding.ResultsEnEV13.NonResidential.fH_T_Ref_KfW + fTotalH_T;

        }
    }
}
