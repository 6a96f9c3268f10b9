/*
 * Works out heat pump performance per bin and month, and the nominal capacities of the generators
 * in heating and DHW units. CalculateGeneratorHeatPump marks a heat pump as combined or not, sets
 * its nominal capacity and hands over to the heating and DHW calculations. CalculateHeatPumpBins
 * chooses which tabulated data set and which result fields each pass uses, and
 * CalculateHeatPumpResults fills them. It does this in two stages: first across sink temperatures
 * at the monthly flow temperature, then across source temperatures for each bin.
 * CalculateNominalCapacity adds up the generator capacities per unit. Its DHW branch reads the
 * capacities already stored on the linked heating generators. Errors go to
 * theAdditionalInterfaces.theEvents, and only when that is not null.
 */
using System;
using System.Collections;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Enumerations;
using BeldeRen;

namespace DIN18599P58Calculator
{
  internal partial class GenerationCalculator : P58CalculatorGeneration
  {
    protected internal GenerationCalculator(AdditionalInterfaces interfaces)
      : base(interfaces) { }

    ~GenerationCalculator() { }

    /// <summary>
    /// Picks data sets and result targets for CalculateHeatPumpResults from the drive, the data
    /// type and the combined mode. The last argument picks the fields that are written: 0 writes
    /// fCOP_i/fPhi_g_i, 1 writes the _max fields, 2 the combi fields and 3 the single-point fields.
    /// Non-electric drives take only data set 0 with target 3. Electric drives in a combined
    /// parallel mode also write the combi fields from data set 4. The boolean argument is true only
    /// for WasserWasser or SoleWasser pumps with bAirSourceIsOutsideTemperature set. In that case
    /// each bin is evaluated at its ftheta_OperatingPoint_i instead of its monthly source
    /// temperatures.
    /// </summary>
    protected void CalculateHeatPumpBins(P58HeatGeneratorHeatPumpComponent pGenerator,
                                         P58HeatGeneratorHeatPump pHeatPump,
                                         P5OperatingData pOperatingData)
    {
      if (pHeatPump.enumHeatPumpDrive == P58Enums.HpHeatPumpDrive.Electric)
      {
        //---
        //--- Heating
        //---

        if (pHeatPump.bDataPerBin_Standard == true)
        {
          CalculateHeatPumpResults(pHeatPump.GetDataPerBin(0), pGenerator.bin,
                           pOperatingData, pHeatPump.bOutputCapacityIsRelative,
                           pGenerator.fPhi_hp_max_plus7,
                           ((pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.WasserWasser ||
                             pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.SoleWasser)
                            && pGenerator.bAirSourceIsOutsideTemperature),
                           pGenerator.ftheta_VL_max_hp, (short)0);
        }
        else
        {
          // enumControlTypeHeatPump is cast to the external data type. A value that matches none
          // of the three cases leaves the normal and _max fields unset.
          switch ((P58Enums.HpHeatPumpExternalDataType)pHeatPump.enumControlTypeHeatPump)
          {
            case P58Enums.HpHeatPumpExternalDataType.Binary:
              // Both the normal pass and the _max pass read data set 0, so the two end up with the
              // same curve.
              CalculateHeatPumpResults(pHeatPump.GetDataPerBin(0), pGenerator.bin,
                               pOperatingData, pHeatPump.bOutputCapacityIsRelative,
                               pGenerator.fPhi_hp_max_plus7,
                               ((pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.WasserWasser ||
                                 pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.SoleWasser)
                                && pGenerator.bAirSourceIsOutsideTemperature),
                               pGenerator.ftheta_VL_max_hp, (short)0);
              CalculateHeatPumpResults(pHeatPump.GetDataPerBin(0), pGenerator.bin,
                               pOperatingData, pHeatPump.bOutputCapacityIsRelative,
                               pGenerator.fPhi_hp_max_plus7,
                               ((pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.WasserWasser ||
                                 pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.SoleWasser)
                                && pGenerator.bAirSourceIsOutsideTemperature),
                               pGenerator.ftheta_VL_max_hp, (short)1);
              break;
            // Temperature classes keep the normal values in data set 1 and the maximum values in
            // data set 2.
            case P58Enums.HpHeatPumpExternalDataType.TemperatureClasses:
              CalculateHeatPumpResults(pHeatPump.GetDataPerBin(1), pGenerator.bin,
                               pOperatingData, pHeatPump.bOutputCapacityIsRelative,
                               pGenerator.fPhi_hp_max_plus7,
                               ((pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.WasserWasser ||
                                 pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.SoleWasser)
                                && pGenerator.bAirSourceIsOutsideTemperature),
                               pGenerator.ftheta_VL_max_hp, (short)0);
              CalculateHeatPumpResults(pHeatPump.GetDataPerBin(2), pGenerator.bin,
                               pOperatingData, pHeatPump.bOutputCapacityIsRelative,
                               pGenerator.fPhi_hp_max_plus7,
                               ((pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.WasserWasser ||
                                 pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.SoleWasser)
                                && pGenerator.bAirSourceIsOutsideTemperature),
                               pGenerator.ftheta_VL_max_hp, (short)1);
              break;
            case P58Enums.HpHeatPumpExternalDataType.SinglePoint_35_27:
              // Data set 3 is used for the normal values when it exists. Otherwise the code falls
              // back to data set 1, as with temperature classes.
              if (pHeatPump.GetDataPerBin(3) != null)
              {
                CalculateHeatPumpResults(pHeatPump.GetDataPerBin(3), pGenerator.bin,
                                 pOperatingData, pHeatPump.bOutputCapacityIsRelative,
                                 pGenerator.fPhi_hp_max_plus7,
                                 ((pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.WasserWasser ||
                                   pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.SoleWasser)
                                  && pGenerator.bAirSourceIsOutsideTemperature),
                                 pGenerator.ftheta_VL_max_hp, (short)0);
              }
              else
              {
                CalculateHeatPumpResults(pHeatPump.GetDataPerBin(1), pGenerator.bin,
                                 pOperatingData, pHeatPump.bOutputCapacityIsRelative,
                                 pGenerator.fPhi_hp_max_plus7,
                                 ((pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.WasserWasser ||
                                   pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.SoleWasser)
                                  && pGenerator.bAirSourceIsOutsideTemperature),
                                 pGenerator.ftheta_VL_max_hp, (short)0);
              }
              // The _max fields come from data set 2, whichever normal data set was chosen above.
              CalculateHeatPumpResults(pHeatPump.GetDataPerBin(2), pGenerator.bin,
                               pOperatingData, pHeatPump.bOutputCapacityIsRelative,
                               pGenerator.fPhi_hp_max_plus7,
                               ((pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.WasserWasser ||
                                 pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.SoleWasser)
                                && pGenerator.bAirSourceIsOutsideTemperature),
                               pGenerator.ftheta_VL_max_hp, (short)1);
              break;
          }
        }

        //---
        //--- parallel heat pump operation
        //---
        if (pGenerator.bCombinedHeatPump && pGenerator.enumCombinedOperation == P58Enums.HpCombinedHeatPumpBoilerOperation.ParallelMode)
          CalculateHeatPumpResults(pHeatPump.GetDataPerBin(4), pGenerator.bin,
                            pOperatingData, pHeatPump.bOutputCapacityIsRelative,
                            pGenerator.fPhi_hp_max_plus7,
                            ((pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.WasserWasser ||
                              pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.SoleWasser)
                             && pGenerator.bAirSourceIsOutsideTemperature),
                            pGenerator.ftheta_VL_max_hp, (short)2);
      }
      else
      {
        //---
        //--- Heating
        //---

        CalculateHeatPumpResults(pHeatPump.GetDataPerBin(0), pGenerator.bin,
                         pOperatingData, pHeatPump.bOutputCapacityIsRelative,
                         pGenerator.fPhi_hp_max_plus7,
                         ((pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.WasserWasser ||
                           pHeatPump.enumHeatPumpType == P58Enums.HpHeatPumpType.SoleWasser)
                          && pGenerator.bAirSourceIsOutsideTemperature),
                         pGenerator.ftheta_VL_max_hp, (short)3);
      }

    }


