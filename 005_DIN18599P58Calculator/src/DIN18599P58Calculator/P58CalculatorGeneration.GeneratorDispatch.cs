/*
 * Routes each heat generator of a heating or DHW generating unit to its type-specific calculation.
 * It also computes monthly auxiliary energy for a residential ventilation unit, and monthly losses
 * and auxiliary energy for a heating boiler. CalculateGenerator casts the operating data to the
 * heating or DHW form chosen by pType, then switches on the generator's integer generation type.
 * For several fuel-fired types it first copies the energy source's ff_HS_HI into the generator's
 * ff_HsHi, which the boiler loss formulas later read. The virtual stub methods only raise an error
 * event, so generators routed to them get no results unless a subclass overrides them. All monthly
 * loops run over twelve months and write into arrays of the passed unit or generator in place.
 */
using System;
using BeldeRen;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599MethodParameters;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.P0GeneralModel;
using HeatingDHW = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW;
using P1EnergySource = DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource;


namespace DIN18599P58Calculator
{
    /************************************************************************/
    /// <summary>
    /// Class with methods for calculating building parameters.
    /// </summary>
    /************************************************************************/
    internal partial class P58CalculatorGeneration
    {
        // ##############################################################################
        // ##############################################################################
        #region Methods
        // ##############################################################################
        // ##############################################################################

        // ########################################
        #region CalculateGenerator
        // ########################################

