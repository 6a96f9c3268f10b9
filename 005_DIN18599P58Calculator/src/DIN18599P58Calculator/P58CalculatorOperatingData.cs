/*
 * Derives the operating data that the heating, DHW and residential-ventilation calculations read,
 * writing it into the OperatingData objects held by the units, circuits and emissions of a
 * DIN18599Building. CollectSystemConfiguration walks each unit's circuit relations and pushes a
 * configuration built by GetConfigurationUnit down to circuits and emissions. CalcOperatingData
 * fills one emission from its linked zone or unit according to the circuit type. Its two-argument
 * overloads fold such data into an aggregate: demands and areas are summed after scaling by a
 * contribution, and times and temperatures keep their maxima. The load-degree methods set the
 * monthly fbeta_h that CalcMediumTemperature reads, and theAdditionalInterfaces supplies events
 * and method parameters.
 */
using System;
using System.Linq;

using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P7Cooling;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599Enumerations = DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599Utilities;

using BeldeRen;

namespace DIN18599P58Calculator
{
    /// <summary>
    /// Apart from theAdditionalInterfaces it keeps no state of its own. Its methods read and change
    /// the model objects passed to them, so each result depends on what earlier calls have already
    /// written into those objects.
    /// </summary>
    internal class P58CalculatorOperatingData
    {

        #region Declarations

        /// <summary>
        /// Gives access to theEvents, which may be null and is tested before every warning or error
        /// raised here, and to theP58MethodParameters, which supplies the pump-management factor in
        /// GetConfigurationUnit.
        /// </summary>
        internal AdditionalInterfaces theAdditionalInterfaces;

        #endregion

        #region Constructor

        protected internal P58CalculatorOperatingData(AdditionalInterfaces pAdditionalInterfaces)
        {
            this.theAdditionalInterfaces = pAdditionalInterfaces;
        }

        #endregion

        #region Procedures/Functions

        /// <summary>
        /// Builds the configuration data that later methods of this class read, for example
        /// bConnectedToDHWStation in CalcSystemOperatingTime and bACUnitSupply in
        /// CalcMediumTemperature. It handles heating units first, then DHW units, then RV units.
        /// Within each heating unit, the unit configuration is built before it is passed on to
        /// circuits, and a circuit's configuration is set before it is copied to the circuit's
        /// emissions.
        /// </summary>
        protected internal void CollectSystemConfiguration(DIN18599Building pBuilding)
        {
            // The geometry check reports through the events interface. This method does not look
            // at its outcome and carries on with the units.
            CheckIfBuildingGeometryIsSet(pBuilding.BuildingGeometry);

            foreach (P5HeatGenerationUnit this_Unit in pBuilding.UnitHeating.Values)
            {
                // The four relation lists are fetched again from UnitCircuitInterrelation and
                // stored on the unit, replacing any earlier lists. The loops below, and later
                // readers of OperatingData, therefore work on the same relations.
                this_Unit.OperatingData.CircuitRelationHeatWater = pBuilding.UnitCircuitInterrelation.GetCircuitRelationsHeatWater(this_Unit.strObjectID);
                this_Unit.OperatingData.CircuitRelationHeatWaterForAC = pBuilding.UnitCircuitInterrelation.GetCircuitRelationsHeatWaterForAC(this_Unit.strObjectID);
                this_Unit.OperatingData.CircuitRelationHeatWaterForChiller = pBuilding.UnitCircuitInterrelation.GetCircuitRelationsHeatWaterForChiller(this_Unit.strObjectID);
                this_Unit.OperatingData.CircuitRelationHeatWaterForRV = pBuilding.UnitCircuitInterrelation.GetCircuitRelationsHeatWaterForRV(this_Unit.strObjectID);

                // This call must follow the relation lists above. For a HeatPumpRV generator with
                // an air sink, GetConfigurationUnit walks CircuitRelationHeatWaterForRV to flag
                // the RV units reached through those circuits.
                this_Unit.OperatingData.Configuration = GetConfigurationUnit(this_Unit, pBuilding);

                foreach (P0CircuitRelation this_RelationHeatWater in this_Unit.OperatingData.CircuitRelationHeatWater)
                {
                    // The circuit returned by GetCircuitHeatWater is used without a null check, so
                    // each stored relation must name an existing heat-water circuit.
                    P5HeatWaterCircuit this_Circ = pBuilding.GetCircuitHeatWater(this_RelationHeatWater.strCircuitID);
                    // Merges the unit configuration into the circuit's existing one, ORing boiler
                    // flags and taking the larger temperatures and pump factor. When several units
                    // feed one circuit, each unit in turn can only raise the circuit's values,
                    // never lower them.
                    this_Circ.OperatingData.Configuration = SetConfigurationCircuit(this_Unit.OperatingData.Configuration, this_Circ.OperatingData.Configuration);
                    // Unlike Configuration above, the circuit's RVConfiguration is not merged. It
                    // is replaced by the unit's RVConfiguration as it stands.
                    this_Circ.OperatingData.RVConfiguration = SetConfigurationCircuit(this_Unit.OperatingData.RVConfiguration);

                    // For a circuit marked as running at a lower temperature level, its own design
                    // flow and return temperatures replace the merged maxima. A high-temperature
                    // unit therefore does not lift them for this circuit or its emissions.
                    if (this_Circ.bLowerTemperatureLevel == true)
                    {
                        this_Circ.OperatingData.Configuration.ftheta_VA = this_Circ.ftheta_VA;
                        this_Circ.OperatingData.Configuration.ftheta_RA = this_Circ.ftheta_RA;
                    }

                    // Emissions receive the circuit configuration after the lower-level override,
                    // so they see the circuit's final temperatures.
                    foreach (P5HeatEmissionComponent this_Emission in this_Circ.Emissions)
                    {
                        this_Emission.OperatingData.Configuration = this_Circ.OperatingData.Configuration;
                    }
                    // The circuit flag is assigned again on every pass, so with several
                    // distributions the last one in the list decides. Any entry that is not a
                    // P5HeatDistribution sets it to false. With no distributions the flag keeps
                    // its earlier value.
                    foreach (P58Distribution this_Distribution in this_Circ.Distributions)
                    {
                        if (this_Distribution is P5HeatDistribution)
                        {
                            this_Circ.OperatingData.bHasOverflowValveOrEqual = (this_Distribution as P5HeatDistribution).bHasOverflowValveOrEqual;
                        }
                        else
                        {
                            this_Circ.OperatingData.bHasOverflowValveOrEqual = false;
                        }
                    }

                    // The unit flag is an OR over all its heat-water circuits. It is only ever
                    // ORed here, so once true it stays true across later calls.
                    this_Unit.OperatingData.bHasOverflowValveOrEqual = this_Unit.OperatingData.bHasOverflowValveOrEqual || this_Circ.OperatingData.bHasOverflowValveOrEqual;
                }
                // Circuits that feed AC units take the merged configuration and mark both the
                // circuit and the unit with bACUnitSupply. CalcMediumTemperature reads that flag
                // to set fn to 1.3 and to raise the monthly circuit temperature.
                foreach (P0CircuitRelation this_RelationHeatWaterForAC in this_Unit.OperatingData.CircuitRelationHeatWaterForAC)
                {
                    P5HeatWaterForACCircuit this_Circ = pBuilding.GetCircuitHeatWaterForAC(this_RelationHeatWaterForAC.strCircuitID);
                    this_Circ.OperatingData.Configuration = SetConfigurationCircuit(this_Unit.OperatingData.Configuration, this_Circ.OperatingData.Configuration);
                    this_Circ.OperatingData.Configuration.bACUnitSupply = true;
                    this_Unit.OperatingData.Configuration.bACUnitSupply = true;
                }
                // Circuits that feed cold generation units are marked with bChillerUnitSupply.
                // This lets CalcMediumTemperature raise the monthly circuit temperature to the
                // mean of ftheta_r_Nutz and ftheta_r_Nutz_RL.
                foreach (P0CircuitRelation this_RelationHeatWaterForChiller in this_Unit.OperatingData.CircuitRelationHeatWaterForChiller)
                {
                    P5HeatWaterForChillerCircuit this_Circ = pBuilding.GetCircuitHeatWaterForChiller(this_RelationHeatWaterForChiller.strCircuitID);
                    this_Circ.OperatingData.Configuration = SetConfigurationCircuit(this_Unit.OperatingData.Configuration, this_Circ.OperatingData.Configuration);
                    this_Circ.OperatingData.Configuration.bChillerUnitSupply = true;
                    this_Unit.OperatingData.Configuration.bChillerUnitSupply = true;
                }
                // Heat-water circuits that feed RV units take both configurations and set
                // bRVUnitSupply on the RV side of the circuit and the unit. CalcMediumTemperature
                // sets fn to 1.3 when it finds that flag.
                foreach (P0CircuitRelation this_RelationHeatWaterForRV in this_Unit.OperatingData.CircuitRelationHeatWaterForRV)
                {
                    P5HeatWaterForRVCircuit this_Circ = pBuilding.GetCircuitHeatWaterForRV(this_RelationHeatWaterForRV.strCircuitID);
                    this_Circ.OperatingData.Configuration = SetConfigurationCircuit(this_Unit.OperatingData.Configuration, this_Circ.OperatingData.Configuration);
                    this_Circ.OperatingData.RVConfiguration = SetConfigurationCircuit(this_Unit.OperatingData.RVConfiguration);
                    this_Circ.OperatingData.RVConfiguration.bRVUnitSupply = true;
                    this_Unit.OperatingData.RVConfiguration.bRVUnitSupply = true;
                }
            }

            // DHW units get no configuration object of their own. Only their circuit relations,
            // the distribution type, the circulation and, through CheckConsistencyDHWStation, the
            // station flags are set.
            foreach (P8DHWGenerationUnit this_Unit in pBuilding.UnitDHW.Values)
            {
                P8DHWCircuit this_Circ;

                this_Unit.OperatingData.CircuitRelationDHW = pBuilding.UnitCircuitInterrelation.GetCircuitRelationsDHW(this_Unit.strObjectID);

                foreach (P0CircuitRelation this_RelationDHW in this_Unit.OperatingData.CircuitRelationDHW)
                {
                    // The DHW circuit is looked up without a null check, so each relation must
                    // name an existing DHW circuit.
                    this_Circ = pBuilding.GetCircuitDHW(this_RelationDHW.strCircuitID);

                    // With several distributions on a circuit, or several circuits on a unit, the
                    // last distribution visited supplies both the circuit's enumDistributionType
                    // and the unit's enCirculation.
                    foreach (P8DHWDistribution this_Distribution in this_Circ.Distributions)
                    {
                        this_Circ.OperatingData.enumDistributionType = this_Distribution.enumDistributionType;                       
                        // the circulation, which the 2018 storage reads from the unit
                        this_Unit.OperatingData.enCirculation = this_Distribution.enumCirculation;
                    }

                }

                // Every DHW station generator of the unit triggers CheckConsistencyDHWStation.
                // With more than one station, targets they share end up with the values written by
                // the last station processed.
                foreach (P58HeatGeneratorComponent this_Gen in this_Unit.Generators)
                {
                    if (this_Gen is P8DHWGeneratorStationComponent)
                    {
                        CheckConsistencyDHWStation(this_Gen as P8DHWGeneratorStationComponent, this_Unit, pBuilding);
                    }
                }
            }

            // RV units make two passes over their heat-air circuits. The first pass registers the
            // unit on each circuit and copies monthly temperatures. The second pass, after
            // GetConfigurationUnit, hands the RV configuration to circuits and emissions.
            // GetConfigurationUnit reads the Monthly ftheta_e, ftheta_i and ftheta_V_mech_mth that
            // the first pass fills, so the order matters.
            foreach (P6RVSystemUnit this_RVUnit in pBuilding.UnitRV.Values)
            {
                this_RVUnit.OperatingData.CircuitRelationHeatAirRV = pBuilding.UnitCircuitInterrelation.GetCircuitRelationsHeatAirRV(this_RVUnit.strObjectID);

                IBPArrayList alRelationList = new IBPArrayList();
                foreach (P0CircuitRelation this_Link in this_RVUnit.OperatingData.CircuitRelationHeatAirRV)
                {
                    P6HeatAirCircuit this_Circ = pBuilding.GetCircuitHeatAirRV(this_Link.strCircuitID);
                    // The Contains test stops a unit from being listed twice when the same circuit
                    // appears in several relations or the method runs again.
                    if (this_Circ.OperatingData.RVUnits.Contains(this_RVUnit) == false)
                    {
                        this_Circ.OperatingData.RVUnits.Add(this_RVUnit);
                    }
                    foreach (P5HeatEmissionComponent this_Emission in this_Circ.Emissions)
                    {
                        // Only the first zone relation of each emission is used to find the zone.
                        alRelationList = this_Emission.GetRelatedZone();
                        P0Zone thisZone = pBuilding.GetZone(((P0ZoneRelation)alRelationList[0]).strZoneID);

                        if (thisZone != null)
                        {
                            // Monthly temperatures are copied only for ventilated, residential
                            // zones that are heated by the AC system and have P3Results. If
                            // several emissions qualify, the values from the last one remain on
                            // the unit.
                            if (thisZone.ResultsParameterZone.IsVentilated == true &&
                                thisZone.ResultsParameterZone.IsHeatedByACSystem == true &&
                                thisZone.ResultsParameterZone.bIsNonResidentialZone == false &&
                                thisZone.P3Results != null)
                            {
                                // ftheta_e comes from the building's climatic zone. ftheta_i and
                                // ftheta_V_mech_mth come from the zone's monthly P2 heating
                                // balance.
                                for (short i = 0; i < 12; i++)
                                {
                                    this_RVUnit.OperatingData.Monthly[i].ftheta_e = pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i];
                                    this_RVUnit.OperatingData.Monthly[i].ftheta_i = thisZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.ftheta_i;
                                    this_RVUnit.OperatingData.Monthly[i].ftheta_V_mech_mth = thisZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.H_V.ftheta_V_mech;
                                }
                            }
                        }
                    }
                }

                // Besides returning the configuration, GetConfigurationUnit sets the unit's
                // enRVSystem and rewrites its ftheta_L_m_Zuluft and ftheta_L_m_Abluft arrays.
                this_RVUnit.OperatingData.RVConfiguration = GetConfigurationUnit(this_RVUnit);

                foreach (P0CircuitRelation this_Link in this_RVUnit.OperatingData.CircuitRelationHeatAirRV)
                {
                    P6HeatAirCircuit this_Circ = pBuilding.GetCircuitHeatAirRV(this_Link.strCircuitID);
                    // Circuits and their emissions take the unit's RV configuration unchanged.
                    // When several RV units share one circuit, the unit processed last supplies
                    // it.
                    this_Circ.OperatingData.RVConfiguration = SetConfigurationCircuit(this_RVUnit.OperatingData.RVConfiguration);
                    foreach (P5HeatEmissionComponent this_Emission in this_Circ.Emissions)
                    {
                        this_Emission.OperatingData.RVConfiguration = SetConfigurationCircuit(this_Circ.OperatingData.RVConfiguration);
                    }
                    this_Circ.OperatingData.RVConfiguration.bRVUnitSupply = true;
                    this_RVUnit.OperatingData.RVConfiguration.bRVUnitSupply = true;
                }
            }
        }

