using DIN18599DataModel.P0GeneralModel;

namespace DIN18599P2Calculator
{
  /// <summary>
  /// Class for the calculations.
  /// </summary>
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  [System.Runtime.InteropServices.ComVisible(true)]
  public class P2Calculator : IDIN18599P2Calculator
  {
    internal BeldeRen.CalculatorsInterfaces theCalculatorsInterfaces;

    /// <summary>
    /// Phase 2: Class to calculate temperatures.
    /// </summary>
    internal P2CalculatorTemperatures CalculatorTemperatures;

    /// <summary>
    /// Phase 2: Class to calculate transmission
    /// </summary>
    internal P2CalculatorTransmission CalculatorTransmission;

    /// <summary>
    /// Phase 2: Class to calculate ventilation power.
    /// </summary>
    internal P2CalculatorVentilation CalculatorVentilation;

    /// <summary>
    /// Phase 2: Class to calculate internal sinks and sources and solar. This subroutine is part of main process 2 for
    /// heating and cooling . The description and the order refer to the standard DIN V 18599-2:2011-12,
    /// bevor revision 2016-10.
    /// </summary>
    internal P2CalculatorSinkSource CalculatorSinkSource;

    /// <summary>
    /// class to calculate solar heat gains and losses (fensters) due radiation. This subroutine is part of main process
    /// for heating and cooling. The description and the order refer to the standard DIN V 18599-2:2011-12,
    /// bevor revision 2016-10.
    /// </summary>
    internal P2CalculatorRadiation CalculatorRadiation;

    /// <summary>
    /// Phase 2: class to calculate the maximum cooling capacity. This subroutine is part of main process
    /// 2 for heating and cooling. The description and the order refer to the standard DIN V 18599-2:2011-12,
    /// bevor revision 2016-10.
    /// </summary>
    internal P2CalculatorMaximumPower CalculatorMaximumPower;

    /// <summary>
    /// Phase 2: Class to calculate all net energy demands for heating and cooling. This subroutine is part of main
    /// process
    /// 3 for heating and cooling, and also of heating or cooling without dehumidification.
    /// The description and the order refer to the standard DIN V 18599-2:2011-12,
    /// bevor revision 2016-10.
    /// </summary>
    internal P2CalculatorNetEnergy CalculatorNetEnergy;

    /// <summary>
    /// Class to check consistency of input data and to determine input data
    /// which must be calculated.
    /// </summary>
    internal P2CheckConsistency CheckConsistency;

    internal BeldeRen.DIN13370Calculator.Calculator13370LowerCompletion theCalculator13370Ground;

    /// <summary>
    /// Contructor.
    /// </summary>
    /// <param name="pAdditionalInterfaces">Additional interfaces.</param>
    /// <param name="pCalculatorsInterfaces">Interfaces for the calculators.</param>
    public P2Calculator(
      BeldeRen.AdditionalInterfaces pAdditionalInterfaces,
      BeldeRen.CalculatorsInterfaces pCalculatorsInterfaces)
    {
      this.theCalculatorsInterfaces = pCalculatorsInterfaces;

      this.CalculatorTemperatures = new P2CalculatorTemperatures();
      this.CalculatorTransmission = new P2CalculatorTransmission(pAdditionalInterfaces);
      this.CalculatorVentilation = new P2CalculatorVentilation(pAdditionalInterfaces, pCalculatorsInterfaces);
      this.CalculatorSinkSource = new P2CalculatorSinkSource();
      this.CalculatorRadiation = new P2CalculatorRadiation(pAdditionalInterfaces);
      this.CalculatorMaximumPower = new P2CalculatorMaximumPower();
      // CalculatorNetEnergy gets the same CalculatorVentilation instance this class uses, so both
      // work on one ventilation calculator.
      this.CalculatorNetEnergy = new P2CalculatorNetEnergy(this.CalculatorVentilation);
      this.theCalculator13370Ground = new BeldeRen.DIN13370Calculator.Calculator13370LowerCompletion();

      // CheckConsistency must be built after theCalculator13370Ground exists, because it takes
      // that instance in its constructor.
      this.CheckConsistency = new P2CheckConsistency(pAdditionalInterfaces, this.theCalculator13370Ground);
      // A second Calculator13370LowerCompletion replaces the field after CheckConsistency has been
      // given the first one, so CheckConsistency and this class hold different instances from here
      // on.
      this.theCalculator13370Ground = new BeldeRen.DIN13370Calculator.Calculator13370LowerCompletion();
    }