        /// <summary>
        /// Routes the calculation to the corresponding calculation method of the 
        /// specific heat generators.
        /// </summary>
        /// <param name="pGenerator">The generator whose parameters should be calculated.</param>
        /// <param name="pOperatingData">If type = 0: operating data of the generating unit,
        ///                              if type = 1: operating data of the DHW generating unit.</param>
        /// <param name="pType">0: heating, 1: DHW.</param>
        /// <param name="pBuilding">The building whereon the heat generator is located.</param>
        /// <param name="pUnit">The generating unit which uses the heat generator.</param>
        /// -----------------------------------------------------------------------------
        protected internal void CalculateGenerator( P58HeatGeneratorComponent pGenerator,
                                                    P58OperatingData pOperatingData,
                                                    HeatingDHW pType,
                                                    DIN18599Building pBuilding,
                                                    P58GenerationUnit pUnit)
        {
            // These working variables are assigned only inside the branch that needs them; each
            // case uses its own subset.
            P58HeatGeneratorBoilerComponent theBoiler;
            P5OperatingData theOpData5;
            P8OperatingData theOpData8;
            P1EnergySource theEnergySourceStruct;
            // pType decides which operating-data subtype pOperatingData is cast to, so the caller
            // must pass P5 data with HEATING and P8 data with DHW. Otherwise the direct cast
            // throws InvalidCastException.
            switch (pType)
            {
                // Heating
                // ########################
                case HeatingDHW.HEATING:
                    theOpData5 = (P5OperatingData)pOperatingData;
                    // Generation type values not listed in this inner switch match no case, so
                    // nothing is calculated and no message is raised for that generator.
                    switch (pGenerator.enumGenerationType)
                    {
                        // Default boiler, atmospheric boiler, condensing boiler
                        case 0:
                        // Type 15 shares the boiler path in heating mode. The direct cast to
                        // P58HeatGeneratorBoilerComponent below requires such generators to be
                        // boiler components, otherwise it throws.
                        case 15:
                            // Get energy source values
                            theEnergySourceStruct =
                                pBuilding.GetEnergySourceOrDefault(
                                            pGenerator.strEnergySource,  
                                            pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating);
                            // ff_HsHi must be set before Calculate_Boiler_heating runs, because
                            // that method scales the boiler's wall and standby losses by it. The
                            // lookup gets the generator's own energy source ID and, as the
                            // alternative, the building's heating energy source ID.
                            pGenerator.ff_HsHi = theEnergySourceStruct.ff_HS_HI;
                            // Heating and DHW by one generator
                            theBoiler = (P58HeatGeneratorBoilerComponent)pGenerator;
                            // The combined part runs only when the heating configuration is marked
                            // as combined heating/DHW and the boiler carries a non-empty linked
                            // DHW unit ID; a null or empty ID skips it. It runs before the heating
                            // calculation, so any boiler fields it sets are already in place when
                            // Calculate_Boiler_heating reads them.
                            if (theOpData5.Configuration.bCombinedHeatingDHW
                                && theBoiler.strLinkedUnitDHWID != null
                                && theBoiler.strLinkedUnitDHWID != "")
                            {
                                // The linked DHW unit is looked up twice by the same ID: once for
                                // its operating data and once to pass the unit itself to the
                                // combined calculation.
                                theOpData8 = pBuilding.GetUnitDHW(theBoiler.strLinkedUnitDHWID).OperatingData;
                                Calculate_Boiler_CombinedHeatingDHW(
                                                    theBoiler,
                                                    theOpData8,
                                                    pBuilding.GetUnitDHW(theBoiler.strLinkedUnitDHWID));
                            }
                            // Calculate heat generator boiler
                            Calculate_Boiler_heating(theBoiler, theOpData5, pUnit);
                            break;
                        // District heating
                        case 1:
                            // District heating uses one method for both modes and is told the mode
                            // through pType. No energy source ratio is set on this path.
                            Calculate_District_heating_DHW(
                                (P58HeatGeneratorDistrictComponent)pGenerator, theOpData5, pType);
                            break;
                        // Biomass boiler (hand-fired)
                        case 2:
                            // Get energy source values
                            theEnergySourceStruct =
                                pBuilding.GetEnergySourceOrDefault(
                                            pGenerator.strEnergySource,
                                            pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating);
                            // Same ff_HsHi lookup as the boiler case. The manually fired biomass
                            // calculation also receives the building.
                            pGenerator.ff_HsHi = theEnergySourceStruct.ff_HS_HI;
                            // Calculate heat generator
                            Calculate_BiomassManually_heating(
                                                (P5HeatGeneratorBiomassManuallyComponent)pGenerator,
                                                theOpData5,
                                                pBuilding);
                            break;
                        // Electric direct heater
                        case 4:
                            // Electric direct heating here, and decentral fuel stoves in case 3,
                            // get no ff_HsHi update in this method. They run with whatever value
                            // the generator already holds.
                            Calculate_Electric_heating(pGenerator, theOpData5);
                            break;
                        // Fuel oil/gas stove (decentral)
                        case 3:
                            Calculate_FuelDecentral_heating(pGenerator, theOpData5);
                            break;
                        // Hall heater (hot air or radiant heaters)
                        case 11:
                            // Get energy source values
                            theEnergySourceStruct =
                                pBuilding.GetEnergySourceOrDefault(
                                            pGenerator.strEnergySource,
                                            pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating);
                            // The hall heater gets the same ff_HsHi lookup as the boiler before
                            // its calculation.
                            pGenerator.ff_HsHi = theEnergySourceStruct.ff_HS_HI;
                            // Calculate heat generator
                            Calculate_HallDecentral_heating(pGenerator, theOpData5);
                            break;
                        // Sorption heat pump
                        case 13:
                            // The `as` cast means a type-13 generator that is not a sorption heat
                            // pump component reaches the method as null instead of throwing. The
                            // mode is passed explicitly as HEATING, together with the unit and the
                            // building.
                            CalculateGeneratorSorptionGasHeatPump(
                                pGenerator as P58HeatGeneratorSorptionHeatPumpComponent,
                                theOpData5,
                                HeatingDHW.HEATING,
                                pUnit,
                                pBuilding);
                            break;
                    }
                    break;

                // Domestic hot water
                // ########################
                case HeatingDHW.DHW:
                    // DHW path. Generation types 2, 3, 4 and 11 have no case here, so a DHW unit
                    // with one of them produces no generator results.
                    theOpData8 = (P8OperatingData)pOperatingData;
                    switch (pGenerator.enumGenerationType)
                    {
                        // Default boiler, atmospheric boiler, condensing boiler
                        case 0:
                            // Get energy source values
                            theEnergySourceStruct =
                                pBuilding.GetEnergySourceOrDefault(
                                            pGenerator.strEnergySource,
                                            pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating);
                            // The DHW boiler also falls back to the building's heating energy
                            // source ID, not to a separate DHW one.
                            pGenerator.ff_HsHi = theEnergySourceStruct.ff_HS_HI;
                            // Calculate heat generator
                            Calculate_Boiler_DHW(
                                    (P58HeatGeneratorBoilerComponent)pGenerator, theOpData8);
                            break;
                        // District heating
                        case 1:
                            Calculate_District_heating_DHW(
                                    (P58HeatGeneratorDistrictComponent)pGenerator, theOpData8, pType);
                            break;
                        // Electric DHW heating
                        case 8:
                            // Electric DHW heating receives only the generator and the DHW
                            // operating data, with no ff_HsHi update.
                            Calculate_Electric_DHW(pGenerator, theOpData8);
                            break;
                        // Heated storage
                        case 9:
                            // Get energy source values
                            theEnergySourceStruct =
                                pBuilding.GetEnergySourceOrDefault(
                                            pGenerator.strEnergySource, 
                                            pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating);
                            // The heated storage needs ff_HsHi before its calculation and
                            // additionally receives the building.
                            pGenerator.ff_HsHi = theEnergySourceStruct.ff_HS_HI;
                            // Calculate heat generator
                            Calculate_HeatedStorage_DHW(
                                (P8DHWGeneratorHeatedStorageComponent)pGenerator, theOpData8, pBuilding);
                            break;
                        // Sorption heat pump
                        case 13:
                            // Same routing as the heating case, with DHW passed as the mode and
                            // the unit given as the base P58GenerationUnit.
                            CalculateGeneratorSorptionGasHeatPump(
                                pGenerator as P58HeatGeneratorSorptionHeatPumpComponent,
                                theOpData8,
                                HeatingDHW.DHW,
                                pUnit,
                                pBuilding);
                            break;
                        // Gas-fired DHW heater
                        case 15:
                            // Get energy source values
                            theEnergySourceStruct =
                                pBuilding.GetEnergySourceOrDefault(
                                            pGenerator.strEnergySource,
                                            pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating);
                            // Type 15 in DHW mode first runs the standard DHW boiler calculation
                            // and then Calculate_GasFlowHeater. In this class the latter only
                            // raises error event 0040, so the boiler results stand unless a
                            // subclass overrides it. The unit is passed with `as` and becomes null
                            // if it is not a P8DHWGenerationUnit.
                            pGenerator.ff_HsHi = theEnergySourceStruct.ff_HS_HI;
                            // Calculate heat generator
                            Calculate_Boiler_DHW((P58HeatGeneratorBoilerComponent)pGenerator, theOpData8);
                            Calculate_GasFlowHeater(pGenerator as P8DHWGeneratorGasFlowHeaterComponent,
                                                    theOpData8,
                                                    pUnit as P8DHWGenerationUnit,
                                                    pBuilding);
                            break;
                    }
                    break;
            }
        }



