/*
 * Derives the HVAC part of the Supplement 3 report from the DIN 18599 building model in
 * _dinBuilding and writes it into _supplement3Project.Building. Several methods scan DHW
 * generation units, DHW circuits, unit/circuit interrelations, zones, AC units, final-energy
 * sources and renewable generators. They set boolean Characteristics flags, which are only ever
 * switched to true here, so each flag records that at least one scanned element matched. Other
 * methods build the DHW and heating HVACSystem objects: energy balances with serviced areas and,
 * for DHW, generation, storage, distribution and control-and-emission lists linked to each other
 * by index and prefix. DoChecksDHWGeneration replaces Building.DHWSystem, so it has to run before
 * DoChecksDHWDistribution, or the DHW lists would be discarded with the old system object.
 */
using GG18599Supplement3DataModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;
using System;

using DIN18599Enumerations = DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599MethodParameters;
using DIN18599DataModel.P7Cooling;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;

namespace GG18599Supplement3DataMapping
{
    /// <summary>
    /// ComVisible implemeneation of the DataMapping for 18599-Supplement3
    /// </summary>
    public partial class Supplement3DataMapping : IGG18599Supplement3DataMapping
    {
        #region HVAC-Evaluations
        /// <summary>
        /// Set the HVAC-related Characteristics in the Building section
        /// </summary>
        private void DoChecksBuildingCharacteristicsDHW()
        {
            // Every flag below is only set to true, never reset, so standard and detailed-planning
            // flags for the same topic can both end up true when different elements differ.
            BuildingCharacteristics cbCharacteristics = _supplement3Project.Building.Characteristics;
            // DHW generator units
            foreach (DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit currentDHWGenerationUnit in _dinBuilding.UnitDHW.Values)
            {

                // Each generator is classified separately, so a unit with, say, a boiler and a
                // solar collector sets both the gas-or-oil and the solar-thermal flags.
                foreach (DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent currentGenerator 
                    in currentDHWGenerationUnit.Generators)
                {
                    this.SetDHWGeneratorCharacteristics(currentGenerator);
                }
                // A unit with two or more generators counts as using standard contribution
                // factors; a single-generator unit leaves this flag untouched.
                if (currentDHWGenerationUnit.Generators.Count > 1)
                {
                    cbCharacteristics.AreDHWContributionFactorsForMultiGeneratorSystemsStandard = true;
                }
            }
            // DHW pipe systems
            foreach (DIN18599DataModel.P58HeatingDHWSystems.P8DHWCircuit currentDHWCircuit in _dinBuilding.CircuitDHW.Values)
            {
                // A circuit without any distribution chain is treated as decentral supply, and its
                // pipe loop is skipped entirely.
                if (currentDHWCircuit.Distributions.Count == 0)
                {
                    // no distribution => decentral
                    cbCharacteristics.HasDHWDistributionDecentral = true;
                }
                else
                {
                    // at least 1 distribution chain
                    DIN18599DataModel.P58HeatingDHWSystems.P8DHWDistribution distribution 
                        = currentDHWCircuit.Distributions[0] as DIN18599DataModel.P58HeatingDHWSystems.P8DHWDistribution;
                    // Only the first distribution of a circuit decides the classification and
                    // supplies the pipes examined below; any further chains in the list are
                    // ignored. A type value other than 0 is treated as decentral.
                    if (distribution.enumDistributionType != 0)
                    {
                        cbCharacteristics.HasDHWDistributionDecentral = true;
                    }
                    else
                    {
                        // no circulation
                        if (distribution.enumCirculation == 1)
                        {
                            // With distribution type 0, circulation value 1 marks central supply;
                            // any other circulation value is counted as a circulating system.
                            cbCharacteristics.HasDHWDistributionCentral = true;
                        }
                        else
                        {
                            cbCharacteristics.HasDHWDistributionCirculation = true;
                            // For circulating systems the operating-time source follows
                            // bz_Standard: true marks the standard time, false marks detailed
                            // planning.
                            if (distribution.bz_Standard)
                            {
                                cbCharacteristics.IsDHWCirculationOperatingTimeFromStandard = true;
                            }
                            else
                            {
                                cbCharacteristics.IsDHWCirculationOperatingTimeFromDetailedPlanning = true;
                            }
                        }
                    }
                    // Pipes are checked one by one, so a chain that mixes standard and planned
                    // pipe lengths sets both length flags.
                    foreach (DIN18599DataModel.P58HeatingDHWSystems.P58CircuitPipeComponent pipe in
                        distribution.Pipes)
                    {
                        if (pipe.bL_Standard)
                        {
                            cbCharacteristics.AreDHWDistributionPipeLengthStandard = true;
                        }
                        else
                        {
                            cbCharacteristics.AreDHWDistributionPipeLengthFromDetailedPlanning = true;
                        }
                    }
                    
                }
                
            }
            // unit/circuit interrelations
            foreach (P0UnitCircuitInterrelationElement interrelation in 
                _dinBuilding.UnitCircuitInterrelation.Interrelations.Values)
            {
                // Only interrelations whose unit resolves to a DHW generation unit count; `is` is
                // false for a null result, so unknown unit IDs are skipped. A contribution below
                // 1, for example 0.6, means the unit covers only part of the circuit, which marks
                // detailed-planning contribution factors.
                if(_dinBuilding.GetUnitSafe(interrelation.strIDUnit) is P8DHWGenerationUnit && interrelation.fContribution < 1)
                {
                    cbCharacteristics.AreDHWContributionFactorsForMultiGeneratorSystemsFromDetailedPlanning = true;
                }
            }
        }