    #region Call subroutines

    /// <summary>
    /// Calls ResetResultsObjects for pzone
    /// </summary>
    /// <param name="pBuilding"></param>
    /// <param name="pZone"></param>
    protected internal virtual void ResetZoneResults(DIN18599Building pBuilding, P0Zone pZone)
    {
      pZone.ResetResultsObjects();
    }

    /// <summary>
    /// Calls ResetResultsObjects for all construction elements
    /// </summary>
    /// <param name="pZone"></param>
    protected internal virtual void CheckConstructionElements_ResetResults(DIN18599Building pBuilding, P0Zone pZone)
    {
      foreach (DIN18599DataModel.P0GeneralModel.P0ConstructionElement theCE in pZone.ConstructionElements.Values)
      {
        this.CheckConsistency.ResetResultsCE(theCE);
      }
      // Construction elements of lighting domains are reset as well, since they are held
      // separately from the zone's own ConstructionElements.
      foreach (DIN18599DataModel.P4Lighting.P4LightingDomain LightingDomain in pZone.LightingDomains.Values)
      {
        foreach (DIN18599DataModel.P0GeneralModel.P0ConstructionElement theCE in LightingDomain.ConstructionElements)
        {
          this.CheckConsistency.ResetResultsCE(theCE);
        }
      }
    }

    /// <summary>
    /// Calls ResetResultsObjects for all construction elements of building simplified
    /// </summary>
    /// <param name="pBuilding"></param>
    protected internal virtual void CheckConstructionElements_ResetResults_Simplified(DIN18599Building pBuilding)
    {
      // A building without simplified geometry has nothing to reset.
      if (null == pBuilding.SimplifiedGeometryAssigningFromBuilding)
      {
        return;
      }

      foreach (DIN18599DataModel.P0GeneralModel.P0ConstructionElement theCE in pBuilding.SimplifiedGeometryAssigningFromBuilding.ConstructionElements.Values)
      {
        this.CheckConsistency.ResetResultsCE(theCE);
      }
    }

    /// <summary>
    /// Calls method to check construction elements
    /// </summary>
    /// <param name="pBuilding"></param>
    /// <param name="pZone"></param>
    protected internal void CheckConstructionElements_GetA_U_etc_18599(DIN18599Building pBuilding, P0Zone pZone)
    {
      this.CheckConsistency.CheckConstructionElements_GetA_U_etc_18599(pBuilding, pZone, false);
    }

    /// <summary>
    /// Determines specific transmission heat transfer coefficients according to DIN V 18599-2:2016-10, chapter
    /// 7.2.3.2. The calculated parameters are stored in the results attribute of the submitted construction elements.
    /// </summary>
    /// <param name="pBuilding"></param>
    /// <param name="pZone"></param>
    /// <param name="pForEnev"></param>
    /// <param name="pForEnEV09"></param>
    protected internal void Calculate_HeatTransferCoefficientForTransmission(DIN18599Building pBuilding, P0Zone pZone, bool pForEnev, bool pForEnEV09)
    {
      this.CalculatorTransmission.CalculateSpecificHeatTransferCoefficientsForTransmission(pBuilding, pZone, pForEnev, pForEnEV09);
    }