    /// <summary>
    /// Does the same two-stage interpolation as CalculateHeatPumpResults, but works on COP
    /// directly. The floor on the sink temperature is the literal 30, not the overridable minimum.
    /// Nothing checks for non-positive results. The catch block reports every exception and lets
    /// none of them through.
    /// </summary>
    protected void InterpolateHeatPumpResults(IBPArrayList arrayDataPerBin, P58ResultsHeatPumpPerBin[] arrayResults, P5OperatingData operatingData,
                                              bool operatingData_outputCapacityIsRelative, float inputAbsorption_fPhi_hp_max_plus7, bool combinedHeatPump, float theta_VL_max_HP, short tempClassesInterpolationType)
    {
      float maxSinkTemperature = 0;
      bool onlyOneSink = false;
      // GetDataPerBinPerSink splits the flat list into one sub-list per sink temperature. Each
      // sub-list is indexed by source row.
      ArrayList dataPerBinSinks = GetDataPerBinPerSink(arrayDataPerBin);
      int col, row;
      int numberOfSinks, numberOfSources;
      numberOfSinks = dataPerBinSinks.Count;
      if (numberOfSinks == 0) return;

      // A single sink is padded to two identical points, so the interpolation always receives a
      // two-element array.
      if (numberOfSinks == 1)
      {
        numberOfSinks = 2;
        onlyOneSink = true;
      }

      s21DPoint[] inter1 = new s21DPoint[numberOfSinks];
      s21DPoint[] inter2 = new s21DPoint[numberOfSinks];

      ArrayList interX = new ArrayList();
      ArrayList interX2 = new ArrayList();
      //each month has an integer, interpolation of column (month) values

      numberOfSources = arrayDataPerBin.Count / dataPerBinSinks.Count;

      // Builds one curve over source temperature per month, in interX (COP) and interX2
      // (capacity).
      for (col = 0; col < 12; col++)
      {
        s21DPoint[] inter3 = new s21DPoint[numberOfSources];
        s21DPoint[] inter4 = new s21DPoint[numberOfSources];
        //for each row (for every source temperature)
        //interpolate the heat pump value for the given sink temp for every source temperature
        for (row = 0; row < numberOfSources; row++)
        {
          int loopMax;
          if (onlyOneSink) loopMax = 1;
          else loopMax = numberOfSinks;

          //find heat pump values for given source temperature for different sink temperature
          for (int k = 0; k < loopMax; k++)
          {
            IBPArrayList rowPerSinkTemperature = (IBPArrayList)dataPerBinSinks[k];
            P58HeatGeneratorHeatPumpDataPerBin rowElement = (P58HeatGeneratorHeatPumpDataPerBin)rowPerSinkTemperature[row];

            maxSinkTemperature = System.Math.Max(maxSinkTemperature, rowElement.ftheta_sink_i);
            inter1[k].fx = rowElement.ftheta_sink_i;
            inter1[k].fy = rowElement.fCOP_i;
            inter2[k].fx = rowElement.ftheta_sink_i;
            // When the capacity is relative, it is scaled by the absolute capacity passed in,
            // fPhi_hp_max_plus7. For example, 0.9 × 10 kW gives 9 kW.
            if (operatingData_outputCapacityIsRelative == true)
              inter2[k].fy = rowElement.fPhi_g_rel_i * inputAbsorption_fPhi_hp_max_plus7;
            else
              inter2[k].fy = rowElement.fPhi_g_rel_i;
            inter3[row].fx = rowElement.ftheta_source_i;
            inter4[row].fx = rowElement.ftheta_source_i;
          }
          if (onlyOneSink)
          {
            inter1[1] = inter1[0];
            inter2[1] = inter2[0];
          }
          // The highest sink temperature seen so far is compared with the design flow temperature.
          // If the data stop below it, an error is raised for each row that is still short.
          if (maxSinkTemperature < operatingData.ftheta_VL && theAdditionalInterfaces.theEvents != null)
            theAdditionalInterfaces.theEvents.TriggerError((short)11, "P58_DataModel_Error_0018", "Wärmepumpenleistungsdaten müssen für die Auslegungsvorlauftemperatur vorliegen.", true);
          // The target sink temperature is the monthly flow temperature, capped at theta_VL_max_HP
          // and floored at 30. With a cap of 55, a month at 60 uses 55, and a month at 25 uses 30.
          float temp = System.Math.Min(theta_VL_max_HP, operatingData.Monthly[col].ftheta_VL);
          temp = System.Math.Max(temp, 30); //always interpolate

          inter3[row].fy = Interpolation.InterAndExtrapolateArray(inter1, temp);
          inter4[row].fy = Interpolation.InterAndExtrapolateArray(inter2, temp);
        }
        interX.Add(inter3);
        interX2.Add(inter4);
      }


      //for each TK interpolate according to actual source temperatures
      int rows = arrayResults.Length;
      for (row = 0; row < rows; row++)
      {
        for (col = 0; col < 12; col++)
        {
          try
          {
            float temp;
            // One temperature per bin is used for all months when the flag is set. Otherwise each
            // month uses that bin's own source temperature.
            if (combinedHeatPump == true)
              temp = arrayResults[row].ftheta_OperatingPoint_i;
            else
              temp = arrayResults[row].ftheta_source_i[col];
            // Any value of tempClassesInterpolationType other than 0–3 writes nothing.
            switch (tempClassesInterpolationType)
            {
              case 0:
                arrayResults[row].fCOP_i[col] = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX[col], temp);
                arrayResults[row].fPhi_g_i[col] = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX2[col], temp);
                break;
              case 1:
                arrayResults[row].fCOP_i_max[col] = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX[col], temp);
                arrayResults[row].fPhi_g_i_max[col] = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX2[col], temp);
                break;
              case 2: //HP in combination with Heating as Generator
                arrayResults[row].fCOP_combi_i[col] = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX[col], temp);
                arrayResults[row].fPhi_g_i_combi[col] = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX2[col], temp);
                break;
              case 3: //Single Point
                arrayResults[row].fCOP_sin_i[col] = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX[col], temp);
                arrayResults[row].fPhi_g_i[col] = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX2[col], temp);
                //single point has no temp classes
                arrayResults[row].fPhi_g_i_max[col] = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX2[col], temp);

                break;
            }
          }
          catch
          {
            // Any failure in a bin/month is reported under error key 0025, and that cell keeps its
            // earlier value. A typical failure is a cast, or an index past the curve data.
            if (theAdditionalInterfaces.theEvents != null)
              theAdditionalInterfaces.theEvents.TriggerError(
              "", (short)31, "P58_Calculator_Error_0025", "Wärmepumpe benötigt mindestens 2 Temperaturklassen", true
            );
          }
        }
      }
    }
    /// <summary>
    /// Works on the shape of the data passed in. It assumes each sink sub-list holds the same
    /// number of source rows, and it writes only into arrayResults. It returns quietly when there
    /// is no data at all. Stage one interpolates over sink temperature for each month and source
    /// row. Stage two interpolates the resulting curves over source temperature for each bin and
    /// month. Electrical power is interpolated rather than COP, and COP is rebuilt afterwards as
    /// capacity ÷ power.
    /// </summary>
    protected void CalculateHeatPumpResults(IBPArrayList arrayDataPerBin, P58ResultsHeatPumpPerBin[] arrayResults, P5OperatingData operatingData,
                                              bool operatingData_outputCapacityIsRelative, float inputAbsorption_fPhi_hp_max_plus7, bool combinedHeatPump, float theta_VL_max_HP, short tempClassesInterpolationType)
    {
      float maxSinkTemperature = 0;
      bool onlyOneSink = false;
      // Each entry of dataPerBinSinks is one sink temperature's rows, ordered by source
      // temperature.
      ArrayList dataPerBinSinks = GetDataPerBinPerSink(arrayDataPerBin);
      int col, row;
      int numberOfSinks, numberOfSources;
      numberOfSinks = dataPerBinSinks.Count;
      if (numberOfSinks == 0) return;

      if (numberOfSinks == 1)
      {
        numberOfSinks = 2;
        onlyOneSink = true;
      }

      s21DPoint[] inter1 = new s21DPoint[numberOfSinks];
      s21DPoint[] inter2 = new s21DPoint[numberOfSinks];

      // interX collects power curves and interX2 capacity curves, one array per month, indexed by
      // month in stage two. Integer division gives the number of source rows: 6 points over 2
      // sinks gives 3 rows. Unequal groups make the row count wrong.
      ArrayList interX = new ArrayList();
      ArrayList interX2 = new ArrayList();
      //each month has an integer, interpolation of column (month) values

      numberOfSources = arrayDataPerBin.Count / dataPerBinSinks.Count;

      for (col = 0; col < 12; col++)
      {
        s21DPoint[] inter3 = new s21DPoint[numberOfSources];
        s21DPoint[] inter4 = new s21DPoint[numberOfSources];
        //for each row (for every source temperature)
        //interpolate the heat pump value for the given sink temp for every source temperature
        for (row = 0; row < numberOfSources; row++)
        {
          int loopMax;
          if (onlyOneSink) loopMax = 1;
          else loopMax = numberOfSinks;

          //find heat pump values for given source temperature for different sink temperature
          for (int k = 0; k < loopMax; k++)
          {
            // The x of a source row is set once per sink, so the last sink's ftheta_source_i is
            // the one kept. The sinks are expected to share source temperatures.
            IBPArrayList rowPerSinkTemperature = (IBPArrayList)dataPerBinSinks[k];
            P58HeatGeneratorHeatPumpDataPerBin rowElement = (P58HeatGeneratorHeatPumpDataPerBin)rowPerSinkTemperature[row];

            maxSinkTemperature = System.Math.Max(maxSinkTemperature, rowElement.ftheta_sink_i);
            inter1[k].fx = rowElement.ftheta_sink_i;
            inter2[k].fx = rowElement.ftheta_sink_i;
            // Relative capacities are made absolute with fPhi_hp_max_plus7. Otherwise fPhi_g_rel_i
            // is already taken as absolute.
            if (operatingData_outputCapacityIsRelative == true)
              inter2[k].fy = rowElement.fPhi_g_rel_i * inputAbsorption_fPhi_hp_max_plus7;
            else
              inter2[k].fy = rowElement.fPhi_g_rel_i;

            // Power is capacity ÷ COP. With sink 35 at 10 kW and COP 4 (power 2.5), and sink 55 at
            // 9 kW and COP 3 (power 3), a 45 °C target gives 2.75 kW and 9.5 kW. That makes COP
            // 3.45, where interpolating COP directly would give 3.5. A COP of zero gives an
            // infinite power here, not an exception.
            inter1[k].fy = inter2[k].fy / rowElement.fCOP_i; //use power from Heatpump for interpolation !!
            inter3[row].fx = rowElement.ftheta_source_i;
            inter4[row].fx = rowElement.ftheta_source_i;
          }
          // With one sink, both points are identical, so the sink stage passes the same value
          // along for every flow temperature.
          if (onlyOneSink)
          {
            inter1[1] = inter1[0];
            inter2[1] = inter2[0];
          }
          // An error is raised when the highest tabulated sink temperature stays below the design
          // flow temperature ftheta_VL.
          if (maxSinkTemperature < operatingData.ftheta_VL && theAdditionalInterfaces.theEvents != null)
            theAdditionalInterfaces.theEvents.TriggerError((short)11, "P58_DataModel_Error_0018", "Wärmepumpenleistungsdaten müssen für die Auslegungsvorlauftemperatur vorliegen.", true);
          // The target sink temperature is capped at theta_VL_max_HP and floored at
          // Heatpump_GetInterpolationMinTemperature, which is 30 here. For example, min(55, 48) =
          // 48, and max(48, 30) = 48.
          float temp = System.Math.Min(theta_VL_max_HP, operatingData.Monthly[col].ftheta_VL);
          temp = System.Math.Max(temp, Heatpump_GetInterpolationMinTemperature()); //always interpolate

          // inter3 holds interpolated power and inter4 holds interpolated capacity, each at this
          // source row's temperature.
          inter3[row].fy = Interpolation.InterAndExtrapolateArray(inter1, temp);
          inter4[row].fy = Interpolation.InterAndExtrapolateArray(inter2, temp);
        }
        interX.Add(inter3);
        interX2.Add(inter4);
      }

      //for each TK interpolate according to actual source temperatures
      int rows = arrayResults.Length;
      // Every bin of arrayResults is filled for all 12 months from the monthly curves built above.
      for (row = 0; row < rows; row++)
      {
        for (col = 0; col < 12; col++)
        {
          try
          {
            float temp;
            // Combined (source-fixed) pumps use one operating-point temperature for all months.
            // Otherwise the bin's monthly source temperature is used.
            if (combinedHeatPump == true)
              temp = arrayResults[row].ftheta_OperatingPoint_i;
            else
              temp = arrayResults[row].ftheta_source_i[col];

            // The check rejects zero, negative and NaN values alike, because each test is written
            // as !(x > 0).
            bool bHasInvalidData = false;
            float workData;
            // Each case interpolates power and capacity at temp, then sets COP to capacity ÷
            // power. For example, 9 kW ÷ 2.5 kW gives a COP of 3.6.
            switch (tempClassesInterpolationType)
            {
              case 0:
                workData = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX[col], temp);
                arrayResults[row].fPhi_g_i[col] = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX2[col], temp);
                arrayResults[row].fCOP_i[col] = arrayResults[row].fPhi_g_i[col] / workData;
                bHasInvalidData = (!(arrayResults[row].fPhi_g_i[col] > 0) || !(arrayResults[row].fCOP_i[col] > 0));
                break;
              case 1:
                workData = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX[col], temp);
                arrayResults[row].fPhi_g_i_max[col] = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX2[col], temp);
                arrayResults[row].fCOP_i_max[col] = arrayResults[row].fPhi_g_i_max[col] / workData;
                bHasInvalidData = (!(arrayResults[row].fPhi_g_i_max[col] > 0) || !(arrayResults[row].fCOP_i_max[col] > 0));
                break;
              case 2: //HP in combination with Heating as Generator
                workData = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX[col], temp);
                arrayResults[row].fPhi_g_i_combi[col] = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX2[col], temp);
                arrayResults[row].fCOP_combi_i[col] = arrayResults[row].fPhi_g_i_combi[col] / workData;
                bHasInvalidData = (!(arrayResults[row].fPhi_g_i_combi[col] > 0) || !(arrayResults[row].fCOP_combi_i[col] > 0));
                break;
              // Single-point data has no separate maximum. The same capacity is stored as both
              // normal and _max, and the COP is stored both as fCOP_i and fCOP_sin_i. This case
              // sets no invalid-data flag.
              case 3: //Single Point
                workData = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX[col], temp);
                arrayResults[row].fPhi_g_i[col] = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX2[col], temp);
                arrayResults[row].fPhi_g_i_max[col] = Interpolation.InterAndExtrapolateArray((s21DPoint[])interX2[col], temp);
                arrayResults[row].fCOP_i[col] = arrayResults[row].fPhi_g_i[col] / workData;
                arrayResults[row].fCOP_sin_i[col] = arrayResults[row].fPhi_g_i[col] / workData;

                break;
            }

            // Invalid data is reported, but the values stay in the result fields.
            if (bHasInvalidData == true)
            {
              if (theAdditionalInterfaces.theEvents != null)
                theAdditionalInterfaces.theEvents.TriggerError(
                "", (short)11, "P58_DataModel_Error_0026", "Wärmepumpe: Leistungsdaten sind ungültig.", true
              );
            }

          }
          catch (Exception e)
          {
            // DIN18599InternalException is passed on to the caller. Any other exception becomes a
            // reported error for this bin and month, and the loop goes on.
            if (e is DIN18599InternalException)
              throw e;

            if (theAdditionalInterfaces.theEvents != null)
              theAdditionalInterfaces.theEvents.TriggerError(
              "", (short)31, "P58_Calculator_Error_0025", "Wärmepumpe benötigt mindestens 2 Temperaturklassen", true
            );
          }
        }
      }
    }

    #region Pre-calculation for heat pump

    /// <summary>
    /// Only generators of type Heatpump are handled; any other type returns without changes.
    /// Heating calls check for a linked DHW unit and then run both calculations. DHW calls treat
    /// the pump as not combined. pOperatingData is cast through object to the concrete P5 or P8
    /// type that matches pType, so a mismatched object throws InvalidCastException.
    /// </summary>
    protected internal override void CalculateGeneratorHeatPump(P58HeatGeneratorHeatPumpComponent pGenerator, P58OperatingData pOperatingData, P58Enums.HeatingDHW pType, DIN18599Building pBuilding)
    {
      P58HeatGeneratorHeatPumpComponent bGenerator = pGenerator;

      if (pGenerator.enumGenerationType == P58Enums.Generator.Heatpump)
      {
        P5OperatingData heatingOperatingData;
        P8OperatingData dhwOperatingData;

        // The generator's own energy source is used when found. Otherwise the building's
        // electrical energy source ID is passed as the default.
        P1EnergySource electricalEnergySource = pBuilding.GetEnergySourceOrDefault(pGenerator.strEnergySource, pBuilding.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy);

        // Primary Energy Factor for heat pumps is always "electrical conversion factor"
        pGenerator.ff_HsHi = electricalEnergySource.ff_HS_HI;

        if (pType == P58Enums.HeatingDHW.Heating)
        {
          heatingOperatingData = (P5OperatingData)(object)pOperatingData;

          //check if this is a combined heat pump
          object o = pBuilding.UnitDHW[pGenerator.strLinkedDHWUnitID];
          // The pump counts as combined only when the linked ID finds a P8DHWGenerationUnit in
          // pBuilding.UnitDHW.
          if ((o != null) && (o is P8DHWGenerationUnit))
          {
            pGenerator.bCombinedHeatPump = true;
            dhwOperatingData = pGenerator.LinkedDHWUnit.OperatingData;
            // The nominal capacity of a combined pump is computed in DHW mode. It takes the
            // heating fQdot_x_max and the linked unit's daily DHW demand fQ_w_b_d into account.
            bGenerator.fQdot_N = Standard_Qdot_N(
              bGenerator.bQdot_N_Standard, bGenerator.Generator.fQdot_N,
              P58Enums.HeatingDHW.DHW, heatingOperatingData.fQdot_x_max,
              bGenerator.Generator.sGeneratorAge, dhwOperatingData.fQ_w_b_d,
              bGenerator.bCombinedHeatPump, (short)0, false);
            // The DHW side runs first, with the combined flag already set, and the heating
            // calculation follows it.
            this.Calculate_HeatPump_DHW(pGenerator, dhwOperatingData, pBuilding);
          }
          else
          {
            pGenerator.bCombinedHeatPump = false;
          }
          // Runs for every heating heat pump, combined or not.
          this.Calculate_HeatPump_heating(pGenerator, heatingOperatingData, pBuilding);
        }
        else if (pType == P58Enums.HeatingDHW.DHW)
        {
          // The flag is cleared so that a standalone DHW pump never picks up a combined state left
          // from an earlier call.
          pGenerator.bCombinedHeatPump = false;
          dhwOperatingData = (P8OperatingData)(object)pOperatingData;
          // 0 is passed for the heating load, so only the DHW demand feeds the nominal capacity.
          bGenerator.fQdot_N = Standard_Qdot_N(
            bGenerator.bQdot_N_Standard, bGenerator.Generator.fQdot_N,
            P58Enums.HeatingDHW.DHW, 0.0f,
            bGenerator.Generator.sGeneratorAge, dhwOperatingData.fQ_w_b_d,
            bGenerator.bCombinedHeatPump, (short)0, false);
          // The capacity is copied to the DHW operating data before the DHW calculation reads it.
          dhwOperatingData.fQdot_N = bGenerator.fQdot_N;
          this.Calculate_HeatPump_DHW(pGenerator, dhwOperatingData, pBuilding);
        }
      }
    }

    #endregion Pre-calculation for heat pump

    #region Nominal values

    /// <summary>
    /// Sums generator nominal capacities into the unit's total. The combined flags and the DHW
    /// demand are determined anew for each generator, so no generator reuses an earlier one's
    /// values.
    /// </summary>
    protected internal override void CalculateNominalCapacity(P58GenerationUnit pUnit,
                                                              DIN18599Building pBuilding)
    {
      // These three values carry the combined state and the DHW demand into each Standard_Qdot_N
      // call.
      bool bCombinedHeatPump = false;
      float calculateDHWForCombiHP_fQ_w_b_d = 0.0F;
      bool bCombiDevice = false;
      //calculating the nominal capacity for each generator

      switch (pUnit.enUnitType)
      {
        //---
        //HEATING
        //---

        case P58Enums.HeatingDHW.Heating:
          {
            P5HeatGenerationUnit unitHeating = (P5HeatGenerationUnit)pUnit;

            // The sum starts at zero. If no generator adds a positive amount, the step after the
            // loop sets 1.1 × fQdot_x_max, so 20 kW gives 22 kW.
            unitHeating.OperatingData.fQdot_N = 0.0f;
            foreach (P58HeatGeneratorComponent pGeneratorComponent in unitHeating.Generators)
            {
              bCombinedHeatPump = false;
              calculateDHWForCombiHP_fQ_w_b_d = 0.0F;
              bCombiDevice = false;
              if (pGeneratorComponent.enumGenerationType == P58Enums.Generator.Boiler ||
                  pGeneratorComponent.enumGenerationType == P58Enums.Generator.CombinedDevice)
              {
                P58HeatGeneratorBoilerComponent tmpCelassCombiGenerator = (P58HeatGeneratorBoilerComponent)pGeneratorComponent;
                // Boilers and combined devices share one component class. bCombinedBoiler decides
                // the combi-device argument.
                bCombiDevice = tmpCelassCombiGenerator.bCombinedBoiler;

                //Combined Unit
                if (pGeneratorComponent.iReferenceCount > 0)
                {
                  // The boiler counts as combined only when iReferenceCount is positive and the
                  // linked ID resolves to a DHW unit. In that case the heating configuration is
                  // flagged, the DHW demand is taken over, and the monthly fQ_w_outg values are
                  // copied into the heating unit.
                  object o = pBuilding.UnitDHW[tmpCelassCombiGenerator.strLinkedUnitDHWID];
                  if ((o != null) && o is P8DHWGenerationUnit)
                  {
                    unitHeating.OperatingData.Configuration.bCombinedHeatingDHW = true;
                    bCombinedHeatPump = true;
                    P8DHWGenerationUnit dhwUnit = pBuilding.GetUnitDHW(tmpCelassCombiGenerator.strLinkedUnitDHWID);
                    calculateDHWForCombiHP_fQ_w_b_d = dhwUnit.OperatingData.fQ_w_b_d;
                    for (short m = 0; m < 12; m++)
                      unitHeating.OperatingData.Monthly[m].fQ_w_outg
                         = dhwUnit.OperatingData.Monthly[m].fQ_w_outg;
                  }
                }
              }
              else if (pGeneratorComponent.enumGenerationType == P58Enums.Generator.Heatpump)
              {
                P58HeatGeneratorHeatPumpComponent tmpHP_Generator
                = (P58HeatGeneratorHeatPumpComponent)pGeneratorComponent;
                // A heat pump counts as combined whenever its linked DHW ID is neither null nor
                // empty. LinkedDHWUnit is then expected to be set.
                bCombinedHeatPump = (tmpHP_Generator.strLinkedDHWUnitID != "" && tmpHP_Generator.strLinkedDHWUnitID != null);

                if (bCombinedHeatPump)
                  calculateDHWForCombiHP_fQ_w_b_d = tmpHP_Generator.LinkedDHWUnit.OperatingData.fQ_w_b_d;
              }

              // Green power, extracted environmental heat and district heating stations get no
              // nominal capacity and add nothing to the sum.
              if ((pGeneratorComponent.enumGenerationType != P58Enums.Generator.GreenPower)
               && (pGeneratorComponent.enumGenerationType != P58Enums.Generator.ExtractedEnviromentalHeat)
               && (pGeneratorComponent.enumGenerationType != P58Enums.Generator.DistrictHeatingStationHeating))
              {
                //calculate nominal capacity for boilers and heat pumps
                //Namensleistung Wärmeerzeuger
                pGeneratorComponent.fQdot_N = Standard_Qdot_N(pGeneratorComponent.bQdot_N_Standard, pGeneratorComponent.Generator.fQdot_N, unitHeating.enUnitType, unitHeating.OperatingData.fQdot_x_max, pGeneratorComponent.Generator.sGeneratorAge, calculateDHWForCombiHP_fQ_w_b_d, bCombinedHeatPump, pGeneratorComponent.enumMultiProcessPrinciple, bCombiDevice);

                // A capacity that CompareFloats3 judges equal to zero is replaced by 0.01. The
                // generator then still adds a nonzero amount to the sum.
                if (Utilities.CompareFloats3(pGeneratorComponent.fQdot_N, 0.0f))
                  pGeneratorComponent.fQdot_N = 0.01f;

                unitHeating.OperatingData.fQdot_N += pGeneratorComponent.fQdot_N;
              }
            }
            //set to 1.1 * fQdot_x.max if no heater is available
            if (unitHeating.OperatingData.fQdot_N <= 0.0f)
              unitHeating.OperatingData.fQdot_N = 1.1f * unitHeating.OperatingData.fQdot_x_max;

            break;
          }

        //---
        //DHW
        //---
        case P58Enums.HeatingDHW.DHW:
          {
            P8DHWGenerationUnit unitDHW = (P8DHWGenerationUnit)pUnit;
            // The DHW total is rebuilt from zero on each call. Generators in this unit come first,
            // then the heating heat pumps linked to it.
            unitDHW.OperatingData.fQdot_N = 0.0f;

            foreach (P58HeatGeneratorComponent pGeneratorComponent in unitDHW.Generators)
            {
              // Both boiler types use the unit's own DHW demand. bCombinedHeatPump stays false
              // everywhere in this branch.
              if (pGeneratorComponent.enumGenerationType == P58Enums.Generator.Boiler ||
                  pGeneratorComponent.enumGenerationType == P58Enums.Generator.CombinedDevice)
              {
                P58HeatGeneratorBoilerComponent tmpCelassCombiGenerator = (P58HeatGeneratorBoilerComponent)pGeneratorComponent;
                bCombiDevice = tmpCelassCombiGenerator.bCombinedBoiler;

                calculateDHWForCombiHP_fQ_w_b_d = unitDHW.OperatingData.fQ_w_b_d;

                //calculate nominal capacity for boilers and heat pumps
                //Namensleistung Wärmeerzeuger
                pGeneratorComponent.fQdot_N = Standard_Qdot_N(pGeneratorComponent.bQdot_N_Standard, pGeneratorComponent.Generator.fQdot_N, unitDHW.enUnitType, 0.0f, pGeneratorComponent.Generator.sGeneratorAge, calculateDHWForCombiHP_fQ_w_b_d, bCombinedHeatPump, pGeneratorComponent.enumMultiProcessPrinciple, bCombiDevice);

                if (Utilities.CompareFloats3(pGeneratorComponent.fQdot_N, 0.0f))
                  pGeneratorComponent.fQdot_N = 0.01f;

              }
              else if (pGeneratorComponent.enumGenerationType == P58Enums.Generator.DHWHeatpump)
              {
                // DHW heat pumps are sized without a heating load, without a combined flag and
                // with process principle 0.
                calculateDHWForCombiHP_fQ_w_b_d = unitDHW.OperatingData.fQ_w_b_d;

                //calculate nominal capacity for boilers and heat pumps
                //Namensleistung Wärmeerzeuger
                pGeneratorComponent.fQdot_N
                  = Standard_Qdot_N(pGeneratorComponent.bQdot_N_Standard,
                                pGeneratorComponent.Generator.fQdot_N, unitDHW.enUnitType,
                                0.0f, pGeneratorComponent.Generator.sGeneratorAge,
                                calculateDHWForCombiHP_fQ_w_b_d, false,
                                (short)0, false);

                if (Utilities.CompareFloats3(pGeneratorComponent.fQdot_N, 0.0f))
                  pGeneratorComponent.fQdot_N = 0.01f;
              }
              else if (pGeneratorComponent.enumGenerationType == P58Enums.Generator.LinkedToHeating)
              { //Qdot_N is taken from the linked heating generator
                // The capacity is taken from whatever is stored on the linked heating generator at
                // this point. For an up-to-date value, the heating units must be sized before the
                // DHW units.
                pGeneratorComponent.fQdot_N
                  = ((P8DHWGeneratorLinkedToHeating)(pGeneratorComponent)).LinkedGenerator.fQdot_N;
              }

              // Every generator's fQdot_N is added. Types not handled above contribute their
              // existing value unchanged.
              unitDHW.OperatingData.fQdot_N += pGeneratorComponent.fQdot_N;
            }

            //Kontrolle, ob HP heating für WW verwendet wird
            foreach (P5HeatGenerationUnit unh in pBuilding.UnitHeating.Values)
            {
              foreach (P58HeatGeneratorComponent pGeneratorComponent in unh.Generators)
              {
                // Heating heat pumps whose linked DHW ID equals this unit's ID also add their
                // capacity. This depends on the heating sizing having run first.
                if (pGeneratorComponent is P58HeatGeneratorHeatPumpComponent
                    && ((P58HeatGeneratorHeatPumpComponent)(pGeneratorComponent)).strLinkedDHWUnitID == unitDHW.strObjectID)
                  unitDHW.OperatingData.fQdot_N += pGeneratorComponent.fQdot_N;
              }
            }
            break;
          }
      }
    }

    #endregion Nominal values

    #region Calculations specific to heatpumps

    /// <summary>
    /// Sets the lower bound on the target sink temperature in CalculateHeatPumpResults. A lower
    /// flow temperature is raised to 30 before the sink interpolation.
    /// </summary>
    protected override float Heatpump_GetInterpolationMinTemperature()
    {
      return 30.0f;
    }
    #endregion Calculations specific to heatpumps
  }
}