        /// <summary>
        /// Set the HVAC-related Characteristics in the Building section
        /// </summary>
        private void DoChecksBuildingCharacteristicsMechanicalVentilation()
        {
            // Works on the same Characteristics object as the DHW checks and, like them, only
            // switches flags to true.
            BuildingCharacteristics cbCharacteristics = _supplement3Project.Building.Characteristics;
            // air circulation systems
            foreach (DIN18599DataModel.P0GeneralModel.P0Zone currentActiveZone in _dinBuilding.Zones.Values)
            {
                // Zones whose air-conditioning setting is noMechanicalVentilationOrAC are skipped;
                // all others are classified by air direction, conditioning and humidification.
                if(currentActiveZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning != DIN18599Enumerations.P2Enums.AirConditioning.noMechanicalVentilationOrAC)
                {
                    // The air direction is tested in turn against exhaust only, supply only, and
                    // supply plus exhaust; any other value sets none of the three flags.
                    if (currentActiveZone.ZoneVentilation.MechanicalVentilationForNonResZone.enMechanicalVentilationInZone
                        == DIN18599Enumerations.P2Enums.MechanicalVentilationInZone.onlyExhaustAir)
                    {
                        cbCharacteristics.HasACSystemsWithOnlyExhaustAir = true;
                    }
                    else if (currentActiveZone.ZoneVentilation.MechanicalVentilationForNonResZone.enMechanicalVentilationInZone
                        == DIN18599Enumerations.P2Enums.MechanicalVentilationInZone.onlySupplyAir)
                    {
                        cbCharacteristics.HasACSystemsWithOnlySupplyAir = true;
                    }
                    else if (currentActiveZone.ZoneVentilation.MechanicalVentilationForNonResZone.enMechanicalVentilationInZone
                        == DIN18599Enumerations.P2Enums.MechanicalVentilationInZone.SupplyAndExhaustAir)
                    {
                        cbCharacteristics.HasACSystemsWithExhaustAndSupplyAir = true;
                    }
                    // CentralHeatingAndCentralCooling sets both the heating and the cooling flag,
                    // while CentralHeating sets only the heating flag.
                    if (currentActiveZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning
                        == DIN18599Enumerations.P2Enums.AirConditioning.CentralHeating)
                    {
                        cbCharacteristics.HasACConditioningWithCentralHeating = true;
                    }
                    else if (currentActiveZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning
                        == DIN18599Enumerations.P2Enums.AirConditioning.CentralHeatingAndCentralCooling)
                    {
                        cbCharacteristics.HasACConditioningWithCentralHeating = true;
                        cbCharacteristics.HasACConditioningWithCentralCooling = true;
                    }
                    // Humidification is checked independently of the conditioning type, but still
                    // only for zones that have mechanical ventilation or AC.
                    if(currentActiveZone.ZoneVentilation.MechanicalVentilationForNonResZone.bHasHumidification)
                    {
                        cbCharacteristics.HasACConditioningWithCentralHumidification = true;
                    }
                }
            }
            // ventilation units
            foreach (DIN18599DataModel.P7Cooling.P7ACSystemUnit currentSystemUnit in 
                _dinBuilding.UnitAC.Values)
            {
                // Any AC system unit at all marks central AC distribution, whatever its other
                // settings.
                cbCharacteristics.HasACDistributionCentral = true;
                // Any heat recovery type other than NoHeatRecovery marks both the presence of heat
                // recovery and recovery rates from detailed planning.
                if(currentSystemUnit.enTypeHeatRecovery != DIN18599Enumerations.P3Enums.HeatRecovery.NoHeatRecovery)
                {
                    cbCharacteristics.HasACSystemsWithHeatRecovery = true;
                }
                if (currentSystemUnit.enTypeHeatRecovery != DIN18599Enumerations.P3Enums.HeatRecovery.NoHeatRecovery)
                {
                    cbCharacteristics.AreHeatRecoveryRatesFromDetailedPlanning = true;
                }
            }
        }
        /// <summary>
        /// Set the EnergyNetwork-related Characteristics in the Building section
        /// </summary>
        private void SetBuildingCharacteristicsEnergyNetwork()
        {
            // Only energy sources with a positive final-energy input contribute; sources listed
            // with zero input leave the grid factors untouched.
            BuildingCharacteristics cbCharacteristics = _supplement3Project.Building.Characteristics;
            foreach(DIN18599DataModel.P1Navigator.P1FinalEnergyValues finalEnergyValues in
                _dinBuilding.FinalEnergy.FinalEnergyByEnergySource.Values)
            {
                if (finalEnergyValues.Q_f_in.fValue > 0)
                {
                    // The source definition is resolved through its ID to read its category,
                    // standard status and non-renewable primary energy factor.
                    DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource activeBaseEnergySource =
                        _dinBuilding.GetEnergySource(finalEnergyValues.strEnergySourceID);
                    // Electric power and fuel-based sources count as heating-grid sources. When
                    // several qualify, the factor of the last one iterated remains, because each
                    // match overwrites the previous value.
                    if(activeBaseEnergySource.enCategory == DIN18599Enumerations.P1Enums.CategoryEnergySource.ElectricPower 
                        || activeBaseEnergySource.enCategory == DIN18599Enumerations.P1Enums.CategoryEnergySource.FuelBased)
                    {
                        // heating network => energy source for heating
                        if(activeBaseEnergySource.bIsStandardEnergySource)
                        {
                            // The Standard marker is only ever set to true, so a single standard
                            // source marks the factor as standard even if another qualifying
                            // source is custom.
                            cbCharacteristics.SourcePrimaryEnergyFactorsForGridHeating.Standard = true;
                        }
                        // always take custom/product value in order to prevent rounding issues
                        cbCharacteristics.PrimaryEnergyFactorsForGridHeating = activeBaseEnergySource.ff_p_notRenewable;
                    }
                    // Electric power for cooling is handled on its own, so it sets the
                    // cooling-grid values and never the heating-grid ones.
                    if (activeBaseEnergySource.enCategory == DIN18599Enumerations.P1Enums.CategoryEnergySource.ElectricPowerForCooling)
                    {
                        // cooling network => energy source for cooling
                        if (activeBaseEnergySource.bIsStandardEnergySource)
                        {
                            cbCharacteristics.SourcePrimaryEnergyFactorsForGridCooling.Standard = true;
                        }
                        // always take custom/product value in order to prevent rounding issues
                        cbCharacteristics.PrimaryEnergyFactorsForGridCooling = activeBaseEnergySource.ff_p_notRenewable;
                    }
                }
            }
        }