        /******************************/
        /// <summary>
        /// Reports an error because the sorption gas heat pump is not calculated here.
        /// </summary>
        /// -----------------------------------------------------------------------------
        protected internal virtual void Calculate_SorptionGasHeatPump(
                                P58HeatGeneratorSorptionHeatPumpComponent pGenerator,
                                P5OperatingData lopP5,
                                P5HeatGenerationUnit hunit,
                                DIN18599Building pBuilding)
        {
            // The error is raised only when an event sink is attached. Without one the method
            // returns silently and the generator keeps whatever results it had.
            if (theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(
                                    (short)11,
                                    "P58_DataModel_Error_0015",
                                    pGenerator.strObjectID,
                                    true);
            }
        }

        /******************************/
        /// <summary>
        /// Reports an error because the DHW station is not calculated here.
        /// </summary>
        /// -----------------------------------------------------------------------------
        protected internal virtual void Calculate_DHWStation(P8DHWGeneratorStationComponent pGenerator,
                                                         P8OperatingData pOP,
                                                          P8DHWGenerationUnit pUnit,
                                                          DIN18599Building pBuilding)
        {
            // Uses the longer TriggerError overload with the building ID, generator ID and name,
            // category 31, and a text naming the generator type. As above, nothing happens when no
            // event sink is attached.
            if (theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(
                                        pBuilding.strObjectID,
                                        pGenerator.strObjectID,
                                        pGenerator.strName,
                                        31,
                                        "P58_Calculator_Error_0040",
                                        "DHWGenerationType: P8DHWGeneratorStation",
                                        true
                                        );

            }
        }

        /******************************/
        /// <summary>
        /// Reports an error because the gas flow heater is not calculated here.
        /// </summary>
        /// -----------------------------------------------------------------------------
        protected internal virtual void Calculate_GasFlowHeater(P8DHWGeneratorGasFlowHeaterComponent pGenerator,
                                                         P8OperatingData pOP,
                                                          P8DHWGenerationUnit pUnit,
                                                          DIN18599Building pBuilding)
        {
            // Same behaviour as the DHW station stub, differing only in the generator type named
            // in the message text.
            if (theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(
                                        pBuilding.strObjectID,
                                        pGenerator.strObjectID,
                                        pGenerator.strName,
                                        31,
                                        "P58_Calculator_Error_0040",
                                        "DHWGenerationType: P8DHWGeneratorGasFlowHeater",
                                        true
                                        );

            }
        }

        /******************************/
        /// <summary>
        /// Reports an error because the sorption gas heat pump for DHW is not calculated here.
        /// </summary>
        /// -----------------------------------------------------------------------------
        protected internal virtual void Calculate_SorptionGasHeatPump_DHW(
                                            P58HeatGeneratorSorptionHeatPumpComponent pGenerator,
                                            P8OperatingData lopP8,
                                            DIN18599Building pBuilding,
                                            P5OperatingData lopP5)
        {
            // Raises the same short-form error, with the same message key, as
            // Calculate_SorptionGasHeatPump. The P8 and P5 operating data are not used.
            if (theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(
                                    (short)11,
                                    "P58_DataModel_Error_0015",
                                    pGenerator.strObjectID,
                                    true);
            }
        }



        #endregion


        #region CalculateRVSystem
        // ########################################

