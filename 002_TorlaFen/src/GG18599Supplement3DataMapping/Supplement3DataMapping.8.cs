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
        void MapVentilationHeatGenerators()
        {
            // The HVAC system is created only if missing, so MapCooling and this method can fill
            // the same object in either order.
            if (ox.Building.CoolingSystem_AC == null)
                ox.Building.CoolingSystem_AC = new HVACSystem();

            HVACSystem coolingSystem = ox.Building.CoolingSystem_AC;
            
            // Module and circuit indices run across all circuits and are not restarted per
            // circuit.
            int moduleCounter = 1;
            int circuitCounter = 1;

            // ventilation loss recovery
            coolingSystem.ListControlAndEmissionRes = new List<ControlAndEmission>();
            coolingSystem.ListDistributionRes = new List<Distribution>();

            foreach (P6HeatAirCircuit ventilationCircuit in oy.CircuitHeatAirRV.Values)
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
                        HeatLoss = ventilationCircuit.ResultsEnergy.Annual.fQ_rv.d * ov,
                        AuxiliaryEnergy = ventilationCircuit.ResultsEnergy.Annual.fQ_rv_aux.d_aux * ov,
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
                          SupplyTo = ox.Building.GetZoneByID(ventilationModule.strIDLink) != null ?
                              ((Designation)ox.Building.GetZoneByID(ventilationModule.strIDLink)).Link() : null,
                              Contribution = ventilationModule.fContribution
                      },

                      EnergyResults = new HVACEnergyResults()
                      {
                          HeatLoss = ventilationModule.ResultsEnergy.fQ_x.fValue * ov,
                          AuxiliaryEnergy = ventilationModule.ResultsEnergy.fQ_x_aux.fValue * ov,
                          ExpenditureNumber = (ventilationModule.ResultsEnergy.fQ_x.fValue + ventilationModule.OperatingData.fQ_rv_b)/ventilationModule.OperatingData.fQ_rv_b,
                          DifferenceInTemperature = ventilationModule.fDeltaTheta.fValue
                      },
                    });
                }
            }
        }

        void MapCooling()
        {
            if (ox.Building.CoolingSystem_AC == null)
                ox.Building.CoolingSystem_AC = new HVACSystem();

            HVACSystem coolingSystem = ox.Building.CoolingSystem_AC;
            
            
            int iCoolGeneratorComponentCounter = 1;
            int iStorageCounter = 1;
             
            // Cooling Generatorenanlage
            {
                // Generation and storage lists are rebuilt on each call, so repeated mapping does
                // not duplicate entries.
                coolingSystem.ListGeneration = new List<Generation>();
                coolingSystem.ListStorage = new List<Storage>();

                foreach (P7ColdGenerationUnit unitCold in oy.UnitCooling.Values)
                {
                    // Zero because the coefficient of performance already accounts for generator
                    // losses, so every lossCold term below drops out and the final energy comes to
                    // outg minus reg.
                    int lossCold = 0; // CoP already respects losses

                    // Only the first generator of each unit is mapped, so a unit must have at
                    // least one generator.
                    P7ColdGeneratorComponent coolingGeneratorComponent = unitCold.Generators[0] as P7ColdGeneratorComponent;

                    Generation coolingGeneratorSys = new Generation();
                    coolingGeneratorSys.Index = iCoolGeneratorComponentCounter++;
                    coolingGeneratorSys.Prefix = enumCodePrefix.XCE;
                    coolingGeneratorSys.ObjectID = coolingGeneratorComponent.strObjectID;
                    coolingGeneratorSys.SystemInfo = new SystemInfo()
                    {
                        Description = coolingGeneratorComponent.strName
                    };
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
                    coolingGeneratorSys.BalancingOfGeneratedEnergy = new BalancingOfGeneratedEnergy()
                    {
                        GeneratorLoss = lossCold,
                        EnergyOutput = unitCold.ResultsEnergy.Annual.fQ_c_ac.outg * ov,
                        TotalFinalEnergy = (unitCold.ResultsEnergy.Annual.fQ_c_ac.outg + lossCold) * ov,
                        ProducedEnergy = unitCold.ResultsEnergy.Annual.fQ_c_ac.reg * ov,
                        FinalEnergyIn = (unitCold.ResultsEnergy.Annual.fQ_c_ac.outg + lossCold - unitCold.ResultsEnergy.Annual.fQ_c_ac.reg) * ov
                    };
                    coolingGeneratorSys.EnergyResults = new HVACEnergyResults()
                    {
                        HeatLoss = lossCold * ov,
                        AuxiliaryEnergy = unitCold.ResultsEnergy.Annual.fQ_c_ac_aux.g_aux * ov,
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
                            oy.GetEnergySource(coolingGeneratorComponent.strEnergySource).strName : null,
                        Power = coolingGeneratorComponent.fQ_C_outg.fValue,
                    };
                    coolingSystem.ListGeneration.Add(coolingGeneratorSys);

                    // Map Storage
                    // ============
                    int iCoolStorageCounter = 1;
                    if (unitCold.enumCoolingStorageType != (short)DIN18599DataModel.enumCoolingStorageType.NoStorage)
                    {
                        Storage coolingStorageTech = new Storage();

                        coolingStorageTech.Index = iCoolStorageCounter++;
                        coolingStorageTech.Prefix = enumCodePrefix.XCB;
                        coolingStorageTech.SystemInfo = new SystemInfo()
                            {
                                Description = "Speicher von " + unitCold.strName
                            };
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
                            HeatLoss = unitCold.ResultsEnergy.Annual.fQ_c.s * ov,
                            AuxiliaryEnergy = unitCold.ResultsEnergy.Annual.fQ_c_aux.s_aux * ov,
                            ExpenditureNumber = unitCold.ExpenditureNumbers.e_s.fe
                        };

                        coolingSystem.ListStorage.Add(coolingStorageTech);
                    }
                    // This advances for every unit, even one without storage, so it keeps step
                    // with the generator index above.
                    iStorageCounter++;
                }
            }
            


            // Distribution & Control and Emission
            {
                coolingSystem.ListDistribution = new List<Distribution>();
                coolingSystem.ListControlAndEmission = new List<ControlAndEmission>();
                int iDistributionSystemCounter = 1;
                int iControlAndEmissionCounter = 1;

                foreach (P7ColdWaterForACCircuit distACCircuit in oy.CircuitColdWaterAC.Values)
                {
                    Distribution distribution = new Distribution();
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
                        HeatLoss = distACCircuit.ResultsEnergy.Annual.fQ_c_rc.d * ov,
                        AuxiliaryEnergy = distACCircuit.ResultsEnergy.Annual.fQ_c_rc_aux.d_aux * ov,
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

                    // This is the distribution added just above for this circuit.
                    // MapPipeSpecificationsToDistribution fills its network lengths, so it has to
                    // run before the length-per-area step.
                    Distribution d = coolingSystem.ListDistribution.LastOrDefault<Distribution>();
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
                        ControlAndEmission.Prefix = enumCodePrefix.XCK;
                        ControlAndEmission.Index = iControlAndEmissionCounter++;
                        ControlAndEmission.ObjectID = emissionComponent.strObjectID;

                        ControlAndEmission.SystemInfo = new SystemInfo()
                        {
                            Description = distACCircuit.strName
                        };
                        ControlAndEmission.Integration = new Integration()
                        {
                            EnergyFrom = d.Link(),
                            EnergyTo = ox.Building.GetZoneByID(emissionComponent.strIDLink) != null ?
                                ((Designation)ox.Building.GetZoneByID(emissionComponent.strIDLink)).Link() : null,
                            Contribution = emissionComponent.fContribution
                        };
                        ControlAndEmission.EnergyResults = new HVACEnergyResults()
                        {
                            HeatLoss = emissionComponent.ResultsEnergyCold.fQ_x.fValue * ov,
                            AuxiliaryEnergy = emissionComponent.ResultsEnergyCold.fQ_x_aux.fValue * ov
                        };
                    }
                }
            }
        }

        void MapMoisturer()
        {
            // A fresh system is created on each call, replacing any previous humidification
            // results.
            this.ox.Building.MoistenerSystem = new HVACSystem();
            this.ox.Building.MoistenerSystem.EnergyBalance = new HVACEnergyBalanceAtBuildingLevel();
            var eb = this.ox.Building.MoistenerSystem.EnergyBalance;

            eb.EnergyAbsolute = new HVACEnergyForConditionedAreas();

            eb.TotalConditionedArea = this.oy.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF;
            float f = 0;
            foreach (P0Zone z in this.oy.Zones.Values)
            {
                // Only zones with a positive Q_st_ac_b count toward the serviced area. Zones with
                // zero are left out.
                if (z.NetEnergy.Q_st_ac_b.fValue > 0)
                    f += z.Geometry.fA_NGF;
            }

            eb.TotalServicedArea = f;

            foreach (P7ACSystemUnit unit in this.oy.UnitAC.Values)
            {
                // Every AC unit writes into the same EnergyAbsolute object.
                this.TransferEnergyResults(unit.ResultsEnergy.Annual.fQ_m_ac, eb.EnergyAbsolute);
            }
        }

        void MapELectricalSystem()
        {
            if (this.ox.Building.ElectricalSystem == null)
                this.ox.Building.ElectricalSystem = new ElectricalSystem();

            // The list is replaced on each call. The ElectricalSystem object itself is kept if it
            // already exists.
            this.ox.Building.ElectricalSystem.PhotovoltaicField = new List<PhotovoltaicField>();
            foreach (P9RenewableGeneratorPV pv in this.oy.UnitRenewable.GetPVGenerators())
            {
                PhotovoltaicField pf = new PhotovoltaicField();
                pf.Description = pv.strName;
                // Rounded to whole degrees, so 32.6 becomes "33".
                pf.Inclination = string.Format("{0:f0}", pv.fIncline);
                pf.Orientation = pv.enumOrientation.ToString();
                pf.PeakPower = pv.fP_pk;
                pf.YieldsOfPlant = pv.Q_f_prod_PV.fValue;
                this.ox.Building.ElectricalSystem.PhotovoltaicField.Add(pf);
            }
        }

        void MapMicroWindPower()
        {
            if (this.ox.Building.ElectricalSystem == null)
                this.ox.Building.ElectricalSystem = new ElectricalSystem();

            this.ox.Building.ElectricalSystem.MicroWindPower = new List<MicroWindPower>();
            foreach (P9RenewableGeneratorWind pv in this.oy.UnitRenewable.GetWindGenerators())
            {
                this.ox.Building.ElectricalSystem.MicroWindPower.Add(new MicroWindPower()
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
        void MapCHP()
        {
            if (this.ox.Building.ElectricalSystem == null)
                this.ox.Building.ElectricalSystem = new ElectricalSystem();

            // A new CHP record is always created, even when no CHP generator exists. It then stays
            // with default values.
            CHPUnitInBuilding chp = this.ox.Building.ElectricalSystem.CHPUnitInBuilding = new CHPUnitInBuilding();

            foreach (P5HeatGenerationUnit unit in this.oy.UnitHeating.Values)
            {
                foreach (P58HeatGeneratorComponent gen in unit.Generators)
                {
                    // Each CHP generator found overwrites the same record, so with several CHP
                    // generators only the last one visited remains.
                    if (gen is P9CombinedHeatPowerGeneration)
                    {
                        P9CombinedHeatPowerGeneration cHP = gen as P9CombinedHeatPowerGeneration;
                        chp.CHPShareInCombinedGeneration = cHP.fGeneratorFractionHeating.fValue;
                        chp.ElectricalPowerOfCHP = cHP.fP_el_CHP;
                        chp.TotalEfficiencyOfCHP = cHP.fQ_h_outg_CHP_a;
                        chp.ThermalPowerOfCHP = cHP.fP_th_CHP;
                        chp.TypeOfCHP = new TypesOfCHP();
                        chp.TypeOfCHP.FuelCell = (cHP.enumCHPType == (short)enumCHPType.FuelCell ? true : false);
                        // Compression, sorption and other micro types all map to the single
                        // MicroCHP flag. Each of the three lines can only set it further.
                        chp.TypeOfCHP.MicroCHP = (cHP.enumCHPType == (short)enumCHPType.MicroCompression ? true : false);
                        chp.TypeOfCHP.MicroCHP |= (cHP.enumCHPType == (short)enumCHPType.MicroSorption ? true : false);
                        chp.TypeOfCHP.MicroCHP |= (cHP.enumCHPType == (short)enumCHPType.MicroOther ? true : false);
                        // Any type not listed here leaves all three flags false.
                        chp.TypeOfCHP.OtherCHP = (cHP.enumCHPType == (short)enumCHPType.UserDefined ? true : false);

                    }
                }
            }
        }

        void MapElectricBalance()
        {
            if (this.ox.Building.ElectricalSystem == null)
                this.ox.Building.ElectricalSystem = new ElectricalSystem();

            var res = this.oy.UnitRenewable.ResultsEnergy;
            // PV amounts appear twice: in the annual supply values and again as the yields, where
            // only the self-consumed share counts as useful.
            this.ox.Building.ElectricalSystem.Balance = new ElectricityBalance()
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

        void MapBatteryStorage()
        {
            // Without a battery the storage entry is set to null, so no stale data from an earlier
            // run is kept.
            if (this.oy.UnitRenewable.bHasBattery)
            {
                if (this.ox.Building.ElectricalSystem == null)
                    this.ox.Building.ElectricalSystem = new ElectricalSystem();

                this.ox.Building.ElectricalSystem.BatteryStorage = new BatteryStorage();
                this.ox.Building.ElectricalSystem.BatteryStorage.BatteryEfficiency = this.oy.UnitRenewable.Battery.feta;

                this.ox.Building.ElectricalSystem.BatteryStorage.EffectiveStorageCapacity = this.oy.UnitRenewable.Battery.fC_eff;
            }
            else
                this.ox.Building.ElectricalSystem.BatteryStorage = null;
        }

        void MapSystemIntegration()
        {
            // Heat and cooling network
            this.ox.Building.SystemIntegration = new SystemIntegration();
            // One connection is added per district heating generator, so a source used by several
            // generators appears several times.
            this.ox.Building.SystemIntegration.HeatingNetworkConnection = new List<NetworkConnectionCharacteristic>();
            foreach (P5HeatGenerationUnit unit in this.oy.UnitHeating.Values)
            {
                foreach (P58HeatGeneratorComponent gen in unit.Generators)
                {
                    if (gen is P58HeatGeneratorDistrictComponent)
                    {
                        P58HeatGeneratorDistrictComponent distr = gen as P58HeatGeneratorDistrictComponent;
                        // Generators whose energy source cannot be resolved are skipped and add no
                        // connection.
                        P1EnergySource e = this.oy.GetEnergySource(distr.strEnergySource);
                        if (e != null)
                        {
                            this.ox.Building.SystemIntegration.HeatingNetworkConnection.Add(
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

            foreach (P7ColdGenerationUnit unit in this.oy.UnitCooling.Values)
            {
                foreach (P7ColdGeneratorComponent gen in unit.Generators)
                {
                    // Only compression chillers flagged as district cooling are reported as a
                    // cooling network connection.
                    if (gen is P7ColdGeneratorComponentCompressionChiller && (gen as P7ColdGeneratorComponentCompressionChiller).bIsDistrictCooling == true)
                    {
                        P1EnergySource e = this.oy.GetEnergySource(gen.strEnergySource);
                        if (e != null)
                        {
                            this.ox.Building.SystemIntegration.CoolingNetworkConnection.Add(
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