        /// <summary>
        /// Set the TechnicalSystem-related Characteristics in the Building section
        /// </summary>
        private void SetBuildingCharacteristicsTechnicalSystem()
        {
            // Only two renewable generator kinds are reported; any other generator subtype in the
            // list sets no flag.
            BuildingCharacteristics cbCharacteristics = _supplement3Project.Building.Characteristics;
            foreach (DIN18599DataModel.P9Renewable.P9RenewableGenerator currnetBaseGenerator in
                _dinBuilding.UnitRenewable.Generators)
            {
                // The two type checks are independent, so a list holding both wind and PV
                // generators sets both flags.
                if (currnetBaseGenerator is DIN18599DataModel.P9Renewable.P9RenewableGeneratorWind)
                {
                    cbCharacteristics.HasRenewableGeneratorWind = true;
                }
                if (currnetBaseGenerator is DIN18599DataModel.P9Renewable.P9RenewableGeneratorPV)
                {
                    cbCharacteristics.HasRenewableGeneratorPV = true;
                }
            }
        }

        /// <summary>
        /// Maps one DHW generator to generation-type and parameter-source flags, and calls itself
        /// for generators that are linked to a heating generator. The type-specific branches cast
        /// the component or its Generator to the concrete class that the type value implies.
        /// </summary>
        private void SetDHWGeneratorCharacteristics(DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent generator)
        {
            BuildingCharacteristics cbCharacteristics = _supplement3Project.Building.Characteristics;

            // Types without a case here set no generation-type flag but still reach the
            // rated-power check after the switch.
            switch (generator.enGenerationType)
            {
                // Boilers
                case DIN18599Enumerations.P58Enums.HgHeatGenerationType.HG_BOILER:
                    // wood boiler
                    if (((generator as P58HeatGeneratorBoilerComponent).Generator
                        as P58HeatGeneratorBoiler).enumBoilerType == 5)
                    {
                        // Boiler type value 5 is reported as a wood boiler; every other boiler
                        // type value is reported as gas or oil.
                        cbCharacteristics.HasDHWGenerationBoilerWood = true;

                    }
                    else
                    {
                        cbCharacteristics.HasDHWGenerationBoilerGasOrOil = true;
                    }
                    // Efficiency parameters count as standard only when both auxiliary-power
                    // values (Pn and pint) are standard; if either one is a custom entry, product
                    // values are reported.
                    if (((P58HeatGeneratorBoilerComponent)
                        generator).bP_aux_Pn_Standard
                        && ((P58HeatGeneratorBoilerComponent)
                        generator).bP_aux_pint_Standard)
                    {
                        cbCharacteristics.AreDHWGeneratorEfficiencyParametersStandard = true;
                    }
                    else
                    {
                        cbCharacteristics.AreDHWGeneratorEfficiencyParametersFromProductValues = true;
                    }
                    break;
                // local DHW or district heating grid
                case DIN18599Enumerations.P58Enums.HgHeatGenerationType.HG_DHG:
                    // Local or district heating for DHW sets only its type flag and reports no
                    // efficiency-parameter source.
                    cbCharacteristics.HasDHWGenerationLocalOrDistrictDHW = true;
                    break;
                // wood stove/fireplace
                case DIN18599Enumerations.P58Enums.HgHeatGenerationType.HG_OWN:
                    // This type is reported under the same wood flag as wood boilers.
                    cbCharacteristics.HasDHWGenerationBoilerWood = true;
                    break;
                // heat pump P6
                case DIN18599Enumerations.P58Enums.HgHeatGenerationType.HG_HP_INDOOR_AIR:
                    // The indoor-air heat pump reads its parameter source from the P6 heat pump
                    // model, while the air-water case below reads it from the P58 model; both use
                    // bDataPerBin_Standard.
                    cbCharacteristics.HasDHWGenerationHeatPump = true;
                    if ((((P58HeatGeneratorComponent)generator).Generator
                        as P6HeatGeneratorHeatPump).bDataPerBin_Standard)
                    {
                        cbCharacteristics.AreDHWGeneratorEfficiencyParametersStandard = true;
                    }
                    else
                    {
                        cbCharacteristics.AreDHWGeneratorEfficiencyParametersFromProductValues = true;
                    }
                    break;

                // heat pump P58
                case DIN18599Enumerations.P58Enums.HgHeatGenerationType.HP_AIR_WATER:
                    cbCharacteristics.HasDHWGenerationHeatPump = true;
                    if((((P58HeatGeneratorComponent)
                        generator).Generator as
                        P58HeatGeneratorHeatPump).bDataPerBin_Standard)
                    {
                        cbCharacteristics.AreDHWGeneratorEfficiencyParametersStandard = true;
                    }
                    else
                    {
                        cbCharacteristics.AreDHWGeneratorEfficiencyParametersFromProductValues = true;
                    }
                    break;

                // sorption heat pump too
                case DIN18599Enumerations.P58Enums.HgHeatGenerationType.HP_ABS_GAS_ZWEISTUFIG:
                    // The sorption heat pump is reported under the same heat pump flag, with its
                    // own generator class providing the per-bin standard flag.
                    cbCharacteristics.HasDHWGenerationHeatPump = true;
                    if((((P58HeatGeneratorComponent)
                        generator).Generator as
                        P58HeatGeneratorSorptionHeatPump).bDataPerBin_Standard)
                    {
                        cbCharacteristics.AreDHWGeneratorEfficiencyParametersStandard = true;
                    }
                    else
                    {
                        cbCharacteristics.AreDHWGeneratorEfficiencyParametersFromProductValues = true;
                    }
                    break;

                // CHP always from product data
                case DIN18599Enumerations.P58Enums.HgHeatGenerationType.HP_STIRLING_ERDGAS:
                    // The CHP branch does not check any standard flag, so it always reports
                    // product values for efficiency.
                    cbCharacteristics.HasDHWGenerationCHP = true;
                    cbCharacteristics.AreDHWGeneratorEfficiencyParametersFromProductValues = true;
                    break;

                // solar thermal
                case DIN18599Enumerations.P58Enums.HgHeatGenerationType.HG_SONNE_THERMISCH:
                    cbCharacteristics.HasDHWGenerationSolarThermal = true;
                    // Solar thermal reports two separate sources: efficiency from beta_0_Standard
                    // on the generator and collector area from bA_c_Standard on the component.
                    if ((((P58HeatGeneratorComponent)
                        generator).Generator as 
                        P58HeatGeneratorSolar).beta_0_Standard)
                    {
                        cbCharacteristics.AreDHWGeneratorEfficiencyParametersStandard = true;
                    }
                    else
                    {
                        cbCharacteristics.AreDHWGeneratorEfficiencyParametersFromProductValues = true;
                    }
                    if (((P58HeatGeneratorSolarComponent)
                        generator).bA_c_Standard)
                    {
                        cbCharacteristics.IsDHWSolarCollectorAreaStandard = true;
                    }
                    else
                    {
                        cbCharacteristics.IsDHWSolarCollectorFreeEntry = true;
                    }
                    break;

                // PV
                case DIN18599Enumerations.P58Enums.HgHeatGenerationType.HG_PV_ELECTRICAL:
                    // This type and the one below both set only the electrical DHW generation
                    // flag.
                    cbCharacteristics.HasDHWGenerationElectrical = true;
                    break;

                // heat transfer station
                case DIN18599Enumerations.P58Enums.HgHeatGenerationType.HG_DHG_PUFFER:
                    cbCharacteristics.HasDHWGenerationElectrical = true;
                    break;

                // linked to main heating
                case DIN18599Enumerations.P58Enums.HgHeatGenerationType.HG_LINKED_TO_HEATING:
                    // call recursively to determine the actual Heating-DHW combination
                    SetDHWGeneratorCharacteristics(((P8DHWGeneratorLinkedToHeating)generator).LinkedGenerator);
                    // The recursive call has already classified the heating generator behind the
                    // link, including its rated-power flag.
                    break;
                // generator from product library or user defined
                case DIN18599Enumerations.P58Enums.HgHeatGenerationType.Custom:
                    // Custom and product-library generators are both reported under the same
                    // catch-all flag.
                    cbCharacteristics.HasDHWGenerationOther = true;
                    break;
                // from product library
                case DIN18599Enumerations.P58Enums.HgHeatGenerationType.ProductDataProductData:
                    cbCharacteristics.HasDHWGenerationOther = true;
                    break;

            }
            // Runs for every generator, including the link component after its recursion, so a
            // link and its heating generator can contribute different power flags.
            if(generator.bQdot_N_Standard)
            {
                cbCharacteristics.IsDHWGeneratorPowerStandard = true;
            }
            else
            {
                cbCharacteristics.IsDHWGeneratorPowerProductValue = true;
            }
        }