        /******************************/
        /// <summary>
        /// Calculates the RV system.
        /// </summary>
        /// -----------------------------------------------------------------------------
        protected internal virtual void CalculateRVSystem(P6RVSystemUnit pUnit,
                                                            DIN18599Building pBuilding)
        {
            // The flag becomes true if at least one heat-air circuit related to this unit has no
            // distributions, and it stays false when there are no related circuits. It is passed
            // to Standard_p_el_Vent when the fan power is chosen.
            bool blnAirHeatLastCircuitOnly = false;
            P6HeatAirCircuit[] circuits = pBuilding.UnitCircuitInterrelation.GetAllRelatedCircuitsHeatAirRV(pUnit.strObjectID);
            foreach (P6HeatAirCircuit circuit in circuits)
                blnAirHeatLastCircuitOnly = blnAirHeatLastCircuitOnly || circuit.Distributions.Count == 0;

            // Short alias for the unit's operating data; all monthly run-time and volume-flow
            // values below come from it.
            P5OperatingData pOpData = pUnit.OperatingData;

            // Fan auxiliary energy is calculated only when the unit asks for it; otherwise all
            // twelve monthly values are set to zero.
            if (pUnit.bCalculateAuxiliaryEnergyFans)
            {
                // A surcharge factor of 0.2 is used only when enumDefrostingOperation is 2 and the
                // system is not REC. It enters the monthly formula as (1 + ff_EWUET), so fan
                // energy then rises by 20 %.
                if (pUnit.enumDefrostingOperation == 2 && pUnit.OperatingData.enRVSystem != DIN18599DataModel.DIN18599Enumerations.P6Enums.RVSystem.REC)
                    pUnit.ff_EWUET = 0.2f;
                else
                    pUnit.ff_EWUET = 0.0f;

                // Both helpers receive the unit's standard-value flag and its current value. Their
                // results overwrite the unit's fields, so the chosen ff_z and fp_el_Vent are used
                // for all twelve months and stay visible afterwards.
                pUnit.ff_z = Standard_f_z(pUnit.bf_z_Standard, pUnit.ff_z);
                pUnit.fp_el_Vent = Standard_p_el_Vent(pUnit.bp_el_Vent_Standard, pUnit.fp_el_Vent, pOpData.enRVSystem, blnAirHeatLastCircuitOnly, pOpData.RVConfiguration.bHeatPumpSinkAir, pUnit.bRVHeatExchanger, pUnit.enumFanType, pOpData.RVConfiguration.sSystemAge);

                for (Int16 i = 0; i < 12; i++)
                {
                    float fl_Vdot_mech_restricted = 0;
                    // Luft-Luft-Wärmepumpe (LL): Volumenströme längerer Nutzungszeit berücksichtigen
                    fl_Vdot_mech_restricted = (float)Math.Max(pOpData.Monthly[i].fVdot_mech_mth, pOpData.Monthly[i].fVdot_mech_ABL_mth);
                    // Math.Max takes the larger of the two monthly mechanical volume flows, e.g.
                    // 120 and 100 give 120. Worked example: ff_EWUET 0.2, fp_el_Vent 0.4, flow
                    // 100, ft_rv_mech_mth 30, ft_rv_mech_day 24 and ff_z 1 give 1.2 × 0.4 × 100 ×
                    // 30 × 24 × 1 / 1000 = 34.56.
                    pUnit.fQ_Vent_aux[i] = (1 + pUnit.ff_EWUET) * pUnit.fp_el_Vent * fl_Vdot_mech_restricted * pOpData.Monthly[i].ft_rv_mech_mth * pOpData.ft_rv_mech_day * pUnit.ff_z / 1000;
                }
            }
            else
                pUnit.fQ_Vent_aux.SetConstantValues(0.0f); // In kWh/2(m)

            // Control auxiliary energy is independent of the fan branch and has its own flag.
            if (pUnit.bCalculateAuxiliaryEnergyControl == true)
            {
                // Control power is multiplied by the monthly and daily run-time factors, then
                // divided by 1000. For example, fP_el_Reg 10 with factors 30 and 24 gives 10 × 30
                // × 24 / 1000 = 7.2.
                for (Int16 i = 0; i < 12; i++)
                    pUnit.fQ_Reg_aux[i] = pUnit.fP_el_Reg * pOpData.Monthly[i].ft_rv_mech_mth * pOpData.ft_rv_mech_day / 1000;     //Elektr. Arbeit der GLT in kWh/(m*d)
            }
            else
                pUnit.fQ_Reg_aux.SetConstantValues(0.0f); // In kWh/(Monat)

            // Electrical preheating energy is derived from a monthly factor that depends on the
            // frost-protection activation temperature; without preheating all months are zero.
            if (pUnit.bElectricalPreheating == true)
            {
                float[] returnValues = new float[12];
                // Get_F_Gt_Vorw returns a per-month array that replaces the one allocated just
                // above. The loop reads indices 0 to 11, so the returned array needs at least
                // twelve entries.
                returnValues = this.theAdditionalInterfaces.theP6MethodParameters.Get_F_Gt_Vorw(pUnit.ftheta_ActivationFrostPrevention);
                for (Int16 i = 0; i < 12; i++)
                {
                    // The factor is copied into the unit so that each month's value stays
                    // available next to the result it produced.
                    pUnit.fF_Gt_Vorw[i] = returnValues[i];
                    // Example: monthly flow 100 and factor 500 give 100 × 0.34 × 500 / 1000 = 17.
                    pUnit.fQ_Vorw_aux[i] = pOpData.Monthly[i].fVdot_mech_mth * 0.34f * pUnit.fF_Gt_Vorw[i] / 1000; //0.34W/(m3/h * K) * K * h = Wh/m3; kWh/m3
                }
            }
            else
                pUnit.fQ_Vorw_aux.SetConstantValues(0.0f); //kWh/(Monat)
        }

