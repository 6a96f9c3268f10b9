/*
 * Copies annual calculation results from the DIN 18599 building model (_dinBuilding) into the
 * Supplement3 building (_supplement3Project.Building). It covers ventilation heat recovery,
 * cooling generation, storage, distribution and emission, humidification energy, photovoltaics,
 * micro wind, CHP, the electricity balance, battery storage and district heating and cooling
 * connections. Ventilation and cooling share one CoolingSystem_AC object, and the electrical
 * methods share one ElectricalSystem; each creates it on first use, so those methods can run in
 * any order. Most energy values are multiplied by _floatValue before being stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P7Cooling;
using DIN18599DataModel.P9Renewable;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;

using GG18599Supplement3DataModel;


namespace GG18599Supplement3DataMapping
{
    /// <summary>
    /// Mapping of data from kernel output into Supplement3 data model
    /// </summary>
    public partial class Supplement3DataMapping : IGG18599Supplement3DataMapping
    {
        /// <summary>
        /// Fills the ListDistributionRes and ListControlAndEmissionRes lists of the shared cooling
        /// system with one Distribution per heat-air ventilation circuit and one ControlAndEmission
        /// per emission module of that circuit.
        /// </summary>
        void MapVentilationHeatGenerators()
        {
            // Creating the system only when it is missing lets MapCooling and this method fill
            // different lists of the same HVACSystem, whichever runs first.
            if (_supplement3Project.Building.CoolingSystem_AC == null)
                _supplement3Project.Building.CoolingSystem_AC = new HVACSystem();

            HVACSystem coolingSystem = _supplement3Project.Building.CoolingSystem_AC;
            
            // Both counters run across all circuits rather than restarting per circuit, so modules
            // are numbered 1..n over the whole building.
            int moduleCounter = 1;
            int circuitCounter = 1;

            // ventilation loss recovery
            coolingSystem.ListControlAndEmissionRes = new List<ControlAndEmission>();
            coolingSystem.ListDistributionRes = new List<Distribution>();

            // Each circuit's Distribution is added before its modules are mapped, because the
            // modules link back to it as their energy source.
            foreach (P6HeatAirCircuit ventilationCircuit in _dinBuilding.CircuitHeatAirRV.Values)
            {
                coolingSystem.ListDistributionRes.Add(new Distribution()
                {
                    Name = ventilationCircuit.strName,
                    Index = circuitCounter++,
                    Prefix = enumCodePrefix.XLK,
                    SystemInfo = new SystemInfo()
                    {
                        Description = ventilationCircuit.strName
                    },
                    EnergyResults = new HVACEnergyResults()
                    {
                        HeatLoss = ventilationCircuit.ResultsEnergy.Annual.fQ_rv.d * _floatValue,
                        AuxiliaryEnergy = ventilationCircuit.ResultsEnergy.Annual.fQ_rv_aux.d_aux * _floatValue,
                        ExpenditureNumber = ventilationCircuit.ExpenditureNumbers.e_d.fe
                    },
                });
                foreach (P6HeatAirEmissionComponent ventilationModule in ventilationCircuit.Emissions)
                {
                    coolingSystem.ListControlAndEmissionRes.Add(new ControlAndEmission()
                    { Name = ventilationModule.strName, Prefix = enumCodePrefix.XCS, Index = moduleCounter++,
                        ObjectID = ventilationModule.strObjectID,
                        SystemInfo = new SystemInfo()
                        {
                            Description = ventilationModule.strName
                        },
                      Integration = new Integration()
                      {
                          EnergyFrom = coolingSystem.ListDistributionRes.LastOrDefault().Link(),
                          SupplyTo = _supplement3Project.Building.GetZoneByID(ventilationModule.strIDLink) != null ?
                              ((Designation)_supplement3Project.Building.GetZoneByID(ventilationModule.strIDLink)).Link() : null,
                              Contribution = ventilationModule.fContribution
                      },

                      EnergyResults = new HVACEnergyResults()
                      {
                          HeatLoss = ventilationModule.ResultsEnergy.fQ_x.fValue * _floatValue,
                          AuxiliaryEnergy = ventilationModule.ResultsEnergy.fQ_x_aux.fValue * _floatValue,
                          ExpenditureNumber = (ventilationModule.ResultsEnergy.fQ_x.fValue + ventilationModule.OperatingData.fQ_rv_b)/ventilationModule.OperatingData.fQ_rv_b,
                          DifferenceInTemperature = ventilationModule.fDeltaTheta.fValue
                      },
                    });
                }
            }
        }

        /// <summary>
        /// Rebuilds the generation, storage, distribution and control-and-emission lists of the
        /// shared cooling system from the cooling units and cold-water AC circuits.
        /// </summary>
        void MapCooling()
        {
            if (_supplement3Project.Building.CoolingSystem_AC == null)
                _supplement3Project.Building.CoolingSystem_AC = new HVACSystem();

            HVACSystem coolingSystem = _supplement3Project.Building.CoolingSystem_AC;
            
            
            // iCoolGeneratorComponentCounter numbers the Generation entries; iStorageCounter
            // numbers the units and is the index that ties a generator and its storage together.
            int iCoolGeneratorComponentCounter = 1;
            int iStorageCounter = 1;
             
            // Cooling Generatorenanlage
            {
                // Replacing the lists means a repeated call rebuilds them instead of appending
                // duplicates.
                coolingSystem.ListGeneration = new List<Generation>();
                coolingSystem.ListStorage = new List<Storage>();

                foreach (P7ColdGenerationUnit unitCold in _dinBuilding.UnitCooling.Values)
                {
                    // With the loss fixed at zero, TotalFinalEnergy equals the output and
                    // FinalEnergyIn reduces to output minus regenerative share.
                    int lossCold = 0; // CoP already respects losses

                    // Only the unit's first generator is read; its name, ID, energy source and
                    // power describe the whole unit.
                    P7ColdGeneratorComponent coolingGeneratorComponent = unitCold.Generators[0] as P7ColdGeneratorComponent;

                    Generation coolingGeneratorSys = new Generation();
                    coolingGeneratorSys.Index = iCoolGeneratorComponentCounter++;
                    coolingGeneratorSys.Prefix = enumCodePrefix.XCE;
                    coolingGeneratorSys.ObjectID = coolingGeneratorComponent.strObjectID;
                    coolingGeneratorSys.SystemInfo = new SystemInfo()
                    {
                        Description = coolingGeneratorComponent.strName
                    };
                    // IsPartOf uses the unit index iStorageCounter, the same value the storage's
                    // EnergyFrom uses below, so both refer to the same unit.
                    coolingGeneratorSys.Integration = new Integration()
                    {
                        IsPartOf = new Designation()
                        {
                            Index = iStorageCounter,
                            Prefix = enumCodePrefix.XABA,
                            Name = unitCold.strName
                        },
                        Contribution = 1
                    };
                    // For example fQ_c_ac.outg = 3000 and fQ_c_ac.reg = 1000 give ProducedEnergy
                    // 1000 and FinalEnergyIn 2000, each then multiplied by _floatValue.
                    coolingGeneratorSys.BalancingOfGeneratedEnergy = new BalancingOfGeneratedEnergy()
                    {
                        GeneratorLoss = lossCold,
                        EnergyOutput = unitCold.ResultsEnergy.Annual.fQ_c_ac.outg * _floatValue,
                        TotalFinalEnergy = (unitCold.ResultsEnergy.Annual.fQ_c_ac.outg + lossCold) * _floatValue,
                        ProducedEnergy = unitCold.ResultsEnergy.Annual.fQ_c_ac.reg * _floatValue,
                        FinalEnergyIn = (unitCold.ResultsEnergy.Annual.fQ_c_ac.outg + lossCold - unitCold.ResultsEnergy.Annual.fQ_c_ac.reg) * _floatValue
                    };
                    // COP and ExpenditureNumber both divide by the non-regenerative input (output
                    // minus regenerative share); when that input is not above 0.1 both are set to
                    // 0 instead.
                    coolingGeneratorSys.EnergyResults = new HVACEnergyResults()
                    {
                        HeatLoss = lossCold * _floatValue,
                        AuxiliaryEnergy = unitCold.ResultsEnergy.Annual.fQ_c_ac_aux.g_aux * _floatValue,
                        COP = (unitCold.ResultsEnergy.Annual.fQ_c_ac.outg + lossCold - unitCold.ResultsEnergy.Annual.fQ_c_ac.reg) > 0.1f ? 
                            (unitCold.ResultsEnergy.Annual.fQ_c_ac.outg / 
                            (unitCold.ResultsEnergy.Annual.fQ_c_ac.outg + lossCold - unitCold.ResultsEnergy.Annual.fQ_c_ac.reg)) : 0,
                        ExpenditureNumber = (unitCold.ResultsEnergy.Annual.fQ_c_ac.outg + lossCold - unitCold.ResultsEnergy.Annual.fQ_c_ac.reg) > 0.1f ?
                            (1/ (unitCold.ResultsEnergy.Annual.fQ_c_ac.outg /
                            (unitCold.ResultsEnergy.Annual.fQ_c_ac.outg + lossCold - unitCold.ResultsEnergy.Annual.fQ_c_ac.reg))) : 0,
                    };
                    coolingGeneratorSys.TechnicalCharacteristic = new TechnicalCharacteristic()
                    {
                        EnergyCarrier = coolingGeneratorComponent.strEnergySource != null ?
                            _dinBuilding.GetEnergySource(coolingGeneratorComponent.strEnergySource).strName : null,
                        Power = coolingGeneratorComponent.fQ_C_outg.fValue,
                    };
                    coolingSystem.ListGeneration.Add(coolingGeneratorSys);

                    // Map Storage
                    // ============
                    int iCoolStorageCounter = 1;
                    // A Storage entry is created only for units whose storage type is not
                    // NoStorage; units without storage still advance iStorageCounter below.
                    if (unitCold.enumCoolingStorageType != (short)DIN18599DataModel.enumCoolingStorageType.NoStorage)
                    {
                        Storage coolingStorageTech = new Storage();

                        coolingStorageTech.Index = iCoolStorageCounter++;
                        coolingStorageTech.Prefix = enumCodePrefix.XCB;
                        coolingStorageTech.SystemInfo = new SystemInfo()
                            {
                                Description = "Speicher von " + unitCold.strName
                            };
                        // The storage points back to its generator by the shared unit index and
                        // name, with prefix XCG.
                        coolingStorageTech.Integration = new Integration()
                        {
                            EnergyFrom = new Designation()
                            {
                                Index = iStorageCounter,
                                Prefix = enumCodePrefix.XCG,
                                Name = unitCold.strName
                            }
                        };
                        coolingStorageTech.EnergyResults = new HVACEnergyResults()
                        {
                            HeatLoss = unitCold.ResultsEnergy.Annual.fQ_c.s * _floatValue,
                            AuxiliaryEnergy = unitCold.ResultsEnergy.Annual.fQ_c_aux.s_aux * _floatValue,
                            ExpenditureNumber = unitCold.ExpenditureNumbers.e_s.fe
                        };

                        coolingSystem.ListStorage.Add(coolingStorageTech);
                    }
                    // This advances once per unit whether or not a storage was added, keeping the
                    // index aligned with the unit's Generation entry.
                    iStorageCounter++;
                }
            }
            


            // Distribution & Control and Emission
            {
                // One Distribution per cold-water AC circuit, followed by one ControlAndEmission
                // per emission component of that circuit.
                coolingSystem.ListDistribution = new List<Distribution>();
                coolingSystem.ListControlAndEmission = new List<ControlAndEmission>();
                int iDistributionSystemCounter = 1;
                int iControlAndEmissionCounter = 1;

                foreach (P7ColdWaterForACCircuit distACCircuit in _dinBuilding.CircuitColdWaterAC.Values)
                {
                    Distribution distribution = new Distribution();
                    // The Distribution is added to the list before its fields are set, so
                    // LastOrDefault further down returns this same object.
                    coolingSystem.ListDistribution.Add(distribution);
                    distribution.Name = distACCircuit.strName;
                    distribution.Index = iDistributionSystemCounter++;
                    distribution.Prefix = enumCodePrefix.XCK;

                    // division
                    distribution.SystemInfo = new SystemInfo()
                    {
                        Description = distACCircuit.strName
                    };
                    distribution.EnergyResults = new HVACEnergyResults()
                    {
                        HeatLoss = distACCircuit.ResultsEnergy.Annual.fQ_c_rc.d * _floatValue,
                        AuxiliaryEnergy = distACCircuit.ResultsEnergy.Annual.fQ_c_rc_aux.d_aux * _floatValue,
                        ExpenditureNumber = distACCircuit.ExpenditureNumbers.e_d.fe
                    };
                    // Geometry
                    distribution.SuppliedAreaGeometry = TransferGeometry(new CharacteristicGeometry(), distACCircuit.Geometry);
                    // Charakteristik
                    distribution.TechnicalCharacteristic = new TechnicalCharacteristic()
                    {
                        Network = new Network(),
                        PumpPower = 0,
                    };
                    distribution.Specification = new Specification();

                    Distribution d = coolingSystem.ListDistribution.LastOrDefault<Distribution>();
                    // MapPipeSpecificationsToDistribution fills the pipe data of this circuit into
                    // the Distribution, and the Network may change there, which is why it is
                    // checked for null next.
                    MapPipeSpecificationsToDistribution(distACCircuit, d);
                    var l = d.TechnicalCharacteristic.Network;
                    if(l != null)
                        d.TechnicalCharacteristic.LengthPerArea = (l.Connection + l.Distribution + l.Risers) / distACCircuit.Geometry.fA_NGF;

                    // raumluftechnische Anlage (nur Regelung)
                    foreach (P7EmissionComponent emissionComponent in distACCircuit.Emissions)
                    {
                        var ControlAndEmission = new ControlAndEmission();
                        coolingSystem.ListControlAndEmission.Add(ControlAndEmission);
                        ControlAndEmission.Name = emissionComponent.strName;
                        // Emission entries use the same XCK prefix as the distributions; the index
                        // counter runs across all circuits.
                        ControlAndEmission.Prefix = enumCodePrefix.XCK;
                        ControlAndEmission.Index = iControlAndEmissionCounter++;
                        ControlAndEmission.ObjectID = emissionComponent.strObjectID;

                        // The description is the circuit's name, not the component's name.
                        ControlAndEmission.SystemInfo = new SystemInfo()
                        {
                            Description = distACCircuit.strName
                        };
                        // The component takes its energy from this circuit's Distribution and
                        // delivers it to the zone with its link ID, or to null when no zone
                        // matches.
                        ControlAndEmission.Integration = new Integration()
                        {
                            EnergyFrom = d.Link(),
                            EnergyTo = _supplement3Project.Building.GetZoneByID(emissionComponent.strIDLink) != null ?
                                ((Designation)_supplement3Project.Building.GetZoneByID(emissionComponent.strIDLink)).Link() : null,
                            Contribution = emissionComponent.fContribution
                        };
                        ControlAndEmission.EnergyResults = new HVACEnergyResults()
                        {
                            HeatLoss = emissionComponent.ResultsEnergyCold.fQ_x.fValue * _floatValue,
                            AuxiliaryEnergy = emissionComponent.ResultsEnergyCold.fQ_x_aux.fValue * _floatValue
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Always replaces the moistener system with a new one that holds only a building-level
        /// energy balance for humidification.
        /// </summary>
        void MapMoisturer()
        {
            this._supplement3Project.Building.MoistenerSystem = new HVACSystem();
            this._supplement3Project.Building.MoistenerSystem.EnergyBalance = new HVACEnergyBalanceAtBuildingLevel();
            var eb = this._supplement3Project.Building.MoistenerSystem.EnergyBalance;

            eb.EnergyAbsolute = new HVACEnergyForConditionedAreas();

            // The total area is the building's thermally conditioned net floor area.
            eb.TotalConditionedArea = this._dinBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF;
            float f = 0;
            // Only zones with a positive Q_st_ac_b count as serviced; for example zones of 200 m²
            // with a demand and 150 m² with none give 200 m².
            foreach (P0Zone z in this._dinBuilding.Zones.Values)
            {
                if (z.NetEnergy.Q_st_ac_b.fValue > 0)
                    f += z.Geometry.fA_NGF;
            }

            eb.TotalServicedArea = f;

            // Each AC unit's annual fQ_m_ac result is passed to TransferEnergyResults with the
            // same EnergyAbsolute target.
            foreach (P7ACSystemUnit unit in this._dinBuilding.UnitAC.Values)
            {
                this.TransferEnergyResults(unit.ResultsEnergy.Annual.fQ_m_ac, eb.EnergyAbsolute);
            }
        }

        /// <summary>
        /// Replaces the photovoltaic field list with one entry per PV generator of the renewable
        /// unit.
        /// </summary>
        void MapELectricalSystem()
        {
            if (this._supplement3Project.Building.ElectricalSystem == null)
                this._supplement3Project.Building.ElectricalSystem = new ElectricalSystem();

            this._supplement3Project.Building.ElectricalSystem.PhotovoltaicField = new List<PhotovoltaicField>();
            foreach (P9RenewableGeneratorPV pv in this._dinBuilding.UnitRenewable.GetPVGenerators())
            {
                PhotovoltaicField pf = new PhotovoltaicField();
                pf.Description = pv.strName;
                // The incline is formatted with no decimals, so 32.6 becomes "33".
                pf.Inclination = string.Format("{0:f0}", pv.fIncline);
                // The orientation is stored as the enum member name.
                pf.Orientation = pv.enumOrientation.ToString();
                pf.PeakPower = pv.fP_pk;
                pf.YieldsOfPlant = pv.Q_f_prod_PV.fValue;
                this._supplement3Project.Building.ElectricalSystem.PhotovoltaicField.Add(pf);
            }
        }

        /// <summary>
        /// Replaces the micro wind list with one entry per wind generator of the renewable unit.
        /// </summary>
        void MapMicroWindPower()
        {
            if (this._supplement3Project.Building.ElectricalSystem == null)
                this._supplement3Project.Building.ElectricalSystem = new ElectricalSystem();

            this._supplement3Project.Building.ElectricalSystem.MicroWindPower = new List<MicroWindPower>();
            foreach (P9RenewableGeneratorWind pv in this._dinBuilding.UnitRenewable.GetWindGenerators())
            {
                this._supplement3Project.Building.ElectricalSystem.MicroWindPower.Add(new MicroWindPower()
                {
                    Description = pv.strName,
                    HubHeightOfWindTurbine = pv.fHubHeight,
                    RotorSurfaceOfWindTurbine = pv.fA_Rotor,

                    EnergyYields = new EnergyYields()
                    {
                        Amount = pv.Q_f_prod_WEA.fValue,
                        UsefulCountableAmount = pv.Q_f_prod_WEA.fValue
                    }
                });
            }
        }
        /// <summary>
        /// Fills the building's CHP unit from CHP generators found among the heating units'
        /// generators.
        /// </summary>
        void MapCHP()
        {
            if (this._supplement3Project.Building.ElectricalSystem == null)
                this._supplement3Project.Building.ElectricalSystem = new ElectricalSystem();

            // A new CHPUnitInBuilding is assigned on every call; if no CHP generator exists it
            // keeps its default values.
            CHPUnitInBuilding chp = this._supplement3Project.Building.ElectricalSystem.CHPUnitInBuilding = new CHPUnitInBuilding();

            foreach (P5HeatGenerationUnit unit in this._dinBuilding.UnitHeating.Values)
            {
                foreach (P58HeatGeneratorComponent gen in unit.Generators)
                {
                    // Every CHP generator found writes into the same object, so with several CHP
                    // generators the last one in iteration order decides the values.
                    if (gen is P9CombinedHeatPowerGeneration)
                    {
                        P9CombinedHeatPowerGeneration cHP = gen as P9CombinedHeatPowerGeneration;
                        chp.CHPShareInCombinedGeneration = cHP.fGeneratorFractionHeating.fValue;
                        chp.ElectricalPowerOfCHP = cHP.fP_el_CHP;
                        chp.TotalEfficiencyOfCHP = cHP.fQ_h_outg_CHP_a;
                        chp.ThermalPowerOfCHP = cHP.fP_th_CHP;
                        chp.TypeOfCHP = new TypesOfCHP();
                        chp.TypeOfCHP.FuelCell = (cHP.enumCHPType == (short)enumCHPType.FuelCell ? true : false);
                        // MicroCHP is true for any of the three micro types: compression, sorption
                        // or other.
                        chp.TypeOfCHP.MicroCHP = (cHP.enumCHPType == (short)enumCHPType.MicroCompression ? true : false);
                        chp.TypeOfCHP.MicroCHP |= (cHP.enumCHPType == (short)enumCHPType.MicroSorption ? true : false);
                        chp.TypeOfCHP.MicroCHP |= (cHP.enumCHPType == (short)enumCHPType.MicroOther ? true : false);
                        chp.TypeOfCHP.OtherCHP = (cHP.enumCHPType == (short)enumCHPType.UserDefined ? true : false);

                    }
                }
            }
        }

        /// <summary>
        /// Builds the building's electricity balance from the renewable unit's annual results.
        /// </summary>
        void MapElectricBalance()
        {
            if (this._supplement3Project.Building.ElectricalSystem == null)
                this._supplement3Project.Building.ElectricalSystem = new ElectricalSystem();

            var res = this._dinBuilding.UnitRenewable.ResultsEnergy;
            this._supplement3Project.Building.ElectricalSystem.Balance = new ElectricityBalance()
            {
                Supply = new ElectricalEnergy()
                {
                    AnnualEnergy = new ElectricityValues()
                    {
                        ProducedPV = res.Q_f_prod_PV.fValue,
                        ConsumedPV = res.Q_f_use_PV.fValue,
                        FromPublicGrid = res.Q_gridneed.fValue,
                        StorageLoss = res.Q_batloss.fValue,
                        ToPublicGrid = res.Q_feedin.fValue
                    }
                },
                EnergyYields = new EnergyYields()
                {
                    Amount = res.Q_f_prod_PV.fValue,
                    UsefulCountableAmount = res.Q_f_use_PV.fValue
                }
            };

        }

        /// <summary>
        /// Maps the battery only when the renewable unit reports one; otherwise the battery entry
        /// is set to null.
        /// </summary>
        void MapBatteryStorage()
        {
            if (this._dinBuilding.UnitRenewable.bHasBattery)
            {
                if (this._supplement3Project.Building.ElectricalSystem == null)
                    this._supplement3Project.Building.ElectricalSystem = new ElectricalSystem();

                this._supplement3Project.Building.ElectricalSystem.BatteryStorage = new BatteryStorage();
                // Efficiency and effective capacity come straight from the renewable unit's
                // battery.
                this._supplement3Project.Building.ElectricalSystem.BatteryStorage.BatteryEfficiency = this._dinBuilding.UnitRenewable.Battery.feta;

                this._supplement3Project.Building.ElectricalSystem.BatteryStorage.EffectiveStorageCapacity = this._dinBuilding.UnitRenewable.Battery.fC_eff;
            }
            else
                this._supplement3Project.Building.ElectricalSystem.BatteryStorage = null;
        }

        /// <summary>
        /// Lists the district heating and district cooling connections with each network's name,
        /// CO2 equivalent and non-renewable primary energy factor.
        /// </summary>
        void MapSystemIntegration()
        {
            // Heat and cooling network
            this._supplement3Project.Building.SystemIntegration = new SystemIntegration();
            // The heating connection list is created fresh here before any entries are added.
            this._supplement3Project.Building.SystemIntegration.HeatingNetworkConnection = new List<NetworkConnectionCharacteristic>();
            foreach (P5HeatGenerationUnit unit in this._dinBuilding.UnitHeating.Values)
            {
                foreach (P58HeatGeneratorComponent gen in unit.Generators)
                {
                    // Only district heating generators count; other heat generators are skipped.
                    if (gen is P58HeatGeneratorDistrictComponent)
                    {
                        P58HeatGeneratorDistrictComponent distr = gen as P58HeatGeneratorDistrictComponent;
                        P1EnergySource e = this._dinBuilding.GetEnergySource(distr.strEnergySource);
                        // A generator whose energy source ID does not resolve adds no connection.
                        if (e != null)
                        {
                            this._supplement3Project.Building.SystemIntegration.HeatingNetworkConnection.Add(
                              new NetworkConnectionCharacteristic()
                              {
                                  NetworkOperator = e.strName,

                                  UtilityEnergy = new UtilityEnergy()
                                  {
                                      CO2Equivalent = e.fCO2,
                                      PrimaryEnergyFactor = e.ff_p_notRenewable
                                  }
                              });
                        }
                    }
                }
            }

            foreach (P7ColdGenerationUnit unit in this._dinBuilding.UnitCooling.Values)
            {
                foreach (P7ColdGeneratorComponent gen in unit.Generators)
                {
                    // Only compression chillers flagged as district cooling count as a cooling
                    // network connection.
                    if (gen is P7ColdGeneratorComponentCompressionChiller && (gen as P7ColdGeneratorComponentCompressionChiller).bIsDistrictCooling == true)
                    {
                        // The network data again comes from the generator's energy source, and
                        // nothing is added when it is not found.
                        P1EnergySource e = this._dinBuilding.GetEnergySource(gen.strEnergySource);
                        if (e != null)
                        {
                            this._supplement3Project.Building.SystemIntegration.CoolingNetworkConnection.Add(
                             new NetworkConnectionCharacteristic()
                             {
                                 NetworkOperator = e.strName,

                                 UtilityEnergy = new UtilityEnergy()
                                 {
                                     CO2Equivalent = e.fCO2,
                                     PrimaryEnergyFactor = e.ff_p_notRenewable
                                 }
                             });
                        }
                    }
                }
            }
        }
    }
}