    /// <summary>
    /// Calculates all  internal sinks and sources for heating and for cooling. The method uses the case secific methods for the zones
    /// </summary>
    protected internal void Calculate_InternalAndSolarSinksAndSources(DIN18599Building pBuilding, bool pForEnEV, bool pForEnEV07)
    {
      // Conditioned zones are set aside and handled only after every unconditioned zone, so the
      // conditioned pass runs once all unconditioned zones have their sinks, sources and solar
      // gains.
      System.Collections.ArrayList ConditionedZones = new System.Collections.ArrayList();

      foreach (P0Zone Zone in pBuilding.Zones.Values)
      {
        if (Zone.ResultsParameterZone.IsNeitherHeatedNorCooled)
        {
          // Unconditioned zones use their own sinks-and-sources routine; solar gains use the same
          // routine as conditioned zones.
          this.CalculatorSinkSource.DetermineInternalSinksAndSources_UnconditionedZones(pBuilding, Zone);
          this.CalculatorRadiation.DetermineSolarHeatGainsAndLosses(pBuilding, Zone, pForEnEV, pForEnEV07);
        }
        else
        {
          ConditionedZones.Add(Zone);
        }
      }
      // Second pass: only zones that are heated or cooled, in the order they were met in
      // pBuilding.Zones.
      foreach (P0Zone theZone in ConditionedZones)

      {
        this.CalculatorSinkSource.DetermineInternalSinksAndSources_ConditionedZones(pBuilding, theZone);
        this.CalculatorRadiation.DetermineSolarHeatGainsAndLosses(pBuilding, theZone, pForEnEV, pForEnEV07);
      }
    }

    /// <summary>
    /// Determines temperatures used for calculation of maximum cooling power according to DIN V 18599-2:2016-10, chapter
    /// 7.2.8. The calculated parameters are stored in the results attribute of the submitted construction elements.
    /// </summary>
    /// <param name="pBuilding"></param>
    protected internal void Calculate_TemperaturesForMaximumCoolingPower(DIN18599Building pBuilding, bool pForEnEV, bool pForEnEV07, bool pForEnEV09)
    {
      // This calls the same CalculateMaximumCoolingPowerWithoutMechVent as
      // Calculate_MaximumCoolingPower_WithoutMechVent, so calling both runs that calculation
      // twice.
      this.CalculatorMaximumPower.CalculateMaximumCoolingPowerWithoutMechVent(pBuilding, pForEnEV, pForEnEV07, pForEnEV09);
    }

    /// <summary>
    /// Calculates maximum cooling power without mechanical ventilation according to DIN V 18599-2:2016-10, chapter
    /// 7.2.8. The calculated parameters are stored in the results attribute of the submitted construction elements.
    /// </summary>
    /// <param name="pBuilding"></param>
    /// <param name="pForEnEV"></param>
    protected internal void Calculate_MaximumCoolingPower_WithoutMechVent(DIN18599Building pBuilding, bool pForEnEV, bool pForEnEV07, bool pForEnEV09)
    {
      this.CalculatorMaximumPower.CalculateMaximumCoolingPowerWithoutMechVent(pBuilding, pForEnEV, pForEnEV07, pForEnEV09);
    }

    /// <summary>
    /// Determines basic ventilation parameters (air volume flows, air change rates) of a zone according to DIN V
    /// 18599-2:2016-10, chapter 7.4.6. The calculated parameters are stored in the results attribute.
    /// </summary>
    /// <param name="pBuilding"></param>
    /// <param name="pZone"></param>
    protected internal void DetermineBasicVentilationParameters(DIN18599Building pBuilding, P0Zone pZone)
    {
      this.CalculatorVentilation.DetermineBasicVentilationParameters(pBuilding, pZone);
    }

    /// <summary>
    /// Determines heat transfer coefficient and average volume flows via ventilation for mechanical ventilation
    /// systems according to DIN V 18599-2:2016-10, chapters 7.4.3.2 and 7.4.3.3
    /// The calculated parameters are stored in the results attribute of the submitted zone.
    /// </summary>
    /// <param name="pBuilding"></param>
    /// <param name="pZone"></param>
    /// <param name="pForEnEV"></param>
    protected internal void CalculateHeatTransferCoefficientAirVolumeFlowsAndAirChangeRatesForMechanicalVentilation(DIN18599Building pBuilding, P0Zone pZone, bool pForEnEV)
    {
      this.CalculatorVentilation.CalculateHeatTransferCoefficientAirVolumeFlowsAndAirChangeRatesForMechanicalVentilation(pBuilding, pZone, pForEnEV);
    }

