/*
 * Rebuilds a building's cooling systems as EnEV reference systems. ProcessCooling drives the work.
 * If ScanZones finds no heated or cooled non-residential zone, all cooling units and cooling
 * circuits are removed. Otherwise DetermineReferenceSystems sets flags and the statically cooled
 * floor area, the existing cooling units and cold-water circuits are deleted, and the AC units get
 * reference values. One or two chiller units are then added around a 5000 m² threshold, air
 * distributions and AC air emissions are reset, and cold-water circuits are created and tied to
 * the units by fixed IDs. The steps share state through instance fields, so the calls must keep
 * the order used in ProcessCooling.
 */
using System;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P2HeatingCooling;
using DIN18599DataModel.P4Lighting;
using DIN18599DataModel.P7Cooling;

namespace VelvaFen
{
    /// <summary>
    ///     Kühlung
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class ReferenceCoolingBuilder
    {
        /// <summary>
        ///     Es gibt nonResidential und residential Zonen und es gibt cooled and NOTcooled Zonen ...
        /// </summary>
        public bool HasResidentialZones;

        /// <summary>
        /// ScanZones sets this; only zones that are heated or cooled count.
        /// </summary>
        public bool HasNonResidentialZones;

        /// <summary>
        /// Gates AddColdGenerationUnit. It is true only if some non-residential zone is cooled
        /// statically or by air conditioning and the building already had a cooling unit.
        /// </summary>
        private bool hasColdGeneration;

        /// <summary>
        /// When true, AddColdWaterCircuits creates the static cold-water circuit with one emission
        /// per statically cooled zone.
        /// </summary>
        private bool hasStaticCooling;

        /// <summary>
        /// When true, the cold-water circuit for the AC units is created. It is cleared when the
        /// building has no AC unit or no cooling unit.
        /// </summary>
        private bool hasColdWaterForAC;

        public bool HasAirConditioning;

        /// <summary>
        /// Sum of the NGF areas of statically cooled non-residential zones only. A value above 5000
        /// switches the main unit to 14/18.
        /// </summary>
        private float cooledFloorArea;

        /// <summary>
        /// True only when the area is above 5000 and AC chilled water is needed. The AC circuit is
        /// always tied to the 6/12 unit, so this flag supplies that unit.
        /// </summary>
        private bool needsSecondColdUnit;

        /// <summary>
        /// These IDs name the created units and circuits and are also used in the unit-circuit
        /// relations, so both uses must name the same objects.
        /// </summary>
        private string coldUnit6To12Id = "EnEV_ColdUnit_6_12";

        private string coldUnit14To18Id = "EnEV_ColdUnit_14_18";

        private string coldWaterCircuitId = "EnEV_ColdWaterCircuit";

        private string coldWaterACCircuitId = "EnEV_ColdWaterACCircuit";

        internal void ProcessCooling(DIN18599Building building)
        {
            // Refreshes HasNonResidentialZones before the branch reads it.
            ScanZones(building);
            if (!HasNonResidentialZones)
            {
                // Only cooling units and this circuit kind are deleted; AC units and air circuits
                // remain.
                RemoveCooling(building);
            }
            else
            {
                // This must run before ResetCoolingUnits. It reads UnitCooling.Count, and after
                // the deletion that count is 0, which would clear every cold generation flag.
                DetermineReferenceSystems(building);
                ResetCoolingUnits(building);
                ConfigureAcUnits(building);
                // Example: 6000 m² with AC chilled water gives a 14/18 unit plus a 6/12 unit. The
                // same area without AC chilled water gives only the 14/18 unit. 3000 m² always
                // gives a single 6/12 unit.
                if (cooledFloorArea <= 5000f)
                {
                    AddColdGenerationUnit(building, coldUnit6To12Id);
                }
                else
                {
                    AddColdGenerationUnit(building, coldUnit14To18Id);
                    if (needsSecondColdUnit)
                        AddColdGenerationUnit(building, coldUnit6To12Id);
                }

                ConfigureDistributionsAndEmissions(building);
                AddColdWaterCircuits(building);
            }
        }

        internal void RemoveCooling(DIN18599Building building)
        {
            building.DeleteAllUnitsCooling();
            building.DeleteAllCircuitsCoolingRV();
        }

        internal void ScanZones(DIN18599Building building)
        {
            // The flags are reset first, so repeated calls do not keep stale true values.
            HasResidentialZones = false;
            HasNonResidentialZones = false;
            foreach (var zone in building.Zones.Values)
            {
                if (zone.ResultsParameterZone.IsNeitherHeatedNorCooled) continue;
                if (zone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    HasNonResidentialZones = true;
                }
                else
                {
                    HasResidentialZones = true;
                }
            }
        }

        internal void DetermineReferenceSystems(DIN18599Building building)
        {
            hasColdGeneration = false;
            hasStaticCooling = false;
            hasColdWaterForAC = false;
            HasAirConditioning = false;
            cooledFloorArea = 0f;
            needsSecondColdUnit = false;
            foreach (var zone in building.Zones.Values)
            {
                // Only non-residential zones are considered here.
                if (!zone.ResultsParameterZone.bIsNonResidentialZone) continue;
                // Only statically cooled zones add floor area; zones cooled by air conditioning
                // alone raise flags but add no area.
                if (zone.enumConditioningByStaticSystems == (int) P2Enums.ConditioningType.cooling || zone.enumConditioningByStaticSystems == (int) P2Enums.ConditioningType.heating_cooling)
                {
                    hasColdGeneration = true;
                    hasStaticCooling = true;
                    cooledFloorArea += zone.ResultsParameterZone.fA_NGF;
                }

                if (zone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning == P2Enums.AirConditioning.air_conditioning_cooling)
                {
                    HasAirConditioning = true;
                    hasColdGeneration = true;
                    hasColdWaterForAC = true;
                }
                else if (zone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning == P2Enums.AirConditioning.air_conditioning_heating_and_cooling)
                {
                    HasAirConditioning = true;
                    hasColdGeneration = true;
                    hasColdWaterForAC = true;
                }
            }

            // The AC circuit's emissions are linked to AC units, so without any AC unit the AC
            // flags are dropped.
            if (building.UnitAC.Count < 1)
            {
                hasColdWaterForAC = false;
                HasAirConditioning = false;
            }

            // A building with no cooling unit in its own model gets no reference cold generation
            // at all.
            if (building.UnitCooling.Count < 1)
            {
                hasColdGeneration = false;
                hasStaticCooling = false;
                hasColdWaterForAC = false;
            }

            if (hasColdGeneration && cooledFloorArea > 5000f && hasColdWaterForAC)
                needsSecondColdUnit = true;
        }

        internal void ResetCoolingUnits(DIN18599Building building)
        {
            // Each existing cooling unit's unit-circuit relations are removed before the units
            // themselves are deleted.
            foreach (var coolingUnit in building.UnitCooling.Values)
            {
                building.UnitCircuitInterrelation.DeleteAllRelationsOfUnit(coolingUnit.strObjectID);
            }

            building.DeleteAllUnitsCooling();
            building.DeleteAllCircuitsColdWater();
            building.DeleteAllCircuitsColdWaterForAC();
            if (!HasNonResidentialZones)
            {
                foreach (var acUnit in building.UnitAC.Values)
                {
                    building.UnitCircuitInterrelation.DeleteAllRelationsOfUnit(acUnit.strObjectID);
                }

                building.DeleteAllUnitsAC();
                building.DeleteAllCircuitsAir();
            }
        }

        internal void ConfigureAcUnits(DIN18599Building building)
        {
            foreach (var acUnit in building.UnitAC.Values)
            {
                ConfigureAcSystemUnit(acUnit);
            }
        }

        /// <summary>
        ///     Kälteerzeugungseinheit
        /// </summary>
        internal void AddColdGenerationUnit(DIN18599Building building, string unitId)
        {
            // No-op without cold generation, so neither ProcessCooling branch adds a unit in that
            // case.
            if (!hasColdGeneration)
                return;
            // The new unit is configured right after creation because
            // ConfigureGenerationUnitTemperatures picks 14/18 or 6/12 from its ID.
            var unit = building.NewUnitCooling(unitId, "EnEV Referenzanlage - Erzeugungseinheit Kälte");
            ConfigureGenerationUnitTemperatures(unit);
            // The generator and pump type IDs carry the unit ID as a suffix, so the two possible
            // units get differently named types. The unit's components refer to these types by
            // their object ID.
            var generatorType = building.NewColdGenerator("EnEV_ColdUnit_GeneratorType_" + unitId, "EnEV Referenzanlage - Erzeugungseinheit Kälte Erzeuger Type");
            ConfigureColdGenerator(generatorType);
            var generator = unit.NewColdGeneratorCompressionChiller("EnEV_ColdUnit_Generator", "EnEV Referenzanlage - Erzeugungseinheit Kälte Erzeuger");
            generator.strGeneratorID = generatorType.strObjectID;
            LinkGeneratorEnergySource(building, generator);
            var pumpType = building.NewP7CircuitPump("EnEV_ColdUnit_PrimaryPumpType_" + unitId, "EnEV Referenzanlage - Erzeugungseinheit Kälte Primärkreis Pumpe Type");
            ConfigurePump(pumpType);
            var pump = unit.NewPrimaryCircuitPump("EnEV_ColdUnit_PrimaryPump", "EnEV Referenzanlage - Erzeugungseinheit Kälte Primärkreis Pumpe");
            pump.strPumpID = pumpType.strObjectID;
            // As a primary circuit pump, it gets an overflow valve, a flow ratio of 0.3 and no
            // pump control.
            ConfigurePumpComponent(pump, P0Enums.CircuitType.cold_generation_primary);
        }

        internal void ConfigureDistributionsAndEmissions(DIN18599Building building)
        {
            // fA_K_A is set to 0 on every air distribution of every air circuit.
            foreach (var airCircuit in building.CircuitAir.Values)
            {
                foreach (P7AirDistribution distribution in airCircuit.Distributions)
                {
                    ResetAirDistribution(distribution);
                }
            }

            foreach (var emission in building.P7Emissions.Values)
            {
                if (emission.enCircuitType == P0Enums.CircuitType.cold_air_air_conditioning)
                {
                    // The explicit cast throws if an emission of this circuit type is not a
                    // P7AirEmission.
                    ConfigureAirEmission((P7AirEmission) emission);
                }
            }
        }

        internal void AddColdWaterCircuits(DIN18599Building building)
        {
            if (hasStaticCooling)
            {
                var circuit = building.NewCircuitColdWater(coldWaterCircuitId, "EnEV Referenzanlage - Kaltwasserkreis");
                // This uses the same 5000 threshold as ProcessCooling. hasStaticCooling is only
                // true together with hasColdGeneration, so the named unit has been created.
                if (cooledFloorArea <= 5000f)
                {
                    building.UnitCircuitInterrelation.AddRelation(coldUnit6To12Id, coldWaterCircuitId);
                }
                else
                {
                    building.UnitCircuitInterrelation.AddRelation(coldUnit14To18Id, coldWaterCircuitId);
                }

                // Temperatures come from the circuit's own type: 14/18 for cold_water_cooling and
                // 6/12 for cold_water_air_conditioning. Other types are left unchanged.
                ConfigureCircuitTemperatures(circuit, circuit.enCircuitType);
                var emissionType = building.NewEmissionColdWater("EnEV_ColdWaterCircuit_EmissionType", "EnEV Referenzanlage - Kaltwasserkreis Übergabe Type");
                ConfigureColdWaterEmission(emissionType);
                // One emission is created for each statically cooled non-residential zone. It is
                // linked to the zone by strIDLink and shares the single emission type.
                foreach (var zone in building.Zones.Values)
                {
                    if (zone.ResultsParameterZone.bIsNonResidentialZone)
                    {
                        if (zone.enumConditioningByStaticSystems == (int) P2Enums.ConditioningType.cooling || zone.enumConditioningByStaticSystems == (int) P2Enums.ConditioningType.heating_cooling)
                        {
                            var emission = circuit.NewEmission("EnEV_ColdWaterCircuit_Emission " + zone.strObjectID, "EnEV Referenzanlage - Kaltwasserkreis Übergabe Zone " + zone.strName);
                            ConfigureEmissionComponent(emission, circuit.enCircuitType);
                            emission.strEmissionID = emissionType.strObjectID;
                            emission.strIDLink = zone.strObjectID;

                        }
                    }
                }

                // A single distribution with one pump serves the whole circuit. The pump settings
                // follow the circuit's type.
                var distribution = circuit.NewDistribution("EnEV_ColdWaterCircuit_Distribution", "EnEV Referenzanlage - Kaltwasserkreis Verteilung");
                ConfigureColdWaterDistribution(distribution);
                var pumpType = building.NewP7CircuitPump("EnEV_ColdWaterCircuit_PumpType", "EnEV Referenzanlage - Kaltwasserkreis Pumpe Type");
                ConfigurePump(pumpType);
                var pump = distribution.NewPump("EnEV_ColdWaterCircuit_Pump", "EnEV Referenzanlage - Kaltwasserkreis Pumpe");
                pump.strPumpID = pumpType.strObjectID;
                ConfigurePumpComponent(pump, circuit.enCircuitType);
            }

            if (hasColdWaterForAC)
            {
                var acCircuit = building.NewCircuitColdWaterAC(coldWaterACCircuitId, "EnEV Referenzanlage - Kaltwasserkreis zur RLT");
                // This always relates to the 6/12 unit, which exists in both cases. At 5000 m² or
                // less it is the only unit. Above 5000, hasColdWaterForAC sets
                // needsSecondColdUnit, so the 6/12 unit is added as well.
                building.UnitCircuitInterrelation.AddRelation(coldUnit6To12Id, coldWaterACCircuitId);
                ConfigureCircuitTemperatures(acCircuit, acCircuit.enCircuitType);
                var acEmissionType = building.NewEmissionColdWaterAC("EnEV_ColdWaterACCircuit_EmissionType", "EnEV Referenzanlage - Kaltwasserkreis zur RLT Übergabe Type");
                // One emission is created for each AC unit, linked to that unit by strIDLink.
                foreach (var acUnit in building.UnitAC.Values)
                {
                    var acEmission = acCircuit.NewEmission("EnEV_ColdWaterACCircuit_Emission " + acUnit.strObjectID, "EnEV Referenzanlage - Kaltwasserkreis zur RLT Übergabe RLT-Einheit " + acUnit.strName);
                    ConfigureEmissionComponent(acEmission, acCircuit.enCircuitType);
                    acEmission.strEmissionID = acEmissionType.strObjectID;
                    acEmission.strIDLink = acUnit.strObjectID;
                }

                var acDistribution = acCircuit.NewDistribution("EnEV_ColdWaterACCircuit_Distribution", "EnEV Referenzanlage - Kaltwasserkreis zur RLT Verteilung");
                ConfigureAcDistribution(acDistribution);
            }
        }

        internal void ConfigureGenerationUnitTemperatures(P7ColdGenerationUnit unit)
        {
            // The unit with the 14/18 ID gets a flow of 14 °C and a return of 18 °C; any other ID
            // gets 6/12.
            unit.enumCoolingSystem = (short) P7Enums.CoolingSystem.centralized_cooling_by_chillers;
            if (unit.strObjectID == coldUnit14To18Id)
            {
                unit.ftheta_VL = 14f;
                unit.ftheta_RL = 18f;
            }
            else
            {
                unit.ftheta_VL = 6f;
                unit.ftheta_RL = 12f;
            }
        }

        /// <summary>
        /// Every generator type gets the same fixed reference settings.
        /// </summary>
        internal void ConfigureColdGenerator(P7ColdGenerator generator)
        {
            generator.enumChiller = (short) P7Enums.ColdGenerator.air_cooled;
            generator.enumRefrigerantMedium = (short) P7Enums.RefrigerantMedium.daikin_refrigerant_160;
            generator.enumCompressor = (short) P7Enums.Compressor.Reciprocating;
            generator.enumControlReciprocatingCompressor = (short) P7Enums.ControlReciprocatingCompressor.Conbination_with_normal_switches;
            generator.enumCompressionChiller = (short) P7Enums.CompressionChiller.one_stage;
        }

        internal void LinkGeneratorEnergySource(DIN18599Building building, P7ColdGeneratorComponent generator)
        {
            // The generator uses the building's electrical energy source ID.
            generator.strEnergySource = building.BuildingParameters.strEnergySourceIDForElectricalEnergy;
        }

        internal void ConfigureAcSystemUnit(P7ACSystemUnit acUnit)
        {
            // Existing heat recovery equipment is kept and only "none" becomes a rotary
            // regenerator. The recovery rate is always set to 0.6.
            acUnit.bIntegratedFluidCirculationSystem = false;
            acUnit.btheta_h_ac_Standard = true;
            if (acUnit.enumTypeHeatRecovery == (int) P2Enums.EquipmentType.no_heat_recovery_equipment)
            {
                acUnit.enumTypeHeatRecovery = (short) P2Enums.EquipmentType.rotary_regenerator;
            }

            acUnit.fHeatRecoveryRate = 0.6f;
            if (acUnit.P3ResultsForUnit.enAirConditioning == P2Enums.AirConditioning.air_conditioning_cooling || acUnit.P3ResultsForUnit.enAirConditioning == P2Enums.AirConditioning.air_conditioning_heating_and_cooling)
            {
                acUnit.theta_ZUL_setpoint.SetConstantValues(18f);
            }

            // The extra power applies only to units with some air conditioning; other units keep
            // their SFP values. Example: HEPA plus gas filter gives 1.3, so 2.8 for supply and 2.3
            // for exhaust.
            var extraPower = 0f;
            if (acUnit.P3ResultsForUnit.enAirConditioning != P2Enums.AirConditioning.no_air_conditioning)
            {
                if (acUnit.bHasExtendedPower13779_HEPAFilter)
                {
                    extraPower += 1f;
                }

                if (acUnit.bHasExtendedPower13779_GasFilter)
                {
                    extraPower += 0.3f;
                }

                if (acUnit.bHasExtendedPower13779_HeatRecoveryClassH2orH1)
                {
                    extraPower += 0.3f;
                }

                acUnit.fP_sfp_ZUL = 1.5f + extraPower;
                acUnit.fP_sfp_ABL = 1.0f + extraPower;
            }
        }

        internal void ConfigureCircuitTemperatures(P7Circuit circuit, P0Enums.CircuitType circuitType)
        {
            if (circuitType == P0Enums.CircuitType.cold_water_cooling)
            {
                circuit.ftheta_VL = 14f;
                circuit.ftheta_RL = 18f;
            }
            else
            {
                if (circuitType == P0Enums.CircuitType.cold_water_air_conditioning)
                {
                    circuit.ftheta_VL = 6f;
                    circuit.ftheta_RL = 12f;
                }
            }
        }

        internal void ConfigureColdWaterEmission(P7ColdWaterEmission emission)
        {
            emission.enumEmissionType = (short) P7Enums.ColdWaterEmissionType.air_cooling_convector;
        }

        internal void ConfigureAirEmission(P7AirEmission emission)
        {
            emission.beta_vh_ce_Standard = true;
            emission.beta_vc_ce_Standard = true;
        }

        internal void ConfigureEmissionComponent(P7EmissionComponent emission, P0Enums.CircuitType circuitType)
        {
            // Only cold_water_cooling emissions get the standard auxiliary flag; AC emissions keep
            // theirs.
            if (circuitType == P0Enums.CircuitType.cold_water_cooling)
            {
                emission.bf_c_ce_aux_Standard = true;
            }
        }

        internal void ResetAirDistribution(P7AirDistribution distribution)
        {
            distribution.fA_K_A = 0.0f;
        }

        internal void ConfigureColdWaterDistribution(P7ColdWaterDistribution distribution)
        {
        }

        internal void ConfigureAcDistribution(P7ColdWaterForACDistribution distribution)
        {
            distribution.enumPipePlacement = (short) P7Enums.PipePlacement.diagonalWallAndWindow;
        }

        internal void ConfigurePump(P7CircuitPump pump)
        {
            // The pump type is marked as not using the standard pump value.
            pump.bP_Pump_Standard = false;
        }

        internal void ConfigurePumpComponent(P7CircuitPumpComponent pump, P0Enums.CircuitType circuitType)
        {
            // Every pump gets hydraulic balance, decoupling and demand-based operation. Static
            // cold water pumps add a ratio of 0.1 with control. Primary and AC pumps use 0.3
            // without control, and other circuit types get only the common settings.
            pump.bHydraulicBalance = true;
            pump.bHydraulicDecoupling = true;
            pump.enumOperationModePumps = (short) P2Enums.OperationModePumps.demand_based;
            if (circuitType == P0Enums.CircuitType.cold_water_cooling)
            {
                pump.bOverflowValve = true;
                pump.fRatioVdot_Z = 0.1f;
                pump.bPumpControled = true;
            }
            else
            {
                if (circuitType == P0Enums.CircuitType.cold_generation_primary || circuitType == P0Enums.CircuitType.cold_water_air_conditioning)
                {
                    pump.bOverflowValve = true;
                    pump.fRatioVdot_Z = 0.3f;
                    pump.bPumpControled = false;
                }
            }
        }
    }
}
