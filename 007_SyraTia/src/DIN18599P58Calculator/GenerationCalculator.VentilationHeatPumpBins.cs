/*
 * Builds, evaluates and weights the per-bin performance data of ventilation and air-heating heat
 * pumps, and derives domestic hot water power and COP curves. Standard-value rows are first
 * written into a heat pump's DataPerBinHeating or DataPerBinAirHeating list according to boolean
 * flags. The results methods then fill each bin's monthly sink or source temperature and look up
 * maximum and minimum COP and electric power through the two interpolation helpers, which pick
 * rows by data class and control type. DistributeWeightFactors splits monthly output across bins
 * by hour counts and sets each bin's fThetaSource, which the source-based branch of
 * SetWaterResultsPerBin reads without setting. CalculateCombiPerformance reduces sink-grouped rows
 * to one curve per source temperature and evaluates it for every month.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.P58HeatingDHWSystems;
using static DIN18599DataModel.DIN18599Enumerations.P58Enums;
using DIN18599DataModel.DIN18599Utilities;

namespace DIN18599P58Calculator
{
    internal partial class GenerationCalculator : P58CalculatorGeneration
    {
        /// <summary>
        /// Replaces DataPerBinHeating with fixed standard rows, one block per true flag; the flags
        /// are independent, so several true flags stack their rows in flag order in the same list.
        /// </summary>
        private void AddStandardBinsVentilation(P6HeatGeneratorHeatPump heatPump, Boolean exhaustSystemAirWater, Boolean supplyExhaustNoHeatRecovery, Boolean exhaustOrAirHeatingAirAir, Boolean supplyExhaustNoHeatRecovery2, Boolean supplyExhaustNoHeatRecovery3)
        {
            // Clearing first means the list holds only the rows added below, and stays empty when
            // every flag is false.
            heatPump.DataPerBinHeating.Clear();
            string pumpType;
            P6HeatGeneratorHeatPumpDataPerBin dataPerBin;
            // The single-row branches set only electric power and COP, leaving both temperature
            // fields as the new object holds them.
            if (exhaustSystemAirWater)
            {
                pumpType = "ExhaustSystem_AirWater";
                for (int i = 0; i < 1; i++)
                {
                    dataPerBin = new P6HeatGeneratorHeatPumpDataPerBin();
                    // The index and a literal "1" are appended as text, so i = 0 gives
                    // "StandardBoundaryBin01" and i = 2 gives "StandardBoundaryBin21"; the same
                    // IDs recur in every branch.
                    dataPerBin.strObjectID = "StandardBoundaryBin" + i.ToString() + 1.ToString();
                    dataPerBin.strName = "Standardwerte Leistung und Leistungszahl Wärmepumpe, Klasse " + i.ToString() + " (PumpType: " + pumpType + ")";
                    dataPerBin.fp_el_x_WP_i = 2.5f;
                    dataPerBin.fCOP_t_x_i = 3.4f;
                    heatPump.DataPerBinHeating.Add(dataPerBin);
                }
            }
            if (supplyExhaustNoHeatRecovery)
            {
                pumpType = "SupplyExhaust_noWRG";
                for (int i = 0; i < 1; i++)
                {
                    dataPerBin = new P6HeatGeneratorHeatPumpDataPerBin();
                    dataPerBin.strObjectID = "StandardBoundaryBin" + i.ToString() + 1.ToString();
                    dataPerBin.strName = "Standardwerte Leistung und Leistungszahl Wärmepumpe, Klasse " + i.ToString() + " (PumpType: " + pumpType + ")";
                    dataPerBin.fp_el_x_WP_i = 1.5f;
                    dataPerBin.fCOP_t_x_i = 3.5f;
                    heatPump.DataPerBinHeating.Add(dataPerBin);
                }
            }
            // The only branch here that adds three rows, one per sink temperature, all with the
            // same power and COP and a source temperature of 21.
            if (exhaustOrAirHeatingAirAir)
            {
                pumpType = "ExhaustOrAirHeatingSystem_AirAir";
                // Read as ftheta_sink_i by index, so class 0 is at -3, class 1 at 4 and class 2 at
                // 10.
                float[] sinkTemperatures = new float[] { -3, 4, 10 };
                for (int i = 0; i < 3; i++)
                {
                    dataPerBin = new P6HeatGeneratorHeatPumpDataPerBin();
                    dataPerBin.strObjectID = "StandardBoundaryBin" + i.ToString() + 1.ToString();
                    dataPerBin.strName = "Standardwerte Leistung und Leistungszahl Wärmepumpe, Klasse " + i.ToString() + " (PumpType: " + pumpType + ")";
                    dataPerBin.fp_el_x_WP_i = 1.5f;
                    dataPerBin.fCOP_t_x_i = 2.3f;
                    dataPerBin.ftheta_sink_i = sinkTemperatures[i];
                    dataPerBin.ftheta_source_i = 21f;
                    heatPump.DataPerBinHeating.Add(dataPerBin);
                }
            }

            // Adds the same row, with the same values and ID, as the supplyExhaustNoHeatRecovery
            // branch, so each of these three flags that is true adds one more such row.
            if (supplyExhaustNoHeatRecovery2)
            {
                pumpType = "SupplyExhaust_noWRG";
                for (int i = 0; i < 1; i++)
                {
                    dataPerBin = new P6HeatGeneratorHeatPumpDataPerBin();
                    dataPerBin.strObjectID = "StandardBoundaryBin" + i.ToString() + 1.ToString();
                    dataPerBin.strName = "Standardwerte Leistung und Leistungszahl Wärmepumpe, Klasse " + i.ToString() + " (PumpType: " + pumpType + ")";
                    dataPerBin.fp_el_x_WP_i = 1.5f;
                    dataPerBin.fCOP_t_x_i = 3.5f;
                    heatPump.DataPerBinHeating.Add(dataPerBin);
                }
            }
            if (supplyExhaustNoHeatRecovery3)
            {
                pumpType = "SupplyExhaust_noWRG";
                for (int i = 0; i < 1; i++)
                {
                    dataPerBin = new P6HeatGeneratorHeatPumpDataPerBin();
                    dataPerBin.strObjectID = "StandardBoundaryBin" + i.ToString() + 1.ToString();
                    dataPerBin.strName = "Standardwerte Leistung und Leistungszahl Wärmepumpe, Klasse " + i.ToString() + " (PumpType: " + pumpType + ")";
                    dataPerBin.fp_el_x_WP_i = 1.5f;
                    dataPerBin.fCOP_t_x_i = 3.5f;
                    heatPump.DataPerBinHeating.Add(dataPerBin);
                }
            }
        }

        /// <summary>
        /// Writes the component variant of the standard rows, with values that differ from the
        /// ventilation set; the first three flags fill DataPerBinHeating and the last two fill
        /// DataPerBinAirHeating.
        /// </summary>
        private void AddStandardBinsComponent(P6HeatGeneratorHeatPumpComponent component, P6HeatGeneratorHeatPump heatPump, Boolean exhaustSystemAirWater, Boolean supplyExhaustNoHeatRecovery, Boolean exhaustOrAirHeatingAirAir, Boolean airHeatingAirAir, Boolean exhaustSupplyHeatRecovery)
        {
            // Only the heating list is cleared here; the air-heating branches below append to
            // DataPerBinAirHeating as it stands.
            heatPump.DataPerBinHeating.Clear();
            string pumpType;
            P6HeatGeneratorHeatPumpDataPerBin dataPerBin;
            if (exhaustSystemAirWater)
            {
                pumpType = "ExhaustSystem_AirWater";
                for (int i = 0; i < 1; i++)
                {
                    dataPerBin = new P6HeatGeneratorHeatPumpDataPerBin();
                    dataPerBin.strObjectID = "StandardBoundaryBin" + i.ToString() + 1.ToString();
                    dataPerBin.strName = "Standardwerte Leistung und Leistungszahl Wärmepumpe, Klasse " + i.ToString() + " (PumpType: " + pumpType + ")";
                    // Same row shape as the ventilation variant but with 2.7 electric power and
                    // COP 4.2.
                    dataPerBin.fp_el_x_WP_i = 2.7f;
                    dataPerBin.fCOP_t_x_i = 4.2f;
                    heatPump.DataPerBinHeating.Add(dataPerBin);
                }
            }
            if (supplyExhaustNoHeatRecovery)
            {
                pumpType = "SupplyExhaust_noWRG";
                for (int i = 0; i < 1; i++)
                {
                    dataPerBin = new P6HeatGeneratorHeatPumpDataPerBin();
                    dataPerBin.strObjectID = "StandardBoundaryBin" + i.ToString() + 1.ToString();
                    dataPerBin.strName = "Standardwerte Leistung und Leistungszahl Wärmepumpe, Klasse " + i.ToString() + " (PumpType: " + pumpType + ")";
                    dataPerBin.fp_el_x_WP_i = 2.0f;
                    dataPerBin.fCOP_t_x_i = 3.7f;
                    heatPump.DataPerBinHeating.Add(dataPerBin);
                }
            }
            if (exhaustOrAirHeatingAirAir)
            {
                pumpType = "ExhaustOrAirHeatingSystem_AirAir";
                float[] sinkTemperatures = new float[] { -3, 4, 10 };
                for (int i = 0; i < 3; i++)
                {
                    dataPerBin = new P6HeatGeneratorHeatPumpDataPerBin();
                    dataPerBin.strObjectID = "StandardBoundaryBin" + i.ToString() + 1.ToString();
                    dataPerBin.strName = "Standardwerte Leistung und Leistungszahl Wärmepumpe, Klasse " + i.ToString() + " (PumpType: " + pumpType + ")";
                    dataPerBin.fp_el_x_WP_i = 2.0f;
                    dataPerBin.fCOP_t_x_i = 2.5f;
                    dataPerBin.ftheta_sink_i = sinkTemperatures[i];
                    dataPerBin.ftheta_source_i = 21f;
                    heatPump.DataPerBinHeating.Add(dataPerBin);
                }
            }
            // Power and COP vary per class here, taken from the arrays by the loop index, so class
            // 1 gets sink 4, power 1.7 and COP 3.3.
            if (airHeatingAirAir)
            {
                pumpType = "ExhaustOrAirHeatingSystem_AirAir";
                float[] sinkTemperatures = new float[] { -3, 4, 10 };
                float[] copValues = new float[] {3.5f, 3.3f, 3f};
                float[] powerValues = new float[] {1.6f, 1.7f, 1.8f};
                for (int i = 0; i < 3; i++)
                {
                    dataPerBin = new P6HeatGeneratorHeatPumpDataPerBin();
                    dataPerBin.strObjectID = "StandardBoundaryBin" + i.ToString() + 1.ToString();
                    dataPerBin.strName = "Standardwerte Leistung und Leistungszahl Wärmepumpe, Klasse " + i.ToString() + " (PumpType: " + pumpType + ")";
                    dataPerBin.fp_el_x_WP_i = powerValues[i];
                    dataPerBin.fCOP_t_x_i = copValues[i];
                    dataPerBin.ftheta_sink_i = sinkTemperatures[i];
                    dataPerBin.ftheta_source_i = 21f;
                    // Goes to the air-heating list, which SetResultsPerBin reads when heating is
                    // false.
                    heatPump.DataPerBinAirHeating.Add(dataPerBin);
                }
            }

            // Same sink temperatures and powers as the branch above, with lower COP values of 3.2,
            // 3.0 and 2.7.
            if (exhaustSupplyHeatRecovery)
            {
                pumpType = "bExhaustSupplyWRG";
                float[] sinkTemperatures = new float[] { -3f, 4f, 10f };
                float[] copValues = new float[] { 3.2f, 3f, 2.7f };
                float[] powerValues = new float[] {1.6f, 1.7f, 1.8f};
                for (int i = 0; i < 3; i++)
                {
                    dataPerBin = new P6HeatGeneratorHeatPumpDataPerBin();
                    dataPerBin.strObjectID = "StandardBoundaryBin" + i.ToString() + 1.ToString();
                    dataPerBin.strName = "Standardwerte Leistung und Leistungszahl Wärmepumpe, Klasse " + i.ToString() + " (PumpType: " + pumpType + ")";
                    dataPerBin.fp_el_x_WP_i = powerValues[i];
                    dataPerBin.fCOP_t_x_i = copValues[i];
                    dataPerBin.ftheta_sink_i = sinkTemperatures[i];
                    dataPerBin.ftheta_source_i = 21f;
                    heatPump.DataPerBinAirHeating.Add(dataPerBin);
                }
            } 
        }


        /// <summary>
        /// Fills every bin's monthly temperatures and its maximum and minimum COP and electric
        /// power, along sink temperature for heating and along source temperature otherwise.
        /// </summary>
        private void SetResultsPerBin(P6HeatGeneratorHeatPumpComponent component, bool heating, P5OperatingData operatingData)
        {
            P6HeatGeneratorHeatPump heatPump = component.Generator as P6HeatGeneratorHeatPump;
            IBPArrayList dataPerBin;
            // The heating flag picks both the data list here and, in the loop, which bin array is
            // written, so the two always come from the same mode.
            if (heating)
            {
                dataPerBin = heatPump.DataPerBinHeating;
            }
            else
            {
                dataPerBin = heatPump.DataPerBinAirHeating;
            }
            // The bin count comes from component.bin in both modes, and every bin gets all twelve
            // months.
            for (int binIndex = 0; binIndex < component.bin.Length; binIndex++)
            {
                for (int month = 0; month < 12; month++)
                {
                    P6ResultsHeatPumpPerBin binResult;
                    if (heating)
                    {
                        binResult = component.bin[binIndex];
                    }
                    else
                    {
                        binResult = component.binAirHeating[binIndex];
                    }
                    P5Results monthlyResult = operatingData.Monthly[month];
                    if (heating)
                    {
                        // In heating mode every bin gets the same sink temperature for a month,
                        // the monthly flow temperature ftheta_VL, so bins differ only in their
                        // weights and source temperatures.
                        binResult.fThetaSink[month] = monthlyResult.ftheta_VL;
                        // The first flag chooses maximum or minimum data classes and the second
                        // chooses COP over electric power, so these four calls cover all four
                        // combinations.
                        binResult.fCOP_x_max[month] = InterpolateSinkValue(dataPerBin, binResult.fThetaSink[month], true, true, heatPump.enControlTypeHeatpump);
                        binResult.fCOP_x_min[month] = InterpolateSinkValue(dataPerBin, binResult.fThetaSink[month], false, true, heatPump.enControlTypeHeatpump);
                        binResult.fp_el_max[month] = InterpolateSinkValue(dataPerBin, binResult.fThetaSink[month], true, false, heatPump.enControlTypeHeatpump);
                        binResult.fp_el_min[month] = InterpolateSinkValue(dataPerBin, binResult.fThetaSink[month], false, false, heatPump.enControlTypeHeatpump);
                    }
                    else
                    {
                        // The source temperature depends on the bin index and the EN 14511 flag
                        // only, so it is the same in every month.
                        binResult.fThetaSource[month] = this.theAdditionalInterfaces.theP6MethodParameters.Get_theta_source_i(binIndex, heatPump.bDIN_EN_14511);
                        binResult.fCOP_x_max[month] = InterpolateSourceValue(dataPerBin, binResult.fThetaSource[month], true, true, heatPump.enControlTypeHeatpump);
                        binResult.fCOP_x_min[month] = InterpolateSourceValue(dataPerBin, binResult.fThetaSource[month], false, true, heatPump.enControlTypeHeatpump);
                        binResult.fp_el_max[month] = InterpolateSourceValue(dataPerBin, binResult.fThetaSource[month], true, false, heatPump.enControlTypeHeatpump);
                        binResult.fp_el_min[month] = InterpolateSourceValue(dataPerBin, binResult.fThetaSource[month], false, false, heatPump.enControlTypeHeatpump);
                    }
                }
            }
        }

        /// <summary>
        /// Like SetResultsPerBin for hot water, but always reads DataPerBinHeating and writes
        /// component.bin.
        /// </summary>
        private void SetWaterResultsPerBin(P6HeatGeneratorHeatPumpComponent component, bool bySink, DIN18599DataModel.P58HeatingDHWSystems.P8OperatingData waterOperatingData)
        {
            P6HeatGeneratorHeatPump heatPump = component.Generator as P6HeatGeneratorHeatPump;
            IBPArrayList dataPerBin = heatPump.DataPerBinHeating;
            for (int binIndex = 0; binIndex < component.bin.Length; binIndex++)
            {
                for (int month = 0; month < 12; month++)
                {
                    P6ResultsHeatPumpPerBin binResult;
                    binResult = component.bin[binIndex];
                    if (bySink)
                    {
                        // The sink is taken as the mean water temperature plus 5, for example 50
                        // becomes 55, and this value is the same for every bin and month.
                        binResult.fThetaSink[month] =  waterOperatingData.ftheta_w_m + 5f;
                        binResult.fCOP_x_max[month] = InterpolateSinkValue(dataPerBin, binResult.fThetaSink[month], true, true, heatPump.enControlTypeHeatpump);
                        binResult.fCOP_x_min[month] = InterpolateSinkValue(dataPerBin, binResult.fThetaSink[month], false, true, heatPump.enControlTypeHeatpump);
                        binResult.fp_el_max[month] = InterpolateSinkValue(dataPerBin, binResult.fThetaSink[month], true, false, heatPump.enControlTypeHeatpump);
                        binResult.fp_el_min[month] = InterpolateSinkValue(dataPerBin, binResult.fThetaSink[month], false, false, heatPump.enControlTypeHeatpump);
                    }
                    else
                    {
                        // This branch reads fThetaSource without setting it, so the bins' source
                        // temperatures must already be in place, for example from
                        // DistributeWeightFactors.
                        binResult.fCOP_x_max[month] = InterpolateSourceValue(dataPerBin, binResult.fThetaSource[month], true, true, heatPump.enControlTypeHeatpump);
                        binResult.fCOP_x_min[month] = InterpolateSourceValue(dataPerBin, binResult.fThetaSource[month], false, true, heatPump.enControlTypeHeatpump);
                        binResult.fp_el_max[month] = InterpolateSourceValue(dataPerBin, binResult.fThetaSource[month], true, false, heatPump.enControlTypeHeatpump);
                        binResult.fp_el_min[month] = InterpolateSourceValue(dataPerBin, binResult.fThetaSource[month], false, false, heatPump.enControlTypeHeatpump);
                    }
                }
            }
        }

        /// <summary>
        /// Collects matching rows as (sink temperature, value) points, sorts them and hands them to
        /// the non-equidistant interpolation at the requested sink temperature.
        /// </summary>
        private float InterpolateSinkValue(IBPArrayList dataPerBin, float sinkTemperature, bool maximum, bool cop, HpHeatPumpExternalDataType controlType)
        {
            List<s21DPoint> points = new List<s21DPoint>();
            foreach (P6HeatGeneratorHeatPumpDataPerBin data in dataPerBin)
            {
                bool include = false;
                // Control types without a case here include no rows, which leads to the empty-list
                // error below.
                switch (controlType)
                {
                    case HpHeatPumpExternalDataType.StandardValue:
                        {
                            // With standard values the same rows serve both maximum and minimum;
                            // only the cop flag changes the result.
                            if (data.enDataType == (short)HpHeatPumpDataClassType.StandardClass)
                            {
                                include = true;
                            }
                            break;
                        }
                    case HpHeatPumpExternalDataType.DistinguishedTemperatures:
                    case HpHeatPumpExternalDataType.PrimaryStandardValue:
                        {
                            // For the other two control types, maximum uses only EN14511Class rows
                            // and minimum uses the Other and NoWPInEN14511 rows together; the
                            // single & on bools evaluates both sides but gives the same result as
                            // &&.
                            if (data.enDataType == (short)HpHeatPumpDataClassType.EN14511Class & maximum)
                            {
                                include = true;
                            }
                            if (data.enDataType == (short)HpHeatPumpDataClassType.Other && !maximum)
                            {
                                include = true;
                            }
                            if (data.enDataType == (short)HpHeatPumpDataClassType.NoWPInEN14511 & !maximum)
                            {
                                include = true;
                            }
                            break;
                        }
                }
                if (include)
                {
                    // The x value is always the sink temperature; y is the COP when cop is true
                    // and the electric power otherwise.
                    points.Add(new s21DPoint() { fx = data.ftheta_sink_i, fy = cop ?  data.fCOP_t_x_i : data.fp_el_x_WP_i });
                }
            }
            // Points go to the interpolation in ascending sink temperature, and equal temperatures
            // compare as 0.
            points.Sort(delegate(s21DPoint left, s21DPoint right) { return (left.fx < right.fx?-1 : (left.fx > right.fx? 1 : 0 )); });
            // The error is raised only when an event sink is attached, and in either case the
            // interpolation is still called with the empty array.
            if (points.Count == 0 && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError("", "", 31, "P58_Calculator_Error_0010", "Wärmepumpe: keine passenden Datensätze (Temperaturklassen) für Wärmepumpe angegeben.", true);
            }
            return Interpolation.InterpolateNonAequidistantArray(points.ToArray(), sinkTemperature);
        }

        /// <summary>
        /// The same selection as InterpolateSinkValue, but the rows are placed along source
        /// temperature instead of sink temperature.
        /// </summary>
        private float InterpolateSourceValue(IBPArrayList dataPerBin, float sourceTemperature, bool maximum, bool cop, HpHeatPumpExternalDataType controlType)
        {
            List<s21DPoint> points = new List<s21DPoint>();
            foreach (P6HeatGeneratorHeatPumpDataPerBin data in dataPerBin)
            {
                bool include = false;
                switch (controlType)
                {
                    case HpHeatPumpExternalDataType.StandardValue:
                        {
                            if (data.enDataType == (short)HpHeatPumpDataClassType.StandardClass)
                            {
                                include = true;
                            }
                            break;
                        }
                    case HpHeatPumpExternalDataType.DistinguishedTemperatures:
                    case HpHeatPumpExternalDataType.PrimaryStandardValue:
                        {
                            if (data.enDataType == (short)HpHeatPumpDataClassType.EN14511Class & maximum)
                            {
                                include = true;
                            }
                            if (data.enDataType == (short)HpHeatPumpDataClassType.Other && !maximum)
                            {
                                include = true;
                            }
                            if (data.enDataType == (short)HpHeatPumpDataClassType.NoWPInEN14511 & !maximum)
                            {
                                include = true;
                            }
                            break;
                        }
                }
                if (include)
                {
                    // Only the x value differs from the sink version: ftheta_source_i.
                    points.Add(new s21DPoint() { fx = data.ftheta_source_i, fy = cop ?  data.fCOP_t_x_i : data.fp_el_x_WP_i });
                }
            }
            // Sorted by ascending source temperature, the same order as the sort used for
            // sink temperatures; keep the two orders alike when editing either method, because the
            // interpolation receives the points in this order.
            points.Sort(delegate(s21DPoint left, s21DPoint right) { return (left.fx < right.fx?-1 : (left.fx > right.fx? 1 : 0 )); });
            // The same error code and text as in the sink version, so the message does not show
            // which of the two lookups found no rows.
            if (points.Count == 0 && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError("", "", 31, "P58_Calculator_Error_0010", "Wärmepumpe: keine passenden Datensätze (Temperaturklassen) für Wärmepumpe angegeben.", true);
            }
            return Interpolation.InterpolateNonAequidistantArray(points.ToArray(), sourceTemperature);
        }

        /// <summary>
        /// Shares each month's output among the bins in proportion to hour counts from the method
        /// parameters, and stores both weights, the bin's share of output and its source
        /// temperature.
        /// </summary>
        private void DistributeWeightFactors(P6HeatGeneratorHeatPumpComponent component, DIN18599DataModel.P58HeatingDHWSystems.P5Results[] results, bool dhw = false, bool airHeating = false)
        {
            P6ResultsHeatPumpPerBin[] bins;
            // dhw takes precedence over airHeating, and the chosen array sets both the bin count
            // and where the results are written.
            if (dhw)
            {
                bins = component.binDHW;
            }
            else
            {
                if(airHeating)
                {
                    bins = component.binAirHeating;
                }
                else
                {
                    bins = component.bin;
                }
            }
            bool din14511 =false;
            din14511 = (component.Generator as P6HeatGeneratorHeatPump).bDIN_EN_14511;
            int heatingColumn;
            int waterColumn;
            // The EN 14511 flag shifts both column indexes by one: heating uses column 3 or 2 and
            // water uses column 1 or 0.
            if (din14511)
            {
                heatingColumn = 3;
                waterColumn = 1;
            }
            else
            {
                 heatingColumn = 2;
                 waterColumn = 0;
            }
            for (int month = 0; month < 12; month++)
            {
                // The sums are integers over all bins for one month and form the denominators
                // below; a column that sums to zero for a month makes the float division yield NaN
                // or infinity.
                int sumHeating = 0;
                int sumWater = 0;
                for (int binIndex = 0; binIndex < bins.Length; binIndex++)
                {
                    sumHeating = sumHeating + theAdditionalInterfaces.theP6MethodParameters.Get_H_DH_HP(binIndex, month, heatingColumn);
                    sumWater = sumWater + theAdditionalInterfaces.theP6MethodParameters.Get_H_DH_HP(binIndex, month, waterColumn);
                }

                for (int binIndex = 0; binIndex < bins.Length; binIndex++)
                {
                    // Each weight is the bin's hours over the monthly sum, so hours of 100, 300
                    // and 600 give 0.1, 0.3 and 0.6, and a month's weights add up to 1.
                    bins[binIndex].f_w_h_i[month] = (float)theAdditionalInterfaces.theP6MethodParameters.Get_H_DH_HP(binIndex, month, heatingColumn) / (float)sumHeating;
                    bins[binIndex].f_w_w_i[month] = (float)theAdditionalInterfaces.theP6MethodParameters.Get_H_DH_HP(binIndex, month, waterColumn) / (float)sumWater;
                    if (dhw)
                    {
                        // Hot water splits the component's fQ_outg_w_g by the water weight; the
                        // two other modes split the heating or ventilation output of results by
                        // the heating weight, so results is not read when dhw is true.
                        bins[binIndex].Q_x_outg_i[month] = component.fQ_outg_w_g[month] * bins[binIndex].f_w_w_i[month];
                    }
                    else
                    {
                        if (airHeating)
                        {
                            bins[binIndex].Q_x_outg_i[month] = results[month].fQ_rv.outg * bins[binIndex].f_w_h_i[month];
                        }
                        else
                        {
                            bins[binIndex].Q_x_outg_i[month] = results[month].fQ_h.outg * bins[binIndex].f_w_h_i[month];
                        }
                    }
                    // Same lookup as in SetResultsPerBin, written into every month of the bin.
                    bins[binIndex].fThetaSource[month] = this.theAdditionalInterfaces.theP6MethodParameters.Get_theta_source_i(binIndex, din14511);
                }
            }
        }

        /// <summary>
        /// Replaces the heat pump's data class 5 with freshly generated standard DHW rows built
        /// from its drive, type, age, ID and name.
        /// </summary>
        private void ResetDhwDataClass(P58HeatGeneratorHeatPump heatPump)
        {
            // The value 5 deleted here is the same one set on the new class two lines down, so
            // change the two together.
            heatPump.DeleteDataPerBin(5);
            P58HeatGeneratorHeatPumpDataClass dataClass = new P58HeatGeneratorHeatPumpDataClass();
            dataClass.enumTypeOfDataClass = 5;
            dataClass.DataPerBin = Standard_DataPerBinDHW(heatPump.enumHeatPumpDrive, heatPump.enumHeatPumpType, heatPump.sGeneratorAge, heatPump.strObjectID, heatPump.strName);
            heatPump.DataPerBin.Add(dataClass);
        }

        /// <summary>
        /// Builds heat-output and electric-power curves over source temperature at a single DHW
        /// sink temperature, then writes the monthly generator power and its COP for the combined
        /// or the single case.
        /// </summary>
        private void CalculateCombiPerformance(P58HeatGeneratorHeatPumpComponent component, IBPArrayList dataPerBin, P8OperatingData operatingData, bool relativePower, bool combi)
        {
            P58HeatGeneratorHeatPumpDataPerBin binData;
            IBPArrayList sinkList;
            bool singleSink = false;
            // The evaluation sink temperature below is this storage temperature plus 5, capped by
            // the component's maximum flow temperature.
            float thetaStorage = this.theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m_storage();
            P58ResultsHeatPumpPerBinDHW dhwResults = component.binDHW;
            ArrayList dataPerSink = GetDataPerBinPerSink(dataPerBin);
            int sinkCount = dataPerSink.Count;
            // Without any sink group the method returns before touching dhwResults, so its monthly
            // values stay as they were.
            if (sinkCount == 0)
            {
                return;
            }
            else
            {
                // A single sink group is widened to two points, with the second copied from the
                // first later on, so the curve always receives at least two points.
                if (sinkCount == 1)
                {
                    sinkCount = 2;
                    singleSink = true;
                }
            }
            DIN18599DataModel.DIN18599Utilities.s21DPoint[] electricPoints = new DIN18599DataModel.DIN18599Utilities.s21DPoint[sinkCount];
            DIN18599DataModel.DIN18599Utilities.s21DPoint[] heatPoints = new DIN18599DataModel.DIN18599Utilities.s21DPoint[sinkCount];
            ArrayList electricCurves = new ArrayList();
            ArrayList heatCurves = new ArrayList();
            // This divides by the real number of groups, not the widened sinkCount, so 6 rows in 3
            // groups give 2 sources and 4 rows in 1 group give 4.
            int sourceCount = dataPerBin.Count / dataPerSink.Count;
            // Guards the integer division when there are fewer rows than groups.
            if (sourceCount == 0)
            {
                sourceCount = 1;
            }
            DIN18599DataModel.DIN18599Utilities.s21DPoint[] electricPerSource = new DIN18599DataModel.DIN18599Utilities.s21DPoint[sourceCount];
            DIN18599DataModel.DIN18599Utilities.s21DPoint[] heatPerSource = new DIN18599DataModel.DIN18599Utilities.s21DPoint[sourceCount];
            // Each pass reduces one source position across all sink groups to a single point per
            // curve.
            for (short sourceIndex = 0; sourceIndex < sourceCount; sourceIndex++)
            {
                int sinkLimit = 0;
                if (singleSink)
                {
                    sinkLimit = 1;
                }
                else
                {
                    sinkLimit = sinkCount;
                }
                for (short sinkIndex = 0; sinkIndex < sinkLimit; sinkIndex++)
                {
                    sinkList = (IBPArrayList)dataPerSink[(int)sinkIndex];
                    // The row at the same position in every sink list is treated as the same
                    // source.
                    binData = (P58HeatGeneratorHeatPumpDataPerBin)sinkList[(int)sourceIndex];
                    electricPoints[(int)sinkIndex].fx = binData.ftheta_sink_i;
                    heatPoints[(int)sinkIndex].fx = binData.ftheta_sink_i;
                    // With relativePower the stored value is scaled by fPhi_hp_max_plus7;
                    // otherwise it is used directly as heat output.
                    if (relativePower)
                    {
                        heatPoints[(int)sinkIndex].fy = binData.fPhi_g_rel_i * component.fPhi_hp_max_plus7;
                    }
                    else
                    {
                        heatPoints[(int)sinkIndex].fy = binData.fPhi_g_rel_i;
                    }
                    // Electric power is derived as heat output over the row's COP, so heat 6 and
                    // COP 3 give 2.
                    electricPoints[(int)sinkIndex].fy = heatPoints[(int)sinkIndex].fy / binData.fCOP_i;
                    // The source x is written again for every sink group, so the value from the
                    // last group read stands.
                    electricPerSource[(int)sourceIndex].fx = binData.ftheta_source_i;
                    heatPerSource[(int)sourceIndex].fx = binData.ftheta_source_i;
                }

                if (singleSink)
                {
                    // Copying the first point makes the two points identical, so each curve is
                    // built from one measured sink temperature.
                    electricPoints[1] = electricPoints[0];
                    heatPoints[1] = heatPoints[0];

                }
                // The curve is evaluated at the storage temperature plus 5, capped at the maximum
                // flow temperature: storage 48 with a 55 cap gives 53, and storage 55 with the
                // same cap gives 55.
                electricPerSource[(int)sourceIndex].fy = Interpolation.InterAndExtrapolateArray(electricPoints, Math.Min(thetaStorage + 5f, component.ftheta_VL_max_hp));
                heatPerSource[(int)sourceIndex].fy = Interpolation.InterAndExtrapolateArray(heatPoints, Math.Min(thetaStorage + 5f, component.ftheta_VL_max_hp));
            }
            // Each list holds one array, which the monthly loop reads as element 0.
            electricCurves.Add(electricPerSource);
            heatCurves.Add(heatPerSource);
            for (short month = 0; month < 12; month++)
            {
                // combi only selects the target fields; both branches evaluate the same curves at
                // the month's source temperature.
                if (combi)
                {
                    float electricPower = Interpolation.InterAndExtrapolateArray((DIN18599DataModel.DIN18599Utilities.s21DPoint[])electricCurves[0], dhwResults.ftheta_source_i[(int)month]);
                    dhwResults.P_gen_combi[(int)month] = Interpolation.InterAndExtrapolateArray((DIN18599DataModel.DIN18599Utilities.s21DPoint[])heatCurves[0], dhwResults.ftheta_source_i[(int)month]);
                    // The monthly COP is heat output over electric power at that source
                    // temperature, for example 6 over 2 gives 3.
                    dhwResults.fCOP_combi_i[(int)month] = dhwResults.P_gen_combi[(int)month] / electricPower;
                }
                else
                {
                    float electricPower = Interpolation.InterAndExtrapolateArray((DIN18599DataModel.DIN18599Utilities.s21DPoint[])electricCurves[0], dhwResults.ftheta_source_i[(int)month]);
                    dhwResults.P_gen_sng[(int)month] = Interpolation.InterAndExtrapolateArray((DIN18599DataModel.DIN18599Utilities.s21DPoint[])heatCurves[0], dhwResults.ftheta_source_i[(int)month]);
                    dhwResults.fCOP_sin_i[(int)month] = dhwResults.P_gen_sng[(int)month] / electricPower;
                }
            }
        }
    }
}
