/*
 * Converts the DIN 18599 building model held in _dinBuilding into the HVAC objects of the
 * supplement 3 project. MapHeatingData fills the heating system with generators, storages,
 * distribution circuits and emitters. The four MapCoolingData methods each write one
 * building-level energy balance onto HeatingSystemAC, and
 * MapCoolingAirSystemWithDistAndControlAndEmission adds air-circuit distribution and emitter lists
 * to that same object, so it needs HeatingSystemAC to exist first. Each method assigns fresh lists
 * or a fresh balance to the properties it fills, so running it again replaces rather than appends.
 * Entries are tied together through running Index values and Link() designations, and energy
 * figures are multiplied by the shared _floatValue as they are copied.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using System.Linq;

namespace GG18599Supplement3DataMapping
{
    public partial class Supplement3DataMapping : GG18599Supplement3DataMapping.IGG18599Supplement3DataMapping
    {
        /// <summary>
        /// Erstellt das HVACSystem für die Erzeugung und Speicherung
        /// </summary>
        private void MapHeatingData()
        {
            // The method writes into the HeatingSystem object already stored on the project
            // building, so Building.HeatingSystem must be set before it is called.
            GG18599Supplement3DataModel.HVACSystem hvacSys = _supplement3Project.Building.HeatingSystem;

            // Generator indices run across all units, so they are unique within ListGeneration.
            // The zone counter advances once per unit that is kept.
            int iBuildingHVACSysNumGen = 1;
            int iBuildingHVACSysZoneNum = 1;

            // New lists are assigned here, so whatever an earlier call stored in ListGeneration
            // and ListStorage is dropped instead of being appended to.
            hvacSys.ListGeneration = new List<GG18599Supplement3DataModel.Generation>();
            hvacSys.ListStorage = new List<GG18599Supplement3DataModel.Storage>();
            
            // Units are visited in the order of the dictionary's Values, and that order decides
            // both the generator indices and the HeatingZone numbers written below.
            foreach (DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit HGU in _dinBuilding.UnitHeating.Values)
            {
                // Units whose annual heat output is below 0.0001 are left out entirely, with no
                // generation and no storage entries. Because this happens before the zone counter
                // is raised, the HeatingZone indices stay consecutive over the units that are
                // kept.
                if (HGU.ResultsEnergy.Annual.fQ_h.b < 0.0001f) continue;
                #region Generation
                // Every generator of a kept unit yields exactly one Generation entry, even when
                // the generator itself reports no output; the filter above only checks the unit's
                // total.
                foreach (DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent generationMeta in HGU.Generators)
                {
                    List<GG18599Supplement3DataModel.Generation> listGeneration = hvacSys.ListGeneration;

                    // With Q_outg = fQ_outg_w_g and Q_x, Q_x_prod from ResultsEnergy,
                    // TotalFinalEnergy is Q_outg + Q_x, FinalEnergyIn subtracts Q_x_prod from
                    // that, COP is Q_outg divided by the FinalEnergyIn sum and ExpenditureNumber
                    // is its reciprocal, and both are 0 when that sum is not above 0.1. Example:
                    // Q_outg 9000, Q_x 1500 and Q_x_prod 500 give a sum of 10000, a COP of 0.9 and
                    // an expenditure number of about 1.11. The ratios use unscaled values, while
                    // the energies are multiplied by _floatValue; IsPartOf carries the current
                    // zone counter, which all generators of this unit share.
                    GG18599Supplement3DataModel.Generation generation = new GG18599Supplement3DataModel.Generation()
                    {
                        Index = iBuildingHVACSysNumGen++,
                        Prefix = GG18599Supplement3DataModel.enumCodePrefix.HVACGeneration,
                        ObjectID = generationMeta.strObjectID,
                        SystemInfo = new GG18599Supplement3DataModel.SystemInfo()
                        {
                            Description = generationMeta.strName,
                        },
                        Integration = new GG18599Supplement3DataModel.Integration()
                        {
                            IsPartOf = new GG18599Supplement3DataModel.Designation()
                            {
                                Index = iBuildingHVACSysZoneNum,
                                Prefix = GG18599Supplement3DataModel.enumCodePrefix.HeatingZone,
                                Name = HGU.strName,
                            },
                            Contribution = generationMeta.fGeneratorFractionHeating.fValue
                        },
                        BalancingOfGeneratedEnergy = new GG18599Supplement3DataModel.BalancingOfGeneratedEnergy()
                        {
                            GeneratorLoss = generationMeta.ResultsEnergy.fQ_x.fValue * _floatValue,
                            EnergyOutput = generationMeta.fQ_outg_w_g.fValue * _floatValue,
                            TotalFinalEnergy = (generationMeta.fQ_outg_w_g.fValue + generationMeta.ResultsEnergy.fQ_x.fValue) * _floatValue,
                            ProducedEnergy = generationMeta.ResultsEnergy.fQ_x_prod.fValue * _floatValue,
                            FinalEnergyIn = (generationMeta.fQ_outg_w_g.fValue + generationMeta.ResultsEnergy.fQ_x.fValue - generationMeta.ResultsEnergy.fQ_x_prod.fValue) * _floatValue,
                        },
                        EnergyResults = new GG18599Supplement3DataModel.HVACEnergyResults()
                        {
                            HeatLoss = generationMeta.ResultsEnergy.fQ_x.fValue * _floatValue,
                            AuxiliaryEnergy = generationMeta.ResultsEnergy.fQ_x_aux.fValue * _floatValue,
                            COP = (generationMeta.fQ_outg_w_g.fValue + generationMeta.ResultsEnergy.fQ_x.fValue - generationMeta.ResultsEnergy.fQ_x_prod.fValue > 0.1f) ? generationMeta.fQ_outg_w_g.fValue / (generationMeta.fQ_outg_w_g.fValue + generationMeta.ResultsEnergy.fQ_x.fValue - generationMeta.ResultsEnergy.fQ_x_prod.fValue) : 0.0f,
                            ExpenditureNumber = (generationMeta.fQ_outg_w_g.fValue + generationMeta.ResultsEnergy.fQ_x.fValue - generationMeta.ResultsEnergy.fQ_x_prod.fValue > 0.1f) ? 1 / (generationMeta.fQ_outg_w_g.fValue / (generationMeta.fQ_outg_w_g.fValue + generationMeta.ResultsEnergy.fQ_x.fValue - generationMeta.ResultsEnergy.fQ_x_prod.fValue)) : 0.0f,
                        }
                    };

                    // The DHW and cooling flags are derived from the unit, not the generator, so
                    // all generators of one unit get the same values. CollectorArea is read only
                    // when the generator is a solar component and is 0 for any other kind.
                    generation.TechnicalCharacteristic = new GG18599Supplement3DataModel.TechnicalCharacteristic()
                        {
                            CombinedGenerationDHW = this.GetUnitHasDHW(HGU),
                            CombinedGenerationCooling = this.GetUnitHasR(HGU),
                            EnergyCarrier = this.GetEnergySourceName(generationMeta.strEnergySource),
                            Power = generationMeta.fQdot_N,
                            CollectorArea = (generationMeta is DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSolarComponent) ? (generationMeta as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSolarComponent).fA_c : 0.0f,
                        };

                    // ConstructionDate stays null when the generator has no Generator record
                    // attached; Location is derived from the ambient temperature type of the
                    // component.
                    generation.Specification = new GG18599Supplement3DataModel.Specification()
                        {
                            Location = GetLocationOfComponent(generationMeta.AmbientTemperature.enumAmbientType),
                            ConstructionDate = (generationMeta.Generator != null) ? generationMeta.Generator.sGeneratorAge.ToString() : null,
                        };

                    // The supplied area is taken from the whole unit's geometry, so every
                    // generator of one unit reports the same area.
                    generation.SuppliedAreaGeometry = TransferGeometry(new GG18599Supplement3DataModel.CharacteristicGeometry(), HGU.Geometry);

                    // The entry is added to the same list object that hvacSys.ListGeneration
                    // holds, since listGeneration is only a local reference to it.
                    listGeneration.Add(generation);
                }
                #endregion
                #region Storage
                // Storage indices restart at 1 for each unit, unlike generator indices. They are
                // unique only together with the HeatingZone designation in EnergyFrom.
                short sNumOfStorage = 1;
                // Storages are mapped after the unit's generators and use the same zone counter
                // value, because the counter is raised only once both loops are done.
                foreach (DIN18599DataModel.P58HeatingDHWSystems.P58StorageComponent storage in HGU.Storage)
                {
                    List<GG18599Supplement3DataModel.Storage> listStorage = hvacSys.ListStorage;
                    // StorageVolume adds the regular and the solar volume, for example 300 l and
                    // 500 l give 800 l. ExpenditureNumber comes from the unit's e_s, so every
                    // storage of one unit reports the same figure, while the heat and auxiliary
                    // energies are scaled by _floatValue.
                    GG18599Supplement3DataModel.Storage storageToAdd = new GG18599Supplement3DataModel.Storage()
                    {
                        Name = storage.strName,
                        Index = sNumOfStorage++,
                        Prefix = GG18599Supplement3DataModel.enumCodePrefix.HVACStorage,
                        SystemInfo = new GG18599Supplement3DataModel.SystemInfo() { Description = storage.strName },
                        Integration = new GG18599Supplement3DataModel.Integration()
                        {
                            EnergyFrom = new GG18599Supplement3DataModel.Designation()
                            {
                                Index = iBuildingHVACSysZoneNum,
                                Prefix = GG18599Supplement3DataModel.enumCodePrefix.HeatingZone,
                                Name = HGU.strName,
                            },
                        },
                        EnergyResults = new GG18599Supplement3DataModel.HVACEnergyResults()
                        {
                            HeatLoss = storage.ResultsEnergy.fQ_x.fValue * _floatValue,
                            AuxiliaryEnergy = storage.ResultsEnergy.fQ_x_aux.fValue * _floatValue,
                            ExpenditureNumber = HGU.ExpenditureNumbers.e_s.fe
                        },
                        TechnicalCharacteristic = new GG18599Supplement3DataModel.TechnicalCharacteristic()
                        {
                            StorageVolume = storage.fV_s + storage.fV_s_sol,
                            NumberOfStorages = storage.sn_s,
                            PumpPower = storage.fP_Pumpe
                        },
                        Specification = new GG18599Supplement3DataModel.Specification()
                        {
                            Location = GetLocationOfComponent(storage.AmbientTemperature.enumAmbientType),
                            ConstructionDate = storage.Storage.sAgeStorage.ToString(),
                        }
                    };
                    // The entry goes into hvacSys.ListStorage through the local reference.
                    listStorage.Add(storageToAdd);
                }
                #endregion
                // Raised after generators and storages alike, so both reference the same
                // HeatingZone index for one unit, and skipped units never consume a number.
                iBuildingHVACSysZoneNum++;
            }
            #region Distribution
            // Emitter indices are not reset per circuit, so they are unique across the whole
            // ListControlAndEmission.
            int iBuildingHVACSysNumCaC = 1;
            // Distribution indices also run over all circuits, so every Distribution in
            // ListDistribution gets its own number starting at 1.
            int iBuildingHVACSysNumDis = 1;
            // Fresh lists are assigned, so an earlier run's distributions and emitters are
            // discarded.
            hvacSys.ListControlAndEmission = new List<GG18599Supplement3DataModel.ControlAndEmission>();
            hvacSys.ListDistribution = new List<GG18599Supplement3DataModel.Distribution>();
            // Heat water circuits are not filtered by output, unlike the generation units, so each
            // circuit yields exactly one Distribution even when it has no emitters.
            foreach (DIN18599DataModel.P58HeatingDHWSystems.P5HeatWaterCircuit circuit in _dinBuilding.CircuitHeatWater.Values)
            {
                List<GG18599Supplement3DataModel.Distribution> listDistribution = hvacSys.ListDistribution;
                // HeatLoss is taken from the circuit's d share and AuxiliaryEnergy from d_aux,
                // both scaled by _floatValue. PumpPower is fixed at 0 and Network starts empty
                // until the pipe mapping below fills it, while the supply and return temperatures
                // are copied without scaling.
                GG18599Supplement3DataModel.Distribution distribution = new GG18599Supplement3DataModel.Distribution()
                {
                    Name = circuit.strName,
                    Index = iBuildingHVACSysNumDis++,
                    Prefix = GG18599Supplement3DataModel.enumCodePrefix.HVACDistribution,
                    SystemInfo = new GG18599Supplement3DataModel.SystemInfo() { Description = circuit.strName },
                    EnergyResults = new GG18599Supplement3DataModel.HVACEnergyResults()
                    {
                        HeatLoss = circuit.ResultsEnergy.Annual.fQ_h.d * _floatValue,
                        AuxiliaryEnergy = circuit.ResultsEnergy.Annual.fQ_h_aux.d_aux * _floatValue,
                        ExpenditureNumber = circuit.ExpenditureNumbers.e_d.fe
                    },
                    SuppliedAreaGeometry = TransferGeometry(new GG18599Supplement3DataModel.CharacteristicGeometry(), circuit.Geometry),
                    TechnicalCharacteristic = new GG18599Supplement3DataModel.TechnicalCharacteristic()
                    {
                        Network = new GG18599Supplement3DataModel.Network(), PumpPower = 0.0f
                    },
                    Specification = new GG18599Supplement3DataModel.Specification()
                    {
                        ReturnTemperature = circuit.OperatingData.Configuration.ftheta_RA,
                        SupplyTemperature = circuit.OperatingData.Configuration.ftheta_VA,
                    },
                };
                // After this Add, the distribution is the last entry of ListDistribution, which
                // the lookups below depend on.
                listDistribution.Add(distribution);

                // This is the distribution added just above for the current circuit.
                GG18599Supplement3DataModel.Distribution lastDistribution = hvacSys.ListDistribution.LastOrDefault();
                // This must run before the length per area is computed, because it supplies the
                // Connection, Distribution and Risers lengths used there.
                this.MapPipeSpecificationsToDistribution(circuit, lastDistribution);
                // Length per area is the total pipe length divided by the circuit's net floor
                // area. Example: 20 + 30 + 10 m over 200 m² gives 0.3 m/m².
                lastDistribution.TechnicalCharacteristic.LengthPerArea = (lastDistribution.TechnicalCharacteristic.Network.Connection + lastDistribution.TechnicalCharacteristic.Network.Distribution + lastDistribution.TechnicalCharacteristic.Network.Risers) / circuit.Geometry.fA_NGF;

                #region Control and Emission
                // Each emitter of the circuit becomes one ControlAndEmission entry linked to this
                // circuit's distribution.
                foreach (DIN18599DataModel.P58HeatingDHWSystems.P5HeatEmissionComponent emitterMeta in circuit.Emissions)
                {
                    List<GG18599Supplement3DataModel.ControlAndEmission> listControlAndEmission = hvacSys.ListControlAndEmission;
                    // EnergyFrom links to the distribution of the current circuit, and EnergyTo is
                    // null when no project zone matches strIDLink. ExpenditureNumber is (Q_x +
                    // fQ_h_b) / fQ_h_b on unscaled values, for example a loss of 200 and a demand
                    // of 4000 give 4200 / 4000 = 1.05.
                    GG18599Supplement3DataModel.ControlAndEmission controlAndEmission = new GG18599Supplement3DataModel.ControlAndEmission()
                    {
                        Name = emitterMeta.strName,
                        Prefix = GG18599Supplement3DataModel.enumCodePrefix.HVACEmitter,
                        Index = iBuildingHVACSysNumCaC++,
                        SystemInfo = new GG18599Supplement3DataModel.SystemInfo() { Description = emitterMeta.strName },

                        Integration = new GG18599Supplement3DataModel.Integration()
                        {
                            EnergyFrom = hvacSys.ListDistribution.LastOrDefault().Link(),
                            EnergyTo = (_supplement3Project.Building.GetZoneByID(emitterMeta.strIDLink) != null) ? _supplement3Project.Building.GetZoneByID(emitterMeta.strIDLink).Link() : null,
                            Contribution = emitterMeta.fContribution
                        },
                        EnergyResults = new GG18599Supplement3DataModel.HVACEnergyResults()
                        {
                            HeatLoss = emitterMeta.ResultsEnergy.fQ_x.fValue * _floatValue,
                            AuxiliaryEnergy = emitterMeta.ResultsEnergy.fQ_x_aux.fValue * _floatValue,
                            ExpenditureNumber = (emitterMeta.ResultsEnergy.fQ_x.fValue + emitterMeta.OperatingData.fQ_h_b) / emitterMeta.OperatingData.fQ_h_b
                        }
                    };
                    // The emitter is stored in hvacSys.ListControlAndEmission through the local
                    // reference.
                    listControlAndEmission.Add(controlAndEmission);

                }
                #endregion
            }
            
            #endregion
        }

        /// <summary>
        /// Erstellt das HVACSystem für den Kühlbedarf (DIN 2008-02 Anhang C)
        /// </summary>
        private void MapCoolingDataDIN()
        {
            // The HVACSystem is created only when missing, so the four balances of the MapCoolingData
            // methods and the air circuits end up on one HeatingSystemAC.
            _supplement3Project.Building.HeatingSystemAC ??= new GG18599Supplement3DataModel.HVACSystem();
            // A new balance is assigned to EnergyBalanceAirNonRes on every call, replacing any
            // earlier one, and the chained assignment keeps a local reference for filling it.
            GG18599Supplement3DataModel.HVACEnergyBalanceAtBuildingLevel hvacEnergyBalanceAirNonRes = _supplement3Project.Building.HeatingSystemAC.EnergyBalanceAirNonRes = new GG18599Supplement3DataModel.HVACEnergyBalanceAtBuildingLevel();
            hvacEnergyBalanceAirNonRes.EnergyAbsolute = new GG18599Supplement3DataModel.HVACEnergyForConditionedAreas();
            // TotalConditionedArea is the whole building's thermally conditioned net floor area
            // and does not depend on the zone filter below.
            hvacEnergyBalanceAirNonRes.TotalConditionedArea = _dinBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF;

            // Both totals start at zero, so with no matching zones the balance reports an area of
            // 0 and 0 zones.
            float fNSGFdummy = 0.0f;
            int iBuildingZones = 0;
            // Every zone heated by the AC system counts here, whether it is residential or not.
            // Zones are counted only together with their area.
            foreach (DIN18599DataModel.P0GeneralModel.P0Zone zone in _dinBuilding.Zones.Values)
            {
                if (zone.ResultsParameterZone.IsHeatedByACSystem)
                {
                    fNSGFdummy = fNSGFdummy + zone.Geometry.fA_NGF;
                    iBuildingZones++;
                }
            }
            // The serviced area is the sum of net floor areas of the counted zones, for example
            // zones of 120 m² and 80 m² give 200 m².
            hvacEnergyBalanceAirNonRes.TotalServicedArea = fNSGFdummy;
            hvacEnergyBalanceAirNonRes.NumberOfServicedZones = iBuildingZones;
            // Every entry of CircuitAir contributes its annual fQ_vh results to the single
            // EnergyAbsolute object created above.
            foreach (DIN18599DataModel.P7Cooling.P7AirCircuit Cir in _dinBuilding.CircuitAir.Values)
            {
                // The results of all air circuits are accumulated into one building-level balance.
                TransferEnergyResults(Cir.ResultsEnergy.Annual.fQ_vh, hvacEnergyBalanceAirNonRes.EnergyAbsolute);
            }
        }

        /// <summary>
        /// Erstellt das HVACSystem für das Trinkwasser für energietechnische Anwendung im Nichtwohngebäude (DIN 2008-02 Anhang C)
        /// </summary>
        private void MapCoolingDataDIN_WaterAC()
        {
            _supplement3Project.Building.HeatingSystemAC ??= new GG18599Supplement3DataModel.HVACSystem();
            // Follows the same pattern as the air balance, but writes a fresh balance to
            // EnergyBalanceWaterForACNonRes.
            GG18599Supplement3DataModel.HVACEnergyBalanceAtBuildingLevel hvacEnergyBalanceAirNonRes = _supplement3Project.Building.HeatingSystemAC.EnergyBalanceWaterForACNonRes = new GG18599Supplement3DataModel.HVACEnergyBalanceAtBuildingLevel();
            hvacEnergyBalanceAirNonRes.EnergyAbsolute = new GG18599Supplement3DataModel.HVACEnergyForConditionedAreas();
            // The conditioned area is again the building-wide thermally conditioned net floor
            // area.
            hvacEnergyBalanceAirNonRes.TotalConditionedArea = _dinBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF;

            // Only the area is summed here; with no matching zone the serviced area stays 0.
            float fNSGFdummy = 0.0f;
            // Only non-residential zones heated by the AC system add to the serviced area. This
            // balance sets no zone count.
            foreach (DIN18599DataModel.P0GeneralModel.P0Zone zone in _dinBuilding.Zones.Values)
            {
                if (zone.ResultsParameterZone.bIsNonResidentialZone && zone.ResultsParameterZone.IsHeatedByACSystem)
                {
                    fNSGFdummy = fNSGFdummy + zone.Geometry.fA_NGF;
                }
            }
            // The balance's NumberOfServicedZones is left unset by this method.
            hvacEnergyBalanceAirNonRes.TotalServicedArea = fNSGFdummy;

            foreach(DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit hgu in _dinBuilding.UnitHeating.Values)
            {
                // Each heat generation unit contributes its AC share to the same balance.
                TransferEnergyResults(hgu.ResultsEnergy.Annual.fQ_h_ac, hvacEnergyBalanceAirNonRes.EnergyAbsolute);
            }
        }

        /// <summary>
        /// Erstellt das HVACSystem für den Kühlbedarf (DIN 2008-02 Anhang C)
        /// </summary>
        private void MapCoolingDataDIN_ACRes()
        {
            _supplement3Project.Building.HeatingSystemAC ??= new GG18599Supplement3DataModel.HVACSystem();
            // A fresh balance replaces any earlier EnergyBalanceAirRes while the HeatingSystemAC
            // object itself is kept.
            GG18599Supplement3DataModel.HVACEnergyBalanceAtBuildingLevel hvacEnergyBalanceAirRes = _supplement3Project.Building.HeatingSystemAC.EnergyBalanceAirRes = new GG18599Supplement3DataModel.HVACEnergyBalanceAtBuildingLevel();
            hvacEnergyBalanceAirRes.EnergyAbsolute = new GG18599Supplement3DataModel.HVACEnergyForConditionedAreas();
            // TotalConditionedArea uses the same building-wide value as the other three balances.
            hvacEnergyBalanceAirRes.TotalConditionedArea = _dinBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF;

            // Area and zone count start at zero and grow only for zones that pass the residential
            // filter.
            float fNSGFdummy = 0.0f;
            int iBuildingZones = 0;
            foreach (DIN18599DataModel.P0GeneralModel.P0Zone zone in _dinBuilding.Zones.Values)
            {
                // This is the residential counterpart: only zones that are not non-residential and
                // are heated by the AC system are counted.
                if (!zone.ResultsParameterZone.bIsNonResidentialZone && zone.ResultsParameterZone.IsHeatedByACSystem)
                {
                    fNSGFdummy = fNSGFdummy + zone.Geometry.fA_NGF;
                    iBuildingZones++;
                }
            }
            // Area and count come from the same filtered set of zones, so they always describe the
            // same zones.
            hvacEnergyBalanceAirRes.TotalServicedArea = fNSGFdummy;
            hvacEnergyBalanceAirRes.NumberOfServicedZones = iBuildingZones;
            // Entries of CircuitHeatAirRV supply their annual fQ_rv results, all gathered into the
            // one EnergyAbsolute object.
            foreach (DIN18599DataModel.P6ResidentialVentilation.P6HeatAirCircuit Cir in _dinBuilding.CircuitHeatAirRV.Values)
            {
                // The residential ventilation circuits feed this balance through SetCoolingDataWa,
                // the same helper the water balances use.
                TransferEnergyResults(Cir.ResultsEnergy.Annual.fQ_rv, hvacEnergyBalanceAirRes.EnergyAbsolute);
            }
        }

        /// <summary>
        /// Erstellt das HVACSystem für das Trinkwasser für energietechnische Anwendung im Wohngebäude (DIN 2008-02 Anhang C)
        /// </summary>
        private void MapCoolingDataDIN_WaterRes()
        {
            _supplement3Project.Building.HeatingSystemAC ??= new GG18599Supplement3DataModel.HVACSystem();
            // Writes a fresh balance to EnergyBalanceWaterForACRes on the shared HeatingSystemAC.
            GG18599Supplement3DataModel.HVACEnergyBalanceAtBuildingLevel hvacEnergyBalanceAirNonRes = _supplement3Project.Building.HeatingSystemAC.EnergyBalanceWaterForACRes = new GG18599Supplement3DataModel.HVACEnergyBalanceAtBuildingLevel();
            hvacEnergyBalanceAirNonRes.EnergyAbsolute = new GG18599Supplement3DataModel.HVACEnergyForConditionedAreas();
            // The conditioned area is the building-wide thermally conditioned net floor area, as
            // in the other balances.
            hvacEnergyBalanceAirNonRes.TotalConditionedArea = _dinBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF;

            // Only the serviced area is accumulated here; with no residential AC-heated zones it
            // stays 0.
            float fNSGFdummy = 0.0f;
            foreach (DIN18599DataModel.P0GeneralModel.P0Zone zone in _dinBuilding.Zones.Values)
            {
                // Same residential filter as for the air balance, but without a zone count.
                if (!zone.ResultsParameterZone.bIsNonResidentialZone && zone.ResultsParameterZone.IsHeatedByACSystem)
                {
                    fNSGFdummy = fNSGFdummy + zone.Geometry.fA_NGF;
                }
            }
            // NumberOfServicedZones is not set by this method.
            hvacEnergyBalanceAirNonRes.TotalServicedArea = fNSGFdummy;

            foreach(DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit hgu in _dinBuilding.UnitHeating.Values)
            {
                // This uses each unit's fQ_rv share, while the non-residential water balance uses
                // fQ_h_ac.
                TransferEnergyResults(hgu.ResultsEnergy.Annual.fQ_rv, hvacEnergyBalanceAirNonRes.EnergyAbsolute);
            }
        }

        /// <summary>
        /// Builds distribution and emitter entries for the air circuits on the HVACSystem already
        /// stored in HeatingSystemAC, so one of the MapCoolingData methods has to run first.
        /// </summary>
        private void MapCoolingAirSystemWithDistAndControlAndEmission()
        {
            // When HeatingSystemAC is still null, the list assignments below would throw, which is
            // why one of the balance methods has to run first.
            GG18599Supplement3DataModel.HVACSystem hvacSys = _supplement3Project.Building.HeatingSystemAC;

            // Despite its name, this counter numbers the emitters. It runs across all air
            // circuits, so emitter indices are unique in ListControlAndEmissionNonRes.
            int iBuildingHVACSysNumGen = 1;
            // Distribution indices run over all air circuits, starting at 1.
            int iBuildingHVACSysNumDis = 1;
            // Fresh lists are assigned, so an earlier run's air distributions and emitters are
            // replaced.
            hvacSys.ListDistributionNonRes = new List<GG18599Supplement3DataModel.Distribution>();
            hvacSys.ListControlAndEmissionNonRes = new List<GG18599Supplement3DataModel.ControlAndEmission>();
            // Each air circuit yields one Distribution followed by its emitters, so every
            // emitter's EnergyFrom lookup finds its own circuit's entry.
            foreach(DIN18599DataModel.P7Cooling.P7AirCircuit circAir in _dinBuilding.CircuitAir.Values)
            {
                #region Distribution
                List<GG18599Supplement3DataModel.Distribution> listDistributionNonRes = hvacSys.ListDistributionNonRes;
                // HeatLoss comes from the circuit's fQ_vh d share scaled by _floatValue, and no
                // AuxiliaryEnergy is set. TechnicalCharacteristic is filled only when the circuit
                // has distributions and then reads fA_K_A from the first one alone; otherwise it
                // is null.
                GG18599Supplement3DataModel.Distribution distribution = new GG18599Supplement3DataModel.Distribution()
                {
                    Name = circAir.strName,
                    Index = iBuildingHVACSysNumDis++,
                    Prefix = GG18599Supplement3DataModel.enumCodePrefix.HVACDistributionNonRes,
                    SystemInfo = new GG18599Supplement3DataModel.SystemInfo() { Description = circAir.strName },
                    EnergyResults = new GG18599Supplement3DataModel.HVACEnergyResults()
                    {
                        HeatLoss = circAir.ResultsEnergy.Annual.fQ_vh.d * _floatValue,
                        ExpenditureNumber = circAir.ExpenditureNumbers.e_d.fe
                    },
                    TechnicalCharacteristic = (circAir.Distributions.Count > 0) ? 
                            new GG18599Supplement3DataModel.TechnicalCharacteristic()
                            {
                                OutdoorDuctSurface = (circAir.Distributions[0] as DIN18599DataModel.P7Cooling.P7AirDistribution).fA_K_A
                            }
                            : null
                };
                // After this Add, the distribution is the last entry in ListDistributionNonRes,
                // which is what the emitters below link to.
                listDistributionNonRes.Add(distribution);

                #endregion
                #region Control and Emission
                // Each emission component of the air circuit becomes one ControlAndEmission entry.
                foreach (DIN18599DataModel.P7Cooling.P7EmissionComponent emitterMeta in circAir.Emissions)
                {
                    List<GG18599Supplement3DataModel.ControlAndEmission> listControlAndEmissionNonRes = hvacSys.ListControlAndEmissionNonRes;
                    // Unlike the heating emitters, the zone link goes into SupplyTo and ObjectID
                    // is copied, and SupplyTo is null when no zone matches strIDLink.
                    // ExpenditureNumber is (Q_x + fQ_h_ac_b) / fQ_h_ac_b from ResultsEnergyHeat,
                    // unscaled, so a loss of 300 on a demand of 6000 gives 1.05.
                    GG18599Supplement3DataModel.ControlAndEmission controlAndEmission = new GG18599Supplement3DataModel.ControlAndEmission()
                    {
                        Name = emitterMeta.strName,
                        Prefix = GG18599Supplement3DataModel.enumCodePrefix.HVACEmitterNonRes,
                        Index = iBuildingHVACSysNumGen++,
                        ObjectID = emitterMeta.strObjectID,
                        SystemInfo = new GG18599Supplement3DataModel.SystemInfo() {Description = emitterMeta.strName},

                        Integration = new GG18599Supplement3DataModel.Integration()
                        {
                            EnergyFrom = hvacSys.ListDistributionNonRes.LastOrDefault().Link(),
                            SupplyTo = (_supplement3Project.Building.GetZoneByID(emitterMeta.strIDLink) != null) ? _supplement3Project.Building.GetZoneByID(emitterMeta.strIDLink).Link() : null,
                            Contribution = emitterMeta.fContribution
                        },
                        EnergyResults = new GG18599Supplement3DataModel.HVACEnergyResults()
                        {
                            HeatLoss = emitterMeta.ResultsEnergyHeat.fQ_x.fValue * _floatValue,
                            AuxiliaryEnergy = emitterMeta.ResultsEnergyHeat.fQ_x_aux.fValue * _floatValue,
                            ExpenditureNumber = (emitterMeta.ResultsEnergyHeat.fQ_x.fValue + emitterMeta.OperatingData.fQ_h_ac_b) / emitterMeta.OperatingData.fQ_h_ac_b
                        }
                    };
                    // The emitter is stored in hvacSys.ListControlAndEmissionNonRes through the
                    // local reference.
                    listControlAndEmissionNonRes.Add(controlAndEmission);
                }
                #endregion
            }
        }
    }
}