        /// <summary>
        /// Marks everything connected to a DHW station: the DHW unit, all DHW circuits related to
        /// it and their emissions. When the station names a heating circuit, it also marks that
        /// circuit's configuration and every heating unit feeding it. CalcSystemOperatingTime and
        /// CalcLoadDegreeDistribution switch to round-the-clock operation when a configuration
        /// carries bConnectedToDHWStation.
        /// </summary>
        private void CheckConsistencyDHWStation(P8DHWGeneratorStationComponent pGen, P8DHWGenerationUnit pUnit, DIN18599Building pBuilding)
        {
            pUnit.OperatingData.bConnectedToDHWStation = true;

            P8DHWCircuit[] alDHW = pBuilding.UnitCircuitInterrelation.GetAllRelatedCircuitsDHW(pUnit.strObjectID);
            foreach (P8DHWCircuit this_CircuitDHW in alDHW)
            {
                this_CircuitDHW.OperatingData.bConnectedToDHWStation = true;
                foreach (P8DHWEmissionComponent this_Emission in this_CircuitDHW.Emissions)
                {
                    this_Emission.OperatingData.bConnectedToDHWStation = true;
                }
            }

            // Without a linked heating circuit, only the DHW side is marked and the method returns
            // here.
            if (pGen.LinkedHeatingCircuit == null)
            {
                return;
            }

            pGen.LinkedHeatingCircuit.OperatingData.Configuration.bConnectedToDHWStation = true;
            // enStationConfiguration later selects the return temperature in CalcDeltaThetaRL.
            pGen.LinkedHeatingCircuit.OperatingData.Configuration.enStationConfiguration = pGen.enStationConfiguration;

            P5HeatGenerationUnit[] alUnit = pBuilding.UnitCircuitInterrelation.GetAllRelatedHeatingUnits(pGen.LinkedHeatingCircuit.strObjectID);
            foreach (P5HeatGenerationUnit this_Unit in alUnit)
            {
                this_Unit.OperatingData.Configuration.bConnectedToDHWStation = true;
                this_Unit.OperatingData.Configuration.enStationConfiguration = pGen.enStationConfiguration;
                // strLinkedHeatingUnitID is overwritten for each unit, so with several feeding
                // units it holds the ID of the last one. With no related units it is left
                // unchanged.
                pGen.strLinkedHeatingUnitID = this_Unit.strObjectID;
            }
        }

        /// <summary>
        /// Merges a unit configuration into a circuit configuration and returns the result. Three
        /// boiler flags are ORed; flow temperature, return temperature and pump factor take the
        /// larger value. Example: a circuit at ftheta_VA 55, ftheta_RA 45 with a unit at 70 and 55
        /// ends at 70 and 55, and ff_d_PM 0 against 1 gives 1. Other flags, such as
        /// bCondensingBoiler or bHeatPump, are not carried over here.
        /// </summary>
        private P5OperatingConfiguration SetConfigurationCircuit(P5OperatingConfiguration pConfigurationUnit, P5OperatingConfiguration pConfigurationCircuit)
        {
            P5OperatingConfiguration config = pConfigurationCircuit;
            config.bBiomassBoiler = config.bBiomassBoiler || pConfigurationUnit.bBiomassBoiler;
            config.bConstantTemperatureBoiler = config.bConstantTemperatureBoiler || pConfigurationUnit.bConstantTemperatureBoiler;
            config.bConstantTemperatureBoilerBlender = config.bConstantTemperatureBoilerBlender || pConfigurationUnit.bConstantTemperatureBoilerBlender;
            config.ftheta_VA = (float)Math.Max(config.ftheta_VA, pConfigurationUnit.ftheta_VA);
            config.ftheta_RA = (float)Math.Max(config.ftheta_RA, pConfigurationUnit.ftheta_RA);
            config.ff_d_PM = (float)Math.Max(config.ff_d_PM, pConfigurationUnit.ff_d_PM);
            return config;
        }

        /// <summary>
        /// Builds a new configuration for a heat generation unit from its generators. Generator and
        /// boiler types set flags and ff_d_PM is chosen. Heat pumps mark linked DHW units, and
        /// solar panels inherit the temperatures of the other generators. Design flow and return
        /// become maxima over the relevant generators. It also writes to pUnit's RVConfiguration,
        /// to biomass boiler components and to linked DHW and RV units. Being virtual, a derived
        /// calculator can replace the whole selection.
        /// </summary>
        protected internal virtual P5OperatingConfiguration GetConfigurationUnit(P5HeatGenerationUnit pUnit, DIN18599Building pBuilding)
        {
            P5OperatingConfiguration config = new P5OperatingConfiguration();

            // Count includes only Heating and HeatFeederStation generators. More than one of them
            // marks a multi-generator plant at the end.
            int Count = 0;
            // Order example for the pump factor: generators [HeatPump, Heating with factor x] give
            // ff_d_PM 1 and then x. With [Heating, HeatPump] the value x is set first and then
            // kept.
            bool bBoilerSeen = false;

            foreach (P58HeatGeneratorComponent this_Gen in pUnit.Generators)
            {
                
                // Each case label is an enum value cast to short, compared against the short code
                // in enumGenerationType. Types with no case, such as HotWaterStorage, set no flag
                // but still reach the pump-factor rule after the switch.
                switch (this_Gen.enumGenerationType)
                {
                    case (short)DIN18599Enumerations.P58Enums.HeatGenerationType.Heating:
                    
                    // Heating falls through to HeatFeederStation, so both share the boiler-type
                    // handling below; a station (no boiler) has no boiler type.
                    case (short)DIN18599Enumerations.P58Enums.HeatGenerationType.HeatFeederStation:

                        if (this_Gen.enumGenerationType == (short)DIN18599Enumerations.P58Enums.HeatGenerationType.Heating)
                        {
                            // The factor comes from the method parameters, keyed by the boiler's
                            // pump-management setting. The cast requires every Heating generator
                            // to be a P58HeatGeneratorBoilerComponent, otherwise it throws.
                            config.ff_d_PM = theAdditionalInterfaces.theP58MethodParameters.Get_f_d_PM(((P58HeatGeneratorBoilerComponent)this_Gen).enumPumpmanagement);
                            bBoilerSeen = true;
                        }
                        Count++;

                        // The as-cast with ?. turns a missing or non-boiler Generator into null.
                        // Null matches no case, so only Count and possibly ff_d_PM change for such
                        // a generator.
                        switch ((this_Gen.Generator as P58HeatGeneratorBoiler)?.enumBoilerType)
                        {
                            case (short)DIN18599Enumerations.P58Enums.HeatGeneratorBoilerType.ConstantTemperatureGasBoiler:
                            case (short)DIN18599Enumerations.P58Enums.HeatGeneratorBoilerType.PowerHeat:
                            case (short)DIN18599Enumerations.P58Enums.HeatGeneratorBoilerType.HeavyOil:
                                // For these boiler types, the blender setting decides between the
                                // two constant-temperature flags (low-temperature boilers, codes 2
                                // and 3, run their circuits like condensing boilers).
                                if (((P58HeatGeneratorBoilerComponent)this_Gen).bConstantTemperatureBoilerWithBlender == true)
                                {
                                    config.bConstantTemperatureBoilerBlender = true;
                                }
                                else
                                {
                                    config.bConstantTemperatureBoiler = true;
                                }
                                break;

                            // Condensing boilers set bCondensingBoiler and neither
                            // constant-temperature flag. CalcMediumTemperature therefore takes its
                            // load-dependent path for them.
                            case (short)DIN18599Enumerations.P58Enums.HeatGeneratorBoilerType.Condensing:
                                config.bCondensingBoiler = true;
                                break;

                            case (short)DIN18599Enumerations.P58Enums.HeatGeneratorBoilerType.ConstantTemperatureBoiler:
                                // This case makes the same blender decision as the grouped boiler
                                // types above, reading the flag from the boiler component.
                                P58HeatGeneratorBoilerComponent this_GenConstTemp = (P58HeatGeneratorBoilerComponent)this_Gen;
                                if (this_GenConstTemp.bConstantTemperatureBoilerWithBlender == true)
                                {
                                    config.bConstantTemperatureBoilerBlender = true;
                                }
                                else
                                {
                                    config.bConstantTemperatureBoiler = true;
                                }

                                break;

                            case (short)DIN18599Enumerations.P58Enums.HeatGeneratorBoilerType.Biomass:
                                P58HeatGeneratorBoilerComponent this_GenConstTempBiomass = (P58HeatGeneratorBoilerComponent)this_Gen;
                                if (this_GenConstTempBiomass.bConstantTemperatureBoilerWithBlender == true)
                                {
                                    config.bConstantTemperatureBoilerBlender = true;
                                }
                                else
                                {
                                    config.bConstantTemperatureBoiler = true;
                                }
                                // Biomass boilers set bBiomassBoiler as well as one of the
                                // constant-temperature flags. SetConfigurationCircuit passes both
                                // on to circuits.
                                config.bBiomassBoiler = true;

                                // Records on the boiler component whether the unit has storage. An
                                // empty Storage list sets bBiomassBoilerAutomaticNoBufferStorage
                                // to true; one or more entries set it to false.
                                if (pUnit.Storage.Count > 0)
                                {
                                    this_GenConstTempBiomass.bBiomassBoilerAutomaticNoBufferStorage = false;
                                }
                                else
                                {
                                    this_GenConstTempBiomass.bBiomassBoilerAutomaticNoBufferStorage = true;
                                }
                                break;

                            case (short)DIN18599Enumerations.P58Enums.HeatGeneratorBoilerType.Cogener:
                                config.bCombinationBoiler = true;
                                break;

                            // A condensing cogeneration boiler sets both bCombinationBoiler and
                            // bCondensingBoiler.
                            case (short)DIN18599Enumerations.P58Enums.HeatGeneratorBoilerType.CondensingCogener:
                                config.bCombinationBoiler = true;
                                config.bCondensingBoiler = true;
                                break;
                        }
                        break;

                    // Manually fed biomass generators do not count towards Count and do not set
                    // bBoilerSeen. The pump-factor rule after the switch therefore treats them
                    // like any other non-boiler generator.
                    case (short)DIN18599Enumerations.P58Enums.HeatGenerationType.HeatgeneratorBiomassManually:
                        if (((P5HeatGeneratorBiomassManuallyComponent)this_Gen).bConstantTemperatureBoilerWithBlender == true)
                        {
                            config.bConstantTemperatureBoilerBlender = true;
                        }
                        else
                        {
                            config.bConstantTemperatureBoiler = true;
                        }
                        config.bBiomassBoiler = true;
                        break;

                    case (short)DIN18599Enumerations.P58Enums.HeatGenerationType.SolarPanel:
                        config.bSolarGeneration = true;
                        break;

                    case (short)DIN18599Enumerations.P58Enums.HeatGenerationType.HeatPump:
                        config.bHeatPump = true;
                        break;

                    // HeatPumpRV is recorded on the unit's RVConfiguration, not on config. A unit
                    // whose only heat pump is of this kind keeps config.bHeatPump false.
                    case (short)DIN18599Enumerations.P58Enums.HeatGenerationType.HeatPumpRV:
                        pUnit.OperatingData.RVConfiguration.bHeatPump = true;
                        break;

                    case (short)DIN18599Enumerations.P58Enums.HeatGenerationType.CHPUnit:
                        config.bCHP = true;
                        break;
                }

                // Any generator that is not Heating or HeatFeederStation sets the pump factor to
                // 1, but only while no boiler (Heating) has been seen, so a boiler's factor is
                // kept whatever follows it.
                if (this_Gen.enumGenerationType != (short)DIN18599Enumerations.P58Enums.HeatGenerationType.Heating && this_Gen.enumGenerationType != (short)DIN18599Enumerations.P58Enums.HeatGenerationType.HeatFeederStation && !bBoilerSeen)
                {
                    config.ff_d_PM = 1;
                }
            }

            // Links heat pumps to DHW units. A HeatPump or HeatPumpRV generator with a non-empty
            // strLinkedDHWUnitID flags the linked DHW unit, but only if that unit contains a
            // HotWaterStorage generator. The outer test just skips the scan when neither kind of
            // heat pump was found.
            if (config.bHeatPump == true || pUnit.OperatingData.RVConfiguration.bHeatPump == true)
            {
                foreach (P58HeatGeneratorComponent this_Gen in pUnit.Generators)
                {
                    if (this_Gen.enumGenerationType == (short)DIN18599Enumerations.P58Enums.HeatGenerationType.HeatPump)
                    {
                        P58HeatGeneratorHeatPumpComponent this_GenHeatPump = (P58HeatGeneratorHeatPumpComponent)this_Gen;
                        if (this_GenHeatPump.strLinkedDHWUnitID != null && this_GenHeatPump.strLinkedDHWUnitID != "")
                        {
                            // The linked DHW unit is used without a null check, so a non-empty
                            // strLinkedDHWUnitID must name an existing DHW unit.
                            P8DHWGenerationUnit this_UnitDHW = pBuilding.GetUnitDHW(this_GenHeatPump.strLinkedDHWUnitID);
                            foreach (P58HeatGeneratorComponent this_GenDHW in this_UnitDHW.Generators)
                            {
                                if (this_GenDHW.enumGenerationType == (short)DIN18599Enumerations.P58Enums.HeatGenerationType.HotWaterStorage)
                                {
                                    this_UnitDHW.OperatingData.bHeatPump = true;
                                }
                            }
                        }              
                    }
                    if (this_Gen.enumGenerationType == (short)DIN18599Enumerations.P58Enums.HeatGenerationType.HeatPumpRV)
                    {
                        // This branch casts to P6HeatGeneratorHeatPumpComponent and sets
                        // bHeatPumpRV instead of bHeatPump on the DHW unit.
                        P6HeatGeneratorHeatPumpComponent this_GenHeatPump = (P6HeatGeneratorHeatPumpComponent)this_Gen;
                        if (this_GenHeatPump.strLinkedDHWUnitID != null && this_GenHeatPump.strLinkedDHWUnitID != "")
                        {
                            P8DHWGenerationUnit this_UnitDHW = pBuilding.GetUnitDHW(this_GenHeatPump.strLinkedDHWUnitID);
                            foreach (P58HeatGeneratorComponent this_GenDHW in this_UnitDHW.Generators)
                            {
                                if (this_GenDHW.enumGenerationType == (short)DIN18599Enumerations.P58Enums.HeatGenerationType.HotWaterStorage)
                                {
                                    this_UnitDHW.OperatingData.bHeatPumpRV = true;
                                }
                            }
                        }
                    }
                }
            }
            
            // Solar panels take the flow and return temperatures of the last non-solar generator
            // in the list, or 0 when there is none. This runs before the maxima below, so a panel
            // cannot raise them. Example: [boiler 70/55, solar 90/60] turns the panel into 70/55,
            // and the maxima stay 70/55.
            if (config.bSolarGeneration == true)
            {
                float solar_theta_VA = 0;
                float solar_theta_RA = 0;
                foreach (P58HeatGeneratorComponent this_Gen in pUnit.Generators)
                {
                    if (this_Gen.enumGenerationType != (short)DIN18599Enumerations.P58Enums.HeatGenerationType.SolarPanel)
                    {
                        solar_theta_VA = this_Gen.ftheta_VA;
                        solar_theta_RA = this_Gen.ftheta_RA;
                    }
                }
                foreach (P58HeatGeneratorComponent this_Gen in pUnit.Generators)
                {
                    if (this_Gen.enumGenerationType == (short)DIN18599Enumerations.P58Enums.HeatGenerationType.SolarPanel)
                    {
                        this_Gen.ftheta_VA = solar_theta_VA;
                        this_Gen.ftheta_RA = solar_theta_RA;                    
                    }
                }
            }

            // Design flow and return are maxima. With a heat pump, only HeatPump generators count;
            // otherwise every generator does. HeatPumpRV generators with a Generator object are
            // added in either case further down. Example: a heat pump at 35/28 next to a boiler at
            // 70/55 gives 35/28.
            foreach (P58HeatGeneratorComponent this_Gen in pUnit.Generators)
            {
                if ((config.bHeatPump == true && this_Gen.enumGenerationType == (short)DIN18599Enumerations.P58Enums.HeatGenerationType.HeatPump) || 
                    (config.bHeatPump == false))
                {
                    config.ftheta_VA = (float)Math.Max(config.ftheta_VA, this_Gen.ftheta_VA);
                    config.ftheta_RA = (float)Math.Max(config.ftheta_RA, this_Gen.ftheta_RA);
                }

                if (this_Gen.enumGenerationType == (short)DIN18599Enumerations.P58Enums.HeatGenerationType.HeatPumpRV)
                {
                    // The cast throws if Generator is of another type. A null Generator skips the
                    // RV handling, including the temperature maxima at its end.
                    P6HeatGeneratorHeatPump this_HPRV = (P6HeatGeneratorHeatPump)this_Gen.Generator;
                    if (this_HPRV != null)
                    {
                        pUnit.OperatingData.RVConfiguration.enumHeatPumpRV = this_HPRV.enumHeatPumpRV;
                        // Air-sink types (HeatPumpAirRegister, HeatPumpAirOutgoing) set
                        // bHeatPumpSinkAir on this unit. They also set it on each RV unit named by
                        // strIDLink in the emissions of the unit's heat-water-for-RV circuits.
                        // This happens in the heating pass, before the RV pass of
                        // CollectSystemConfiguration reads the flag as pHeatPump for the standard
                        // duct temperatures.
                        if (pUnit.OperatingData.RVConfiguration.enumHeatPumpRV == 
                            (short)DIN18599Enumerations.P6Enums.HeatPumpRV.HeatPumpAirRegister || 
                            pUnit.OperatingData.RVConfiguration.enumHeatPumpRV == 
                            (short)DIN18599Enumerations.P6Enums.HeatPumpRV.HeatPumpAirOutgoing)
                        {
                            pUnit.OperatingData.RVConfiguration.bHeatPumpSinkAir = true;
                            foreach (P0CircuitRelation rel in pUnit.OperatingData.CircuitRelationHeatWaterForRV)
                            {
                                P5HeatWaterForRVCircuit cpValue = pBuilding.GetCircuitHeatWaterForRV(rel.strCircuitID);
                                if (cpValue != null)
                                {
                                    foreach (P58EmissionComponent this_Em in cpValue.Emissions)
                                    {
                                        P6RVSystemUnit thisUnit1 = pBuilding.GetUnitRV(this_Em.strIDLink);
                                        if (thisUnit1 != null)
                                        {
                                            thisUnit1.OperatingData.RVConfiguration.bHeatPumpSinkAir = true;
                                        }
                                    }
                                }
                            }
                        }
                        config.ftheta_VA = (float)Math.Max(config.ftheta_VA, this_Gen.ftheta_VA);
                        config.ftheta_RA = (float)Math.Max(config.ftheta_RA, this_Gen.ftheta_RA);
                    }
                }
            }

            // Only Heating and HeatFeederStation generators count here, so a boiler plus a heat
            // pump gives Count 1 and no multi-generator flag.
            if (Count > 1)
            {
                config.bMultiGeneratorPlant = true;
            }
            
            return config;
        }

