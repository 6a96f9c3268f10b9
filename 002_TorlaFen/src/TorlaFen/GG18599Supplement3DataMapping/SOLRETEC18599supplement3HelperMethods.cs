/*
 * Static helpers that turn DIN 18599 calculation results (energy summaries, final energy values,
 * energy-in records and total values from P1Navigator) into the supplement-3 result objects, and
 * that sort envelope parts into the building's envelope collections. Most mapping helpers follow
 * one pattern: find or create the per-carrier entry in a caller-owned list keyed by energy source
 * ID, then add the computed amounts to that entry and to a caller-owned total. Because nothing is
 * reset, repeated calls accumulate. The No_CategoryList helpers fill one summary object per call;
 * some overwrite fields and some add to them. Text helpers give German display labels for carrier
 * IDs, orientations and inclines, and two lookups search the zones for result parameters by ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DIN18599DataModel;
using P1Navigator = DIN18599DataModel.P1Navigator;
using DIN18599Enums = DIN18599DataModel.DIN18599Enumerations;
using DIN18599Enumerations = DIN18599DataModel.DIN18599Enumerations;
using DIN18599P0GeneralModel = DIN18599DataModel.P0GeneralModel;
using DIN18599P2HeatingCooling = DIN18599DataModel.P2HeatingCooling;

using GG18599Supplement3DataModel;

namespace TorlaFen.GG18599Supplement3DataMapping
{
    /// <summary>
    /// Every member is static and the class keeps no state of its own, so all accumulation lands in
    /// objects the caller passes in. The caller therefore decides when lists and totals start from
    /// zero.
    /// </summary>
    internal static class SOLRETEC18599supplement3HelperMethods
    {

        /// <summary>
        /// Adds one energy summary, scaled by fShare, to the entry for its energy source in
        /// listEnergyResults and to the building total, then returns that entry. Both objects are
        /// changed in place and never reset, so calling twice with the same summary doubles every
        /// sum. Categories come from the summary's Get… totals, and Total comes from its fValue.
        /// </summary>
        internal static EnergyResultsWithShares Map_P1EnergybySource_EnergyOut_To_EnergyResultsWithShares(List<EnergyResultsWithShares> listEnergyResults, EnergyResultsWithShares energyResultsTotalOnBuildingLevel, P1Navigator.P1EnergySummary p1EnergySummary, float fShare)
        {
            float fValue = 0;

            EnergyResultsWithShares tmpEnergyResults = null;
            // The loop does not stop at a match, so if the list holds several entries with the
            // same ReferenceID, the last one is used. IDs are compared with string equality, which
            // is ordinal and case-sensitive.
            foreach (EnergyResultsWithShares results in listEnergyResults)
            {
                if (results.ReferenceID == p1EnergySummary.strEnergySourceID)
                {
                    tmpEnergyResults = results;
                }
            }
            // A carrier seen for the first time gets a new entry whose factors are copied from
            // this summary. Later summaries for the same ID only add amounts and never update the
            // factors, so the values from the first summary for that carrier stay.
            if (tmpEnergyResults == null)
            {
                tmpEnergyResults = new EnergyResultsWithShares();
                tmpEnergyResults.ReferenceID = p1EnergySummary.strEnergySourceID;
                // The German label is used for known IDs; for any other ID the summary's own name
                // is used.
                tmpEnergyResults.Name = GetReadableDescriptionOfEnergyCarrierByID(p1EnergySummary.strEnergySourceID, p1EnergySummary.strEnergySourceName);
                tmpEnergyResults.PrimaryEnergyFactor = p1EnergySummary.fConversionFactor;
                tmpEnergyResults.HsHi = p1EnergySummary.ff_HS_HI;
                tmpEnergyResults.CO2Factor = p1EnergySummary.fCO2;

                listEnergyResults.Add(tmpEnergyResults);
            }

            //Add Heating Total
            fValue = p1EnergySummary.GetTotalHeating() * fShare;
            // The same scaled value goes to the carrier entry and to the building total. This
            // keeps the total equal to the sum over all carrier entries while both are changed
            // only through these helpers.
            tmpEnergyResults.HeatingTotal += fValue;
            energyResultsTotalOnBuildingLevel.HeatingTotal += fValue;

            //Add Heating acc. to 18599, only by AC
            fValue = (float)(p1EnergySummary.Heating.h_ac.fValue - p1EnergySummary.Aux.Heating.h_ac.fValue) * fShare;
            // HeatingOnlyAC is the summary's h_ac part minus its auxiliary h_ac part, scaled. For
            // example, h_ac 1000, auxiliary h_ac 50 and share 0.4 give (1000 − 50) × 0.4 = 380,
            // which is added to both the entry and the total.
            tmpEnergyResults.HeatingOnlyAC += fValue;
            energyResultsTotalOnBuildingLevel.HeatingOnlyAC += fValue;

            //Add Cooling Total
            fValue = p1EnergySummary.GetTotalJustCooling() * fShare;
            tmpEnergyResults.CoolingTotal += fValue;
            energyResultsTotalOnBuildingLevel.CoolingTotal += fValue;

            //Add Cooling acc. to 18599, only by AC
            fValue = (float)(p1EnergySummary.Cooling.c_ac.fValue - p1EnergySummary.Aux.Cooling.c_ac.fValue) * fShare;
            // Cooling follows the same rule with c_ac. For example, c_ac 300, auxiliary c_ac 20
            // and share 0.5 add 140.
            tmpEnergyResults.CoolingOnlyAC += fValue;
            energyResultsTotalOnBuildingLevel.CoolingOnlyAC += fValue;

            //Add Lighting Total
            fValue = p1EnergySummary.GetTotalLighting() * fShare;
            tmpEnergyResults.Lighting += fValue;
            energyResultsTotalOnBuildingLevel.Lighting += fValue;

            //Add DHW Total
            fValue = p1EnergySummary.GetTotalDHW() * fShare;
            tmpEnergyResults.DHW += fValue;
            energyResultsTotalOnBuildingLevel.DHW += fValue;

            //Add Humidification Total
            fValue = p1EnergySummary.GetTotalJustHumidification() * fShare;
            // Humidification comes from GetTotalJustHumidification. This mapper fills no
            // Ventilation field, unlike the final-energy mappers further down.
            tmpEnergyResults.Humidification += fValue;
            energyResultsTotalOnBuildingLevel.Humidification += fValue;

            //Add Total + Sum of everything
            fValue = p1EnergySummary.fValue * fShare;
            // Total is taken from the summary's fValue rather than summed from the categories
            // above, so the category fields need not add up to Total.
            tmpEnergyResults.Total += fValue;
            energyResultsTotalOnBuildingLevel.Total += fValue;
            // The returned object is the list entry itself, which now holds this carrier's
            // accumulated sums.
            return tmpEnergyResults;
        }

        /// <summary>
        /// Adds the final energy of one summary, unscaled, to two parallel per-carrier lists and
        /// their totals. listConversion and its total get final energy times fFactorPE;
        /// listProductionAndFeedIn and its total get final energy times fFactorCO2. For example,
        /// fValue 200, fFactorPE 1.1 and fFactorCO2 0.24 add 200 final energy to all four objects,
        /// 220 to PrimaryEnergyOrCO2 on the conversion side and 48 on the production side.
        /// </summary>
        internal static void Map_P1EnergybySource_EnergyOut_To_EnergyResultsConversion(List<EnergyResultsConversion> listConversion, EnergyResultsConversion energyResultsConversionTotal, List<EnergyResultsConversion> listProductionAndFeedIn, EnergyResultsConversion energyResultsConversionTotalProductionAndFeedIn, P1Navigator.P1EnergySummary p1EnergySummary, float fFactorPE, float fFactorCO2)
        {
            EnergyResultsConversion tmpEnergyResultsConversion = null;
            // As in the other finders, the last matching entry wins because the loop does not
            // break.
            foreach (EnergyResultsConversion ec in listConversion)
            {
                if (ec.ReferenceID == p1EnergySummary.strEnergySourceID)
                {
                    tmpEnergyResultsConversion = ec;
                }
            }
            if (tmpEnergyResultsConversion == null)
            {
                tmpEnergyResultsConversion = new EnergyResultsConversion();
                tmpEnergyResultsConversion.ReferenceID = p1EnergySummary.strEnergySourceID;
                tmpEnergyResultsConversion.Name = GetReadableDescriptionOfEnergyCarrierByID(p1EnergySummary.strEnergySourceID, p1EnergySummary.strEnergySourceName);
                tmpEnergyResultsConversion.PrimaryEnergyFactor = p1EnergySummary.fConversionFactor;
                tmpEnergyResultsConversion.HsHi = p1EnergySummary.ff_HS_HI;
                tmpEnergyResultsConversion.CO2Factor = p1EnergySummary.fCO2;

                listConversion.Add(tmpEnergyResultsConversion);
            }

            // Production and Feed In
            EnergyResultsConversion tmpEnergyResultsConversionProduced = null;
            // The production and feed-in list is searched on its own. An entry in listConversion
            // does not imply one here, so each list can grow independently.
            foreach (EnergyResultsConversion ec in listProductionAndFeedIn)
            {
                if (ec.ReferenceID == p1EnergySummary.strEnergySourceID)
                {
                    tmpEnergyResultsConversionProduced = ec;
                }
            }
            if (tmpEnergyResultsConversionProduced == null)
            {
                tmpEnergyResultsConversionProduced = new EnergyResultsConversion();
                tmpEnergyResultsConversionProduced.ReferenceID = p1EnergySummary.strEnergySourceID;
                // Unlike the conversion entry, a new entry here takes the summary's raw name
                // rather than the label from GetReadableDescriptionOfEnergyCarrierByID. The same
                // carrier can therefore carry different names in the two lists.
                tmpEnergyResultsConversionProduced.Name = p1EnergySummary.strEnergySourceName;
                tmpEnergyResultsConversionProduced.PrimaryEnergyFactor = p1EnergySummary.fConversionFactor;
                tmpEnergyResultsConversionProduced.HsHi = p1EnergySummary.ff_HS_HI;
                tmpEnergyResultsConversionProduced.CO2Factor = p1EnergySummary.fCO2;

                listProductionAndFeedIn.Add(tmpEnergyResultsConversionProduced);
            }

            // No share is applied here, unlike the WithShares mappers, so the full fValue goes to
            // all four objects.
            tmpEnergyResultsConversion.FinalEnergy += p1EnergySummary.fValue;
            energyResultsConversionTotal.FinalEnergy += p1EnergySummary.fValue;
            tmpEnergyResultsConversionProduced.FinalEnergy += p1EnergySummary.fValue;
            energyResultsConversionTotalProductionAndFeedIn.FinalEnergy += p1EnergySummary.fValue;

            // The multipliers come from the caller, not from the PrimaryEnergyFactor and CO2Factor
            // stored on the entries. The stored factors and the accumulated products can differ if
            // the caller passes other values.
            tmpEnergyResultsConversion.PrimaryEnergyOrCO2 += p1EnergySummary.fValue * fFactorPE;
            energyResultsConversionTotal.PrimaryEnergyOrCO2 += p1EnergySummary.fValue * fFactorPE;
            tmpEnergyResultsConversionProduced.PrimaryEnergyOrCO2 += p1EnergySummary.fValue * fFactorCO2;
            energyResultsConversionTotalProductionAndFeedIn.PrimaryEnergyOrCO2 += p1EnergySummary.fValue * fFactorCO2;
        }



        /// <summary>
        /// Uses the same find-or-create and accumulate pattern as the energy-summary mapper, but
        /// reads the Q_f_in branch of a final-energy record. It fills a Ventilation category and no
        /// Humidification. Every amount is scaled by fShare and added to the carrier entry and the
        /// building total, and the entry is returned.
        /// </summary>
        internal static EnergyResultsWithShares Map_P1FinalEnergyValuesIn_To_EnergyResultsWithShares(List<EnergyResultsWithShares> listEnergyResults, EnergyResultsWithShares energyResultsTotalOnBuildingLevel, P1Navigator.P1FinalEnergyValues p1FinalEnergyValues, float fShare)
        {
            EnergyResultsWithShares tmpEnergyResults = null;
            foreach (EnergyResultsWithShares results in listEnergyResults)
            {
                if (results.ReferenceID == p1FinalEnergyValues.strEnergySourceID)
                {
                    tmpEnergyResults = results;
                }
            }
            // New entries copy their name and factors from this record; existing entries keep the
            // factors they got when they were created.
            if (tmpEnergyResults == null)
            {
                tmpEnergyResults = new EnergyResultsWithShares();
                tmpEnergyResults.ReferenceID = p1FinalEnergyValues.strEnergySourceID;
                tmpEnergyResults.Name = GetReadableDescriptionOfEnergyCarrierByID(p1FinalEnergyValues.strEnergySourceID, p1FinalEnergyValues.strEnergySourceName);
                tmpEnergyResults.PrimaryEnergyFactor = p1FinalEnergyValues.fConversionFactor;
                tmpEnergyResults.HsHi = p1FinalEnergyValues.ff_HS_HI;
                tmpEnergyResults.CO2Factor = p1FinalEnergyValues.fCO2;

                listEnergyResults.Add(tmpEnergyResults);
            }

            // Each category computes its scaled amount once into fValue and adds that same number
            // to the entry and to the total.
            float fValue = 0;

            //Add Heating
            fValue = p1FinalEnergyValues.Q_f_in.Heating.fValue * fShare;
            tmpEnergyResults.HeatingTotal += fValue;
            energyResultsTotalOnBuildingLevel.HeatingTotal += fValue;

            //Add Heating acc. to 18599, only by AC
            fValue = (float)(p1FinalEnergyValues.Q_f_in.Heating.fValue - p1FinalEnergyValues.Q_f_in.Q_h_ac_f_in.fValue - p1FinalEnergyValues.Q_f_in.W_f_in.Heating.fValue) * fShare;
            // HeatingOnlyAC here removes both the Q_h_ac_f_in part and the electrical W_f_in
            // heating part from heating. For example, heating 500, Q_h_ac_f_in 100, W_f_in heating
            // 40 and share 0.5 give (500 − 100 − 40) × 0.5 = 180. A negative result is added as it
            // is; nothing clamps it at zero.
            tmpEnergyResults.HeatingOnlyAC += fValue;
            energyResultsTotalOnBuildingLevel.HeatingOnlyAC += fValue;

            //Add Cooling
            fValue = p1FinalEnergyValues.Q_f_in.Cooling.fValue * fShare;
            tmpEnergyResults.CoolingTotal += fValue;
            energyResultsTotalOnBuildingLevel.CoolingTotal += fValue;

            //Add Cooling acc. to 18599, only by AC
            fValue = (float)(p1FinalEnergyValues.Q_f_in.Cooling.fValue - p1FinalEnergyValues.Q_f_in.Q_c_ac_f_in.fValue - p1FinalEnergyValues.Q_f_in.W_f_in.Cooling.fValue) * fShare;
            // Cooling uses the same subtraction with Q_c_ac_f_in and W_f_in cooling. For example,
            // 300 − 60 − 30 with share 1 adds 210.
            tmpEnergyResults.CoolingOnlyAC += fValue;
            energyResultsTotalOnBuildingLevel.CoolingOnlyAC += fValue;

            //Add Lighting
            fValue = p1FinalEnergyValues.Q_f_in.Lighting.fValue * fShare;
            tmpEnergyResults.Lighting += fValue;
            energyResultsTotalOnBuildingLevel.Lighting += fValue;

            //Add Ventilation
            fValue = p1FinalEnergyValues.Q_f_in.Ventilation.fValue * fShare;
            // Ventilation is filled by this mapper and by the Q_f mapper below, but not by the
            // energy-summary mappers.
            tmpEnergyResults.Ventilation += fValue;
            energyResultsTotalOnBuildingLevel.Ventilation += fValue;


            //Add DHW
            fValue = p1FinalEnergyValues.Q_f_in.DHW.fValue * fShare;
            tmpEnergyResults.DHW += fValue;
            energyResultsTotalOnBuildingLevel.DHW += fValue;
            //Add Total
            fValue = p1FinalEnergyValues.Q_f_in.fValue * fShare;

            // Total comes from Q_f_in.fValue itself, not from the categories, so a residue not
            // assigned to any category still counts here.
            tmpEnergyResults.Total += fValue;
            energyResultsTotalOnBuildingLevel.Total += fValue;
            return tmpEnergyResults;
        }

        /// <summary>
        /// Mirrors the Q_f_in mapper above but reads the Q_f branch, with Q_h_ac, Q_c_ac and W in
        /// place of Q_h_ac_f_in, Q_c_ac_f_in and W_f_in. Both write the same fields into the same
        /// kind of list and total. Running both for one record into the same objects therefore adds
        /// both branches.
        /// </summary>
        internal static EnergyResultsWithShares Map_P1FinalEnergyValues_To_EnergyResultsWithShares(List<EnergyResultsWithShares> listEnergyResults, EnergyResultsWithShares energyResultsTotalOnBuildingLevel, P1Navigator.P1FinalEnergyValues p1FinalEnergyValues, float fShare)
        {
            EnergyResultsWithShares tmpEnergyResults = null;
            foreach (EnergyResultsWithShares results in listEnergyResults)
            {
                if (results.ReferenceID == p1FinalEnergyValues.strEnergySourceID)
                {
                    tmpEnergyResults = results;
                }
            }
            if (tmpEnergyResults == null)
            {
                tmpEnergyResults = new EnergyResultsWithShares();
                tmpEnergyResults.ReferenceID = p1FinalEnergyValues.strEnergySourceID;
                tmpEnergyResults.Name = GetReadableDescriptionOfEnergyCarrierByID(p1FinalEnergyValues.strEnergySourceID, p1FinalEnergyValues.strEnergySourceName);
                tmpEnergyResults.PrimaryEnergyFactor = p1FinalEnergyValues.fConversionFactor;
                tmpEnergyResults.HsHi = p1FinalEnergyValues.ff_HS_HI;
                tmpEnergyResults.CO2Factor = p1FinalEnergyValues.fCO2;

                listEnergyResults.Add(tmpEnergyResults);
            }

            float fValue = 0;

            //Add Heating
            fValue = p1FinalEnergyValues.Q_f.Heating.fValue * fShare;
            tmpEnergyResults.HeatingTotal += fValue;
            energyResultsTotalOnBuildingLevel.HeatingTotal += fValue;

            //Add Heating acc. to 18599, only by AC
            fValue = (float)(p1FinalEnergyValues.Q_f.Heating.fValue - p1FinalEnergyValues.Q_f.Q_h_ac.fValue - p1FinalEnergyValues.Q_f.W.Heating.fValue) * fShare;
            // For example, Q_f heating 800, Q_h_ac 200, W heating 50 and share 0.25 give (800 −
            // 200 − 50) × 0.25 = 137.5, added to the entry and the total.
            tmpEnergyResults.HeatingOnlyAC += fValue;
            energyResultsTotalOnBuildingLevel.HeatingOnlyAC += fValue;

            //Add Cooling
            fValue = p1FinalEnergyValues.Q_f.Cooling.fValue * fShare;
            tmpEnergyResults.CoolingTotal += fValue;
            energyResultsTotalOnBuildingLevel.CoolingTotal += fValue;

            //Add Cooling acc. to 18599, only by AC
            fValue = (float)(p1FinalEnergyValues.Q_f.Cooling.fValue - p1FinalEnergyValues.Q_f.Q_c_ac.fValue - p1FinalEnergyValues.Q_f.W.Cooling.fValue) * fShare;
            // Cooling follows the same pattern. For example, Q_f cooling 400, Q_c_ac 100, W
            // cooling 20 and share 1 add 280.
            tmpEnergyResults.CoolingOnlyAC += fValue;
            energyResultsTotalOnBuildingLevel.CoolingOnlyAC += fValue;

            //Add Lighting
            fValue = p1FinalEnergyValues.Q_f.Lighting.fValue * fShare;
            tmpEnergyResults.Lighting += fValue;
            energyResultsTotalOnBuildingLevel.Lighting += fValue;

            //Add Ventilation
            fValue = p1FinalEnergyValues.Q_f.Ventilation.fValue * fShare;
            tmpEnergyResults.Ventilation += fValue;
            energyResultsTotalOnBuildingLevel.Ventilation += fValue;


            //Add DHW
            fValue = p1FinalEnergyValues.Q_f.DHW.fValue * fShare;
            tmpEnergyResults.DHW += fValue;
            energyResultsTotalOnBuildingLevel.DHW += fValue;
            //Add Total
            fValue = p1FinalEnergyValues.Q_f.fValue * fShare;

            // Total is Q_f.fValue scaled, independent of the category values above.
            tmpEnergyResults.Total += fValue;
            energyResultsTotalOnBuildingLevel.Total += fValue;
            return tmpEnergyResults;
        }

        /// <summary>
        /// Conversion counterpart for the Q_f_in branch. The record's Q_f_in.fValue is added
        /// unscaled as final energy to both lists and both totals, times fFactorPE on the
        /// conversion side and times fFactorCO2 on the production side. Unlike the summary version,
        /// a new production entry here also gets the readable label.
        /// </summary>
        internal static void Map_P1FinalEnergyValuesIn_To_EnergyResultsConversion(List<EnergyResultsConversion> listConversion, EnergyResultsConversion energyResultsConversionTotal, List<EnergyResultsConversion> listProductionAndFeedIn, EnergyResultsConversion energyResultsConversionTotalProductionAndFeedIn, P1Navigator.P1FinalEnergyValues p1FinalEnergyValues, float fFactorPE, float fFactorCO2)
        {
            EnergyResultsConversion tmpEnergyResultsConversion = null;
            foreach (EnergyResultsConversion ec in listConversion)
            {
                if (ec.ReferenceID == p1FinalEnergyValues.strEnergySourceID)
                {
                    tmpEnergyResultsConversion = ec;
                }
            }
            if (tmpEnergyResultsConversion == null)
            {
                tmpEnergyResultsConversion = new EnergyResultsConversion();
                tmpEnergyResultsConversion.ReferenceID = p1FinalEnergyValues.strEnergySourceID;
                tmpEnergyResultsConversion.Name = GetReadableDescriptionOfEnergyCarrierByID(p1FinalEnergyValues.strEnergySourceID, p1FinalEnergyValues.strEnergySourceName);
                tmpEnergyResultsConversion.PrimaryEnergyFactor = p1FinalEnergyValues.fConversionFactor;
                tmpEnergyResultsConversion.HsHi = p1FinalEnergyValues.ff_HS_HI;
                tmpEnergyResultsConversion.CO2Factor = p1FinalEnergyValues.fCO2;

                listConversion.Add(tmpEnergyResultsConversion);
            }

            // Production and Feed In
            EnergyResultsConversion tmpEnergyResultsConversionProduced = null;
            foreach (EnergyResultsConversion ec in listProductionAndFeedIn)
            {
                if (ec.ReferenceID == p1FinalEnergyValues.strEnergySourceID)
                {
                    tmpEnergyResultsConversionProduced = ec;
                }
            }
            if (tmpEnergyResultsConversionProduced == null)
            {
                tmpEnergyResultsConversionProduced = new EnergyResultsConversion();
                tmpEnergyResultsConversionProduced.ReferenceID = p1FinalEnergyValues.strEnergySourceID;
                tmpEnergyResultsConversionProduced.Name = GetReadableDescriptionOfEnergyCarrierByID(p1FinalEnergyValues.strEnergySourceID, p1FinalEnergyValues.strEnergySourceName);
                tmpEnergyResultsConversionProduced.PrimaryEnergyFactor = p1FinalEnergyValues.fConversionFactor;
                tmpEnergyResultsConversionProduced.HsHi = p1FinalEnergyValues.ff_HS_HI;
                tmpEnergyResultsConversionProduced.CO2Factor = p1FinalEnergyValues.fCO2;

                listProductionAndFeedIn.Add(tmpEnergyResultsConversionProduced);
            }

            // For example, Q_f_in 150, fFactorPE 1.8 and fFactorCO2 0.56 add 150 final energy to
            // all four objects, 270 on the conversion side and 84 on the production side.
            tmpEnergyResultsConversion.FinalEnergy += p1FinalEnergyValues.Q_f_in.fValue;
            energyResultsConversionTotal.FinalEnergy += p1FinalEnergyValues.Q_f_in.fValue;
            tmpEnergyResultsConversionProduced.FinalEnergy += p1FinalEnergyValues.Q_f_in.fValue;
            energyResultsConversionTotalProductionAndFeedIn.FinalEnergy += p1FinalEnergyValues.Q_f_in.fValue;

            tmpEnergyResultsConversion.PrimaryEnergyOrCO2 += p1FinalEnergyValues.Q_f_in.fValue * fFactorPE;
            energyResultsConversionTotal.PrimaryEnergyOrCO2 += p1FinalEnergyValues.Q_f_in.fValue * fFactorPE;
            tmpEnergyResultsConversionProduced.PrimaryEnergyOrCO2 += p1FinalEnergyValues.Q_f_in.fValue * fFactorCO2;
            energyResultsConversionTotalProductionAndFeedIn.PrimaryEnergyOrCO2 += p1FinalEnergyValues.Q_f_in.fValue * fFactorCO2;
        }

        /// <summary>
        /// Adds only the produced amount Q_f_prod, scaled by fShare, to the carrier's Total and to
        /// energyFeedInAndProducedTotal.Total; no category field is touched. A new entry gets the
        /// readable label and the record's factors. A carrier that only produces therefore appears
        /// in the list with every category at its default.
        /// </summary>
        internal static EnergyResultsWithShares Map_P1FinalEnergyValues_To_EnergyResultsWithShares_ProductionAndFeedInOnly(List<EnergyResultsWithShares> listEnergyResults, EnergyResultsWithShares energyFeedInAndProducedTotal, P1Navigator.P1FinalEnergyValues p1FinalEnergyValues, float fShare)
        {
            
            EnergyResultsWithShares tmpEnergyResults = null;
            foreach (EnergyResultsWithShares results in listEnergyResults)
            {
                if (results.ReferenceID == p1FinalEnergyValues.strEnergySourceID)
                {
                    tmpEnergyResults = results;
                }
            }
            if (tmpEnergyResults == null)
            {
                tmpEnergyResults = new EnergyResultsWithShares();
                tmpEnergyResults.ReferenceID = p1FinalEnergyValues.strEnergySourceID;
                tmpEnergyResults.Name = GetReadableDescriptionOfEnergyCarrierByID(p1FinalEnergyValues.strEnergySourceID, p1FinalEnergyValues.strEnergySourceName);
                tmpEnergyResults.PrimaryEnergyFactor = p1FinalEnergyValues.fConversionFactor;
                tmpEnergyResults.HsHi = p1FinalEnergyValues.ff_HS_HI;
                tmpEnergyResults.CO2Factor = p1FinalEnergyValues.fCO2;

                listEnergyResults.Add(tmpEnergyResults);
            }

            float fValue = 0;

            //Add Feed In and Produced in Total
            fValue = p1FinalEnergyValues.Q_f_prod.fValue * fShare;
            tmpEnergyResults.Total += fValue;
            // The total receives the same product as the entry, computed again rather than taken
            // from fValue. For example, Q_f_prod 1200 with share 0.5 adds 600 to both.
            energyFeedInAndProducedTotal.Total += p1FinalEnergyValues.Q_f_prod.fValue * fShare;
            return tmpEnergyResults;
        }

        /// <summary>
        /// Conversion counterpart for the Q_f branch. Besides accumulating like the other
        /// conversion mappers, it copies the carrier entry's PrimaryEnergyFactor to the conversion
        /// total and the production entry's CO2Factor to the production total. After a series of
        /// calls, the totals therefore carry the factors of the last carrier mapped.
        /// </summary>
        internal static void Map_P1FinalEnergyValues_To_EnergyResultsConversion(List<EnergyResultsConversion> listConversion, EnergyResultsConversion energyResultsConversionTotal, List<EnergyResultsConversion> listProductionAndFeedIn, EnergyResultsConversion energyResultsConversionTotalProductionAndFeedIn, P1Navigator.P1FinalEnergyValues p1FinalEnergyValues, float fFactorPE, float fFactorCO2)
        {
            EnergyResultsConversion tmpEnergyResultsConversion = null;
            foreach (EnergyResultsConversion ec in listConversion)
            {
                if (ec.ReferenceID == p1FinalEnergyValues.strEnergySourceID)
                {
                    tmpEnergyResultsConversion = ec;
                }
            }
            if (tmpEnergyResultsConversion == null)
            {
                tmpEnergyResultsConversion = new EnergyResultsConversion();
                tmpEnergyResultsConversion.ReferenceID = p1FinalEnergyValues.strEnergySourceID;
                tmpEnergyResultsConversion.Name = GetReadableDescriptionOfEnergyCarrierByID(p1FinalEnergyValues.strEnergySourceID, p1FinalEnergyValues.strEnergySourceName);
                tmpEnergyResultsConversion.PrimaryEnergyFactor = p1FinalEnergyValues.fConversionFactor;
                tmpEnergyResultsConversion.HsHi = p1FinalEnergyValues.ff_HS_HI;
                tmpEnergyResultsConversion.CO2Factor = p1FinalEnergyValues.fCO2;

                listConversion.Add(tmpEnergyResultsConversion);
            }

            // Production and Feed In
            EnergyResultsConversion tmpEnergyResultsConversionProduced = null;
            foreach (EnergyResultsConversion ec in listProductionAndFeedIn)
            {
                if (ec.ReferenceID == p1FinalEnergyValues.strEnergySourceID)
                {
                    tmpEnergyResultsConversionProduced = ec;
                }
            }
            if (tmpEnergyResultsConversionProduced == null)
            {
                tmpEnergyResultsConversionProduced = new EnergyResultsConversion();
                tmpEnergyResultsConversionProduced.ReferenceID = p1FinalEnergyValues.strEnergySourceID;
                tmpEnergyResultsConversionProduced.Name = GetReadableDescriptionOfEnergyCarrierByID(p1FinalEnergyValues.strEnergySourceID, p1FinalEnergyValues.strEnergySourceName);
                tmpEnergyResultsConversionProduced.PrimaryEnergyFactor = p1FinalEnergyValues.fConversionFactor;
                tmpEnergyResultsConversionProduced.HsHi = p1FinalEnergyValues.ff_HS_HI;
                tmpEnergyResultsConversionProduced.CO2Factor = p1FinalEnergyValues.fCO2;

                listProductionAndFeedIn.Add(tmpEnergyResultsConversionProduced);
            }
            // These assignments overwrite rather than accumulate. The value copied is the factor
            // stored when the entry was created, which need not be this record's factor if the
            // entry already existed.
            energyResultsConversionTotal.PrimaryEnergyFactor = tmpEnergyResultsConversion.PrimaryEnergyFactor;
            energyResultsConversionTotalProductionAndFeedIn.CO2Factor = tmpEnergyResultsConversionProduced.CO2Factor;

            tmpEnergyResultsConversion.FinalEnergy += p1FinalEnergyValues.Q_f.fValue;
            energyResultsConversionTotal.FinalEnergy += p1FinalEnergyValues.Q_f.fValue;
            tmpEnergyResultsConversionProduced.FinalEnergy += p1FinalEnergyValues.Q_f.fValue;
            energyResultsConversionTotalProductionAndFeedIn.FinalEnergy += p1FinalEnergyValues.Q_f.fValue;

            // For example, Q_f 1000, fFactorPE 1.8 and fFactorCO2 0.56 add 1000 to each final
            // energy, 1800 on the conversion side and 560 on the production side.
            tmpEnergyResultsConversion.PrimaryEnergyOrCO2 += p1FinalEnergyValues.Q_f.fValue * fFactorPE;
            energyResultsConversionTotal.PrimaryEnergyOrCO2 += p1FinalEnergyValues.Q_f.fValue * fFactorPE;
            tmpEnergyResultsConversionProduced.PrimaryEnergyOrCO2 += p1FinalEnergyValues.Q_f.fValue * fFactorCO2;
            energyResultsConversionTotalProductionAndFeedIn.PrimaryEnergyOrCO2 += p1FinalEnergyValues.Q_f.fValue * fFactorCO2;
        }

        /// <summary>
        /// Conversion mapper for the produced amount Q_f_prod. It does the same find-or-create in
        /// both lists, then adds Q_f_prod.fValue unscaled as final energy to all four objects. That
        /// amount is multiplied by fFactorPE on the conversion side and by fFactorCO2 on the
        /// production side. Unlike the Q_f mapper, it leaves the totals' factors alone.
        /// </summary>
        internal static void Map_P1FinalEnergyValues_To_EnergyResultsConversion_ProductionAndFeedInOnly(List<EnergyResultsConversion> listConversion, EnergyResultsConversion energyResultsConversionTotal, List<EnergyResultsConversion> listProductionAndFeedIn, EnergyResultsConversion energyResultsConversionTotalProductionAndFeedIn, P1Navigator.P1FinalEnergyValues p1FinalEnergyValues, float fFactorPE, float fFactorCO2)
        {
            EnergyResultsConversion tmpEnergyResultsConversion = null;
            foreach (EnergyResultsConversion ec in listConversion)
            {
                if (ec.ReferenceID == p1FinalEnergyValues.strEnergySourceID)
                {
                    tmpEnergyResultsConversion = ec;
                }
            }
            if (tmpEnergyResultsConversion == null)
            {
                tmpEnergyResultsConversion = new EnergyResultsConversion();
                tmpEnergyResultsConversion.ReferenceID = p1FinalEnergyValues.strEnergySourceID;
                tmpEnergyResultsConversion.Name = GetReadableDescriptionOfEnergyCarrierByID(p1FinalEnergyValues.strEnergySourceID, p1FinalEnergyValues.strEnergySourceName);
                tmpEnergyResultsConversion.PrimaryEnergyFactor = p1FinalEnergyValues.fConversionFactor;
                tmpEnergyResultsConversion.HsHi = p1FinalEnergyValues.ff_HS_HI;
                tmpEnergyResultsConversion.CO2Factor = p1FinalEnergyValues.fCO2;

                listConversion.Add(tmpEnergyResultsConversion);
            }

            // Production and Feed In
            EnergyResultsConversion tmpEnergyResultsConversionProduced = null;
            foreach (EnergyResultsConversion ec in listProductionAndFeedIn)
            {
                if (ec.ReferenceID == p1FinalEnergyValues.strEnergySourceID)
                {
                    tmpEnergyResultsConversionProduced = ec;
                }
            }
            if (tmpEnergyResultsConversionProduced == null)
            {
                tmpEnergyResultsConversionProduced = new EnergyResultsConversion();
                tmpEnergyResultsConversionProduced.ReferenceID = p1FinalEnergyValues.strEnergySourceID;
                tmpEnergyResultsConversionProduced.Name = GetReadableDescriptionOfEnergyCarrierByID(p1FinalEnergyValues.strEnergySourceID, p1FinalEnergyValues.strEnergySourceName);
                tmpEnergyResultsConversionProduced.PrimaryEnergyFactor = p1FinalEnergyValues.fConversionFactor;
                tmpEnergyResultsConversionProduced.HsHi = p1FinalEnergyValues.ff_HS_HI;
                tmpEnergyResultsConversionProduced.CO2Factor = p1FinalEnergyValues.fCO2;

                listProductionAndFeedIn.Add(tmpEnergyResultsConversionProduced);
            }

            // No sign check is made, so a negative Q_f_prod lowers all four final-energy sums and
            // the products below.
            tmpEnergyResultsConversion.FinalEnergy += p1FinalEnergyValues.Q_f_prod.fValue;
            energyResultsConversionTotal.FinalEnergy += p1FinalEnergyValues.Q_f_prod.fValue;
            tmpEnergyResultsConversionProduced.FinalEnergy += p1FinalEnergyValues.Q_f_prod.fValue;
            energyResultsConversionTotalProductionAndFeedIn.FinalEnergy += p1FinalEnergyValues.Q_f_prod.fValue;

            tmpEnergyResultsConversion.PrimaryEnergyOrCO2 += p1FinalEnergyValues.Q_f_prod.fValue * fFactorPE;
            energyResultsConversionTotal.PrimaryEnergyOrCO2 += p1FinalEnergyValues.Q_f_prod.fValue * fFactorPE;
            tmpEnergyResultsConversionProduced.PrimaryEnergyOrCO2 += p1FinalEnergyValues.Q_f_prod.fValue * fFactorCO2;
            energyResultsConversionTotalProductionAndFeedIn.PrimaryEnergyOrCO2 += p1FinalEnergyValues.Q_f_prod.fValue * fFactorCO2;
        }


        /// <summary>
        /// Fills a single summary object from an energy summary, without a per-carrier breakdown. A
        /// category is written only when its value is above zero, and then it replaces the field,
        /// because the field is set to zero before the add. For example, heating 120 sets
        /// HeatingTotal to 120 even if it held 50, while heating −5 leaves the 50.
        /// </summary>
        internal static void Map_P1Energy_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(string strTitle, EnergyResultsWithSharesAndListOfEnergyCarriers results, P1Navigator.P1EnergySummary p1energy)
        {
            results.Name = strTitle;

            float tmpRight = 0f;

            tmpRight = p1energy.Heating.fValue;
            if (tmpRight > 0)
            {
                results.HeatingTotal = 0;
                results.HeatingTotal += tmpRight;
            }

            // Cooling is the sum of the c, c_ac, c_rc and h_r parts. The st part is reported as
            // humidification below, so it is kept out of cooling.
            tmpRight = p1energy.Cooling.c.fValue + p1energy.Cooling.c_ac.fValue + p1energy.Cooling.c_rc.fValue + p1energy.Cooling.h_r.fValue;
            if (tmpRight > 0)
            {
                results.CoolingTotal = 0;
                results.CoolingTotal += tmpRight;
            }

            tmpRight = p1energy.Lighting.fValue;
            if (tmpRight > 0)
            {
                results.Lighting = 0;
                results.Lighting += tmpRight;
            }

            tmpRight = p1energy.DHW.fValue;
            if (tmpRight > 0)
            {
                results.DHW = 0;
                results.DHW += tmpRight;
            }

            // Humidification comes from the cooling branch's st part, with the same positive-only
            // overwrite rule.
            tmpRight = p1energy.Cooling.st.fValue;
            if (tmpRight > 0)
            {
                results.Humidification = 0;
                results.Humidification += tmpRight;
            }

            tmpRight = p1energy.Ventilation.fValue;
            if (tmpRight > 0)
            {
                results.Ventilation = 0;
                results.Ventilation += tmpRight;
            }

            // Total excludes auxiliary energy by subtracting Aux.fValue from fValue. For example,
            // 900 − 60 gives 840. The auxiliary parts are added by the Aux mapper below.
            tmpRight = p1energy.fValue - p1energy.Aux.fValue;
            if (tmpRight > 0)
            {
                results.Total = 0;
                results.Total += tmpRight;
            }
        }

        /// <summary>
        /// Adds the auxiliary energy of a summary to the summary object, category by category. It
        /// uses the same part split as the mapper above: cooling from c, c_ac, c_rc and h_r,
        /// humidification from st. Unlike that mapper it always adds, with no sign check and no
        /// reset, so calling it for several summaries sums them.
        /// </summary>
        internal static void Map_AuxEnergy_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(string strTitle, EnergyResultsWithSharesAndListOfEnergyCarriers results, P1Navigator.P1EnergySummary p1energy)
        {
            results.Name = strTitle;

            results.HeatingTotal += p1energy.Aux.Heating.fValue;
            results.CoolingTotal += p1energy.Aux.Cooling.c.fValue + p1energy.Aux.Cooling.c_ac.fValue + p1energy.Aux.Cooling.c_rc.fValue + p1energy.Aux.Cooling.h_r.fValue;
            results.Lighting += p1energy.Aux.Lighting.fValue;
            results.DHW += p1energy.Aux.DHW.fValue;
            results.Humidification += p1energy.Aux.Cooling.st.fValue;
            results.Ventilation += p1energy.Aux.Ventilation.fValue;

            results.Total += p1energy.Aux.fValue;
        }

        /// <summary>
        /// Adds main plus auxiliary energy for each category, using the same part split. Total adds
        /// the summary's full fValue with nothing subtracted. On fresh objects and with a positive
        /// main value, this Total equals the main mapper's Total plus the Aux mapper's Total for
        /// the same summary.
        /// </summary>
        internal static void Map_TotalEnergy_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(string strTitle, EnergyResultsWithSharesAndListOfEnergyCarriers results, P1Navigator.P1EnergySummary p1energy)
        {
            results.Name = strTitle;

            results.HeatingTotal += p1energy.Heating.fValue + p1energy.Aux.Heating.fValue;
            results.CoolingTotal += p1energy.Cooling.c.fValue + p1energy.Cooling.c_ac.fValue + p1energy.Cooling.c_rc.fValue + p1energy.Cooling.h_r.fValue +
                                p1energy.Aux.Cooling.c.fValue + p1energy.Aux.Cooling.c_ac.fValue + p1energy.Aux.Cooling.c_rc.fValue + p1energy.Aux.Cooling.h_r.fValue;
            results.Lighting += p1energy.Lighting.fValue + p1energy.Aux.Lighting.fValue;
            results.DHW += p1energy.DHW.fValue + p1energy.Aux.DHW.fValue;
            results.Humidification += p1energy.Cooling.st.fValue + p1energy.Aux.Cooling.st.fValue;
            results.Ventilation += p1energy.Ventilation.fValue + p1energy.Aux.Ventilation.fValue;

            results.Total += p1energy.fValue;
        }

        /// <summary>
        /// Fills the summary from an energy-in record with the electrical W_f_in parts removed. A
        /// category is written only when the difference is above zero, and then it replaces the
        /// field. For example, heating 300 with W_f_in heating 80 sets HeatingTotal to 220; with
        /// W_f_in heating 300 or more, the field keeps its old value. No humidification is filled
        /// here.
        /// </summary>
        internal static void Map_P1EnergyIn_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(string strTitle, EnergyResultsWithSharesAndListOfEnergyCarriers results, P1Navigator.P1EnergyIn p1energy)
        {
            float tmpRight = 0f;

            results.Name = strTitle;

            tmpRight = p1energy.Heating.fValue - p1energy.W_f_in.Heating.fValue;
            if (tmpRight > 0)
            {
                results.HeatingTotal = 0;
                results.HeatingTotal += tmpRight;
            }

            tmpRight = p1energy.Cooling.fValue - p1energy.W_f_in.Cooling.fValue;
            if (tmpRight > 0)
            {
                results.CoolingTotal = 0;
                results.CoolingTotal += tmpRight;
            }

            tmpRight = p1energy.Lighting.fValue - p1energy.W_f_in.Lighting.fValue;
            if (tmpRight > 0)
            {
                results.Lighting = 0;
                results.Lighting += tmpRight;
            }

            tmpRight = p1energy.DHW.fValue - p1energy.W_f_in.DHW.fValue;
            if (tmpRight > 0)
            {
                results.DHW = 0;
                results.DHW += tmpRight;
            }


            tmpRight = p1energy.Ventilation.fValue - p1energy.W_f_in.Ventilation.fValue;
            if (tmpRight > 0)
            {
                results.Ventilation = 0;
                results.Ventilation += tmpRight;
            }

            // Total subtracts W_f_in.fValue from fValue on its own, so it need not equal the sum
            // of the category differences above.
            tmpRight = p1energy.fValue - p1energy.W_f_in.fValue;
            if (tmpRight > 0)
            {
                results.Total = 0;
                results.Total += tmpRight;
            }
        }

        /// <summary>
        /// Adds only the electrical W_f_in part of each category and of the total, with no sign
        /// check, so it accumulates across calls. Together with the mapper above, it splits an
        /// energy-in record into a non-electrical and an electrical part when every difference is
        /// positive.
        /// </summary>
        internal static void Map_ElectricalEnergyIn_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(string strTitle, EnergyResultsWithSharesAndListOfEnergyCarriers results, P1Navigator.P1EnergyIn p1energy)
        {
            results.Name = strTitle;


            results.HeatingTotal += p1energy.W_f_in.Heating.fValue;
            results.CoolingTotal += p1energy.W_f_in.Cooling.fValue;
            results.Lighting += p1energy.W_f_in.Lighting.fValue;
            results.DHW += p1energy.W_f_in.DHW.fValue;
            results.Ventilation += p1energy.W_f_in.Ventilation.fValue;
            results.Total += p1energy.W_f_in.fValue;
        }

        /// <summary>
        /// Adds the full energy-in values, electrical part included, to each category and to the
        /// total. On fresh objects with positive differences, this equals the non-electrical
        /// mapper's result plus the electrical mapper's result for the same record.
        /// </summary>
        internal static void Map_WithoutElectricalEnergyIn_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(string strTitle, EnergyResultsWithSharesAndListOfEnergyCarriers results, P1Navigator.P1EnergyIn p1energy)
        {
            results.Name = strTitle;


            results.HeatingTotal += p1energy.Heating.fValue;
            results.CoolingTotal += p1energy.Cooling.fValue;
            results.Lighting += p1energy.Lighting.fValue;
            results.DHW += p1energy.DHW.fValue;
            results.Ventilation += p1energy.Ventilation.fValue;
            results.Total += p1energy.fValue;
        }

        /// <summary>
        /// Counterpart of the non-electrical energy-in mapper for total-value records; it subtracts
        /// the W parts. Only positive differences are written, and then they replace the field. For
        /// example, lighting 50 with W lighting 50 gives 0, so Lighting keeps its previous value.
        /// This mapper adds no monthly values, unlike the two below.
        /// </summary>
        internal static void Map_P1EnergyTotalValues_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(string strTitle, EnergyResultsWithSharesAndListOfEnergyCarriers results, P1Navigator.P1EnergyTotalValues p1energy)
        {
            float tmpRight = 0f;

            results.Name = strTitle;

            tmpRight = p1energy.Heating.fValue - p1energy.W.Heating.fValue;
            if (tmpRight > 0)
            {
                results.HeatingTotal = 0;
                results.HeatingTotal += tmpRight;
            }

            tmpRight = p1energy.Cooling.fValue - p1energy.W.Cooling.fValue;
            if (tmpRight > 0)
            {
                results.CoolingTotal = 0;
                results.CoolingTotal += tmpRight;
            }


            tmpRight = p1energy.Lighting.fValue - p1energy.W.Lighting.fValue;
            if (tmpRight > 0)
            {
                results.Lighting = 0;
                results.Lighting += tmpRight;
            }

            tmpRight = p1energy.DHW.fValue - p1energy.W.DHW.fValue;
            if (tmpRight > 0)
            {
                results.DHW = 0;
                results.DHW += tmpRight;
            }

            tmpRight = p1energy.Ventilation.fValue - p1energy.W.Ventilation.fValue;
            if (tmpRight > 0)
            {
                results.Ventilation = 0;
                results.Ventilation += tmpRight;
            }

            // The total difference is computed on its own from fValue and W.fValue, not summed
            // from the categories.
            tmpRight = p1energy.fValue - p1energy.W.fValue;
            if (tmpRight > 0)
            {
                results.Total = 0;
                results.Total += tmpRight;
            }
        }

        /// <summary>
        /// Adds the electrical W parts of a total-value record, accumulating, and then appends
        /// twelve monthly entries through AddMonthValueToList. Those monthly entries are read from
        /// the record's Heating, Cooling and other branches, not from W. The months therefore show
        /// the record's full values, while the annual fields set here show only the electrical
        /// part.
        /// </summary>
        internal static void Map_P1ElectricalEnergyTotalValues_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(string strTitle, EnergyResultsWithSharesAndListOfEnergyCarriers results, P1Navigator.P1EnergyTotalValues p1energy)
        {
            results.Name = strTitle;


            results.HeatingTotal += p1energy.W.Heating.fValue;
            results.CoolingTotal += p1energy.W.Cooling.fValue;
            results.Lighting += p1energy.W.Lighting.fValue;
            results.DHW += p1energy.W.DHW.fValue;
            results.Ventilation += p1energy.W.Ventilation.fValue;
            results.Total += p1energy.W.fValue;

            
            // Each call appends twelve more entries to MonthlyValues and nothing clears the list,
            // so two calls on one results object leave 24 entries.
            AddMonthValueToList(results, p1energy);
        }

        /// <summary>
        /// Adds the full totals of a record, electrical part included, to each category and to the
        /// total. It then appends twelve monthly entries read from the same record.
        /// </summary>
        internal static void Map_P1TotalEnergyTotalValues_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(string strTitle, EnergyResultsWithSharesAndListOfEnergyCarriers results, P1Navigator.P1EnergyTotalValues p1energy)
        {
            results.Name = strTitle;
            results.HeatingTotal += p1energy.Heating.fValue;
            results.CoolingTotal += p1energy.Cooling.fValue;
            results.Lighting += p1energy.Lighting.fValue;
            results.DHW += p1energy.DHW.fValue;
            results.Ventilation += p1energy.Ventilation.fValue;

            results.Total += p1energy.fValue;


            AddMonthValueToList(results, p1energy);
        }

        /// <summary>
        /// Appends one entry per month, January to December in that order, to
        /// results.MonthlyValues, which must already be a list. Each entry is named with a
        /// three-letter English month abbreviation and gets that month's heating, cooling, DHW,
        /// ventilation, lighting and total. Humidification is not set and keeps the type's default.
        /// </summary>
        static void AddMonthValueToList(EnergyResultsWithSharesAndListOfEnergyCarriers results, P1Navigator.P1EnergyTotalValues p1energy)
        {
            // m is the list object itself, so Add changes results.MonthlyValues directly. The
            // locals m1 to m11 below all point to the same list.
            List<EnergyResultsWithSharesAndListOfEnergyCarriers> m = results.MonthlyValues;
            EnergyResultsWithSharesAndListOfEnergyCarriers tmp_results = new EnergyResultsWithSharesAndListOfEnergyCarriers();
            tmp_results.Name = @"Jan";
            tmp_results.HeatingTotal = p1energy.Heating.fJan;
            tmp_results.CoolingTotal = p1energy.Cooling.fJan;
            tmp_results.DHW = p1energy.DHW.fJan;
            tmp_results.Ventilation = p1energy.Ventilation.fJan;
            tmp_results.Lighting = p1energy.Lighting.fJan;
            // The month's Total is the record's own monthly total, not the sum of the categories
            // set above.
            tmp_results.Total = p1energy.fJan;
            m.Add(tmp_results);

            List<EnergyResultsWithSharesAndListOfEnergyCarriers> m1 = results.MonthlyValues;
            EnergyResultsWithSharesAndListOfEnergyCarriers tmp_results1 = new EnergyResultsWithSharesAndListOfEnergyCarriers();
            tmp_results1.Name = @"Feb";
            tmp_results1.HeatingTotal = p1energy.Heating.fFeb;
            tmp_results1.CoolingTotal = p1energy.Cooling.fFeb;
            tmp_results1.DHW = p1energy.DHW.fFeb;
            tmp_results1.Ventilation = p1energy.Ventilation.fFeb;
            tmp_results1.Lighting = p1energy.Lighting.fFeb;
            tmp_results1.Total = p1energy.fFeb;
            m1.Add(tmp_results1);

            List<EnergyResultsWithSharesAndListOfEnergyCarriers> m2 = results.MonthlyValues;
            EnergyResultsWithSharesAndListOfEnergyCarriers tmp_results2 = new EnergyResultsWithSharesAndListOfEnergyCarriers();
            tmp_results2.Name = @"Mar";
            tmp_results2.HeatingTotal = p1energy.Heating.fMar;
            tmp_results2.CoolingTotal = p1energy.Cooling.fMar;
            tmp_results2.DHW = p1energy.DHW.fMar;
            tmp_results2.Ventilation = p1energy.Ventilation.fMar;
            tmp_results2.Lighting = p1energy.Lighting.fMar;
            tmp_results2.Total = p1energy.fMar;
            m2.Add(tmp_results2);

            List<EnergyResultsWithSharesAndListOfEnergyCarriers> m3 = results.MonthlyValues;
            EnergyResultsWithSharesAndListOfEnergyCarriers tmp_results3 = new EnergyResultsWithSharesAndListOfEnergyCarriers();
            tmp_results3.Name = @"Apr";
            tmp_results3.HeatingTotal = p1energy.Heating.fApr;
            tmp_results3.CoolingTotal = p1energy.Cooling.fApr;
            tmp_results3.DHW = p1energy.DHW.fApr;
            tmp_results3.Ventilation = p1energy.Ventilation.fApr;
            tmp_results3.Lighting = p1energy.Lighting.fApr;
            tmp_results3.Total = p1energy.fApr;
            m3.Add(tmp_results3);

            List<EnergyResultsWithSharesAndListOfEnergyCarriers> m4 = results.MonthlyValues;
            EnergyResultsWithSharesAndListOfEnergyCarriers tmp_results4 = new EnergyResultsWithSharesAndListOfEnergyCarriers();
            tmp_results4.Name = @"May";
            tmp_results4.HeatingTotal = p1energy.Heating.fMay;
            tmp_results4.CoolingTotal = p1energy.Cooling.fMay;
            tmp_results4.DHW = p1energy.DHW.fMay;
            tmp_results4.Ventilation = p1energy.Ventilation.fMay;
            tmp_results4.Lighting = p1energy.Lighting.fMay;
            tmp_results4.Total = p1energy.fMay;
            m4.Add(tmp_results4);

            List<EnergyResultsWithSharesAndListOfEnergyCarriers> m5 = results.MonthlyValues;
            EnergyResultsWithSharesAndListOfEnergyCarriers tmp_results5 = new EnergyResultsWithSharesAndListOfEnergyCarriers();
            tmp_results5.Name = @"Jun";
            tmp_results5.HeatingTotal = p1energy.Heating.fJun;
            tmp_results5.CoolingTotal = p1energy.Cooling.fJun;
            tmp_results5.DHW = p1energy.DHW.fJun;
            tmp_results5.Ventilation = p1energy.Ventilation.fJun;
            tmp_results5.Lighting = p1energy.Lighting.fJun;
            tmp_results5.Total = p1energy.fJun;
            m5.Add(tmp_results5);

            List<EnergyResultsWithSharesAndListOfEnergyCarriers> m6 = results.MonthlyValues;
            EnergyResultsWithSharesAndListOfEnergyCarriers tmp_results6 = new EnergyResultsWithSharesAndListOfEnergyCarriers();
            tmp_results6.Name = @"Jul";
            tmp_results6.HeatingTotal = p1energy.Heating.fJul;
            tmp_results6.CoolingTotal = p1energy.Cooling.fJul;
            tmp_results6.DHW = p1energy.DHW.fJul;
            tmp_results6.Ventilation = p1energy.Ventilation.fJul;
            tmp_results6.Lighting = p1energy.Lighting.fJul;
            tmp_results6.Total = p1energy.fJul;
            m6.Add(tmp_results6);

            List<EnergyResultsWithSharesAndListOfEnergyCarriers> m7 = results.MonthlyValues;
            EnergyResultsWithSharesAndListOfEnergyCarriers tmp_results7 = new EnergyResultsWithSharesAndListOfEnergyCarriers();
            tmp_results7.Name = @"Aug";
            tmp_results7.HeatingTotal = p1energy.Heating.fAug;
            tmp_results7.CoolingTotal = p1energy.Cooling.fAug;
            tmp_results7.DHW = p1energy.DHW.fAug;
            tmp_results7.Ventilation = p1energy.Ventilation.fAug;
            tmp_results7.Lighting = p1energy.Lighting.fAug;
            tmp_results7.Total = p1energy.fAug;
            m7.Add(tmp_results7);

            List<EnergyResultsWithSharesAndListOfEnergyCarriers> m8 = results.MonthlyValues;
            EnergyResultsWithSharesAndListOfEnergyCarriers tmp_results8 = new EnergyResultsWithSharesAndListOfEnergyCarriers();
            tmp_results8.Name = @"Sep";
            tmp_results8.HeatingTotal = p1energy.Heating.fSep;
            tmp_results8.CoolingTotal = p1energy.Cooling.fSep;
            tmp_results8.DHW = p1energy.DHW.fSep;
            tmp_results8.Ventilation = p1energy.Ventilation.fSep;
            tmp_results8.Lighting = p1energy.Lighting.fSep;
            tmp_results8.Total = p1energy.fSep;
            m8.Add(tmp_results8);

            List<EnergyResultsWithSharesAndListOfEnergyCarriers> m9 = results.MonthlyValues;
            EnergyResultsWithSharesAndListOfEnergyCarriers tmp_results9 = new EnergyResultsWithSharesAndListOfEnergyCarriers();
            tmp_results9.Name = @"Oct";
            tmp_results9.HeatingTotal = p1energy.Heating.fOct;
            tmp_results9.CoolingTotal = p1energy.Cooling.fOct;
            tmp_results9.DHW = p1energy.DHW.fOct;
            tmp_results9.Ventilation = p1energy.Ventilation.fOct;
            tmp_results9.Lighting = p1energy.Lighting.fOct;
            tmp_results9.Total = p1energy.fOct;
            m9.Add(tmp_results9);

            List<EnergyResultsWithSharesAndListOfEnergyCarriers> m10 = results.MonthlyValues;
            EnergyResultsWithSharesAndListOfEnergyCarriers tmp_results10 = new EnergyResultsWithSharesAndListOfEnergyCarriers();
            tmp_results10.Name = @"Nov";
            tmp_results10.HeatingTotal = p1energy.Heating.fNov;
            tmp_results10.CoolingTotal = p1energy.Cooling.fNov;
            tmp_results10.DHW = p1energy.DHW.fNov;
            tmp_results10.Ventilation = p1energy.Ventilation.fNov;
            tmp_results10.Lighting = p1energy.Lighting.fNov;
            tmp_results10.Total = p1energy.fNov;
            m10.Add(tmp_results10);

            List<EnergyResultsWithSharesAndListOfEnergyCarriers> m11 = results.MonthlyValues;
            EnergyResultsWithSharesAndListOfEnergyCarriers tmp_results11 = new EnergyResultsWithSharesAndListOfEnergyCarriers();
            tmp_results11.Name = @"Dec";
            tmp_results11.HeatingTotal = p1energy.Heating.fDec;
            tmp_results11.CoolingTotal = p1energy.Cooling.fDec;
            tmp_results11.DHW = p1energy.DHW.fDec;
            tmp_results11.Ventilation = p1energy.Ventilation.fDec;
            tmp_results11.Lighting = p1energy.Lighting.fDec;
            tmp_results11.Total = p1energy.fDec;
            // December is added last, so the twelve entries from one call sit together in calendar
            // order at the end of the list.
            m11.Add(tmp_results11);
        }



        /// <summary>
        /// Uses the same find-or-create and accumulate pattern as the first mapper in this class.
        /// The carrier list here is the ByEnergyCarrier list of the results object, and the totals
        /// are that object's own fields, so entry and container are updated together. Every
        /// category is scaled by share. HeatingOnlyAC and CoolingOnlyAC are the h_ac and c_ac parts
        /// minus their auxiliary counterparts.
        /// </summary>
        internal static EnergyResultsWithShares AddResultsFromEnergyCarrierAccordingToShares(EnergyResultsWithSharesAndListOfEnergyCarriers energyResultsWithSharesAndListOfEnergyCarriers, P1Navigator.P1EnergySummary p1EnergySummary, float share)
        {
            EnergyResultsWithShares tmpEnergyResults = null;
            float fValue = 0;

            foreach (EnergyResultsWithShares results in energyResultsWithSharesAndListOfEnergyCarriers.ByEnergyCarrier)
            {
                if (results.ReferenceID == p1EnergySummary.strEnergySourceID)
                {
                    tmpEnergyResults = results;
                }
            }
            // New entries take the summary's raw name, not the readable label used by the
            // list-based mappers above.
            if (tmpEnergyResults == null)
            {
                tmpEnergyResults = new EnergyResultsWithShares();
                tmpEnergyResults.ReferenceID = p1EnergySummary.strEnergySourceID;
                tmpEnergyResults.Name = p1EnergySummary.strEnergySourceName;
                tmpEnergyResults.PrimaryEnergyFactor = p1EnergySummary.fConversionFactor;
                tmpEnergyResults.HsHi = p1EnergySummary.ff_HS_HI;
                tmpEnergyResults.CO2Factor = p1EnergySummary.fCO2;

                energyResultsWithSharesAndListOfEnergyCarriers.ByEnergyCarrier.Add(tmpEnergyResults);
            }

            //Add Heating Total
            fValue = p1EnergySummary.GetTotalHeating() * share;
            tmpEnergyResults.HeatingTotal += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.HeatingTotal += fValue;

            //Add Heating acc. to 18599, only by AC
            fValue = (float)(p1EnergySummary.Heating.h_ac.fValue - p1EnergySummary.Aux.Heating.h_ac.fValue) * share;
            // For example, h_ac 600, auxiliary h_ac 0 and share 0.75 add 450 to both the entry and
            // the container.
            tmpEnergyResults.HeatingOnlyAC += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.HeatingOnlyAC += fValue;

            //Add Cooling Total
            fValue = p1EnergySummary.GetTotalJustCooling() * share;
            tmpEnergyResults.CoolingTotal += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.CoolingTotal += fValue;

            //Add Cooling acc. to 18599, only by AC
            fValue = (float)(p1EnergySummary.Cooling.c_ac.fValue - p1EnergySummary.Aux.Cooling.c_ac.fValue) * share;
            tmpEnergyResults.CoolingOnlyAC += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.CoolingOnlyAC += fValue;

            //Add Lighting Total
            fValue = p1EnergySummary.GetTotalLighting() * share;
            tmpEnergyResults.Lighting += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.Lighting += fValue;

            //Add DHW Total
            fValue = p1EnergySummary.GetTotalDHW() * share;
            tmpEnergyResults.DHW += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.DHW += fValue;

            //Add Humidification Total
            fValue = p1EnergySummary.GetTotalJustHumidification() * share;
            tmpEnergyResults.Humidification += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.Humidification += fValue;

            //Add Total + Sum of everything
            fValue = p1EnergySummary.fValue * share;
            // Total comes from the summary's fValue, so it can differ from the sum of the
            // categories in the same way as in the list-based mapper.
            tmpEnergyResults.Total += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.Total += fValue;

            return tmpEnergyResults;
        }


        /// <summary>
        /// Adds the amounts of an energy-in record, scaled by share, to a carrier entry in
        /// ByEnergyCarrier and to the container's own fields. A record whose total is below 0.01
        /// returns null before anything is touched. No entry is created in that case, so callers
        /// must check for null.
        /// </summary>
        internal static EnergyResultsWithShares AddProducedEnergyResultsFromEnergyCarrierAccordingToShares(
                EnergyResultsWithSharesAndListOfEnergyCarriers energyResultsWithSharesAndListOfEnergyCarriers, P1Navigator.P1FinalEnergyValues p1FinalEnergyValues, P1Navigator.P1EnergyIn energyIn, float share)
        {
            // Only the total is tested: negative totals and totals like 0.005 are skipped, while a
            // total of exactly 0.01 is mapped.
            if (energyIn.fValue < 0.01f)
                return null;


            EnergyResultsWithShares tmpEnergyResults = null;
            float fValue = 0;
            foreach (EnergyResultsWithShares results in energyResultsWithSharesAndListOfEnergyCarriers.ByEnergyCarrier)
            {
                if (results.ReferenceID == p1FinalEnergyValues.strEnergySourceID)
                {
                    tmpEnergyResults = results;
                }
            }
            if (tmpEnergyResults == null)
            {
                tmpEnergyResults = new EnergyResultsWithShares();
                tmpEnergyResults.ReferenceID = p1FinalEnergyValues.strEnergySourceID;
                // The entry's ID, name and factors come from p1FinalEnergyValues, while every
                // amount comes from energyIn. The amounts therefore land under the final-energy
                // record's carrier key.
                tmpEnergyResults.Name = p1FinalEnergyValues.strEnergySourceName;
                tmpEnergyResults.PrimaryEnergyFactor = p1FinalEnergyValues.fConversionFactor;
                tmpEnergyResults.HsHi = p1FinalEnergyValues.ff_HS_HI;
                tmpEnergyResults.CO2Factor = p1FinalEnergyValues.fCO2;

                energyResultsWithSharesAndListOfEnergyCarriers.ByEnergyCarrier.Add(tmpEnergyResults);
            }

            fValue = energyIn.Heating.fValue * share;
            tmpEnergyResults.HeatingTotal += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.HeatingTotal += fValue;


            //Add Cooling Total
            fValue = energyIn.Cooling.fValue * share;
            tmpEnergyResults.CoolingTotal += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.CoolingTotal += fValue;

            //Add Lighting Total
            fValue = energyIn.Lighting.fValue * share;
            tmpEnergyResults.Lighting += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.Lighting += fValue;

            //Add DHW Total
            fValue = energyIn.DHW.fValue * share;
            tmpEnergyResults.DHW += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.DHW += fValue;

            //Add Humidification Total
            fValue = energyIn.Steam.fValue * share;
            // Humidification is taken from the Steam branch. This overload maps no Ventilation.
            tmpEnergyResults.Humidification += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.Humidification += fValue;

            //Add Total + Sum of everything
            fValue = energyIn.fValue * share;
            // Total is energyIn.fValue scaled. For example, a total of 80 with share 0.5 adds 40
            // to both the entry and the container.
            tmpEnergyResults.Total += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.Total += fValue;

            return tmpEnergyResults;


        }

        /// <summary>
        /// Overload for P1EnergyProduced that works the same way. It skips totals below 0.01, keys
        /// the entry by the final-energy record, and adds scaled Heating, Cooling, Lighting, DHW,
        /// Steam (as humidification) and the total. The compiler picks this overload by the static
        /// type of the third argument.
        /// </summary>
        internal static EnergyResultsWithShares AddProducedEnergyResultsFromEnergyCarrierAccordingToShares(
                EnergyResultsWithSharesAndListOfEnergyCarriers energyResultsWithSharesAndListOfEnergyCarriers, P1Navigator.P1FinalEnergyValues p1FinalEnergyValues, P1Navigator.P1EnergyProduced energyProduced, float share)
        {
            if (energyProduced.fValue < 0.01f)
                return null;


            EnergyResultsWithShares tmpEnergyResults = null;
            float fValue = 0;
            foreach (EnergyResultsWithShares results in energyResultsWithSharesAndListOfEnergyCarriers.ByEnergyCarrier)
            {
                if (results.ReferenceID == p1FinalEnergyValues.strEnergySourceID)
                {
                    tmpEnergyResults = results;
                }
            }
            if (tmpEnergyResults == null)
            {
                tmpEnergyResults = new EnergyResultsWithShares();
                tmpEnergyResults.ReferenceID = p1FinalEnergyValues.strEnergySourceID;
                tmpEnergyResults.Name = p1FinalEnergyValues.strEnergySourceName;
                tmpEnergyResults.PrimaryEnergyFactor = p1FinalEnergyValues.fConversionFactor;
                tmpEnergyResults.HsHi = p1FinalEnergyValues.ff_HS_HI;
                tmpEnergyResults.CO2Factor = p1FinalEnergyValues.fCO2;

                energyResultsWithSharesAndListOfEnergyCarriers.ByEnergyCarrier.Add(tmpEnergyResults);
            }

            fValue = energyProduced.Heating.fValue * share;
            tmpEnergyResults.HeatingTotal += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.HeatingTotal += fValue;


            //Add Cooling Total
            fValue = energyProduced.Cooling.fValue * share;
            tmpEnergyResults.CoolingTotal += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.CoolingTotal += fValue;

            //Add Lighting Total
            fValue = energyProduced.Lighting.fValue * share;
            tmpEnergyResults.Lighting += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.Lighting += fValue;

            //Add DHW Total
            fValue = energyProduced.DHW.fValue * share;
            tmpEnergyResults.DHW += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.DHW += fValue;

            //Add Humidification Total
            fValue = energyProduced.Steam.fValue * share;
            tmpEnergyResults.Humidification += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.Humidification += fValue;

            //Add Total + Sum of everything
            fValue = energyProduced.fValue * share;
            tmpEnergyResults.Total += fValue;
            energyResultsWithSharesAndListOfEnergyCarriers.Total += fValue;

            return tmpEnergyResults;


        }

        /// <summary>
        /// Maps an energy source ID to a German display label and falls back to the given name for
        /// unknown IDs. The ID must not be null, because Contains is called on it first. After the
        /// suffix is removed, matching is exact and case-sensitive.
        /// </summary>
        internal static string GetReadableDescriptionOfEnergyCarrierByID(string p1EnergySourceID, string p1EnergySourceName)
        {
            // Removes every occurrence of _Lux, so a suffixed ID gets the label of its base ID.
            // For example, id_NaturalGas_Lux becomes id_NaturalGas and is labelled Erdgas.
            if (p1EnergySourceID.Contains("_Lux"))
            { p1EnergySourceID = p1EnergySourceID.Replace("_Lux", ""); }

            if (p1EnergySourceID == "id_Biomass_BioGas") { return "Biogas"; }
            if (p1EnergySourceID == "id_Biomass_BioOil") { return "Bioöl"; }
            if (p1EnergySourceID == "id_BrownCoal") { return "Braunkohle"; }
            if (p1EnergySourceID == "id_CoGen_Fossil") { return "Nah/Fernwäre aus KWK, fossiler Brennstoff"; }
            if (p1EnergySourceID == "id_CoGen_Renewable") { return "Nah/Fernwäre aus KWK, erneuerbarer Brennstoff"; }
            if (p1EnergySourceID == "id_Electrical") { return "Strom-Mix"; }
            if (p1EnergySourceID == "id_Environmental") { return "Umweltenergie Wärme"; }
            if (p1EnergySourceID == "id_FuelOil") { return "Heizöl"; }
            if (p1EnergySourceID == "id_HeatPlant_Fossil") { return "Nah/Fernwäre aus Heizwerk, fossiler Brennstoff"; }
            if (p1EnergySourceID == "id_LiquidGas") { return "Flüssiggas"; }
            if (p1EnergySourceID == "id_MineralCoal") { return "Steinkohle"; }
            if (p1EnergySourceID == "id_NaturalGas") { return "Erdgas"; }
            if (p1EnergySourceID == "id_Wood") { return "Holz"; }
            if (p1EnergySourceID == "id_HeatPlant_General") { return "Nah/Fernwäre aus Heizwerk, allgemeiner Fall"; }
            if (p1EnergySourceID == "id_DistrictCooling") { return "Fernkälte, allgemeiner Fall"; }
            if (p1EnergySourceID == "id_Prod_PVorWind") { return "Erzeugter Strom - PV, Wind, KWK"; }
            if (p1EnergySourceID == "id_Prod_Environmental_Heat") { return "Umweltenergie Erdwärme, Solarthermie, Umgebungswärme"; }
            if (p1EnergySourceID == "id_Prod_Environmental_Cooling") { return "Umweltenergie Kälte"; }
            // id_Prod_WasteHeat and id_FeedIn_WasteHeat return the same label, so the two cannot
            // be told apart by name alone.
            if (p1EnergySourceID == "id_Prod_WasteHeat") { return "Abwärme aus Prozessen"; }
            if (p1EnergySourceID == "id_FeedIn_PVorWind") { return "Eingespeist: PV oder Wind"; }
            if (p1EnergySourceID == "id_FeedIn_MicroCHP") { return "Eingespeist: KWK"; }
            if (p1EnergySourceID == "id_FeedIn_Heat") { return "Wärme für andere Verbraucher"; }
            if (p1EnergySourceID == "id_FeedIn_Cooling") { return "Kälte für andere Verbraucher"; }
            if (p1EnergySourceID == "id_FeedIn_WasteHeat") { return "Abwärme aus Prozessen"; }
            if (p1EnergySourceID == "id_RenewableElectricalProduced") { return "Erzeugter Strom innerhalb Bilanzgrenzen"; }

            // Unknown IDs, including ones that differ only in case, return p1EnergySourceName
            // unchanged.
            return p1EnergySourceName;
        }

        /// <summary>
        /// Returns a German full name for each of the nine listed orientations. Any other enum
        /// value, including one cast from an undefined number, yields an empty string.
        /// </summary>
        internal static string GetReadableOrientationAsString37(DIN18599Enums.P0Enums.Orientations enumOrientation)
        {
            switch (enumOrientation)
            {
                case DIN18599Enums.P0Enums.Orientations.horizontal:
                    return "Horizontal";
                case DIN18599Enums.P0Enums.Orientations.south:
                    return "Süd";
                case DIN18599Enums.P0Enums.Orientations.south_eastern:
                    return "Süd-Ost";
                case DIN18599Enums.P0Enums.Orientations.south_western:
                    return "Süd-West";
                case DIN18599Enums.P0Enums.Orientations.eastern:
                    return "Ost";
                case DIN18599Enums.P0Enums.Orientations.western:
                    return "West";
                case DIN18599Enums.P0Enums.Orientations.north_western:
                    return "Nord-West";
                case DIN18599Enums.P0Enums.Orientations.north_eastern:
                    return "Nord-Ost";
                case DIN18599Enums.P0Enums.Orientations.north:
                    return "Nord";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns German abbreviations, with O for east as in the long form. Unknown values give
        /// an empty string, so text built from the result shows nothing for an unmapped
        /// orientation.
        /// </summary>
        internal static string GetReadableOrientationAsString250(DIN18599Enums.P0Enums.Orientations enumOrientation)
        {
            switch (enumOrientation)
            {
                case DIN18599Enums.P0Enums.Orientations.horizontal:
                    return "Hor";
                case DIN18599Enums.P0Enums.Orientations.south:
                    return "S";
                case DIN18599Enums.P0Enums.Orientations.south_eastern:
                    return "SO";
                case DIN18599Enums.P0Enums.Orientations.south_western:
                    return "SW";
                case DIN18599Enums.P0Enums.Orientations.eastern:
                    return "O";
                case DIN18599Enums.P0Enums.Orientations.western:
                    return "W";
                case DIN18599Enums.P0Enums.Orientations.north_western:
                    return "NW";
                case DIN18599Enums.P0Enums.Orientations.north_eastern:
                    return "NO";
                case DIN18599Enums.P0Enums.Orientations.north:
                    return "N";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns the incline as text for the five defined values; for example, T_45 gives 45. Any
        /// other value gives an empty string rather than a number.
        /// </summary>
        internal static string GetReadableInclineAsString(DIN18599Enums.P0Enums.Inclines enumIncline)
        {
            switch (enumIncline)
            {
                case DIN18599Enums.P0Enums.Inclines.T_0:
                    return @"0";
                case DIN18599Enums.P0Enums.Inclines.T_30:
                    return @"30";
                case DIN18599Enums.P0Enums.Inclines.T_45:
                    return @"45";
                case DIN18599Enums.P0Enums.Inclines.T_60:
                    return @"60";
                case DIN18599Enums.P0Enums.Inclines.T_90:
                    return @"90";
                default:
                    return @"";
            }
        }
        #region "GetEnvelopeCollectionFromConstructionElement"
        /// <summary>
        /// Picks the envelope collection that a construction element belongs to, creating it on the
        /// building on first use. In a bottom-up calculation where the building has a simplified
        /// geometry with at least one construction element, it returns null and creates nothing, so
        /// callers must check for null. Otherwise it checks the EnEV09 type first, then the
        /// element's position type, then its construction type.
        /// </summary>
        internal static ElementCollection GetEnvelopeCollectionFromConstructionElement(GG18599Supplement3DataModel.Building building, DIN18599P0GeneralModel.DIN18599Building issBuilding, bool bIsBottomUp, DIN18599P0GeneralModel.P0ConstructionElement tmpCE)
        {
            // All the conditions must hold for null. With bIsBottomUp false, no simplified
            // geometry, or an empty element list, the element is sorted normally. The null test on
            // the geometry runs before the Count access, so a missing geometry does not throw.
            if ((bIsBottomUp == true) && ((issBuilding.SimplifiedGeometryAssigningFromBuilding != null) && (issBuilding.SimplifiedGeometryAssigningFromBuilding.ConstructionElements.Count > 0)))
            {
                return null;
            }
            else
            {
                // Shutter boxes, doors and the combined EnEV09 type all go to one shared
                // collection before any position or construction type is looked at. These elements
                // therefore never reach the switch below.
                if (tmpCE.enEnEV09ConstructionElementType == DIN18599Enumerations.EnEVEnums.EnEV09ConstructionElementType.RK_ShutterBoxes)
                {
                    // The building's collection of the category is created when missing and handed
                    // back, so the elements of all construction elements collect in it. This holds
                    // for every return in this method and in its fenestration overload.
                    return building.EnvelopeElements.RK_TA_PF_DoorsAndShutterBoxes ??= new ElementCollection { ListOfElements = new List<EnvelopeElement>() };
                }
                if (tmpCE.enEnEV09ConstructionElementType == DIN18599Enumerations.EnEVEnums.EnEV09ConstructionElementType.TA_Doors)
                {
                    return building.EnvelopeElements.RK_TA_PF_DoorsAndShutterBoxes ??= new ElementCollection { ListOfElements = new List<EnvelopeElement>() };
                }
                // This third check catches elements already typed with the combined value; the
                // three checks differ only in the type they accept.
                if (tmpCE.enEnEV09ConstructionElementType == DIN18599Enumerations.EnEVEnums.EnEV09ConstructionElementType.RK_TA_PF_DoorsAndShutterBoxes)
                {
                    return building.EnvelopeElements.RK_TA_PF_DoorsAndShutterBoxes ??= new ElementCollection { ListOfElements = new List<EnvelopeElement>() };
                }

                // Position decides the group first, so the same construction type can land in
                // different collections. For example, KneeWall under UpperCompletion goes to
                // DU_FU_TU_WU_UpperCompletionToUnheatedAreas, but under Wall it goes to
                // BU_FU_TU_WU_ToUnheatedAreas.
                switch (tmpCE.enumTypeOfConstructionElement)
                {
                    case (DIN18599Enumerations.P2Enums.TypeOfConstructionElement.UpperCompletion):
                        // Upper completions that border unheated spaces collect together. Every
                        // other upper completion, Roof included, goes to the outside-air
                        // collection.
                        switch (tmpCE.Fx.enConstructionElementType)
                        {
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.TopFloorCeiling):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.KneeWall):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.CeilingToKneeSpace):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.WallToUnheatedStairwell):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.CeilingToUnheatedStairwell):
                                return building.EnvelopeElements.DU_FU_TU_WU_UpperCompletionToUnheatedAreas ??= new ElementCollection { ListOfElements = new List<EnvelopeElement>() };

                            default:
                                return building.EnvelopeElements.DA_UpperCompletionToOutsideAir ??= new ElementCollection { ListOfElements = new List<EnvelopeElement>() };
                        }

                    case (DIN18599Enumerations.P2Enums.TypeOfConstructionElement.LowerCompletion):
                        // OuterWall and FloorToOutsideAir go to outside air, and the two basement
                        // types go to unheated areas. Any other lower completion, such as a floor
                        // on ground, falls through to the ground collection.
                        switch (tmpCE.Fx.enConstructionElementType)
                        {
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.OuterWall):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.FloorToOutsideAir):
                                return building.EnvelopeElements.BA_LowerCompletionToOutsideAir ??= new ElementCollection { ListOfElements = new List<EnvelopeElement>() };

                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.BasementCeilingToUnheatedBasement):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.WallToUnheatedBasement):
                                return building.EnvelopeElements.BU_FU_TU_WU_LowerCompletionToUnheatedAreas ??= new ElementCollection { ListOfElements = new List<EnvelopeElement>() };

                            default:
                                return building.EnvelopeElements.BE_WE_ToGround ??= new ElementCollection { ListOfElements = new List<EnvelopeElement>() };
                        }

                    // Wall and every position type without its own case share this branch, so a
                    // position value not named above is sorted like a wall.
                    case (DIN18599Enumerations.P2Enums.TypeOfConstructionElement.Wall):
                    default:
                        // Types bordering unheated or low-heated spaces go to the unheated
                        // collection, and ground-contact types go to the ground collection. All
                        // others, listed or not, go to the facade collection.
                        switch (tmpCE.Fx.enConstructionElementType)
                        {
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.KneeWall):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.CeilingToKneeSpace):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.WallToUnheatedArea):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.WallToLowHeatedArea):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.WallToUnheatedSunspace):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.BasementCeilingToUnheatedBasement):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.WallToUnheatedBasement):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.WallToUnheatedStairwell):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.CeilingToUnheatedStairwell):
                                return building.EnvelopeElements.BU_FU_TU_WU_ToUnheatedAreas ??= new ElementCollection { ListOfElements = new List<EnvelopeElement>() };

                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.FloorOnGround):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.BasementFloorToGround):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.BasementWallToGround):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.WallToGround):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.FloorOnGroundWithEdgeInsulation):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.LowHeatedFloorOnGround):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.FloorOnGroundOfUnheatedBasement):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.BasementFloorOfHeatedBasement):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.BasementWallOfHeatedBasement):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.FloorOverCrawlSpace):
                                return building.EnvelopeElements.BE_WE_ToGround ??= new ElementCollection { ListOfElements = new List<EnvelopeElement>() };

                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.OuterWall):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.Roof):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.TopFloorCeiling):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.FloorToOutsideAir):
                            case (DIN18599Enumerations.P2Enums.ConstructionElementType.WindowWall):
                            default:
                                return building.EnvelopeElements.WA_FacadeToOutsideAir ??= new ElementCollection { ListOfElements = new List<EnvelopeElement>() };
                        }
                }
            }
        }


        /// <summary>
        /// Picks the envelope collection for a window in a construction element, with the same null
        /// rule for a bottom-up simplified geometry. The checks run in a fixed order: a light dome
        /// wins over everything, then fenestration type 1, then the host element's incline. On the
        /// non-null path, tmpFS and tmpCE are dereferenced, so neither may be null.
        /// </summary>
        internal static ElementCollection GetEnvelopeCollectionFromConstructionElement(GG18599Supplement3DataModel.Building building, DIN18599P0GeneralModel.DIN18599Building issBuilding, bool bIsBottomUp, DIN18599P0GeneralModel.P0ConstructionElement tmpCE, DIN18599P0GeneralModel.P0FenestrationSystem tmpFS)
        {
            
            if ((bIsBottomUp == true) && ((issBuilding.SimplifiedGeometryAssigningFromBuilding != null) && (issBuilding.SimplifiedGeometryAssigningFromBuilding.ConstructionElements.Count > 0)))
            {
                return null;
            }
            else
            {
                // The type test comes first, so a light dome goes to FL_LightDomes whatever its
                // type number or incline.
                if (tmpFS is DIN18599P0GeneralModel.P0RoofLightDome)
                {
                    return building.EnvelopeElements.FL_LightDomes ??= new ElementCollection { ListOfElements = new List<EnvelopeElement>() };
                }

                // The EnEV09 fenestration type is compared with the literal 1; any other number
                // continues to the incline test.
                if (tmpFS.enumEnEV09FenestrationSystemType == 1)
                {
                    return building.EnvelopeElements.PF_MullionTransomFacade ??= new ElementCollection { ListOfElements = new List<EnvelopeElement>() };
                }

                // The host element's incline decides between roof and vertical windows: values
                // below 60 go to the roof branch, and 60 or above go to vertical windows. For
                // example, an incline of 45 leads to FD_RoofWindows, while 90 or exactly 60 leads
                // to FA_VerticalWindows.
                if (tmpCE.fIncline < 60F)
                {
                    // Only in the roof branch can the host's EnEV09 type send the window to the
                    // doors and shutter boxes collection. A steep host with that type still goes
                    // to vertical windows.
                    if (tmpCE.enEnEV09ConstructionElementType == DIN18599Enumerations.EnEVEnums.EnEV09ConstructionElementType.RK_TA_PF_DoorsAndShutterBoxes)
                    {
                        return building.EnvelopeElements.RK_TA_PF_DoorsAndShutterBoxes ??= new ElementCollection { ListOfElements = new List<EnvelopeElement>() };
                    }
                    else
                    {
                        return building.EnvelopeElements.FD_RoofWindows ??= new ElementCollection { ListOfElements = new List<EnvelopeElement>() };
                    }
                }
                else
                {
                    return building.EnvelopeElements.FA_VerticalWindows ??= new ElementCollection { ListOfElements = new List<EnvelopeElement>() };
                }
            }
        }

        #endregion
        #region "GetResultsParameterFromConstructionElement"
        /// <summary>
        /// This is a linear search over all zones and their construction elements, returning the
        /// first element whose ID matches, or the first zone's copy of an element entered for the
        /// whole building (named ID_zone by the distribution to the zones). It returns null when
        /// nothing matches, so callers must check the result. If an ID occurs in several zones,
        /// only the first one found in dictionary enumeration order is used.
        /// </summary>
        internal static DIN18599P2HeatingCooling.P2ResultsParameterConstructionElement GetResultsParameterFromConstructionElement(DIN18599P0GeneralModel.DIN18599Building issBuilding, string strConstructionElementID)
        {
            foreach (DIN18599P0GeneralModel.P0Zone tmpZone in issBuilding.Zones.Values)
            {
                foreach (DIN18599P0GeneralModel.P0ConstructionElement tmpCE in tmpZone.ConstructionElements.Values)
                {
                    // For example, a search for CE1 matches an element with ID CE1 in any zone, or
                    // CE1_Z2 while iterating zone Z2, but not CE1_Z3 in zone Z2.
                    if (tmpCE.strObjectID == strConstructionElementID || tmpCE.strObjectID == strConstructionElementID + "_" + tmpZone.strObjectID)
                    {
                        return tmpCE.ResultsParameter;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// This searches every window of every construction element in every zone and returns the
        /// first ID match (or zone copy, ID_zone, of a window entered for the whole building), or
        /// null. The cost grows with zones times elements times windows.
        /// </summary>
        internal static DIN18599P2HeatingCooling.P2ResultsParameterFenestrationSystem GetResultsParameterFromFenestrationSystem(DIN18599P0GeneralModel.DIN18599Building issBuilding, string strFenestrationSystemID)
        {
            // The suffix test uses the zone currently being iterated, so a zone copy of an element
            // is found only inside its own zone.
            foreach (DIN18599P0GeneralModel.P0Zone tmpZone in issBuilding.Zones.Values)
            {
                foreach (DIN18599P0GeneralModel.P0ConstructionElement tmpCE in tmpZone.ConstructionElements.Values)
                {
                    foreach (DIN18599P0GeneralModel.P0FenestrationSystem tmpFS in tmpCE.FenestrationSystems)
                    {
                        // The same ID rule applies per window. For example, FS1 matches FS1 in any
                        // zone, or FS1_Z1 only inside zone Z1.
                        if (tmpFS.strObjectID == strFenestrationSystemID || tmpFS.strObjectID == strFenestrationSystemID + "_" + tmpZone.strObjectID)
                        {
                            return tmpFS.ResultsParameter;
                        }
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