    /// <summary>
    /// Determines heat transfer coefficients for ventilation according to DIN V 18599-2:2016-10, chapter 7.4.3.
    /// The calculated parameters are stored in the results attribute of the submitted zone.
    /// </summary>
    /// <param name="pBuilding"></param>
    /// <param name="pZone"></param>
    /// <param name="pConsiderMechanicalVentilation"></param>
    protected internal void Calculate_HeatTransferCoefficientForVentilation(DIN18599Building pBuilding, P0Zone pZone, bool pConsiderMechanicalVentilation)
    {
      this.CalculatorVentilation.CalculateSpecificHeatTransferVentilation(pBuilding, pZone, pConsiderMechanicalVentilation);
    }

    /// <summary>
    /// Updates the volume flow values between zones in the zone interrelation dictionary.
    /// </summary>
    /// <param name="pBuilding"></param>
    /// <param name="pZone"></param>
    protected internal void UpdateAirVolumeFlowToAdjacentZones(DIN18599Building pBuilding, P0Zone pZone)
    {
      this.CalculatorVentilation.UpdateAirVolumeFlowToAdjacentZones(pBuilding, pZone);
    }

    /// <summary>
    /// Calculates temperatures in unconditioned zones. It must be called iteratively !
    /// </summary>
    /// <param name="pBuilding"></param>
    /// <param name="pFirstRun"></param>
    /// <param name="pForEnEV"></param>
    /// <param name="pForEnEV09"></param>
    protected internal void Calculate_Temperatures_UnconditionedZonesMaxHeatingPower(DIN18599Building pBuilding, bool pFirstRun, bool pForEnEV, bool pForEnEV09)
    {
      this.CalculatorTemperatures.CalculateTemperatures_UnconditionedZonesMaxHeatingPower(pBuilding, pFirstRun, pForEnEV, pForEnEV09);
    }

     /// <summary>
    /// Calculates temperatures in unconditioned zones. It must be called iteratively !
    /// </summary>
    /// <param name="pBuilding"></param>
    /// <param name="pFirstRun"></param>
    /// <param name="pForEnEV"></param>
    /// <param name="pForEnEV09"></param>
    protected internal void Calculate_Temperatures_UnconditionedZones_(DIN18599Building pBuilding, bool pFirstRun, bool pForEnEV, bool pForEnEV09)
    {
      this.CalculatorTemperatures.CalculateTemperatures_UnconditionedZones(pBuilding, pFirstRun, pForEnEV, pForEnEV09);
    }

    /// <summary>
    /// pFirstRun is accepted but not passed on; the cooling-power variant of the temperature
    /// calculation takes only the EnEV flags.
    /// </summary>
    protected internal void Calculate_Temperatures_UnconditionedZonesForMaxCoolingPower(DIN18599Building pBuilding, bool pFirstRun, bool pForEnEV, bool pForEnEV09)
    {
      this.CalculatorTemperatures.CalculateTemperatures_UnconditionedZonesForMaxCoolingPower(pBuilding, pForEnEV, pForEnEV09);
    }

    /// <summary>
    /// Determines temperature of conditioned zones according to DIN V 18599-2:2016-10, chapter 7.4.1. The calculated
    /// parameters are stored in the results attribute of the submitted zone.
    /// </summary>
    /// <param name="pBuilding"></param>
    /// <param name="pZone"></param>
    protected internal void Calculate_Temperatures_ConditionedZone(DIN18599Building pBuilding, P0Zone pZone)
    {
      this.CalculatorTemperatures.CalculateTemperatures_ConditionedZone(pBuilding, pZone);
    }

    /// <summary>
    /// Determines all time constants, the time constant of the zone and the time constants of fensters of the selected
    /// zone according to DIN V 18599-2:2016-10, chapters 7.4.2. The calculated parameters are stored in the results
    /// attribute of every affected construction element.
    /// </summary>
    /// <param name="pBuilding"></param>
    /// <param name="pZone"></param>
    protected internal void Calculate_TimeConstant(DIN18599Building pBuilding, P0Zone pZone)
    {
      // Zones that are neither heated nor cooled get no time constant; their results stay as last
      // reset.
      if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
      {
        return;
      }
      this.CalculatorTemperatures.DetermineTimeConstant(pBuilding, pZone);
    }

    protected internal void Calculate_ThermalMass(DIN18599Building pBuilding, P0Zone pZone)
    {
      // Thermal mass is skipped for zones that are neither heated nor cooled, as for the time
      // constant.
      if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
      {
        return;
      }
      this.CalculatorTemperatures.DetermineThermalMass(pBuilding, pZone);
    }