        /// <summary>
        /// Builds a new RV configuration for an RV unit. As side effects it sets the unit's
        /// enRVSystem and rewrites the unit's monthly supply and extract duct temperatures.
        /// enRVSystem is reset to Constant at the start of each circuit and then raised with
        /// Math.Max over the short codes of the linked domains. The value left is therefore that of
        /// the last circuit's emissions; with no relations it keeps its previous value.
        /// </summary>
        internal P6OperatingConfiguration GetConfigurationUnit(P6RVSystemUnit pUnit)
        {
            P6OperatingConfiguration config = new P6OperatingConfiguration();

            config.bElectricalPreheating = pUnit.bElectricalPreheating;

            foreach (P0CircuitRelation rel in pUnit.OperatingData.CircuitRelationHeatAirRV)
            {
                // The circuit, and below it the zone, are used without null checks, so every
                // relation and emission link must resolve.
                P6HeatAirCircuit cpValue = pUnit.Building.GetCircuitHeatAirRV(rel.strCircuitID);
                pUnit.OperatingData.enRVSystem = P6Enums.RVSystem.Constant;
                foreach (P6HeatAirEmissionComponent this_Em in cpValue.Emissions)
                {
                    P0Zone thisZone = pUnit.Building.GetZone(this_Em.strIDLink);
                    P6RVDomain thisDomain = thisZone.ZoneVentilation.GetDomainForMechanicalVentilationForResidentialZone(this_Em.strLinkedRVDomain);
                    short curValue = 0;
                    if (thisDomain != null)
                    {
                        curValue = (short)thisDomain.enRVSystem;
                        // Any linked domain with VariableMassFlowReheat sets bReheating, whichever
                        // domain gives the highest code.
                        if (thisDomain.enRVSystem == P6Enums.RVSystem.VariableMassFlowReheat)
                        {
                            config.bReheating = true;
                        }
                    }
                    pUnit.OperatingData.enRVSystem = (P6Enums.RVSystem)Math.Max((short)pUnit.OperatingData.enRVSystem, curValue);
                }
            }

            config.sSystemAge = pUnit.sSystemAge;

            for (short i = 0; i < 12; i++)
            {
                // Standard_theta_L_m_rv returns the stored monthly value unless the matching
                // _Standard flag is set. The value 21 is passed as ptheta_u, bRVHeatExchanger as
                // pHeatRecovery, the month's ftheta_i as ptheta_ex, its ftheta_e as ptheta_e and
                // feta_WUET_mth as peta_WUET. The results are written back to the unit and copied
                // into the configuration.
                pUnit.ftheta_L_m_Zuluft[i] = this.Standard_theta_L_m_rv(pUnit.btheta_L_m_Zuluft_Standard, pUnit.ftheta_L_m_Zuluft[i], pUnit.OperatingData.enRVSystem, (short)DIN18599Enumerations.P6Enums.DuctType.Supply, pUnit.bRVHeatExchanger, pUnit.OperatingData.RVConfiguration.bHeatPumpSinkAir, pUnit.OperatingData.Monthly[i].ftheta_V_mech_mth, 21f, pUnit.ftheta_Zuluft_Auslegung, pUnit.OperatingData.Monthly[i].ftheta_i, pUnit.OperatingData.Monthly[i].ftheta_e, pUnit.feta_WUET_mth[i]);
                pUnit.ftheta_L_m_Abluft[i] = this.Standard_theta_L_m_rv(pUnit.btheta_L_m_Abluft_Standard, pUnit.ftheta_L_m_Abluft[i], pUnit.OperatingData.enRVSystem, (short)DIN18599Enumerations.P6Enums.DuctType.Extract, pUnit.bRVHeatExchanger, pUnit.OperatingData.RVConfiguration.bHeatPumpSinkAir, pUnit.OperatingData.Monthly[i].ftheta_V_mech_mth, 21f, pUnit.ftheta_Zuluft_Auslegung, pUnit.OperatingData.Monthly[i].ftheta_i, pUnit.OperatingData.Monthly[i].ftheta_e, pUnit.feta_WUET_mth[i]);
                config.ftheta_L_m_Zuluft[i] = pUnit.ftheta_L_m_Zuluft[i];
                config.ftheta_L_m_Abluft[i] = pUnit.ftheta_L_m_Abluft[i];
            }

            return config;
        }

        /// <summary>
        /// Returns the unit configuration as it stands; no merging happens. The object constructed
        /// on the first line is replaced by the next assignment.
        /// </summary>
        private P6OperatingConfiguration SetConfigurationCircuit(P6OperatingConfiguration pConfigurationUnit)
        {
            P6OperatingConfiguration config = new P6OperatingConfiguration();
            config = pConfigurationUnit;
            return config;
        }