        /// <summary>
        /// create DHW energy balance
        /// </summary>
        private void DoChecksDHWGeneration()
        {
            // A fresh HVACSystem replaces any DHW system built earlier, together with its lists.
            _supplement3Project.Building.DHWSystem = new HVACSystem();
            // The chained assignment stores the new balance on the system and keeps a local
            // reference for filling it below.
            HVACEnergyBalanceAtBuildingLevel eb = _supplement3Project.Building.DHWSystem.EnergyBalance = new HVACEnergyBalanceAtBuildingLevel();
            // The total conditioned area comes from the building's thermally conditioned net floor
            // area, independent of the zone loop below.
            eb.TotalConditionedArea = _dinBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF;
            eb.EnergyAbsolute = new HVACEnergyForConditionedAreas();

            float sumVs = 0;
            int countVs = 0;
            // Only zones with positive DHW net energy count as serviced. Example: zones of 100 and
            // 250 m² with DHW demand and a 50 m² zone without it give TotalServicedArea 350 and
            // NumberOfServicedZones 2.
            foreach (P0Zone currentZone in _dinBuilding.Zones.Values)
            {
                if (currentZone.NetEnergy.DHW.fValue > 0)
                {
                    sumVs += currentZone.Geometry.fA_NGF;
                    countVs++;
                }
            }

            eb.TotalServicedArea = sumVs;
            eb.NumberOfServicedZones = countVs;



            foreach (P8DHWGenerationUnit currentGenerationUnit in _dinBuilding.UnitDHW.Values)
            {

                // Each unit passes its annual fQ_w results to TransferEnergyResults with the same
                // EnergyAbsolute object, so all units feed one building-level target.
                this.TransferEnergyResults(currentGenerationUnit.ResultsEnergy.Annual.fQ_w, eb.EnergyAbsolute);
            }
        }