    /// <summary>
    /// Determines temperatures, heat sinks and heat sources used in DIN V 18599-2:2016-10, chapter
    /// 7.2.8. The calculated parameters are stored in the results attribute of the submitted zone.
    /// </summary>
    /// <param name="pBuilding"></param>
    /// <param name="pZone"></param>
    protected internal void Calculate_MaximumCoolingPower_Final(DIN18599Building pBuilding, P0Zone pZone)
    {
      // Final maximum cooling power is computed only for cooled zones; the first check returns
      // early for unconditioned zones, the second for zones that are only heated.
      if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
      {
        return;
      }

      if (false == pZone.ResultsParameterZone.IsCooled)
      {
        return;
      }

      this.CalculatorMaximumPower.Calculate_MaximumCoolingPower_Final(pBuilding, pZone);
    }

    protected internal void Calculate_MaximumHeatingPower(DIN18599Building pBuilding, P0Zone pZone, bool pIsForEnEV, bool pForEnEV07, bool pForEnEV09)
    {
      // Maximum heating power is computed only for heated zones; other zones are left untouched.
      if (true == pZone.ResultsParameterZone.IsHeated)
      {
        this.CalculatorMaximumPower.CalculateMaximumHeatingPower(pBuilding, pZone, pIsForEnEV, pForEnEV07, pForEnEV09);
      }
    }

    /// <summary>
    /// Determines sink and source of heat for transmission according to DIN V 18599 2-2011-12, chapter 7.2.6.1.
    /// The calculated parameters are stored in the results attribute of the submitted construction elements.
    /// </summary>
    /// <param name="pBuilding"></param>
    /// <param name="pZone"></param>
    /// <param name="pFirstIteration"></param>
    /// <param name="pIsForEnEV"></param>
    protected internal void Calculate_SinksAndSources_Transmission(DIN18599Building pBuilding, P0Zone pZone, bool pFirstIteration, bool pIsForEnEV, bool pIsForEnEv07, bool pForEnEV09)
    {
      // A zone that is both heated and cooled goes through both branches: heating sinks and
      // sources are written to Q_h_b_a and cooling ones to Q_c_b_a.
      if (true == pZone.ResultsParameterZone.IsHeated)
      {
        // The first iteration uses its own routine that also takes pForEnEV09; later iterations do
        // not take that flag.
        if (pFirstIteration == true)
        {
          this.CalculatorTransmission.CalculateSinksAndSourcesTransmissionForFirstIterationCaseHeating(pBuilding, pZone, pZone.P2Results.Q_h_b_a, pIsForEnEV, pIsForEnEv07, pForEnEV09);
        }
        else
        {
          this.CalculatorTransmission.CalculateSinksAndSourcesTransmissionForSecondAndMoreIterationCaseHeating(pBuilding, pZone, pZone.P2Results.Q_h_b_a, pIsForEnEV, pIsForEnEv07);
        }
      }
      if (true == pZone.ResultsParameterZone.IsCooled)
      {
        if (pFirstIteration == true)
        {
          this.CalculatorTransmission.CalculateSinksAndSourcesTransmissionForFirstIterationCaseCooling(pBuilding, pZone, pZone.P2Results.Q_c_b_a, pIsForEnEV, pIsForEnEv07, pForEnEV09);
        }
        else
        {
          this.CalculatorTransmission.CalculateSinksAndSourcesTransmissionForSecondAndMoreIterationCaseCooling(pBuilding, pZone, pZone.P2Results.Q_c_b_a, pIsForEnEV, pIsForEnEv07);
        }
      }
    }

    /// <summary>
    /// Determines sink and source of heat for ventilation according to DIN V 18599-2:2016-10, chapter 7.4.5. The
    /// calculated parameters are stored in the results attribute.
    /// </summary>
    /// <param name="pBuilding"></param>
    /// <param name="pZone"></param>
    protected internal void Calculate_SinksAndSources_Ventilation(DIN18599Building pBuilding, P0Zone pZone)
    {
      // The same ventilation routine serves both cases; only the target result object, Q_h_b_a for
      // heating or Q_c_b_a for cooling, tells them apart.
      if (true == pZone.ResultsParameterZone.IsHeated)
      {
        this.CalculatorVentilation.CalculateSinksAndSourcesVentilation(pBuilding, pZone, pZone.P2Results.Q_h_b_a);
      }
      if (true == pZone.ResultsParameterZone.IsCooled)
      {
        this.CalculatorVentilation.CalculateSinksAndSourcesVentilation(pBuilding, pZone, pZone.P2Results.Q_c_b_a);
      }
    }