        #endregion


        #region Boiler
        // ########################################

        /******************************/
        /// <summary>
        /// Calculates the values of the heating boiler.
        /// </summary>
        /// -----------------------------------------------------------------------------
        protected internal virtual void Calculate_Boiler_heating(P58HeatGeneratorBoilerComponent pBoiler,
                                                            P5OperatingData pOP,
                                                            P58GenerationUnit pUnit)
        {
            int[] fnt_tage_d = new int[12];
            // Days per month from the utility class. They are used only in the auxiliary energy at
            // the end of the loop, to prorate ft_w_100 and to get each month's total hours.
            fnt_tage_d = DIN18599DataModel.DIN18599Utilities.Utilities.GetDaysPerMonth();

            // Check whether the right standard parameters (user-defined or not user-defined) are used.
            Parameter_BoilerHeatingDHW(pBoiler);

            // Standby and pump management
            // ***************************
            pBoiler.ff_g_PM = this.theAdditionalInterfaces.theP58MethodParameters.Get_f_g_PM(pBoiler.enumPumpmanagement);

            // Pump management for pump control
            if (pOP.Configuration.ff_d_PM > 0.99)
                pBoiler.ff_g_PM = 1f;



            // Warning: beta_h > 1
            bool zwisch = false;
            // Scans the twelve monthly load ratios and stops at the first one above 1. A single
            // such month is enough to raise one warning, not one per month.
            for (Int16 i = 0; i < 12; i++)
            {
                if (pBoiler.fbeta_h[i] > 1)
                {
                    zwisch = true;
                    break;
                }
            }
            // The warning text is the same in both branches. A generator ID equal to
            // "EnEV_HeatUnit_Generator" gets message key 0001, and any other ID gets 0002. The
            // warning does not stop the calculation: months with fbeta_h above 1 are still
            // computed below by extrapolation.
            if (zwisch)
            {
                // Because of several default boilers which are object of DIN18599Presentation we should
                // name this boiler as the source of message. This is quite ugly because it should be made
                // independent of the application.
                if (pBoiler.strObjectID != "EnEV_HeatUnit_Generator")
                {
                    // As with the error stubs, warnings are sent only when an event sink is
                    // attached.
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerWarning(
                                            pBoiler.strObjectID,
                                            pBoiler.strName,
                                            30,
                                            "P58_Calculator_Warning_0002",
                                            "Standardkessel: Belastungsgrad > 1. "
                                            + "'Die Heizkesselleistung ist so festzulegen, dass sich immer Belastungsgrade "
                                            + "beta_h kleiner gleich 1 ergeben.'"
                                            );
                    }
                }
                else
                {
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerWarning(
                                            pBoiler.strObjectID,
                                            pBoiler.strName,
                                            30,
                                            "P58_Calculator_Warning_0001",
                                            "Standardkessel: Belastungsgrad > 1. "
                                            + "'Die Heizkesselleistung ist so festzulegen, dass sich immer Belastungsgrade "
                                            + "beta_h kleiner gleich 1 ergeben.'"
                                            );
                    }
                }
            }