        /// <summary>
        /// create DHW systems
        /// </summary>
        private void DoChecksDHWDistribution()
        {
            // Reuses the system created by DoChecksDHWGeneration so its energy balance is kept,
            // and creates one only if none exists yet.
            if (_supplement3Project.Building.DHWSystem == null)
            {
                _supplement3Project.Building.DHWSystem = new HVACSystem();
            }

            HVACSystem cDHWSystem = _supplement3Project.Building.DHWSystem;

            // sectionCounter numbers the generation-unit sections; generatorCounter keeps counting
            // across all units, so generator indices are unique in the whole DHW system.
            int sectionCounter = 1;
            int generatorCounter = 1;

            // The lists are recreated here, so running this method again rebuilds them from
            // scratch instead of appending.
            cDHWSystem.ListGeneration = new List<Generation>();
            cDHWSystem.ListStorage = new List<Storage>();
            cDHWSystem.ListGeneration = new List<Generation>();

            // generation units
            foreach (P8DHWGenerationUnit currentGenerationUnit in _dinBuilding.UnitDHW.Values)
            {
                // generators
                foreach (P58HeatGeneratorComponent currentGenerator in currentGenerationUnit.Generators)
                {
                    // For a generator linked to heating, the report describes the heating
                    // generator behind the link, and the link itself is passed along separately.
                    P58HeatGeneratorComponent baseGen = currentGenerator;
                    DIN18599DataModel.P58HeatingDHWSystems.P8DHWGeneratorLinkedToHeating linkedGen = null;
                    if (baseGen is DIN18599DataModel.P58HeatingDHWSystems.P8DHWGeneratorLinkedToHeating)
                    {
                        linkedGen = baseGen as DIN18599DataModel.P58HeatingDHWSystems.P8DHWGeneratorLinkedToHeating;
                        baseGen = (baseGen as DIN18599DataModel.P58HeatingDHWSystems.P8DHWGeneratorLinkedToHeating).LinkedGenerator;
                    }

                    // The post-increment hands out indices 1, 2, 3 in iteration order, and the
                    // whole unit's generators share the current section number.
                    Generation currentDesignation = this.GetGenerationUnit(generatorCounter++, sectionCounter, currentGenerationUnit, baseGen, linkedGen);


                    cDHWSystem.ListGeneration.Add(currentDesignation);
                    // Registers the report object under the model ID for later lookups. The loop
                    // below skips a heating generator registered here through its link.
                    _designationDictionary.Add(baseGen.strObjectID, currentDesignation);
                }
                // storage
                int internalStorageCounter = 1;
                // Storage indices restart at 1 in each unit, unlike generator indices.
                foreach (P58StorageComponent currentBaseStorage in currentGenerationUnit.Storage)
                {
                    Storage jaxbStorage = new Storage();
                    jaxbStorage.Name = currentBaseStorage.strName;
                    jaxbStorage.Index = internalStorageCounter++;
                    jaxbStorage.Prefix = enumCodePrefix.Sss;
                    jaxbStorage.SystemInfo = new SystemInfo()
                    {
                        Description = currentBaseStorage.strName
                    };
                    // The storage names its source as the Wg section of its own unit, using the
                    // section number before it is incremented below.
                    jaxbStorage.Integration = new Integration()
                    {
                        EnergyFrom = new Designation()
                        {
                            Index = sectionCounter,
                            Prefix = enumCodePrefix.Wg,
                            Name = currentGenerationUnit.strName
                        }
                    };
                    // Heat loss and auxiliary energy are both scaled by _floatValue; the
                    // expenditure number is the unit-level storage value, so every storage of the
                    // unit reports the same figure.
                    jaxbStorage.EnergyResults = new HVACEnergyResults()
                    {
                        HeatLoss = (currentBaseStorage.ResultsEnergy.fQ_x).fValue * _floatValue,
                        AuxiliaryEnergy = (currentBaseStorage.ResultsEnergy.fQ_x_aux).fValue * _floatValue,
                        ExpenditureNumber = currentGenerationUnit.ExpenditureNumbers.e_s.fe
                    };
                    // Storage volume adds the regular and the solar volume of the component; the
                    // storage count is converted to float.
                    jaxbStorage.TechnicalCharacteristic = new TechnicalCharacteristic()
                    {
                        StorageVolume = currentBaseStorage.fV_s + currentBaseStorage.fV_s_sol,
                        NumberOfStorages = (float)currentBaseStorage.sn_s,
                        PumpPower = currentBaseStorage.fP_Pumpe
                    };
                    jaxbStorage.Specification = new Specification()
                    {
                        Location = this.GetLocationOfComponent(currentBaseStorage.AmbientTemperature.enumAmbientType),
                        ConstructionDate = ((P58StorageComponent)currentBaseStorage).Storage.sAgeStorage.ToString()
                    };
                    // jaxbStorage1 refers to the same object that is added to the list, so the
                    // dictionary and the list share one storage instance.
                    Storage jaxbStorage1 = jaxbStorage;
                    cDHWSystem.ListStorage.Add(jaxbStorage);

                    // Registers the storage under its model object ID next to the generators for
                    // later lookups.
                    _designationDictionary.Add(currentBaseStorage.strObjectID, jaxbStorage1);
                }
                // Incremented after the unit's own generators and storages, so the heating
                // generators found below get the next section number.
                sectionCounter++;

                // heating generators used for dhw
                foreach (P58GenerationUnit currentHeatingUnit in _dinBuilding.UnitHeating.Values)
                {
                    // Every heating unit is scanned once for each DHW unit, matching generators
                    // through strLinkedDHWUnitID.
                    foreach (P58HeatGeneratorComponent currentHeatingGenerator in currentHeatingUnit.Generators)
                    {
                        // Heating generators whose linked DHW unit ID matches this unit are added
                        // as extra DHW generators under the next section, unless the unit already
                        // names them through a linked generator.
                        if (currentHeatingGenerator.strLinkedDHWUnitID == currentGenerationUnit.strObjectID && !_designationDictionary.ContainsKey(currentHeatingGenerator.strObjectID))
                        {
                            // No link component is passed, because the heating generator itself is
                            // the reported generator here.
                            Generation currentDesignation = this.GetGenerationUnit(generatorCounter++, sectionCounter, currentGenerationUnit, currentHeatingGenerator, null);

                            cDHWSystem.ListGeneration.Add(currentDesignation);
                            _designationDictionary.Add(currentHeatingGenerator.strObjectID, currentDesignation);
                        }
                    }
                }
            }

            // distributions 
            int controlAndEmissionCounter = 1;
            int distributionCounter = 1;

            // The counters and lists for distributions and emissions cover all circuits of the
            // building, so indices keep counting across circuits.
            cDHWSystem.ListControlAndEmission = new List<ControlAndEmission>();
            cDHWSystem.ListDistribution = new List<Distribution>();

            foreach (P8DHWCircuit currentDHWCircuit in _dinBuilding.CircuitDHW.Values)
            {
                List<Distribution> currentDistributionsList = cDHWSystem.ListDistribution;
                // Heat loss and auxiliary energy come from the circuit's annual DHW results,
                // scaled by _floatValue, and the expenditure number is the circuit's e_d value.
                Distribution jaxbDistribution = new Distribution()
                {
                    Name = currentDHWCircuit.strName,

                    Index = distributionCounter++,
                    Prefix = enumCodePrefix.Vl,
                    SystemInfo = new SystemInfo()
                    {
                        Description = currentDHWCircuit.strName
                    },
                    EnergyResults = new HVACEnergyResults()
                    {
                        HeatLoss = currentDHWCircuit.ResultsEnergy.Annual.fQ_w.d * _floatValue,
                        AuxiliaryEnergy = currentDHWCircuit.ResultsEnergy.Annual.fQ_w_aux.d_aux * _floatValue,
                        ExpenditureNumber = (currentDHWCircuit as P0CircuitHVAC).ExpenditureNumbers.e_d.fe
                    },
                    SuppliedAreaGeometry = this.TransferGeometry(new CharacteristicGeometry(), (currentDHWCircuit as P58Circuit).Geometry)
                };

                currentDistributionsList.Add(jaxbDistribution);

                // LastOrDefault returns the distribution just added, so the pipe mapping and the
                // steps below work on this circuit's entry.
                Distribution jaxbLastDistribution = cDHWSystem.ListDistribution.LastOrDefault();
                this.MapPipeSpecificationsToDistribution(currentDHWCircuit, jaxbLastDistribution);
                // ergänze Spezifik zur Rohrlänge
                if (jaxbLastDistribution.TechnicalCharacteristic != null && jaxbLastDistribution.TechnicalCharacteristic.Network != null)
                {
                    // Pipe length per area adds connection, distribution and riser lengths and
                    // divides by the circuit's net floor area. Example: 20 + 30 + 10 m over 300 m²
                    // gives 0.2 m/m². The null checks skip circuits for which no network was
                    // mapped.
                    jaxbLastDistribution.TechnicalCharacteristic.LengthPerArea =
                        (jaxbLastDistribution.TechnicalCharacteristic.Network.Connection +
                         jaxbLastDistribution.TechnicalCharacteristic.Network.Distribution +
                         jaxbLastDistribution.TechnicalCharacteristic.Network.Risers)
                        / (currentDHWCircuit as P58Circuit).Geometry.fA_NGF;
                }

                // set the integration, if missing
                Generation firstGenerationUnit = cDHWSystem.ListGeneration.FirstOrDefault();
                // A distribution still without an integration is linked to the first generation
                // entry of the whole DHW system, whichever unit that belongs to.
                if (jaxbLastDistribution.Integration == null && firstGenerationUnit != null)
                {
                    jaxbLastDistribution.Integration = new Integration()
                    {
                        EnergyFrom = firstGenerationUnit.Link(),
                    };
                }

                // Each emission component of the circuit becomes one control-and-emission entry
                // fed from this circuit's distribution.
                foreach (P8DHWEmissionComponent currentBaseEmission in
                    (currentDHWCircuit as P58Circuit).Emissions)
                {
                    List<ControlAndEmission> currentControlsAndEmissionsList = cDHWSystem.ListControlAndEmission;

                    // EnergyTo links to the report zone found by the emission's link ID and stays
                    // null when no zone matches. The expenditure number divides loss plus
                    // delivered heat by delivered heat: a loss of 200 with fQ_w_b 1000 gives 1.2.
                    ControlAndEmission jaxbControlAndEmission = new ControlAndEmission()
                    {
                        Name = currentBaseEmission.strName,
                        Prefix = enumCodePrefix.Od,
                        Index = controlAndEmissionCounter++,
                        SystemInfo = new SystemInfo()
                        {
                            Description = currentBaseEmission.strName
                        },
                        Integration = new Integration()
                        {
                            EnergyFrom = jaxbLastDistribution.Link(),
                            EnergyTo = (this._supplement3Project.Building.GetZoneByID(currentBaseEmission.strIDLink)) != null ?
                                    (this._supplement3Project.Building.GetZoneByID(currentBaseEmission.strIDLink)).Link() : null,
                            Contribution = currentBaseEmission.fContribution
                        },
                        EnergyResults = new HVACEnergyResults()
                        {
                            HeatLoss = (currentBaseEmission.ResultsEnergy.fQ_x).fValue * _floatValue,
                            AuxiliaryEnergy = (currentBaseEmission.ResultsEnergy.fQ_x_aux).fValue * _floatValue,
                            ExpenditureNumber = ((currentBaseEmission.ResultsEnergy.fQ_x).fValue + ((P8OperatingDataMonth)currentBaseEmission.OperatingData).fQ_w_b)
                                / ((P8OperatingDataMonth)currentBaseEmission.OperatingData).fQ_w_b
                        }
                    };

                    currentControlsAndEmissionsList.Add(jaxbControlAndEmission);
                }

            }
        }
        /// <summary>
        /// create Heating energy balance
        /// </summary>
        private void DoChecksHeatingGeneration()
        {
            // A fresh HVACSystem replaces any heating system built earlier on the building.
            _supplement3Project.Building.HeatingSystem = new HVACSystem();
            HVACSystem cHeatingSystem = _supplement3Project.Building.HeatingSystem;

            // The total conditioned area comes from the building's thermally conditioned net floor
            // area, as for DHW.
            HVACEnergyBalanceAtBuildingLevel eb = new HVACEnergyBalanceAtBuildingLevel()
            {
                EnergyAbsolute = new HVACEnergyForConditionedAreas(),
                TotalConditionedArea = _dinBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF
            };

            cHeatingSystem.EnergyBalance = eb;


            float sumVs = 0;
            int countVs = 0;
            // Serviced area counts zones marked as heated in their results, unlike DHW, which uses
            // positive net energy. Example: heated zones of 120 and 80 m² give 200 and a count of
            // 2.
            foreach (P0Zone currentZone in _dinBuilding.Zones.Values)
            {
                if (currentZone.ResultsParameterZone.IsHeated)
                {
                    sumVs += currentZone.Geometry.fA_NGF;
                    countVs++;
                }
            }

            eb.TotalServicedArea = sumVs;
            eb.NumberOfServicedZones = countVs;


            foreach (P5HeatGenerationUnit currentGenerationUnit in _dinBuilding.UnitHeating.Values)
            {
                // Each heating unit passes its annual fQ_h results to TransferEnergyResults with
                // the same EnergyAbsolute object, so all units feed one building-level target.
                this.TransferEnergyResults(currentGenerationUnit.ResultsEnergy.Annual.fQ_h, eb.EnergyAbsolute);
            }
        }
        #endregion
    }
}