    /// <summary>
    /// Determines the net energies according to DIN V 18599-2:2016-10, chapters 7.4.7.
    /// The calculated parameters for heating and cooling are used to trigger the calculation for
    /// the final energy demand calculation. The net energy calculation methods calculate the final energy demand.
    /// The final energy demand calculation methods calculate the net energy
    /// </summary>
    /// <param name="pBuilding"></param>
    /// <param name="pForEnEV"></param>
    /// <param name="pIterationStep"></param>
    protected internal virtual void Calculate_NetEnergyHeatingCooling(DIN18599Building pBuilding, bool pForEnEV, int pIterationStep)
    {
      foreach (DIN18599DataModel.P0GeneralModel.P0Zone Zone in pBuilding.Zones.Values)
      {
        if (Zone.ResultsParameterZone.IsHeated == true)
        {
          // Zones with non-operating times get a non-operating pass before the operating pass.
          // Both write into the same Q_h_b_a, so this order must be kept.
          if (true == Zone.bHasNonOperatingTimes)
          {
            this.CalculatorNetEnergy.Calculate_NetHeatingEnergyZone(pBuilding, Zone, Zone.P2Results.Q_h_b_a, DIN18599DataModel.DIN18599Enumerations.P2Enums.Operating.eNotOperating, pIterationStep);
          }
          this.CalculatorNetEnergy.Calculate_NetHeatingEnergyZone(pBuilding, Zone, Zone.P2Results.Q_h_b_a, DIN18599DataModel.DIN18599Enumerations.P2Enums.Operating.eOperating, pIterationStep);
        }
        if (Zone.ResultsParameterZone.IsCooled == true)
        {
          // Cooling has a single pass with no split into operating and non-operating times.
          this.CalculatorNetEnergy.Calculate_NetCoolingEnergyZone(pBuilding, Zone, Zone.P2Results.Q_c_b_a, pIterationStep);
        }
      }
    }

    protected internal void CalculateCoolingTime(DIN18599Building pBuilding, P0Zone pZone)
    {
      this.CalculatorMaximumPower.CalculateCoolingTime(pBuilding, pZone);
    }

    protected internal void CalculateHeatingTime(DIN18599Building pBuilding, P0Zone pZone)
    {
      this.CalculatorMaximumPower.CalculateHeatingTime(pBuilding, pZone);
    }

    protected internal void DistributeInternalGainsForHeatinCoolingSystem(DIN18599Building pBuilding)
    {
      this.CalculatorNetEnergy.DistributeInternalGainsForHeatinCoolingSystem(pBuilding);
    }

    protected internal void CalculateAllSetpointTemperatureDifferences(DIN18599Building pBuilding)
    {
      this.CalculatorTemperatures.CalculateAllSetpointTemperatureDifferences(pBuilding, pBuilding.ZoneInterrelation);
    }