            // Kesselwirkungsgrad bei Vollast und mittlerer Kesseltemperatur
            // Kesselwirkungsgrad bei Teillast und mittlerer Kesseltemperatur
            // --------------------------------------------------------------
            for (Int16 i = 0; i < 12; i++)
            {
                // All losses and auxiliary energy of a month are computed only when the product of
                // full-load efficiency, nominal output and part-load ratio is positive. This also
                // keeps feta_k_Pn non-zero where it is used as a divisor below. If the guard
                // fails, that month's fQ_x, fQ_I_x and fQ_x_aux are not written, but the
                // outgoing-loss fields after the block are still set.
                if (pBoiler.feta_k_Pn * pBoiler.fQdot_N *
                    pBoiler.fbeta_k_pl > 0)
                {
                    // Kesselwirkungsgrad bei Nennlast und mittlerer Kesseltemperatur bei dem Monat
                    pBoiler.feta_k_100_Betrieb[i] =
                        pBoiler.feta_k_Pn +
                        pBoiler.fFaktor_G *
                        (pBoiler.ftheta_g_test_100 - pOP.Monthly[i].ftheta_HK);
                    // Kesselwirkungsgrad bei Nennlast und Rücklauftemperatur bei dem Monat
                    if (pBoiler.bCondensingBoilerLiquid || pBoiler.bCondensingBoilerGas)
                        pBoiler.feta_k_pl_Betrieb[i] =
                            pBoiler.feta_k_Pint +
                            pBoiler.fFaktor_H *
                            (pBoiler.ftheta_g_test_pl - pOP.Monthly[i].ftheta_RL);
                    else
                        pBoiler.feta_k_pl_Betrieb[i] =
                            pBoiler.feta_k_Pint +
                            pBoiler.fFaktor_H *
                            (pBoiler.ftheta_g_test_pl - pOP.Monthly[i].ftheta_HK);

                    // Wärmeverluste über die Wände bei Teillast
                    pBoiler.fQdot_V_g_pl[i] =
                        (pBoiler.ff_HsHi - pBoiler.feta_k_pl_Betrieb[i]) /
                        pBoiler.feta_k_pl_Betrieb[i] *
                        pBoiler.fbeta_k_pl *
                        pBoiler.fQdot_N;
                    // Wärmeverluste über die Wände bei Nennlast
                    pBoiler.fQdot_V_g_100[i] =
                        (pBoiler.ff_HsHi - pBoiler.feta_k_100_Betrieb[i]) /
                        pBoiler.feta_k_100_Betrieb[i] *
                        pBoiler.fQdot_N;

                    // Bereitschaftsverlust nach Tabelle 10
                    pBoiler.fq_B_theta_h[i] =
                        pBoiler.fq_B70 *
                        (pOP.Monthly[i].ftheta_HK - pBoiler.AmbientTemperature.ftheta_i[i]) / 50;
                    // fq_B_theta_h is fq_B70 scaled by (heating circuit temperature − ambient) /
                    // 50. That is then multiplied by nominal output over full-load efficiency and
                    // by ff_HsHi. Example: fq_B70 0.01, 60 °C and 20 °C give 0.008; with fQdot_N
                    // 20, feta_k_Pn 0.9 and ff_HsHi 1.1 the standby flow is 0.008 × 20 / 0.9 × 1.1
                    // ≈ 0.196.
                    pBoiler.fQdot_B_h[i] =
                        pBoiler.fq_B_theta_h[i] *
                        pBoiler.fQdot_N / pBoiler.feta_k_Pn *
                        pBoiler.ff_HsHi;


                    // new version considering the start-stop mode of a single generator
                    // # if belastungsgrad (beta_h) between Teillast and Nennlast
                    if (pBoiler.fbeta_h[i] > 0
                        && pBoiler.fbeta_h[i] <= pBoiler.fbeta_k_pl)
                    {
                        // From zero load up to the part-load ratio, the loss rate is interpolated
                        // linearly from the standby flow to the part-load wall loss, then
                        // multiplied by the hours ft_h_rL_d − ft_w_100. Example: fbeta_h 0.15,
                        // fbeta_k_pl 0.3, part-load loss 1.0 and standby 0.2 give 0.15 / 0.3 × 0.8
                        // + 0.2 = 0.6 per hour.
                        pBoiler.fQ_h_g_v[i] =
                            (
                                (pBoiler.fbeta_h[i] / pBoiler.fbeta_k_pl * (pBoiler.fQdot_V_g_pl[i] - pBoiler.fQdot_B_h[i]))
                                + pBoiler.fQdot_B_h[i]
                            )
                            * (pOP.Monthly[i].ft_h_rL_d - pOP.Monthly[i].ft_w_100);
                    }
                    // # if belastungsgrad (beta_h) between Nennlast and Volllast(=1)
                    else if (pBoiler.fbeta_h[i] <= 1 && pBoiler.fbeta_h[i] > pBoiler.fbeta_k_pl)
                    {
                        // Between the part-load ratio and 1, interpolation runs from the part-load
                        // loss to the nominal-load loss. Example: fbeta_h 0.65, fbeta_k_pl 0.3 and
                        // losses 1.0 and 2.4 give (0.35 / 0.7) × 1.4 + 1.0 = 1.7.
                        pBoiler.fQ_h_g_v[i] =
                            (
                                (
                                    (
                                        (pBoiler.fbeta_h[i] - pBoiler.fbeta_k_pl)
                                        / (1 - pBoiler.fbeta_k_pl)
                                    ) * (pBoiler.fQdot_V_g_100[i] - pBoiler.fQdot_V_g_pl[i])
                                )
                                + pBoiler.fQdot_V_g_pl[i]
                            )
                            * (pOP.Monthly[i].ft_h_rL_d - pOP.Monthly[i].ft_w_100);
                    }
                    // # if uebererfuellung or starts-stops mode
                    else if (pBoiler.fbeta_h[i] < 0 || pBoiler.fbeta_h[i] > 1)
                    {
                        // Negative ratios and ratios above 1 reuse the upper segment as a
                        // straight-line extrapolation. With the numbers above, fbeta_h 1.35 gives
                        // (1.05 / 0.7) × 1.4 + 1.0 = 3.1. A negative ratio can produce a negative
                        // loss here; fQ_x derived from it is clamped to zero further down.
                        pBoiler.fQ_h_g_v[i] =
                            (
                                ((pBoiler.fbeta_h[i] - pBoiler.fbeta_k_pl) /
                                  (1 - pBoiler.fbeta_k_pl)) *
                                (pBoiler.fQdot_V_g_100[i] - pBoiler.fQdot_V_g_pl[i])
                                + pBoiler.fQdot_V_g_pl[i]
                            )
                            * (pOP.Monthly[i].ft_h_rL_d - pOP.Monthly[i].ft_w_100);
                    }
                    else
                    {
                        // Reached only when fbeta_h is exactly zero or NaN, because the three
                        // conditions above cover every other value.
                        pBoiler.fQ_h_g_v[i] = 0;
                    }

                    // Calculate heat losses mixed with outgoing losses because oil or gas boilers
                    // which are situated in heated room are counted as heating losses and not as generation losses.
                    if (pOP.Configuration.bMultiGeneratorPlant &&
                        pUnit.enumMultiGeneratorPrinciple == 1
                        && pBoiler.sMultiGeneratorSequence > 0
                        && pBoiler.bWaterFlowSeparation)
                        pBoiler.ResultsEnergy.fQ_x[i] = pBoiler.fQ_h_g_v[i] * pOP.Monthly[i].fd_h_rB
                                                        * pBoiler.fbeta_h[i];
                    else
                        pBoiler.ResultsEnergy.fQ_x[i] = pBoiler.fQ_h_g_v[i] * pOP.Monthly[i].fd_h_rB;

                    // fQ_x first holds the loss times fd_h_rB. For a sequenced generator with
                    // water flow separation under multi-generator principle 1, it is also
                    // multiplied by fbeta_h. It is then scaled by ff_g_PM and fQ_outg_h_g ×
                    // (ff_g_PM − 1) is added. With ff_g_PM forced to 1 because ff_d_PM exceeds
                    // 0.99, the second term vanishes.
                    pBoiler.ResultsEnergy.fQ_x[i] = pBoiler.ResultsEnergy.fQ_x[i] * pBoiler.ff_g_PM
                                                    + pBoiler.fQ_outg_h_g[i] * (pBoiler.ff_g_PM - 1);
                    // Clamps the result at zero. This covers an ff_g_PM below 1, where the
                    // negative outgoing-loss term can outweigh the scaled loss, and negative
                    // extrapolated losses.
                    if (pBoiler.ResultsEnergy.fQ_x[i] < 0f)
                        pBoiler.ResultsEnergy.fQ_x[i] = 0f;

                    // Waermeabgabe im Kessel in der Standby-Zeit ueber die Waende
                    // Atmospheric gas boilers
                    if (pBoiler.bAtmosphericGasBoiler)
                        pBoiler.fq_s_theta_h[i] = 0.5f * pBoiler.fq_B_theta_h[i];
                    // Condensing boilers
                    else
                        pBoiler.fq_s_theta_h[i] = 0.75f * pBoiler.fq_B_theta_h[i];
                    // If heating days > 0 then calculate Q_i_x_i else Q_i_x_c is zero.
                    if (pOP.Monthly[i].ft_h_rL_d > 0.0001f)
                    {
                        // The standby-time loss uses fq_s_theta_h, which is 0.5 or 0.75 times
                        // fq_B_theta_h. It is multiplied by nominal output over full-load
                        // efficiency, by the heating hours minus the boiler's own ft_w_100, and by
                        // fd_h_rB, with the same extra fbeta_h factor as fQ_x. Example: 0.006 × 20
                        // / 0.9 × (500 − 50) × 1 = 60.
                        if (pOP.Configuration.bMultiGeneratorPlant &&
                            pUnit.enumMultiGeneratorPrinciple == 1
                            && pBoiler.sMultiGeneratorSequence > 0
                            && pBoiler.bWaterFlowSeparation)
                            pBoiler.ResultsEnergy.fQ_I_x[i] = pBoiler.fq_s_theta_h[i] * pBoiler.fQdot_N
                                                              / pBoiler.feta_k_Pn
                                                              * (pOP.Monthly[i].ft_h_rL_d - pBoiler.ft_w_100[i])
                                                              * pOP.Monthly[i].fd_h_rB * pBoiler.fbeta_h[i];
                        else
                            pBoiler.ResultsEnergy.fQ_I_x[i] = pBoiler.fq_s_theta_h[i] * pBoiler.fQdot_N
                                                              / pBoiler.feta_k_Pn
                                                              * (pOP.Monthly[i].ft_h_rL_d - pBoiler.ft_w_100[i])
                                                              * pOP.Monthly[i].fd_h_rB;
                    }
                    else
                        pBoiler.ResultsEnergy.fQ_I_x[i] = 0f;


                    // Electric energy of auxiliary
                    // ***************************
                    if (pBoiler.bBiomassBoilerAutomatic
                        && pBoiler.bBiomassBoilerAutomaticNoBufferStorage)
                    {
                        // For an automatic biomass boiler without buffer storage, the correction
                        // is the part-load ratio divided by the month's load ratio. Load ratios up
                        // to 0.0001 give 0 instead of a near-zero divisor.
                        if (pBoiler.fbeta_h[i] > 0.0001f)
                            pBoiler.ff_beta_Bio[i] = pBoiler.fbeta_k_pl / pBoiler.fbeta_h[i];
                        else
                            pBoiler.ff_beta_Bio[i] = 0f;

                        // Part-load auxiliary power is raised by that ratio, capped at 3. Example:
                        // fbeta_k_pl 0.3 with fbeta_h 0.05 gives 6, which is capped to 3 and so
                        // triples fP_aux_Pint; fbeta_h 0.2 gives 1.5.
                        pBoiler.fP_aux_pl_Bio_korr[i] = pBoiler.fP_aux_Pint * (float)Math.Min(pBoiler.ff_beta_Bio[i], 3);
                    }
                    else
                    {
                        // Every other boiler, including an automatic biomass boiler with buffer
                        // storage, uses fP_aux_Pint unchanged.
                        pBoiler.fP_aux_pl_Bio_korr[i] = pBoiler.fP_aux_Pint;
                    }


                    if (pBoiler.fbeta_h[i] > 0 && pBoiler.fbeta_h[i] <= pBoiler.fbeta_k_pl)
                    {
                        // Auxiliary power is interpolated like the losses, from fP_aux_P0 at zero
                        // load to the corrected part-load power at fbeta_k_pl. Example: P0 5,
                        // corrected part-load power 20, fbeta_h 0.15 and fbeta_k_pl 0.3 give 0.5 ×
                        // 15 + 5 = 12.5.
                        pBoiler.fP_h_g_aux[i] =
                            (pBoiler.fbeta_h[i] / pBoiler.fbeta_k_pl *
                            (pBoiler.fP_aux_pl_Bio_korr[i] - pBoiler.fP_aux_P0))
                            + pBoiler.fP_aux_P0;
                    }
                    else if (pBoiler.fbeta_h[i] <= 1 && pBoiler.fbeta_h[i] > pBoiler.fbeta_k_pl)
                    {
                        // Between the part-load ratio and 1, auxiliary power runs from the
                        // corrected part-load power to fP_aux_Pn.
                        pBoiler.fP_h_g_aux[i] =
                            (pBoiler.fbeta_h[i] - pBoiler.fbeta_k_pl) / (1 - pBoiler.fbeta_k_pl) *
                            (pBoiler.fP_aux_Pn - pBoiler.fP_aux_pl_Bio_korr[i])
                            + pBoiler.fP_aux_pl_Bio_korr[i];
                    }
                    else if (pBoiler.fbeta_h[i] < 0 || pBoiler.fbeta_h[i] > 1)
                    {
                        // Outside 0 to 1, the upper segment's formula is extrapolated, in the same
                        // way as for the heat losses.
                        pBoiler.fP_h_g_aux[i] =
                            (pBoiler.fbeta_h[i] - pBoiler.fbeta_k_pl) / (1 - pBoiler.fbeta_k_pl) *
                            (pBoiler.fP_aux_Pn - pBoiler.fP_aux_pl_Bio_korr[i])
                            + pBoiler.fP_aux_pl_Bio_korr[i];
                    }
                    else
                    {
                        // Zero or NaN load ratio gives zero interpolated auxiliary power, although
                        // standby power still enters fQ_x_aux below.
                        pBoiler.fP_h_g_aux[i] = 0;
                    }
                    if (!pBoiler.bBiomassBoilerAutomatic)
                    {
                        // After fP_h_g_aux is computed, the stored corrected value is reset to
                        // zero for boilers that are not automatic biomass boilers, so that array
                        // carries a value only for that type.
                        pBoiler.fP_aux_pl_Bio_korr[i] = 0.0f;
                    }

                    // Interpolated power is applied over the running hours ft_h_rL minus ft_w_100
                    // prorated by days × fd_nutz_a / 365, and fP_aux_P0 over the rest of the month
                    // (24 × days − ft_h_rL). Example: 31 days, ft_h_rL 300, ft_w_100 0.5,
                    // fd_nutz_a 365 and powers 12.5 and 5 give 12.5 × 284.5 + 5 × 444 = 5776.25.
                    pBoiler.ResultsEnergy.fQ_x_aux[i] = pBoiler.fP_h_g_aux[i]
                        * (pOP.Monthly[i].ft_h_rL - pBoiler.ft_w_100[i] * fnt_tage_d[i] * pOP.fd_nutz_a / 365f)
                        + pBoiler.fP_aux_P0 * (24 * fnt_tage_d[i] - pOP.Monthly[i].ft_h_rL);

                }

                // This runs for every month, even when the guard above skipped the losses. The
                // total outgoing loss is the heating part plus the DHW outgoing loss from the
                // operating data.
                pBoiler.fQ_outg_g[i] = pBoiler.fQ_outg_h_g[i] + pOP.Monthly[i].fQ_w_outg;
                pBoiler.fQ_outg_h_g[i] = pBoiler.fQ_outg_h_g[i];
                // The DHW share is stored separately, taken from the same operating-data value
                // that entered the total.
                pBoiler.fQ_outg_w_g[i] = pOP.Monthly[i].fQ_w_outg;
            }
        }

        #endregion

        #endregion

    }



}