        /// <summary>
        /// Fills one emission's operating data from what it serves, chosen by enCircuitType. DHW,
        /// HeatAir and HeatAirRV read a zone; the three heat-water-for-unit types read an AC unit,
        /// a cold generation unit or an RV unit. Each branch resolves the first related entry,
        /// warns and stops on a missing link or on no demand, then copies areas, times and monthly
        /// demand. Warnings fire only when pFirstIteration is true, and other circuit types are
        /// ignored.
        /// </summary>
        protected internal void CalcOperatingData(P58EmissionComponent pEmission, DIN18599Building pBuilding, bool pFirstIteration, P0CircuitHVAC pCirc)
        {
            IBPArrayList alZone = new IBPArrayList();
            P0Zone thisZone;
            P5OperatingData op;
            P5OperatingData opRV;
            P7OperatingData op7;
            P8OperatingData op8;

            // Only the DHW branch uses the day counts.
            int[] daysPerMonth = Utilities.GetDaysPerMonth();

            P6RVDomain linkedDomain;

            P7ACSystemUnit thisUnit;
            P7ColdGenerationUnit thisUnitCold;
            P6RVSystemUnit thisUnitRV;

            switch (pEmission.enCircuitType)
            { 
                case DIN18599Enumerations.P0Enums.CircuitType.DHW:

                    P8DHWEmissionComponent this_EmissionDHW = (P8DHWEmissionComponent)pEmission;
                    op8 = this_EmissionDHW.OperatingData;

                    alZone = pEmission.GetRelatedZone();
                    // A null relation list raises warning key P58_DataModel_Warning_0002, an
                    // unknown zone P58_DataModel_Warning_0003, and a zone without DHW demand
                    // P58_DataModel_Warning_0001 with the zone ID. Each stop ends the branch
                    // before ZoneRelationDHW and the demand values are written.
                    if (alZone == null)
                    {
                        if (pFirstIteration == true)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pEmission.strObjectID, pEmission.strName, (short)DIN18599Enumerations.P58Enums.CircuitType.None, "P58_DataModel_Warning_0002");
                            }
                        }
                        break;
                    }
                    thisZone = pBuilding.GetZone(((P0ZoneRelation)alZone[0]).strZoneID);

                    if (thisZone == null)
                    {
                        if (pFirstIteration == true)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pEmission.strObjectID, pEmission.strName, (short)DIN18599Enumerations.P58Enums.CircuitType.None, "P58_DataModel_Warning_0003");
                            }
                        }
                        break;
                    }

                    op8.bIsNonResidential = thisZone.BoundaryCondition.UserProfile.bIsNonResidential;

                    // A demand of zero or below counts as no DHW use. The emission's monthly
                    // values then keep whatever they held before.
                    if (thisZone.ResultsParameterZone.fQ_w_b_d <= 0)
                    {
                        
                        if (pFirstIteration == true)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pEmission.strObjectID, pEmission.strName, (short)DIN18599Enumerations.P58Enums.CircuitType.None, "P58_DataModel_Warning_0001", "no DHW demand (Q_w_b_d <= 0) in linked zone with ID " + thisZone.strObjectID);
                            }
                        }
                        break;
                    }

                    // The relation list is stored on the emission. The loop below also overwrites
                    // the first relation's fEnergyUse_h with this emission's scaled monthly demand
                    // and sets its strType.
                    op8.ZoneRelationDHW = alZone;

                    // Area and annual and monthly demand are scaled by fContribution; times, days
                    // and temperatures come from the zone unscaled. Example: fA_NGF 200 with
                    // contribution 0.5 gives 100.
                    op8.fA_NGF = thisZone.ResultsParameterZone.fA_NGF * pEmission.fContribution;
                    op8.ft_nutz_d = thisZone.BoundaryCondition.UserProfile.ft_nutz_d;
                    op8.fd_op_a = thisZone.BoundaryCondition.UserProfile.fd_op_a;
                    op8.fn_Sp = (float)thisZone.ResultsParameterZone.sn_sp;
                    // A zero sn_sp is stored as 1, so fn_Sp is never 0 after this branch.
                    if (op8.fn_Sp == 0)
                    {
                        op8.fn_Sp = 1;
                    }
                    op8.ftheta_i_h_soll = thisZone.ResultsParameterZone.ftheta_i_h_setpoint;
                    op8.ftheta_e_min = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Heating.ftheta_e;
                    op8.fQ_w_b_d = (thisZone.ResultsParameterZone.fQ_w_b_d) * pEmission.fContribution;
                    for (short i = 0; i < 12; i++)
                    {
                        // fd_nutz spreads the annual use days over the months by their day counts.
                        // For a 31-day month and fd_nutz_a 365 it gives 31, and ft_x is that value
                        // times 0.86.
                        op8.Monthly[i].fd_nutz = thisZone.BoundaryCondition.UserProfile.fd_nutz_a * daysPerMonth[i] / 365;
                        op8.Monthly[i].fQ_w_b = (thisZone.ResultsParameterZone.fQ_w_b[i]) * pEmission.fContribution;
                        op8.Monthly[i].ftheta_e = pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i];
                        op8.Monthly[i].ft_x = op8.Monthly[i].fd_nutz * 0.86f;
                        ((P0ZoneRelation)alZone[0]).fEnergyUse_h[i] = op8.Monthly[i].fQ_w_b;
                        ((P0ZoneRelation)alZone[0]).strType = "Q_w_b";
                    }
                    // Residential, ventilated zones also get a monthly air flow (fn_mech_ABL times
                    // the zone volume fV) and monthly ventilation days. The inner IsVentilated
                    // test repeats the outer one, so only IsHeated adds a condition.
                    if (op8.bIsNonResidential == false && thisZone.ResultsParameterZone.IsVentilated == true)
                    {
                        op8.ft_rv_mech_day = thisZone.BoundaryCondition.UserProfile.ft_v_op_d;
                        for (short j = 0; j < 12; j++)
                        {
                            if (thisZone.ResultsParameterZone.IsVentilated == true && thisZone.ResultsParameterZone.IsHeated == true)
                            {
                                op8.Monthly[j].fVdot_mech_ABL_mth = (thisZone.P2Results.H_V_mech_nutz[j].fn_mech_ABL) * thisZone.ResultsParameterZone.fV;
                                op8.Monthly[j].ft_rv_mech_mth = thisZone.ResultsParameterZone.d_nutz[j];
                            }
                        }
                    }
                    op8.AddUpMonth();
                    break;
                    
                case DIN18599Enumerations.P0Enums.CircuitType.HeatAir:

                    // The cast requires a P5HeatEmissionComponent; the HeatAirRV and
                    // heat-water-for-unit branches below make the same cast.
                    P5HeatEmissionComponent this_EmissionHeat = (P5HeatEmissionComponent)pEmission;
                    op = this_EmissionHeat.OperatingData;

                    alZone = pEmission.GetRelatedZone();
                    if (alZone == null)
                    {
                        if (pFirstIteration == true)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pEmission.strObjectID, pEmission.strName, (short)DIN18599Enumerations.P58Enums.CircuitType.None, "P58_DataModel_Warning_0002");
                            }
                        }
                        break;
                    }
                    thisZone = pBuilding.GetZone(((P0ZoneRelation)alZone[0]).strZoneID);

                    if (thisZone == null)
                    {
                        if (pFirstIteration == true)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pEmission.strObjectID, pEmission.strName, (short)DIN18599Enumerations.P58Enums.CircuitType.None, "P58_DataModel_Warning_0003");
                            }
                        }
                        break;
                    }

                    op.bIsNonResidential = thisZone.BoundaryCondition.UserProfile.bIsNonResidential;

                    // && binds tighter than ||. The branch therefore stops when the static
                    // conditioning is neither HeatOnly nor HeatAndColdConditioning, or when
                    // IsHeatedByStaticSystem is false.
                    if (thisZone.enumConditioningByStaticSystems != 
                        (short)DIN18599Enumerations.P1Enums.TypeConditioningOnEnergyLevel.HeatOnly && 
                        thisZone.enumConditioningByStaticSystems != 
                        (short)DIN18599Enumerations.P1Enums.TypeConditioningOnEnergyLevel.HeatAndColdConditioning ||
                        thisZone.ResultsParameterZone.IsHeatedByStaticSystem == false)
                    {
                        if (pFirstIteration == true)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pEmission.strObjectID, pEmission.strName, (short)DIN18599Enumerations.P58Enums.CircuitType.None, "P58_DataModel_Warning_0001", "no static heating in linked zone with ID " + thisZone.strObjectID);
                            }
                        }
                        break;
                    }

                    // The zone relation list and zone parameters are taken over only after all
                    // checks have passed.
                    op.ZoneRelationHeatWater = alZone;

                    op.fA_NGF = thisZone.ResultsParameterZone.fA_NGF * pEmission.fContribution;
                    op.fh_R = thisZone.Geometry.fh_G;
                    op.ft_x_op_d = thisZone.BoundaryCondition.UserProfile.ft_h_op_d;
                    op.fd_x_op_a = thisZone.BoundaryCondition.UserProfile.fd_op_a;
                    op.ft_nutz_d = thisZone.BoundaryCondition.UserProfile.ft_nutz_d;
                    op.fd_nutz_a = thisZone.BoundaryCondition.UserProfile.fd_nutz_a;
                    op.ftheta_i_h_soll = thisZone.ResultsParameterZone.ftheta_i_h_setpoint;
                    op.ftheta_e_min = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Heating.ftheta_e;
                    // fQdot_x_max is the zone's fQdot_h_max_res scaled by contribution. The
                    // load-degree methods divide monthly output by it times ft_x.
                    op.fQdot_x_max = thisZone.P2Results.Qdot_h_max.fQdot_h_max_res * pEmission.fContribution;
                    op.enumOperationModeOperatingTimes = thisZone.ResultsParameterZone.enumOperationModeHeatingOperatingTimes;
                    op.enumOperationModeNonOperatingTimes = thisZone.ResultsParameterZone.enumOperationModeHeatingNonOperatingTimes;

                    for (short i = 0; i < 12; i++)
                    {
                        float part = 1f;

                        if (thisZone.ResultsParameterZone.IsHeatedByStaticSystem == true && 
                            thisZone.ResultsParameterZone.bIsNonResidentialZone == false && 
                            thisZone.ResultsParameterZone.IsHeatedByACSystem == true)
                        {
                            // In a residential zone heated both statically and by the AC system,
                            // this branch takes 1 - fShareHeatingByRV of the demand. For such a
                            // zone the HeatAirRV branch takes fShareHeatingByRV. Example: share
                            // 0.3 and monthly demand 1000 at contribution 1 give 700 here and 300
                            // there.
                            part = 1 - thisZone.ZoneVentilation.fShareHeatingByRV;
                        }

                        op.Monthly[i].ftheta_e = pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i];
                        op.Monthly[i].ftheta_i = thisZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.ftheta_i;
                        // A negative monthly balance is clipped to 0 before this emission's
                        // fQ_h_outg_remaining is added. fQ_h_b then mirrors the sum.
                        op.Monthly[i].fQ_x_b = Math.Max(0, thisZone.P2Results.Q_h_b_a.Q_b_mth[i].fValue * pEmission.fContribution * part);
                        op.Monthly[i].fQ_x_b += this_EmissionHeat.fQ_h_outg_remaining[i];
                        op.Monthly[i].fQ_h_b = op.Monthly[i].fQ_x_b;
                        op.Monthly[i].ft_x = thisZone.P2Results.Q_h_b_a.t_x[i];
                        ((P0ZoneRelation)alZone[0]).fEnergyUse_h[i] = op.Monthly[i].fQ_x_b;
                        ((P0ZoneRelation)alZone[0]).strType = "Q_h_b";
                    }

                    // Zones with residential ventilation domains take their air flows from one
                    // domain. That is the domain named by strLinkedRVDomain for a
                    // P6HeatAirEmissionComponent, otherwise, or when that name does not resolve,
                    // the first domain in the list.
                    if (thisZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones.Count > 0)
                    {
                        op.ft_rv_mech_day = thisZone.BoundaryCondition.UserProfile.ft_v_op_d;
                        op.fV = thisZone.ResultsParameterZone.fV;

                        P6RVDomain thisDomain = null;

                        bool bIsConst = false;

                        if (pEmission is P6HeatAirEmissionComponent)
                        {
                            thisDomain = thisZone.ZoneVentilation.GetDomainForMechanicalVentilationForResidentialZone((pEmission as P6HeatAirEmissionComponent).strLinkedRVDomain);
                        }

                        if (thisDomain == null)
                        {
                            thisDomain = thisZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones[0] as P6RVDomain;
                        }

                        bIsConst = false;

                        // bIsConst is true only when the domain's linked RV unit runs
                        // UnregulatedAirflow. Without a linked unit it stays false.
                        if (thisDomain.ResultsParameterRVDomain.LinkedRVUnit != null)
                        {
                            bIsConst = thisDomain.ResultsParameterRVDomain.LinkedRVUnit.enumRVOperatingMode == (short)DIN18599Enumerations.P6Enums.RVOperatingMode.UnregulatedAirflow;
                        }

                        for (short j = 0; j < 12; j++)
                        {
                            if (thisZone.ResultsParameterZone.IsVentilated == true && thisZone.ResultsParameterZone.IsHeated == true)
                            {
                                op.Monthly[j].ftheta_i = thisZone.P2Results.Q_h_b_a.Q_b_mth[j].Q_b_nutz.ftheta_i;
                                op.Monthly[j].fVdot_mech_mth = (thisDomain.ResultsParameterRVDomain.fn_mech_ZUL) * thisZone.ResultsParameterZone.fV;
                                op.Monthly[j].fVdot_mech_ABL_mth = (thisDomain.ResultsParameterRVDomain.fn_mech_ABL) * thisZone.ResultsParameterZone.fV;
                                op.Monthly[j].fn_mech_mean = thisZone.P2Results.H_V_mech_nutz[j].fn_mech;

                                if (bIsConst == false)
                                {
                                    // For regulated operation, a month counts the zone's d_nutz as
                                    // ventilation days only if fn_mech_ZUL + fn_mech_ABL exceeds
                                    // 0.0001. Example: a sum of 0.00005 gives 0 days; 0.5 gives
                                    // d_nutz.
                                    if (((thisZone.P2Results.H_V_mech_nutz[j].fn_mech_ZUL + thisZone.P2Results.H_V_mech_nutz[j].fn_mech_ABL) - 0.0001f) > 0.0f)
                                    {
                                        op.Monthly[j].ft_rv_mech_mth = thisZone.ResultsParameterZone.d_nutz[j];
                                    }
                                    else
                                    {
                                        op.Monthly[j].ft_rv_mech_mth = 0;
                                    }

                                }
                                else
                                {
                                    op.Monthly[j].ft_rv_mech_mth = thisZone.ResultsParameterZone.d_nutz[j];
                                }

                                if (thisZone.P3Results != null)
                                {
                                    // ftheta_V_mech_mth is copied only for zones that have
                                    // P3Results.
                                    op.Monthly[j].ftheta_V_mech_mth = thisZone.P2Results.Q_h_b_a.Q_b_mth[j].Q_b_nutz.H_V.ftheta_V_mech;
                                }
                            }
                        }
                    }
                    else if (op.bIsNonResidential == true)
                    {
                        // Non-residential zones without residential domains use the
                        // air-conditioning setup instead. AirConditioning.Heating maps to Constant
                        // and any other non-None mode to VariableMassFlowReheat. None leaves the
                        // emission without ventilation data.
                        if (thisZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning != DIN18599Enumerations.P2Enums.AirConditioning.None)
                        {
                            if (thisZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning == DIN18599Enumerations.P2Enums.AirConditioning.Heating)
                            {
                                op.enRVSystem = DIN18599Enumerations.P6Enums.RVSystem.Constant;
                            }
                            else
                            {
                                op.enRVSystem = DIN18599Enumerations.P6Enums.RVSystem.VariableMassFlowReheat;
                            }

                            // Heat recovery and the daily ventilation time come from the linked
                            // unit. Without one, bHeatRecovery is false and ft_rv_mech_day keeps
                            // its earlier value.
                            if (thisZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit != null)
                            {
                                op.bHeatRecovery = thisZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit.enTypeHeatRecovery != DIN18599Enumerations.P6Enums.SystemHeatRecovery.None;
                                op.ft_rv_mech_day = thisZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit.P3ResultsForUnit.ft_v_op_d;
                            }
                            else
                            {
                                op.bHeatRecovery = false;
                            }

                            for (short j = 0; j < 12; j++)
                            {
                                op.Monthly[j].fVdot_mech_mth = (thisZone.P2Results.H_V_mech_nutz[j].fn_mech) * thisZone.ResultsParameterZone.fV;
                                op.Monthly[j].fVdot_mech_ABL_mth = (thisZone.P2Results.H_V_mech_nutz[j].fn_mech_ABL) * thisZone.ResultsParameterZone.fV;
                                // Every month receives the same fHeatRecoveryRate of the zone's
                                // mechanical ventilation.
                                op.Monthly[j].feta_WUET_mth = (thisZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.fHeatRecoveryRate);
                                op.Monthly[j].fn_mech_mean = thisZone.P2Results.H_V_mech_nutz[j].fn_mech;
                                op.Monthly[j].ft_rv_mech_mth = thisZone.ResultsParameterZone.d_nutz[j];
                            }
                        }
                    }

                    // The operating-time factors need ftheta_e, fd_nutz_a, ft_x_op_d, ft_x and the
                    // operation modes set above, so this call follows the monthly loops. In this
                    // method only the HeatAir branch makes it.
                    this.CalcSystemOperatingTime(op);

                    op.AddUpMonth();
                    break;

                case DIN18599Enumerations.P0Enums.CircuitType.HeatAirRV:

                    P5HeatEmissionComponent this_EmissionHeatAirRV = (P5HeatEmissionComponent)pEmission;
                    op = this_EmissionHeatAirRV.OperatingData;

                    linkedDomain = null;

                    // When a P6HeatAirCircuit is passed, the emission's RVUnits are rebuilt from
                    // the circuit's alReferenceList; clearing first stops repeated calls from
                    // adding units again. Area and demand go into fA_NGF_rv and fQ_rv_b rather
                    // than the HeatAir fields.
                    if (pCirc is P6HeatAirCircuit)
                    {
                        op.RVUnits.Clear();
                        foreach (string this_Id in ((P58Circuit)(pCirc as P6HeatAirCircuit)).alReferenceList)
                        {
                            op.RVUnits.Add(pBuilding.GetUnitRV(this_Id));
                        }
                    }

                    alZone = pEmission.GetRelatedZone();
                    if (alZone == null)
                    {
                        if (pFirstIteration == true)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pEmission.strObjectID, pEmission.strName, (short)DIN18599Enumerations.P58Enums.CircuitType.None, "P58_DataModel_Warning_0002");
                            }
                        }
                        break;
                    }
                    thisZone = pBuilding.GetZone(((P0ZoneRelation)alZone[0]).strZoneID);

                    if (thisZone == null)
                    {
                        if (pFirstIteration == true)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pEmission.strObjectID, pEmission.strName, (short)DIN18599Enumerations.P58Enums.CircuitType.None, "P58_DataModel_Warning_0003");
                            }
                        }
                        break;
                    }

                    if (pEmission is P6HeatAirEmissionComponent)
                    {
                        linkedDomain = thisZone.ZoneVentilation.GetDomainForMechanicalVentilationForResidentialZone((pEmission as P6HeatAirEmissionComponent).strLinkedRVDomain);
                    }

                    op.bIsNonResidential = thisZone.BoundaryCondition.UserProfile.bIsNonResidential;

                    if (thisZone.ResultsParameterZone.IsHeated == false && pFirstIteration == true)
                    {
                        if (theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pEmission.strObjectID, pEmission.strName, (short)DIN18599Enumerations.P58Enums.CircuitType.None, "P58_DataModel_Warning_0001", "no heating in linked zone with ID " + thisZone.strObjectID);
                        }
                        break;
                    }

                    op.ZoneRelationHeatAirRV = alZone;

                    op.fA_NGF_rv = thisZone.ResultsParameterZone.fA_NGF * pEmission.fContribution;
                    op.ft_x_op_d = thisZone.BoundaryCondition.UserProfile.ft_h_op_d;
                    op.fd_x_op_a = thisZone.BoundaryCondition.UserProfile.fd_op_a;
                    op.ft_nutz_d = thisZone.BoundaryCondition.UserProfile.ft_nutz_d;
                    op.fd_nutz_a = thisZone.BoundaryCondition.UserProfile.fd_nutz_a;
                    op.ftheta_i_h_soll = thisZone.ResultsParameterZone.ftheta_i_h_setpoint;
                    op.ftheta_e_min = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Heating.ftheta_e;

                    op.enumOperationModeOperatingTimes = thisZone.ResultsParameterZone.enumOperationModeHeatingOperatingTimes;
                    op.enumOperationModeNonOperatingTimes = thisZone.ResultsParameterZone.enumOperationModeHeatingNonOperatingTimes;

                    op.fQdot_x_max = thisZone.P2Results.Qdot_h_max.fQdot_h_max_res * pEmission.fContribution;
                    for (short i = 0; i < 12; i++)
                    {
                        float part = 1f;

                        // part is fShareHeatingByRV when the zone is heated both statically and by
                        // AC. Demand is written only for AC-heated zones; otherwise fQ_x_b keeps
                        // its earlier value, while ft_x is always set.
                        if (thisZone.ResultsParameterZone.IsHeatedByStaticSystem == true && 
                            thisZone.ResultsParameterZone.IsHeatedByACSystem == true)
                        {
                            part = thisZone.ZoneVentilation.fShareHeatingByRV;
                        }

                        op.Monthly[i].ftheta_e = pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i];

                        if (thisZone.ResultsParameterZone.IsHeatedByACSystem == true)
                        {
                            op.Monthly[i].fQ_x_b = Math.Max(0, thisZone.P2Results.Q_h_b_a.Q_b_mth[i].fValue * pEmission.fContribution * part);
                            op.Monthly[i].fQ_rv_b = op.Monthly[i].fQ_x_b;
                        }
                        op.Monthly[i].ft_x = thisZone.P2Results.Q_h_b_a.t_x[i];
                        ((P0ZoneRelation)alZone[0]).fEnergyUse_h[i] = op.Monthly[i].fQ_x_b;
                        ((P0ZoneRelation)alZone[0]).strType = "Q_rv_b";
                    }

                    if (op.bIsNonResidential == false && thisZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones.Count > 0)
                    {
                        op.ft_rv_mech_day = thisZone.BoundaryCondition.UserProfile.ft_v_op_d;
                        // op.fV is the contribution-scaled zone volume, while the monthly air
                        // flows below use the zone's full fV.
                        op.fV = thisZone.ResultsParameterZone.fV * pEmission.fContribution;
                        for (short j = 0; j < 12; j++)
                        {
                            if (thisZone.ResultsParameterZone.IsVentilated == true && thisZone.ResultsParameterZone.IsHeated == true)
                            {
                                op.Monthly[j].ftheta_i = thisZone.P2Results.Q_h_b_a.Q_b_mth[j].Q_b_nutz.ftheta_i;
                                // With a linked domain, its fixed fn_mech_ZUL and fn_mech_ABL
                                // rates are used for every month. Without one, the zone's monthly
                                // P2 rates are used.
                                if (linkedDomain != null)
                                {
                                    op.Monthly[j].fVdot_mech_mth = (linkedDomain.ResultsParameterRVDomain.fn_mech_ZUL) * thisZone.ResultsParameterZone.fV;
                                    op.Monthly[j].fVdot_mech_ABL_mth = (linkedDomain.ResultsParameterRVDomain.fn_mech_ABL) * thisZone.ResultsParameterZone.fV;
                                }
                                else
                                {
                                    op.Monthly[j].fVdot_mech_mth = thisZone.P2Results.H_V_mech_nutz[j].fn_mech * thisZone.ResultsParameterZone.fV;
                                    op.Monthly[j].fVdot_mech_ABL_mth = (thisZone.P2Results.H_V_mech_nutz[j].fn_mech_ABL) * thisZone.ResultsParameterZone.fV;
                                }

                                bool bIsConst = false;
                                // If any RV unit of the emission runs UnregulatedAirflow, every
                                // month counts d_nutz ventilation days. Otherwise the same 0.0001
                                // threshold as in the HeatAir branch applies.
                                foreach (P6RVSystemUnit this_Unit in op.RVUnits)
                                {
                                    if (this_Unit.enumRVOperatingMode == (short)DIN18599Enumerations.P6Enums.RVOperatingMode.UnregulatedAirflow)
                                    {
                                        bIsConst = true;
                                    }
                                }

                                if (bIsConst == false)
                                {
                                    if (((thisZone.P2Results.H_V_mech_nutz[j].fn_mech_ZUL + thisZone.P2Results.H_V_mech_nutz[j].fn_mech_ABL) - 0.0001f) > 0.0f)
                                    {
                                        op.Monthly[j].ft_rv_mech_mth = thisZone.ResultsParameterZone.d_nutz[j];
                                    }
                                    else
                                    {
                                        op.Monthly[j].ft_rv_mech_mth = 0;
                                    }
                                }
                                else
                                {
                                    op.Monthly[j].ft_rv_mech_mth = thisZone.ResultsParameterZone.d_nutz[j];
                                }

                                if (thisZone.P3Results != null)
                                {
                                    op.Monthly[j].ftheta_V_mech_mth = thisZone.P2Results.Q_h_b_a.Q_b_mth[j].Q_b_nutz.H_V.ftheta_V_mech;
                                }
                            }
                        }
                    }
                    op.AddUpMonth();
                    break;

                case DIN18599Enumerations.P0Enums.CircuitType.HeatWaterForAC:

                    P5HeatEmissionComponent this_EmissionHeatAC = (P5HeatEmissionComponent)pEmission;
                    op = this_EmissionHeatAC.OperatingData;

                    // GetRelatedUnit returns relations whose strZoneID holds an AC unit ID. Data
                    // come from that unit's P7 operating data rather than from a zone.
                    alZone = this_EmissionHeatAC.GetRelatedUnit();
                    if (alZone == null)
                    {
                        if (pFirstIteration == true)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pEmission.strObjectID, pEmission.strName, (short)DIN18599Enumerations.P58Enums.CircuitType.None, "P58_DataModel_Warning_0002");
                            }
                        }
                        break;
                    }
                    thisUnit = pBuilding.GetUnitAC(((P0ZoneRelation)alZone[0]).strZoneID);

                    if (thisUnit == null)
                    {
                        if (pFirstIteration == true)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pEmission.strObjectID, pEmission.strName, (short)DIN18599Enumerations.P58Enums.CircuitType.None, "P58_DataModel_Warning_0003");
                            }
                        }
                        break;
                    }

                    op7 = thisUnit.OperatingData;

                    foreach (P0ZoneRelation this_RelationAir in op7.ZoneRelationAir)
                    {
                        // Zone relations of the AC unit are copied only for zones heated by the AC
                        // system. Their contribution and fEnergyUse_h_ac are scaled by this
                        // emission's contribution, and relations that Contains finds already in
                        // the list are skipped.
                        if (!(op.ZoneRelationHeatWaterAC.Contains(this_RelationAir)) && pBuilding.GetZone(this_RelationAir.strZoneID).ResultsParameterZone.IsHeatedByACSystem == true)
                        {
                            P0ZoneRelation this_RelationAirForEmission = new P0ZoneRelation(this_RelationAir);
                            this_RelationAirForEmission.fContribution = this_RelationAirForEmission.fContribution * pEmission.fContribution;
                            for (short i = 0; i < 12; i++)
                            {
                                this_RelationAirForEmission.fEnergyUse_h_ac[i] = this_RelationAir.fEnergyUse_h_ac[i] * pEmission.fContribution;
                            }
                            op.ZoneRelationHeatWaterAC.Add(this_RelationAirForEmission);
                        }
                    }

                    op.fA_NGF_ac = op7.fA_NGF_vh * pEmission.fContribution;
                    op.ft_x_op_d = op7.ft_x_op_d;
                    op.fd_x_op_a = op7.fd_x_op_a;
                    op.ft_nutz_d = op7.ft_nutz_d;

                    op.fQdot_x_max = thisUnit.P3ResultsForUnit.fQdot_h_ac_max * pEmission.fContribution;

                    for (short i = 0; i < 12; i++)
                    {
                        // Monthly demand is the AC unit's fQ_h_ac_b scaled and clipped at 0. Its
                        // ft_h_ac_op serves as ft_x, ft_x_ACUnitSupply and ft_h_rL. fd_h_rB is
                        // ft_h_rL divided by the daily ft_h_rL_d when that is positive; for
                        // example 310 with a daily 10 gives 31.
                        op.Monthly[i].fQ_x_b = Math.Max(0, op7.Monthly[i].fQ_h_ac_b * pEmission.fContribution);
                        op.Monthly[i].fQ_h_ac_b = op.Monthly[i].fQ_x_b;
                        op.Monthly[i].ft_x = op7.Monthly[i].ft_h_ac_op;
                        op.Monthly[i].ft_x_ACUnitSupply = op.Monthly[i].ft_x;
                        op.Monthly[i].ft_h_rL = op.Monthly[i].ft_x;
                        op.Monthly[i].ft_h_rL_d = op7.ft_x_op_d;
                        if (op.Monthly[i].ft_h_rL_d > 0)
                        {
                            op.Monthly[i].fd_h_rB = op.Monthly[i].ft_h_rL / op.Monthly[i].ft_h_rL_d;
                        }
                        // The AC unit's monthly flow and return temperatures go into the
                        // configuration. CalcMediumTemperature raises the circuit temperature to
                        // their mean in months with AC supply.
                        op.Configuration.ftheta_h_ac_VL[i] = op7.Monthly[i].ftheta_h_ac_VL;
                        op.Configuration.ftheta_h_ac_RL[i] = op7.Monthly[i].ftheta_h_ac_RL;
                    }
                    op.AddUpMonth();
                    break;

                case DIN18599Enumerations.P0Enums.CircuitType.HeatWaterForChiller:

                    P5HeatEmissionComponent this_EmissionHeatChiller = (P5HeatEmissionComponent)pEmission;
                    op = this_EmissionHeatChiller.OperatingData;

                    alZone = this_EmissionHeatChiller.GetRelatedUnit();
                    if (alZone == null)
                    {
                        if (pFirstIteration == true)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pEmission.strObjectID, pEmission.strName, (short)DIN18599Enumerations.P58Enums.CircuitType.None, "P58_DataModel_Warning_0002");
                            }
                        }
                        break;
                    }
                    // As in the AC branch, strZoneID carries the ID of the unit, here a cold
                    // generation unit.
                    thisUnitCold = pBuilding.GetUnitCooling(((P0ZoneRelation)alZone[0]).strZoneID);

                    if (thisUnitCold == null)
                    {
                        if (pFirstIteration == true)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pEmission.strObjectID, pEmission.strName, (short)DIN18599Enumerations.P58Enums.CircuitType.None, "P58_DataModel_Warning_0003");
                            }
                        }
                        break;
                    }

                    op7 = thisUnitCold.OperatingData;

                    // Cold-water relations are copied with fEnergyUse_c moved into fEnergyUse_h
                    // and scaled by contribution. Relations of cold-water-for-AC circuits have
                    // only their contribution scaled. Both kinds share one list.
                    foreach (P0ZoneRelation this_RelationColdWater in op7.ZoneRelationColdWater)
                    {
                        if (!(op.ZoneRelationHeatWaterChiller.Contains(this_RelationColdWater)))
                        {
                            P0ZoneRelation this_RelationWater = new P0ZoneRelation(this_RelationColdWater);
                            this_RelationWater.fContribution = this_RelationWater.fContribution * pEmission.fContribution;
                            for (short i = 0; i < 12; i++)
                            {
                                this_RelationWater.fEnergyUse_h[i] = this_RelationColdWater.fEnergyUse_c[i] * pEmission.fContribution;
                            }
                            op.ZoneRelationHeatWaterChiller.Add(this_RelationWater);
                        }
                    }
                    foreach (P0ZoneRelation this_RelationColdWaterAC in op7.ZoneRelationColdWaterForAC)
                    {
                        if (!(op.ZoneRelationHeatWaterChiller.Contains(this_RelationColdWaterAC)))
                        {
                            P0ZoneRelation this_RelationWaterForAC = new P0ZoneRelation(this_RelationColdWaterAC);
                            this_RelationWaterForAC.fContribution = this_RelationWaterForAC.fContribution * pEmission.fContribution;
                            op.ZoneRelationHeatWaterChiller.Add(this_RelationWaterForAC);
                        }
                    }

                    // The area combines the unit's fA_NGF and fA_NGF_c_ac, scaled by contribution.
                    op.fA_NGF_r = (op7.fA_NGF + op7.fA_NGF_c_ac) * pEmission.fContribution;
                    op.ft_x_op_d = op7.ft_x_op_d;
                    op.fd_x_op_a = op7.fd_x_op_a;
                    op.ft_nutz_d = op7.ft_nutz_d;

                    op.fQdot_x_max = thisUnitCold.OperatingData.fQdot_C_therm * pEmission.fContribution;

                    // These two temperatures feed CalcMediumTemperature when bChillerUnitSupply is
                    // set.
                    op.Configuration.ftheta_r_Nutz = thisUnitCold.OperatingData.ftheta_r_nutz;
                    op.Configuration.ftheta_r_Nutz_RL = thisUnitCold.OperatingData.ftheta_r_nutz_RL;

                    // Both operation modes are forced to Deactivation. The P5 merge in
                    // CalcOperatingData lets Deactivation win, so any aggregate that includes this
                    // emission carries it.
                    op.enumOperationModeOperatingTimes = (short)DIN18599Enumerations.P1Enums.Variation.Deactivation;
                    op.enumOperationModeNonOperatingTimes = (short)DIN18599Enumerations.P1Enums.Variation.Deactivation;


                    for (short i = 0; i < 12; i++)
                    {
                        // Demand is the cold unit's monthly fQ_C_outg_therm scaled and clipped at
                        // 0, with days derived from its ft_C_op as in the AC branch.
                        op.Monthly[i].fQ_x_b = Math.Max(0, thisUnitCold.OperatingData.Monthly[i].fQ_C_outg_therm * pEmission.fContribution);
                        op.Monthly[i].fQ_h_r_b = op.Monthly[i].fQ_x_b;
                        op.Monthly[i].ft_x = op7.Monthly[i].ft_C_op;
                        op.Monthly[i].ft_x_ColdUnitSupply = op.Monthly[i].ft_x;
                        op.Monthly[i].ft_h_rL = op.Monthly[i].ft_x;
                        op.Monthly[i].ft_h_rL_d = op7.ft_x_op_d;
                        if (op.Monthly[i].ft_h_rL_d > 0)
                        {
                            op.Monthly[i].fd_h_rB = op.Monthly[i].ft_h_rL / op.Monthly[i].ft_h_rL_d;
                        }

                    }
                    op.AddUpMonth();
                    break;

                case DIN18599Enumerations.P0Enums.CircuitType.HeatWaterRV:

                    P5HeatEmissionComponent this_EmissionHeatWaterRV = (P5HeatEmissionComponent)pEmission;
                    op = this_EmissionHeatWaterRV.OperatingData;

                    alZone = this_EmissionHeatWaterRV.GetRelatedUnit();
                    if (alZone == null)
                    {
                        if (pFirstIteration == true)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pEmission.strObjectID, pEmission.strName, (short)DIN18599Enumerations.P58Enums.CircuitType.None, "P58_DataModel_Warning_0002");
                            }
                        }
                        break;
                    }
                    // strZoneID again carries a unit ID, here an RV unit. That unit's P5 operating
                    // data are read as they stand, so they must be filled before these emissions
                    // are processed.
                    thisUnitRV = pBuilding.GetUnitRV(((P0ZoneRelation)alZone[0]).strZoneID);

                    if (thisUnitRV == null)
                    {
                        if (pFirstIteration == true)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pEmission.strObjectID, pEmission.strName, (short)DIN18599Enumerations.P58Enums.CircuitType.None, "P58_DataModel_Warning_0003");
                            }
                        }
                        break;
                    }

                    opRV = thisUnitRV.OperatingData;

                    foreach (P0ZoneRelation this_RelationHeatAirRV in opRV.ZoneRelationHeatAirRV)
                    {
                        if (!(op.ZoneRelationHeatWaterRV.Contains(this_RelationHeatAirRV)))
                        {
                            P0ZoneRelation this_RelationWaterRV = new P0ZoneRelation(this_RelationHeatAirRV);
                            this_RelationWaterRV.fContribution = this_RelationWaterRV.fContribution * pEmission.fContribution;
                            op.ZoneRelationHeatWaterRV.Add(this_RelationWaterRV);
                        }
                    }

                    op.fA_NGF_rv = opRV.fA_NGF_rv * pEmission.fContribution;
                    op.ft_x_op_d = opRV.ft_x_op_d;
                    op.fd_x_op_a = opRV.fd_x_op_a;
                    op.ft_nutz_d = opRV.ft_nutz_d;
                    op.ft_rv_mech_day = opRV.ft_rv_mech_day;

                    op.fQdot_x_max = opRV.fQdot_x_max * pEmission.fContribution;

                    for (short i = 0; i < 12; i++)
                    {
                        op.Monthly[i].ftheta_e = opRV.Monthly[i].ftheta_e;
                        // Demand is the RV unit's fQ_rv_outg scaled and clipped at 0, stored as
                        // both fQ_x_b and fQ_rv_b.
                        op.Monthly[i].fQ_x_b = Math.Max(0, opRV.Monthly[i].fQ_rv_outg * pEmission.fContribution);
                        op.Monthly[i].fQ_rv_b = op.Monthly[i].fQ_x_b;
                        op.Monthly[i].ft_x = opRV.Monthly[i].ft_x;
                        op.Monthly[i].ft_h_rL = opRV.Monthly[i].ft_x;
                        op.Monthly[i].ft_h_rL_d = opRV.ft_x_op_d;
                        if (op.Monthly[i].ft_h_rL_d > 0)
                        {
                            op.Monthly[i].fd_h_rB = op.Monthly[i].ft_h_rL / op.Monthly[i].ft_h_rL_d;
                        }
                    }

                    // The ventilation data are copied from the RV unit unscaled; only area,
                    // maximum power and demand above are scaled.
                    op.bIsNonResidential = opRV.bIsNonResidential;
                    op.ft_rv_mech_day = opRV.ft_rv_mech_day;
                    op.fV = opRV.fV;
                    op.ftheta_i_h_soll = opRV.ftheta_i_h_soll;

                    // enRVSystem is overwritten for each RV unit, so the last one in opRV.RVUnits
                    // supplies it. With none, it stays unchanged.
                    foreach (P6RVSystemUnit thisRVSystemUnit in opRV.RVUnits)
                    {
                        op.enRVSystem = thisRVSystemUnit.OperatingData.enRVSystem;
                    }
                    op.bHeatRecovery = opRV.bHeatRecovery;
                    op.bSoilAirHeatExchanger = opRV.bSoilAirHeatExchanger;

                    for (short i = 0; i < 12; i++)
                    {
                        op.Monthly[i].ftheta_i = opRV.Monthly[i].ftheta_i;
                        op.Monthly[i].fVdot_mech_mth = opRV.Monthly[i].fVdot_mech_mth;
                        op.Monthly[i].fVdot_mech_ABL_mth = opRV.Monthly[i].fVdot_mech_ABL_mth;
                        op.Monthly[i].ft_rv_mech_mth = opRV.Monthly[i].ft_rv_mech_mth;
                        op.Monthly[i].ftheta_V_mech_mth = opRV.Monthly[i].ftheta_V_mech_mth;
                        op.Monthly[i].feta_WUET_mth = opRV.Monthly[i].feta_WUET_mth;
                        op.AddUpMonth();
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Folds operating data op into the aggregate op_new, scaled by pContribution. Relations
        /// are copied with scaled contributions and energies. Areas, maximum powers, volumes, air
        /// flows and monthly demands are added. Times, temperatures and factors keep the maximum
        /// and ftheta_e_min the minimum. Operation modes keep the strongest and flags are ORed.
        /// Sums add to what op_new already holds, so merging the same op twice counts it twice.
        /// </summary>
        protected internal void CalcOperatingData(P5OperatingData op_new, P5OperatingData op, float pContribution)
        {
            // mittel and nenner form an area-weighted mean of ff_hydr. Each heat-water relation
            // adds op.ff_hydr × op.fA_NGF. RV, AC, chiller and heat-water-RV relations add 1 ×
            // op.fA_NGF, but only when newly copied. Example: ff_hydr 1.2 on one heat-water
            // relation plus one new AC relation, fA_NGF 100, gives (120 + 100) / 200 = 1.1. The
            // mean covers this op only and replaces op_new.ff_hydr.
            float mittel = 0;
            float nenner = 0;

            // RV units are added only if not already present.
            foreach (object this_Object in op.RVUnits)
            {
                if (op_new.RVUnits.Contains(this_Object) == false)
                {
                    op_new.RVUnits.Add(this_Object);
                }
            }

            foreach (P0ZoneRelation this_RelationHeatWater in op.ZoneRelationHeatWater)
            {
                if (!(op_new.ZoneRelationHeatWater.Contains(this_RelationHeatWater)))
                {
                    P0ZoneRelation this_RelationHeatWaterForUnit = new P0ZoneRelation(this_RelationHeatWater);
                    this_RelationHeatWaterForUnit.fContribution = this_RelationHeatWaterForUnit.fContribution * pContribution;
                    for (short i = 0; i < 12; i++)
                    {
                        this_RelationHeatWaterForUnit.fEnergyUse_h[i] = this_RelationHeatWater.fEnergyUse_h[i] * pContribution;
                    }
                    op_new.ZoneRelationHeatWater.Add(this_RelationHeatWaterForUnit);
                }
                mittel = mittel + (op.ff_hydr * op.fA_NGF);
                nenner = nenner + op.fA_NGF;
            }
            foreach (P0ZoneRelation this_RelationAHeatRV in op.ZoneRelationHeatAirRV)
            {
                if (!(op_new.ZoneRelationHeatAirRV.Contains(this_RelationAHeatRV)))
                {
                    P0ZoneRelation this_RelationHeatAirRVForUnit = new P0ZoneRelation(this_RelationAHeatRV);
                    this_RelationHeatAirRVForUnit.fContribution = this_RelationHeatAirRVForUnit.fContribution * pContribution;
                    for (short i = 0; i < 12; i++)
                    {
                        this_RelationHeatAirRVForUnit.fEnergyUse_h[i] = this_RelationAHeatRV.fEnergyUse_h[i] * pContribution;
                    }
                    op_new.ZoneRelationHeatAirRV.Add(this_RelationHeatAirRVForUnit);

                    mittel = mittel + 1 * op.fA_NGF;
                    nenner = nenner + op.fA_NGF;
                }
            }
            foreach (P0ZoneRelation this_RelationHeatWaterAC in op.ZoneRelationHeatWaterAC)
            {
                if (!(op_new.ZoneRelationHeatWaterAC.Contains(this_RelationHeatWaterAC)))
                {
                    P0ZoneRelation this_RelationHeatWaterACForUnit = new P0ZoneRelation(this_RelationHeatWaterAC);
                    this_RelationHeatWaterACForUnit.fContribution = this_RelationHeatWaterACForUnit.fContribution * pContribution;
                    for (short i = 0; i < 12; i++)
                    {
                        this_RelationHeatWaterACForUnit.fEnergyUse_h[i] = this_RelationHeatWaterAC.fEnergyUse_h[i] * pContribution;
                        this_RelationHeatWaterACForUnit.fEnergyUse_h_ac[i] = this_RelationHeatWaterAC.fEnergyUse_h_ac[i] * pContribution;
                    }
                    op_new.ZoneRelationHeatWaterAC.Add(this_RelationHeatWaterACForUnit);

                    mittel = mittel + 1 * op.fA_NGF;
                    nenner = nenner + op.fA_NGF;
                }
            }
            foreach (P0ZoneRelation this_RelationHeatWaterChiller in op.ZoneRelationHeatWaterChiller)
            {
                if (!(op_new.ZoneRelationHeatWaterChiller.Contains(this_RelationHeatWaterChiller)))
                {
                    P0ZoneRelation this_RelationHeatWaterChillerForUnit = new P0ZoneRelation(this_RelationHeatWaterChiller);
                    this_RelationHeatWaterChillerForUnit.fContribution = this_RelationHeatWaterChillerForUnit.fContribution * pContribution;
                    for (short i = 0; i < 12; i++)
                    {
                        this_RelationHeatWaterChillerForUnit.fEnergyUse_h[i] = this_RelationHeatWaterChiller.fEnergyUse_h[i] * pContribution;
                        this_RelationHeatWaterChillerForUnit.fEnergyUse_h_ac[i] = this_RelationHeatWaterChiller.fEnergyUse_h_ac[i] * pContribution;
                    }
                    op_new.ZoneRelationHeatWaterChiller.Add(this_RelationHeatWaterChillerForUnit);

                    mittel = mittel + 1 * op.fA_NGF;
                    nenner = nenner + op.fA_NGF;
                }
            }
            foreach (P0ZoneRelation this_RelationHeatWaterRV in op.ZoneRelationHeatWaterRV)
            {
                if (!(op_new.ZoneRelationHeatWaterRV.Contains(this_RelationHeatWaterRV)))
                {
                    P0ZoneRelation this_RelationHeatWaterRVForUnit = new P0ZoneRelation(this_RelationHeatWaterRV);
                    this_RelationHeatWaterRVForUnit.fContribution = this_RelationHeatWaterRVForUnit.fContribution * pContribution;
                    for (short i = 0; i < 12; i++)
                    {
                        this_RelationHeatWaterRVForUnit.fEnergyUse_h[i] = this_RelationHeatWaterRV.fEnergyUse_h[i] * pContribution;
                        this_RelationHeatWaterRVForUnit.fEnergyUse_h_ac[i] = this_RelationHeatWaterRV.fEnergyUse_h_ac[i] * pContribution;
                    }
                    op_new.ZoneRelationHeatWaterRV.Add(this_RelationHeatWaterRVForUnit);

                    mittel = mittel + 1 * op.fA_NGF;
                    nenner = nenner + op.fA_NGF;
                }
            }
            // DHW-feeding relations have only their contribution scaled and add nothing to the
            // ff_hydr mean.
            foreach (P0ZoneRelation this_RelationHeatWaterDHW in op.ZoneRelationHeatForDHW)
            {
                if (!(op_new.ZoneRelationHeatForDHW.Contains(this_RelationHeatWaterDHW)))
                {
                    P0ZoneRelation this_RelationHeatWaterDHWForUnit = new P0ZoneRelation(this_RelationHeatWaterDHW);
                    this_RelationHeatWaterDHWForUnit.fContribution = this_RelationHeatWaterDHWForUnit.fContribution * pContribution;
                    op_new.ZoneRelationHeatForDHW.Add(this_RelationHeatWaterDHWForUnit);
                }
            }
            op_new.fA_NGF = op_new.fA_NGF + (op.fA_NGF * pContribution);
            op_new.fA_NGF_ac = op_new.fA_NGF_ac + (op.fA_NGF_ac * pContribution);
            op_new.fA_NGF_r = op_new.fA_NGF_r + (op.fA_NGF_r * pContribution);
            op_new.fA_NGF_rv = op_new.fA_NGF_rv + (op.fA_NGF_rv * pContribution);
            op_new.fQdot_x_max = op_new.fQdot_x_max + (op.fQdot_x_max * pContribution);
            // fh_R is taken from the op merged last, not combined.
            op_new.fh_R = op.fh_R;
            // Daily and annual times, the setpoint and fn take the larger value, as do the
            // configuration temperatures and pump factor. Example: ft_x_op_d 14 and 16 give 16.
            op_new.ft_x_op_d = Math.Max(op_new.ft_x_op_d, op.ft_x_op_d);
            op_new.fd_x_op_a = Math.Max(op_new.fd_x_op_a, op.fd_x_op_a);
            op_new.fd_nutz_a = Math.Max(op_new.fd_nutz_a, op.fd_nutz_a);
            op_new.ft_nutz_d = Math.Max(op_new.ft_nutz_d, op.ft_nutz_d);
            op_new.ftheta_i_h_soll = Math.Max(op_new.ftheta_i_h_soll, op.ftheta_i_h_soll);
            op_new.fn = Math.Max(op_new.fn, op.fn);
            op_new.Configuration.ftheta_VA = Math.Max(op_new.Configuration.ftheta_VA, op.Configuration.ftheta_VA);
            op_new.Configuration.ftheta_RA = Math.Max(op_new.Configuration.ftheta_RA, op.Configuration.ftheta_RA);
            op_new.Configuration.ftheta_r_Nutz = Math.Max(op_new.Configuration.ftheta_r_Nutz, op.Configuration.ftheta_r_Nutz);
            op_new.Configuration.ftheta_r_Nutz_RL = Math.Max(op_new.Configuration.ftheta_r_Nutz_RL, op.Configuration.ftheta_r_Nutz_RL);
            op_new.Configuration.ff_d_PM = Math.Max(op_new.Configuration.ff_d_PM, op.Configuration.ff_d_PM);

            // With no counted relations, or only zero areas, nenner is 0 and ff_hydr falls back to
            // 1.
            if (nenner > 0)
            {
                op_new.ff_hydr = mittel / nenner;
            }
            else
            {
                op_new.ff_hydr = 1;
            }

            // When op_new.ftheta_e_min equals -1 by CompareFloats3, op's value is copied;
            // otherwise the lower one is kept. Example: -1, then -12, then -14 gives -12 and then
            // -14.
            if (Utilities.CompareFloats3(op_new.ftheta_e_min, -1))
            {
                op_new.ftheta_e_min = op.ftheta_e_min;
            }
            else
            {
                op_new.ftheta_e_min = Math.Min(op_new.ftheta_e_min, op.ftheta_e_min);
            }

            // Modes rank Deactivation over OptimizationStartStop over NoVariation. If either side
            // has Deactivation the result does; otherwise OptimizationStartStop if either has it;
            // otherwise NoVariation, which also absorbs any other code.
            if (op.enumOperationModeOperatingTimes == (short)DIN18599Enumerations.P1Enums.Variation.Deactivation || op_new.enumOperationModeOperatingTimes == (short)DIN18599Enumerations.P1Enums.Variation.Deactivation)
            {
                op_new.enumOperationModeOperatingTimes = (short)DIN18599Enumerations.P1Enums.Variation.Deactivation;
            }
            else if (op.enumOperationModeOperatingTimes == (short)DIN18599Enumerations.P1Enums.Variation.OptimizationStartStop || op_new.enumOperationModeOperatingTimes == (short)DIN18599Enumerations.P1Enums.Variation.OptimizationStartStop)
            {
                op_new.enumOperationModeOperatingTimes = (short)DIN18599Enumerations.P1Enums.Variation.OptimizationStartStop;
            }
            else
            {
                op_new.enumOperationModeOperatingTimes = (short)DIN18599Enumerations.P1Enums.Variation.NoVariation;
            }

            if (op.enumOperationModeNonOperatingTimes == (short)DIN18599Enumerations.P1Enums.Variation.Deactivation || op_new.enumOperationModeNonOperatingTimes == (short)DIN18599Enumerations.P1Enums.Variation.Deactivation)
            {
                op_new.enumOperationModeNonOperatingTimes = (short)DIN18599Enumerations.P1Enums.Variation.Deactivation;
            }
            else if (op.enumOperationModeNonOperatingTimes == (short)DIN18599Enumerations.P1Enums.Variation.OptimizationStartStop || op_new.enumOperationModeNonOperatingTimes == (short)DIN18599Enumerations.P1Enums.Variation.OptimizationStartStop)
            {
                op_new.enumOperationModeNonOperatingTimes = (short)DIN18599Enumerations.P1Enums.Variation.OptimizationStartStop;
            }
            else
            {
                op_new.enumOperationModeNonOperatingTimes = (short)DIN18599Enumerations.P1Enums.Variation.NoVariation;
            }

            // The aggregate is residential only if both sides are; one non-residential part makes
            // it non-residential.
            if (op.bIsNonResidential == false && op_new.bIsNonResidential == false)
            {
                op_new.bIsNonResidential = false;
            }
            else
            {
                op_new.bIsNonResidential = true;
            }

            op_new.ft_rv_mech_day = Math.Max(op_new.ft_rv_mech_day, op.ft_rv_mech_day);
            op_new.fV = op_new.fV + (op.fV * pContribution);
            op_new.bHeatRecovery = op_new.bHeatRecovery || op.bHeatRecovery;
            op_new.bSoilAirHeatExchanger = op_new.bSoilAirHeatExchanger || op.bSoilAirHeatExchanger;
            // Monthly energies and air flows are summed after scaling. Times, day counts,
            // temperatures and recovery rates take the maximum. ftheta_e is copied from op, so the
            // part merged last supplies the outside temperature.
            for (short i = 0; i < 12; i++)
            {
                op_new.Monthly[i].fQ_x_b = op_new.Monthly[i].fQ_x_b + (op.Monthly[i].fQ_x_b * pContribution);
                op_new.Monthly[i].fQ_h_b = op_new.Monthly[i].fQ_h_b + (op.Monthly[i].fQ_h_b * pContribution);
                op_new.Monthly[i].fQ_h_ac_b = op_new.Monthly[i].fQ_h_ac_b + (op.Monthly[i].fQ_h_ac_b * pContribution);
                op_new.Monthly[i].fQ_h_r_b = op_new.Monthly[i].fQ_h_r_b + (op.Monthly[i].fQ_h_r_b * pContribution);
                op_new.Monthly[i].fQ_rv_b = op_new.Monthly[i].fQ_rv_b + (op.Monthly[i].fQ_rv_b * pContribution);
                op_new.Monthly[i].ft_x = Math.Max(op_new.Monthly[i].ft_x, op.Monthly[i].ft_x);
                op_new.Monthly[i].ft_x_ACUnitSupply = Math.Max(op_new.Monthly[i].ft_x_ACUnitSupply, op.Monthly[i].ft_x_ACUnitSupply);
                op_new.Monthly[i].ft_x_ColdUnitSupply = Math.Max(op_new.Monthly[i].ft_x_ColdUnitSupply, op.Monthly[i].ft_x_ColdUnitSupply);
                op_new.Monthly[i].ftheta_i = Math.Max(op_new.Monthly[i].ftheta_i, op.Monthly[i].ftheta_i);
                op_new.Monthly[i].ft_h_rL_d = Math.Max(op_new.Monthly[i].ft_h_rL_d, op.Monthly[i].ft_h_rL_d);
                op_new.Monthly[i].ft_h_rL = Math.Max(op_new.Monthly[i].ft_h_rL, op.Monthly[i].ft_h_rL);
                op_new.Monthly[i].fd_h_rB = Math.Max(op_new.Monthly[i].fd_h_rB, op.Monthly[i].fd_h_rB);
                op_new.Configuration.ftheta_h_ac_VL[i] = Math.Max(op_new.Configuration.ftheta_h_ac_VL[i], op.Configuration.ftheta_h_ac_VL[i]);
                op_new.Configuration.ftheta_h_ac_RL[i] = Math.Max(op_new.Configuration.ftheta_h_ac_RL[i], op.Configuration.ftheta_h_ac_RL[i]);
                op_new.Monthly[i].fVdot_mech_mth = op_new.Monthly[i].fVdot_mech_mth + (op.Monthly[i].fVdot_mech_mth * pContribution);
                op_new.Monthly[i].fVdot_mech_ABL_mth = op_new.Monthly[i].fVdot_mech_ABL_mth + (op.Monthly[i].fVdot_mech_ABL_mth * pContribution);
                op_new.Monthly[i].ft_rv_mech_mth = Math.Max(op_new.Monthly[i].ft_rv_mech_mth, op.Monthly[i].ft_rv_mech_mth);
                op_new.Monthly[i].ftheta_V_mech_mth = Math.Max(op_new.Monthly[i].ftheta_V_mech_mth, op.Monthly[i].ftheta_V_mech_mth);
                op_new.Monthly[i].feta_WUET_mth = Math.Max(op_new.Monthly[i].feta_WUET_mth, op.Monthly[i].feta_WUET_mth);
                op_new.Monthly[i].ftheta_e = op.Monthly[i].ftheta_e;
            }
            op_new.AddUpMonth();
        }

        /// <summary>
        /// DHW counterpart of the merge above. Relations are copied with scaled contribution and
        /// fEnergyUse_h, and area and daily demand are summed after scaling. fn_Sp, fz and the
        /// times keep their maxima, ftheta_e_min follows the same -1 rule, and enRVSystem and
        /// monthly ftheta_e are taken from op.
        /// </summary>
        protected internal void CalcOperatingData(P8OperatingData op_new, P8OperatingData op, float pContribution)
        {
            foreach (P0ZoneRelation this_RelationDHW in op.ZoneRelationDHW)
            {
                if (!(op_new.ZoneRelationDHW.Contains(this_RelationDHW)))
                {
                    P0ZoneRelation this_RelationHeatWaterForUnit = new P0ZoneRelation(this_RelationDHW);
                    this_RelationHeatWaterForUnit.fContribution = this_RelationHeatWaterForUnit.fContribution * pContribution;
                    for (short i = 0; i < 12; i++)
                    {
                        this_RelationHeatWaterForUnit.fEnergyUse_h[i] = this_RelationDHW.fEnergyUse_h[i] * pContribution;
                    }
                    op_new.ZoneRelationDHW.Add(this_RelationHeatWaterForUnit);
                }
            }
            op_new.fA_NGF = op_new.fA_NGF + (op.fA_NGF * pContribution);
            op_new.fQ_w_b_d = op_new.fQ_w_b_d + (op.fQ_w_b_d * pContribution);
            op_new.ft_nutz_d = Math.Max(op_new.ft_nutz_d, op.ft_nutz_d);
            op_new.fd_op_a = Math.Max(op_new.fd_op_a, op.fd_op_a);
            op_new.fn_Sp = Math.Max(op_new.fn_Sp, op.fn_Sp);
            op_new.ftheta_i_h_soll = Math.Max(op_new.ftheta_i_h_soll, op.ftheta_i_h_soll);
            op_new.fz = Math.Max(op_new.fz, op.fz);

            if (Utilities.CompareFloats3(op_new.ftheta_e_min, -1))
            {
                op_new.ftheta_e_min = op.ftheta_e_min;
            }
            else
            {
                op_new.ftheta_e_min = Math.Min(op_new.ftheta_e_min, op.ftheta_e_min);
            }

            if (op.bIsNonResidential == false && op_new.bIsNonResidential == false)
            {
                op_new.bIsNonResidential = false;
            }
            else
            {
                op_new.bIsNonResidential = true;
            }

            op_new.ft_rv_mech_day = Math.Max(op_new.ft_rv_mech_day, op.ft_rv_mech_day);
            op_new.enRVSystem = op.enRVSystem;
            op_new.bHeatRecovery = op_new.bHeatRecovery || op.bHeatRecovery;
            for (short i = 0; i < 12; i++)
            {
                op_new.Monthly[i].fQ_w_b = op_new.Monthly[i].fQ_w_b + (op.Monthly[i].fQ_w_b * pContribution);
                op_new.Monthly[i].ft_x = Math.Max(op_new.Monthly[i].ft_x, op.Monthly[i].ft_x);
                op_new.Monthly[i].fd_nutz = Math.Max(op_new.Monthly[i].fd_nutz, op.Monthly[i].fd_nutz);
                op_new.Monthly[i].fVdot_mech_ABL_mth = op_new.Monthly[i].fVdot_mech_ABL_mth + (op.Monthly[i].fVdot_mech_ABL_mth * pContribution);
                op_new.Monthly[i].ft_rv_mech_mth = Math.Max(op_new.Monthly[i].ft_rv_mech_mth, op.Monthly[i].ft_rv_mech_mth);
                op_new.Monthly[i].ftheta_e = op.Monthly[i].ftheta_e;
            }
            op_new.AddUpMonth();
        }

        /// <summary>
        /// Computes two monthly factors from the operation modes and derives from them daily hours
        /// ft_h_rL_d, days fd_h_rB and monthly hours ft_h_rL. ff_L_NA is 0 for Deactivation and 1
        /// for NoVariation. For OptimizationStartStop it rises linearly from 0 at ftheta_e_min to 1
        /// at ftheta_NA_Grenz. ff_L_WA follows the same pattern. A mode with no case leaves that
        /// month's stored factor unchanged.
        /// </summary>
        private void CalcSystemOperatingTime(P5OperatingData op)
        {
            int[] daysPerMonth = Utilities.GetDaysPerMonth();

            for (short i = 0; i < 12; i++)
            {
                switch (op.enumOperationModeOperatingTimes)
                {
                    case (short)DIN18599Enumerations.P1Enums.Variation.Deactivation:
                        op.Monthly[i].ff_L_NA = 0;
                        break;

                    case (short)DIN18599Enumerations.P1Enums.Variation.NoVariation:
                        op.Monthly[i].ff_L_NA = 1;
                        break;

                    case (short)DIN18599Enumerations.P1Enums.Variation.OptimizationStartStop:
                        if (op.ftheta_NA_Grenz - op.ftheta_e_min > 0)
                        {
                            // Only the upper bound is capped. Example: ftheta_NA_Grenz 10,
                            // ftheta_e_min -10 and a month at 0 give 1 - 10/20 = 0.5; a month at
                            // 15 gives 1.25, capped to 1.
                            op.Monthly[i].ff_L_NA = Math.Min(1, 1 - (((float)(op.ftheta_NA_Grenz - op.Monthly[i].ftheta_e)) / ((float)(op.ftheta_NA_Grenz - op.ftheta_e_min))));
                        }
                        else
                        {
                            op.Monthly[i].ff_L_NA = 0;
                        }
                        break;
                }

                // Daily hours run from ft_x_op_d when the factor is 1 up to 24 when it is 0.
                // Example: ft_x_op_d 14 with factor 0.5 gives 24 - 0.5 × 10 = 19.
                op.Monthly[i].ft_h_rL_d = 24 - (op.Monthly[i].ff_L_NA * (24 - op.ft_x_op_d));

                switch (op.enumOperationModeNonOperatingTimes)
                {
                    case (short)DIN18599Enumerations.P1Enums.Variation.Deactivation:
                        op.Monthly[i].ff_L_WA = 0;
                        break;

                    case (short)DIN18599Enumerations.P1Enums.Variation.NoVariation:
                        op.Monthly[i].ff_L_WA = 1;
                        break;

                    case (short)DIN18599Enumerations.P1Enums.Variation.OptimizationStartStop:
                        if (op.ftheta_NA_Grenz - op.ftheta_e_min > 0)
                        {
                            op.Monthly[i].ff_L_WA = Math.Min(1, 1 - (((float)(op.ftheta_WA_Grenz - op.Monthly[i].ftheta_e)) / ((float)(op.ftheta_WA_Grenz - op.ftheta_e_min))));
                        }
                        else
                        {
                            op.Monthly[i].ff_L_WA = 0;
                        }
                        break;
                }

                // Days in operation: the year's days reduced by ff_L_WA times the non-use days,
                // spread over the month and scaled by ft_x over the month's hours, capped at the
                // month's day count. Example: 31 days, ff_L_WA 1, fd_nutz_a 250, ft_x 372 gives 31
                // × 250/365 × 372/744 ≈ 10.6.
                op.Monthly[i].fd_h_rB = Math.Min(daysPerMonth[i], daysPerMonth[i] * (365 - (op.Monthly[i].ff_L_WA * (365 - op.fd_nutz_a))) / 365 * op.Monthly[i].ft_x / (daysPerMonth[i] * 24));

                // Circuits connected to a DHW station run every day of the month for 24 hours,
                // with flow 65 and the return from CalcDeltaThetaRL. These values override those
                // computed above.
                if (op.Configuration.bConnectedToDHWStation == true)
                {
                    op.Monthly[i].fd_h_rB = daysPerMonth[i];
                    op.Monthly[i].ft_h_rL_d = 24;
                    op.Monthly[i].ftheta_VL = 65;
                    // For two station configurations CalcDeltaThetaRL returns the ftheta_RL
                    // already stored for the month, so that value is kept.
                    op.Monthly[i].ftheta_RL = CalcDeltaThetaRL(op, i);
                    op.Monthly[i].ftheta_HK = (op.Monthly[i].ftheta_VL + op.Monthly[i].ftheta_RL) / 2;
                }

                // ft_h_rL is computed last so it includes the station overrides; a 31-day station
                // month gives 24 × 31 = 744.
                op.Monthly[i].ft_h_rL = op.Monthly[i].ft_h_rL_d * op.Monthly[i].fd_h_rB;
            }
        }

        /// <summary>
        /// Returns the value CalcSystemOperatingTime stores as ftheta_RL, chosen by
        /// enStationConfiguration. ConstReturnTemp and unknown values give 40. DependingReturnTemp
        /// gives the month's stored ftheta_RL. OnOffReturnTemp gives the stored value only in
        /// months with ft_x &gt; 0, else 40.
        /// </summary>
        protected internal float CalcDeltaThetaRL(P5OperatingData op, short i)
        {
            switch (op.Configuration.enStationConfiguration)
            {
                case DIN18599Enumerations.P58Enums.HgStationReturnTempConfiguration.ConstReturnTemp:
                    return 40;

                case DIN18599Enumerations.P58Enums.HgStationReturnTempConfiguration.DependingReturnTemp:
                    return op.Monthly[i].ftheta_RL;

                case DIN18599Enumerations.P58Enums.HgStationReturnTempConfiguration.OnOffReturnTemp:
                    if (op.Monthly[i].ft_x > 0)
                    {
                        return op.Monthly[i].ftheta_RL;
                    }
                    else
                    {
                        return 40;
                    }                  

                default:
                    return 40;
            }
        }

        /// <summary>
        /// Sets design and monthly circuit temperatures. Constant-temperature boilers fix
        /// ftheta_HK_h at 70. Otherwise, when fn is positive, flow and return follow fbeta_h with
        /// exponent 1/fn between the setpoint and the design values. Then AC and chiller supply can
        /// raise each month's ftheta_HK. fbeta_h is set in this class only by the CalcLoadDegree
        /// methods, so one of them must run first.
        /// </summary>
        protected internal virtual void CalcMediumTemperature(P5OperatingData op, P58HeatGeneratorComponent pGen = null)
        {
            // Supplying an RV or AC unit forces fn to 1.3 before the branches below. This also
            // makes the fn > 0 test pass.
            if (op.RVConfiguration.bRVUnitSupply == true || op.Configuration.bACUnitSupply == true)
            {
                op.fn = 1.3f;
            }

            if (op.Configuration.bConstantTemperatureBoiler == true)
            {
                op.ftheta_HK_A = 70;
                // In the constant-temperature case, the spread and fdeltatheta_A use the
                // configured flow and return, but ftheta_HK_A and the monthly ftheta_HK_h stay at
                // 70. The monthly ftheta_VL and ftheta_RL are not set here.
                op.fdeltatheta_HK = op.Configuration.ftheta_VA - op.Configuration.ftheta_RA;
                op.fdeltatheta_A = ((op.Configuration.ftheta_VA + op.Configuration.ftheta_RA) / 2) - op.ftheta_i_h_soll;
                for (short i = 0; i < 12; i++)
                {
                    op.Monthly[i].ftheta_HK_h = 70f;
                    op.Monthly[i].fdeltatheta_HK = op.Configuration.ftheta_VA - op.Configuration.ftheta_RA;                
                }
            }
            else if (op.fn > 0)
            {
                // A generator at a lower temperature level replaces the configuration
                // temperatures. The change is made on op.Configuration, so it remains for later
                // readers of op.
                if (pGen != null && pGen.bLowerTemperatureLevel == true)
                {
                    op.Configuration.ftheta_VA = pGen.ftheta_VA;
                    op.Configuration.ftheta_RA = pGen.ftheta_RA;
                }

                // Temperatures not above 0.001 fall back to 70 for flow and 55 for return, and
                // these defaults are written into the configuration.
                if (op.Configuration.ftheta_VA <= 0.001)
                {
                    op.Configuration.ftheta_VA = 70;
                }
                if (op.Configuration.ftheta_RA <= 0.001)
                {
                    op.Configuration.ftheta_RA = 55;
                }

                op.ftheta_HK_A = (op.Configuration.ftheta_VA + op.Configuration.ftheta_RA) / 2;
                op.fdeltatheta_HK = op.Configuration.ftheta_VA - op.Configuration.ftheta_RA;
                op.fdeltatheta_A = ((op.Configuration.ftheta_VA + op.Configuration.ftheta_RA) / 2) - op.ftheta_i_h_soll;
                for (short i = 0; i < 12; i++)
                {
                    if (op.Monthly[i].fbeta_h > 0)
                    {
                        // Example: ftheta_VA 70, ftheta_RA 55, setpoint 20, fn 1.3, fbeta_h 0.5.
                        // Flow is 50 × 0.5^(1/1.3) + 20 ≈ 49.3, return is 35 × 0.587 + 20 ≈ 40.5,
                        // and ftheta_HK_h is their mean, about 44.9.
                        op.Monthly[i].ftheta_VL = (op.Configuration.ftheta_VA - op.ftheta_i_h_soll) * (float)Math.Pow(op.Monthly[i].fbeta_h, 1 / op.fn) + op.ftheta_i_h_soll;
                        op.Monthly[i].ftheta_RL = (op.Configuration.ftheta_RA - op.ftheta_i_h_soll) * (float)Math.Pow(op.Monthly[i].fbeta_h, 1 / op.fn) + op.ftheta_i_h_soll;
                        op.Monthly[i].fdeltatheta_HK = op.Monthly[i].ftheta_VL - op.Monthly[i].ftheta_RL;
                        op.Monthly[i].ftheta_HK_h = 0.5f * (op.Monthly[i].ftheta_VL + op.Monthly[i].ftheta_RL);
                    }
                    else
                    {
                        // Months without load (fbeta_h not above 0) sit at the setpoint, giving
                        // zero spread.
                        op.Monthly[i].ftheta_VL = op.ftheta_i_h_soll;
                        op.Monthly[i].ftheta_RL = op.ftheta_i_h_soll;
                        op.Monthly[i].fdeltatheta_HK = op.Monthly[i].ftheta_VL - op.Monthly[i].ftheta_RL;
                        op.Monthly[i].ftheta_HK_h = 0.5f * (op.Monthly[i].ftheta_VL + op.Monthly[i].ftheta_RL);
                    }
                }
            }
            // Starts each month from ftheta_HK_h and, in months with AC or chiller supply time,
            // raises it to the mean of that supply's flow and return. The single fdeltatheta_HK
            // widens to their spread. Example: AC at 55/45 in a month with ftheta_HK_h 40 gives
            // 50. Both checks compare with ftheta_HK_h, so when both apply the chiller result
            // replaces the AC one.
            for (short i = 0; i < 12; i++)
            {
                op.Monthly[i].ftheta_HK = op.Monthly[i].ftheta_HK_h;
                if (op.Configuration.bACUnitSupply == true && op.Monthly[i].ft_x_ACUnitSupply > 0)
                {
                    float ftheta_h_ac_mean = (op.Configuration.ftheta_h_ac_VL[i] + op.Configuration.ftheta_h_ac_RL[i]) / 2;
                    op.fdeltatheta_HK = Math.Max(op.fdeltatheta_HK, (op.Configuration.ftheta_h_ac_VL[i] - op.Configuration.ftheta_h_ac_RL[i]));
                    op.Monthly[i].ftheta_HK = Math.Max(ftheta_h_ac_mean, op.Monthly[i].ftheta_HK_h);
                }
                if (op.Configuration.bChillerUnitSupply == true && op.Monthly[i].ft_x_ColdUnitSupply > 0)
                {
                    float ftheta_r_mean = (op.Configuration.ftheta_r_Nutz + op.Configuration.ftheta_r_Nutz_RL) / 2;
                    op.fdeltatheta_HK = Math.Max(op.fdeltatheta_HK, (op.Configuration.ftheta_r_Nutz - op.Configuration.ftheta_r_Nutz_RL));
                    op.Monthly[i].ftheta_HK = Math.Max(ftheta_r_mean, op.Monthly[i].ftheta_HK_h);
                }
            }
            op.AddUpMonth();
        }

        /// <summary>
        /// Load degree at the emission: monthly output equals demand fQ_x_b, and fbeta_h is output
        /// / (fQdot_x_max × ft_x), or 0 when that product is not positive. Example: 3000 with
        /// fQdot_x_max 10 and ft_x 600 gives 0.5.
        /// </summary>
        protected internal void CalcLoadDegreeEmission(P5OperatingData op, P5ResultsEnergyHeat pResults, short pType)
        {
            for (short i = 0; i < 12; i++)
            {
                op.Monthly[i].fQ_x_outg = op.Monthly[i].fQ_x_b;

                if ((op.fQdot_x_max * op.Monthly[i].ft_x) > 0)
                {
                    op.Monthly[i].fbeta_h = op.Monthly[i].fQ_x_outg / (op.fQdot_x_max * op.Monthly[i].ft_x);
                }
                else
                {
                    op.Monthly[i].fbeta_h = 0;
                }
            }
        }

        /// <summary>
        /// As for the emission, but output adds the month's value from pResults, after
        /// pResults.AddUp, to the demand. For DHW-station circuits, ft_x is overwritten with 24 ×
        /// the month's days before the division.
        /// </summary>
        protected internal void CalcLoadDegreeDistribution(P5OperatingData op, P5ResultsEnergyHeat pResults, short pType)
        {
            pResults.AddUp();

            for (short i = 0; i < 12; i++)
            {
                op.Monthly[i].fQ_x_outg = op.Monthly[i].fQ_x_b + pResults.Monthly[i].fValue;

                if (op.Configuration.bConnectedToDHWStation == true)
                {
                    op.Monthly[i].ft_x = 24 * Utilities.GetDaysPerMonth(i);
                }

                if ((op.fQdot_x_max * op.Monthly[i].ft_x) > 0)
                {
                    op.Monthly[i].fbeta_h = op.Monthly[i].fQ_x_outg / (op.fQdot_x_max * op.Monthly[i].ft_x);
                }
                else
                {
                    op.Monthly[i].fbeta_h = 0;
                }
            }
        }

        /// <summary>
        /// Here output is the monthly value of pResults alone, without the demand. fbeta_h uses the
        /// same division and zero guard.
        /// </summary>
        protected internal void CalcLoadDegreeStorage(P5OperatingData op, P5ResultsEnergyHeat pResults)
        {
            pResults.AddUp();

            for (short i = 0; i < 12; i++)
            {
                op.Monthly[i].fQ_x_outg = pResults.Monthly[i].fValue;

                if ((op.fQdot_x_max * op.Monthly[i].ft_x) > 0)
                {
                    op.Monthly[i].fbeta_h = op.Monthly[i].fQ_x_outg / (op.fQdot_x_max * op.Monthly[i].ft_x);
                }
                else
                {
                    op.Monthly[i].fbeta_h = 0;
                }
            }
        }

        /// <summary>
        /// With pNoAddUp false, pResults is added up and copied into fQ_x_outg; with true,
        /// fQ_x_outg is left as it is. In both cases fbeta_h is computed from fQ_x_outg_total, so
        /// that field must already hold the intended output.
        /// </summary>
        protected internal void CalcLoadDegreeGeneration(P5OperatingData op, P5ResultsEnergyHeat pResults, bool pNoAddUp)
        {
            if (pNoAddUp == false)
            {            
                pResults.AddUp();
            }

            for (short i = 0; i < 12; i++)
            {
                if (pNoAddUp == false)
                {
                    op.Monthly[i].fQ_x_outg = pResults.Monthly[i].fValue;
                }

                if ((op.fQdot_x_max * op.Monthly[i].ft_x) > 0)
                {
                    op.Monthly[i].fbeta_h = op.Monthly[i].fQ_x_outg_total / (op.fQdot_x_max * op.Monthly[i].ft_x);
                }
                else
                {
                    op.Monthly[i].fbeta_h = 0;
                }
            }
        }

        /// <summary>
        /// Raises a GeometryError with key P0_DataModel_Error_0006 when fB, fL or fh_G is at most
        /// 0.0001 or sn_G is below 1, passing true through to TriggerError. Without an events
        /// interface nothing happens.
        /// </summary>
        private void CheckIfBuildingGeometryIsSet(P0Geometry pGeometry)
        {
            if (pGeometry.fB <= 0.0001 || pGeometry.fL <= 0.0001 || pGeometry.fh_G <= 0.0001 || pGeometry.sn_G < 1)
            {
                if (this.theAdditionalInterfaces.theEvents != null)
                {
                    this.theAdditionalInterfaces.theEvents.TriggerError((short)DIN18599DataModel.DIN18599Enumerations.P58Enums.Calculation.GeometryError, "P0_DataModel_Error_0006", true);
                }
            }
        }

        /// <summary>
        /// Returns the stored ptheta_L_m unless pStandard is set, in which case a standard value is
        /// picked by duct type and system. For supply ducts, Constant gives ptheta_u.
        /// VariableMassFlow gives ptheta_u unless pHeatPump is set, then 29 without and 35 with
        /// heat recovery. VariableMassFlowReheat steps by ptheta_ZUL_Auslegung: below 40 gives 29,
        /// below 50 gives 35, else 41. Other systems and duct types give ptheta_u.
        /// </summary>
        protected internal float Standard_theta_L_m_rv(bool pStandard, float ptheta_L_m, P6Enums.RVSystem pSystem, short pDuctType, bool pHeatRecovery, bool pHeatPump, float ptheta_v_mech_mth, float ptheta_u, float ptheta_ZUL_Auslegung, float ptheta_ex, float ptheta_e, float peta_WUET)
        {
            if (pStandard == true)
            {
                if (pDuctType == (short)P6Enums.DuctType.Supply)
                {
                    if (pSystem == P6Enums.RVSystem.Constant)
                    {
                        return ptheta_u;
                    }
                    else if (pSystem == P6Enums.RVSystem.VariableMassFlow)
                    {
                        if (pHeatRecovery == false && pHeatPump == false)
                        {
                            return ptheta_u;
                        }
                        else if (pHeatRecovery == true && pHeatPump == false)
                        {
                            return ptheta_u;
                        }
                        else if (pHeatRecovery == false && pHeatPump == true)
                        {
                            return 29;
                        }
                        else if (pHeatRecovery == true && pHeatPump == true)
                        {
                            return 35;
                        }
                        else
                        {
                            return ptheta_u;
                        }
                    }
                    else if (pSystem == P6Enums.RVSystem.VariableMassFlowReheat)
                    {
                        // Example: ptheta_ZUL_Auslegung 45 fails the first test and passes the
                        // second, giving 35.
                        if (ptheta_ZUL_Auslegung < 40)
                        {
                            return 29;
                        }
                        else if (ptheta_ZUL_Auslegung < 50)
                        {
                            return 35;
                        }
                        else
                        {
                            return 41;
                        }
                    }
                    else
                    {
                        return ptheta_u;
                    }
                }
                else if (pDuctType == (short)P6Enums.DuctType.Extract)
                {
                    if (pHeatRecovery == false)
                    {
                        return 21;
                    }
                    else
                    {
                        // With heat recovery the extract value moves from ptheta_ex toward
                        // ptheta_e by peta_WUET. Example: ptheta_ex 20, ptheta_e 0, peta_WUET 0.8
                        // gives 20 - 0.8 × 20 = 4.
                        return ptheta_ex - peta_WUET * (ptheta_ex - ptheta_e);
                    }
                }
                else
                {
                    return ptheta_u;
                }
            }
            else
            {
                return ptheta_L_m;
            }

        }

        #endregion
    }
}