    /// <summary>
    /// Determine windows per wall area for zones.
    /// </summary>
    /// <param name="pBuilding"></param>
    protected internal void GetWindowWallRatioPerZone(DIN18599Building pBuilding)
    {
      // Sums for the window-to-wall ratio, taken only from the construction elements of heated
      // zones. fA_W collects window area (gross minus net area of an element) and fA_AW collects
      // the element area theCE.fA.
      DIN18599DataModel.P2HeatingCooling.P2ResultsParameterConstructionElement theResults = null;
      DIN18599DataModel.P2HeatingCooling.P2ResultsTransmissionAndSolar theResultsP2 = null;
      float fA = 0;
      float fA_Upperpart = 0;
      DIN18599DataModel.EnEV.ResultsEnEVWindowWallRatio WWR = null;
      foreach (DIN18599DataModel.P0GeneralModel.P0Zone theZone in pBuilding.Zones.Values)
      {
        if (theZone.ResultsParameterZone.IsHeated == true)
        {
          // WWR is the zone's own result object; the sums add onto whatever values it already
          // holds, while fA and fA_Upperpart start again at zero for each zone.
          WWR = theZone.ResultsParameterZone.f;
          fA = 0;
          fA_Upperpart = 0;
          foreach (DIN18599DataModel.P0GeneralModel.P0ConstructionElement theCE in theZone.ConstructionElements.Values)
          {
            theResults = theCE.ResultsParameter;
            // Results are looked up per zone ID, because one construction element can have
            // different transmission results for each zone it borders.
            theResultsP2 = theCE.GetResultsForCe(theZone.strObjectID);
            if (theResultsP2 != null)
            {
              // Elements classed as eUpperPart are left out entirely, so their area is not counted
              // twice next to the element they belong to.
              if (theResultsP2.enAdjacentToCaseHeating != DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.eUpperPart)
              {
                if (theResults != null)
                {
                  fA = theCE.fA;
                  // The window part is the gross area minus the net area. For example fA_tot 20
                  // and fA_net 14.5 give 5.5.
                  fA_Upperpart = theResults.fA_tot - theResults.fA_net;
                  // Differences below 0.0001, including negative ones from float rounding, count
                  // as zero, so fA_W never goes down.
                  if (fA_Upperpart < 0.0001)
                  {
                    fA_Upperpart = 0;
                  }
                  // Elements calculated with an Fx factor are counted only for the listed element
                  // type codes, and only when they are steeper than 61 degrees. An element at
                  // exactly 61 is not counted.
                  if (true == theResultsP2.bCalculateWithFXCaseHeating)
                  {
                    if (theCE.Fx.enumConstructionElementType == 21 || theCE.Fx.enumConstructionElementType == 0 || theCE.Fx.enumConstructionElementType == 1)
                    {
                      if (theCE.fIncline > 61)
                      {
                        WWR.fA_W = WWR.fA_W + fA_Upperpart;
                        WWR.fA_AW = WWR.fA_AW + fA;
                      }
                    }
                    else if (theCE.Fx.enumConstructionElementType == 5 || theCE.Fx.enumConstructionElementType == 6 || theCE.Fx.enumConstructionElementType == 7)
                    {
                      if (theCE.fIncline > 61)
                      {
                        WWR.fA_W = WWR.fA_W + fA_Upperpart;
                        WWR.fA_AW = WWR.fA_AW + fA;
                      }
                    }
                  }
                  else
                  {
                    // Without Fx, only window elements and elements next to an unconditioned zone
                    // add to the sums; outdoor, ground and unheated-not-ground elements add
                    // nothing here.
                    switch (theResultsP2.enAdjacentToCaseHeating)
                    {
                      case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.eOutdoor:
                        break;
                      case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.eGround:
                        break;
                      case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.eUnheatedNotGround:
                        break;
                      case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.eWindows:
                        {
                          WWR.fA_W = WWR.fA_W + fA_Upperpart;
                          WWR.fA_AW = WWR.fA_AW + fA;
                          break;
                        }
                      case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.eAdjacentNotConditioned:
                        {
                          // If no adjacent zone is found for this zone ID, the element is skipped.
                          DIN18599DataModel.P0GeneralModel.P0Zone theAdjacentZone = theCE.GetAdjacentZone(theZone.strObjectID);
                          if (theAdjacentZone != null)
                          {
                            // An adjacent zone of type cheatedzone is not counted; every other
                            // unconditioned zone type is.
                            if ((theAdjacentZone.enumTypeUnconditionedZone != DIN18599DataModel.DIN18599Enumerations.UnconditionedZoneTypes.cheatedzone))
                            {
                              WWR.fA_W = WWR.fA_W + fA_Upperpart;
                              WWR.fA_AW = WWR.fA_AW + fA;
                            }
                          }
                          break;
                        }
                    }
                  }
                }
              }
            }
          }
          // AddUp runs once per heated zone, after all of its elements have been added, so it sees
          // the complete sums for that zone.
          WWR.AddUp();
        }
      }
    }
    #endregion Call subroutines
  }
}
