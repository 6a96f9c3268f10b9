/*
 * Fills the air-conditioning heating system of the target building in two passes over the source
 * data. The first pass walks the heat generation units and adds one generation entry per generator
 * component and one storage entry per storage component, all tagged with their unit's designation
 * index. The second pass walks the heat water circuits and adds one distribution entry per
 * circuit, then one control-and-emission entry per emission. Each emission entry links back to
 * that distribution and, where it can be found, to the zone it supplies. Energy values are
 * multiplied by m_Factor; ratios such as COP and expenditure numbers are not.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GG18599Supplement3DataMapping
{
    public partial class Supplement3DataMapping : IGG18599Supplement3DataMapping
    {
        /// <summary>
        /// Here the Heating Systems DIN 18599 HeatGenerationUnits and HeatingCircuits are mapped into the Supplement3DataModel.
        /// </summary>
        private void AddHeatingSystems()
        {
            // The HVACSystem object is read, not created, so HeatingSystemAC must already be set
            // on the building before this runs; the four lists below are replaced on each call,
            // dropping earlier entries.
            GG18599Supplement3DataModel.HVACSystem hvac = m_Supplement3Project.Building.HeatingSystemAC;
            // index numbers generators across all units, while indexDis numbers only the units
            // that pass the energy check below.
            int index = 1;
            int indexDis = 1;
            hvac.ListGeneration = new List<GG18599Supplement3DataModel.Generation>();
            hvac.ListStorage = new List<GG18599Supplement3DataModel.Storage>();

            foreach (DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit genDIN18599 in m_DIN18599Building.UnitHeating.Values)
            {
                // A unit whose fQ_h_ac.b plus fQ_rv.b is below 0.0001 is skipped entirely, and
                // that includes zero or negative sums. Neither its generators nor its storage are
                // added, and indexDis is not advanced, so designation indices stay consecutive
                // over the kept units.
                if (genDIN18599.ResultsEnergy.Annual.fQ_h_ac.b + genDIN18599.ResultsEnergy.Annual.fQ_rv.b < 0.0001f)
                    continue;
                // Each generator component becomes its own entry, but its IsPartOf designation and
                // CombinedGeneration flags come from the enclosing unit, so all generators of one
                // unit share them.
                foreach (DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent heatgenCompsDIN18599 in genDIN18599.Generators)
                {
                    // Final energy input is fQ_outg_w_g plus the loss fQ_x minus fQ_x_prod. COP is
                    // output over that input, and the expenditure number is its reciprocal; both
                    // are set to 0 when the input is not above 0.1. Example: output 90, loss 15
                    // and produced 5 give input 100, COP 0.9 and expenditure number about 1.11;
                    // with m_Factor 1 the balancing fields read 15, 90, 105, 5 and 100.
                    // CollectorArea is taken from fA_c only for solar generator components and is
                    // 0 for all others.
                    hvac.ListGeneration.Add(new GG18599Supplement3DataModel.Generation()
                    {
                        Index = index++,
                        Prefix = GG18599Supplement3DataModel.enumCodePrefix.S3ACG,
                        ObjectID = heatgenCompsDIN18599.strObjectID,
                        SystemInfo = new GG18599Supplement3DataModel.SystemInfo()
                        {
                            Description = heatgenCompsDIN18599.strName,
                        },
                        Integration = new GG18599Supplement3DataModel.Integration()
                        {
                            IsPartOf = new GG18599Supplement3DataModel.Designation() { Index = indexDis, Prefix = GG18599Supplement3DataModel.enumCodePrefix.S3ACD, Name = genDIN18599.strName },
                            Contribution = heatgenCompsDIN18599.fGeneratorFractionHeating.fValue,
                        },
                        BalancingOfGeneratedEnergy = new GG18599Supplement3DataModel.BalancingOfGeneratedEnergy()
                        {
                            GeneratorLoss = heatgenCompsDIN18599.ResultsEnergy.fQ_x.fValue * m_Factor,
                            EnergyOutput = heatgenCompsDIN18599.fQ_outg_w_g.fValue * m_Factor,
                            TotalFinalEnergy = (heatgenCompsDIN18599.fQ_outg_w_g.fValue + heatgenCompsDIN18599.ResultsEnergy.fQ_x.fValue) * m_Factor,
                            ProducedEnergy = heatgenCompsDIN18599.ResultsEnergy.fQ_x_prod.fValue * m_Factor,
                            FinalEnergyIn = (heatgenCompsDIN18599.fQ_outg_w_g.fValue + heatgenCompsDIN18599.ResultsEnergy.fQ_x.fValue - heatgenCompsDIN18599.ResultsEnergy.fQ_x_prod.fValue) * m_Factor,
                        },
                        EnergyResults = new GG18599Supplement3DataModel.HVACEnergyResults()
                        {
                            HeatLoss = heatgenCompsDIN18599.ResultsEnergy.fQ_x.fValue * m_Factor,
                            AuxiliaryEnergy = heatgenCompsDIN18599.ResultsEnergy.fQ_x_aux.fValue * m_Factor,
                            COP = heatgenCompsDIN18599.fQ_outg_w_g.fValue + heatgenCompsDIN18599.ResultsEnergy.fQ_x.fValue - heatgenCompsDIN18599.ResultsEnergy.fQ_x_prod.fValue > 0.1f
                                ? heatgenCompsDIN18599.fQ_outg_w_g.fValue / (heatgenCompsDIN18599.fQ_outg_w_g.fValue + heatgenCompsDIN18599.ResultsEnergy.fQ_x.fValue - heatgenCompsDIN18599.ResultsEnergy.fQ_x_prod.fValue)
                                : 0,
                            ExpenditureNumber = heatgenCompsDIN18599.fQ_outg_w_g.fValue + heatgenCompsDIN18599.ResultsEnergy.fQ_x.fValue - heatgenCompsDIN18599.ResultsEnergy.fQ_x_prod.fValue > 0.1f
                                ? 1 / (heatgenCompsDIN18599.fQ_outg_w_g.fValue / (heatgenCompsDIN18599.fQ_outg_w_g.fValue + heatgenCompsDIN18599.ResultsEnergy.fQ_x.fValue - heatgenCompsDIN18599.ResultsEnergy.fQ_x_prod.fValue))
                                : 0,
                        },
                        TechnicalCharacteristic = new GG18599Supplement3DataModel.TechnicalCharacteristic()
                        {
                            CombinedGenerationDHW = GetUnitHasDHW(genDIN18599),
                            CombinedGenerationCooling = GetUnitHasR(genDIN18599),
                            CombinedGenerationHeating = GetUnitHasH(genDIN18599),
                            EnergyCarrier = GetEnergySourceName(heatgenCompsDIN18599.strEnergySource),
                            Power = heatgenCompsDIN18599.fQdot_N,
                            CollectorArea = heatgenCompsDIN18599 is DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSolarComponent 
                                ? (heatgenCompsDIN18599 as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSolarComponent).fA_c 
                                : 0,
                        }
                    });

                }

                // Storage indices restart at 1 for every unit, so they are unique only within a
                // unit; the unit itself is identified through the IsPartOf designation that shares
                // indexDis with its generators.
                int indexS = 1;
                foreach (DIN18599DataModel.P58HeatingDHWSystems.P58StorageComponent storageDIN18599 in genDIN18599.Storage)
                {
                    // Each storage entry takes the unit-level e_s expenditure number, so storages
                    // of one unit share it; the volume adds the regular and the solar storage
                    // volume, so 300 and 200 give 500.
                    hvac.ListStorage.Add(new GG18599Supplement3DataModel.Storage()
                    {
                        Name = storageDIN18599.strName,
                        Index = indexS++,
                        Prefix = GG18599Supplement3DataModel.enumCodePrefix.S3DSA_DHW,
                        SystemInfo = new GG18599Supplement3DataModel.SystemInfo()
                        {
                            Description = storageDIN18599.strName,
                        },
                        Integration = new GG18599Supplement3DataModel.Integration()
                        {
                            IsPartOf = new GG18599Supplement3DataModel.Designation() { Index = indexDis, Prefix = GG18599Supplement3DataModel.enumCodePrefix.S3ACD, Name = genDIN18599.strName },
                        },
                        EnergyResults = new GG18599Supplement3DataModel.HVACEnergyResults()
                        {
                            HeatLoss = storageDIN18599.ResultsEnergy.fQ_x.fValue * m_Factor,
                            AuxiliaryEnergy = storageDIN18599.ResultsEnergy.fQ_x_aux.fValue * m_Factor,
                            ExpenditureNumber = genDIN18599.ExpenditureNumbers.e_s.fe,
                        },
                        TechnicalCharacteristic = new GG18599Supplement3DataModel.TechnicalCharacteristic()
                        {
                            StorageVolume = storageDIN18599.fV_s + storageDIN18599.fV_s_sol,
                            NumberOfStorages = storageDIN18599.sn_s,
                            PumpPower = storageDIN18599.fP_Pumpe,
                        },
                        Specification = new GG18599Supplement3DataModel.Specification()
                        {
                            Location = GetLocationOfComponent(storageDIN18599.AmbientTemperature.enumAmbientType),
                            ConstructionDate = storageDIN18599.Storage.sAgeStorage.ToString()
                        }
                    });
                }

                // Advanced only after both the generators and the storage of the unit are added,
                // so both carry the same designation index.
                indexDis++;
            }

            // index2 numbers emissions across all circuits without restarting, while indexDis2
            // numbers the circuits themselves.
            int index2 = 1;
            int indexDis2 = 1;
            hvac.ListDistribution = new System.Collections.Generic.List<GG18599Supplement3DataModel.Distribution>();
            hvac.ListControlAndEmission = new System.Collections.Generic.List<GG18599Supplement3DataModel.ControlAndEmission>();
            foreach (DIN18599DataModel.P58HeatingDHWSystems.P5HeatWaterForACCircuit circuitDIN18599 in m_DIN18599Building.CircuitHeatWaterAC.Values)
            {
                // Pump power is fixed at 0 and Network starts as a new object; the circuit's heat
                // loss comes from the annual fQ_rv.d and its auxiliary energy from
                // fQ_rv_aux.d_aux, both scaled by m_Factor.
                hvac.ListDistribution.Add(new GG18599Supplement3DataModel.Distribution()
                {
                    Name = circuitDIN18599.strName,
                    Index = indexDis2++,
                    Prefix = GG18599Supplement3DataModel.enumCodePrefix.S3DAC,
                    SystemInfo = new GG18599Supplement3DataModel.SystemInfo()
                    {
                        Description = circuitDIN18599.strName,
                    },
                    EnergyResults = new GG18599Supplement3DataModel.HVACEnergyResults()
                    {
                        HeatLoss = circuitDIN18599.ResultsEnergy.Annual.fQ_rv.d * m_Factor,
                        AuxiliaryEnergy = circuitDIN18599.ResultsEnergy.Annual.fQ_rv_aux.d_aux * m_Factor,
                        ExpenditureNumber = circuitDIN18599.ExpenditureNumbers.e_d.fe,
                    },
                    SuppliedAreaGeometry = TransferGeometry(new GG18599Supplement3DataModel.CharacteristicGeometry(), circuitDIN18599.Geometry),
                    TechnicalCharacteristic = new GG18599Supplement3DataModel.TechnicalCharacteristic()
                    {
                        Network = new GG18599Supplement3DataModel.Network(),
                        PumpPower = 0
                    }
                });
                // LastOrDefault returns the entry just added for this circuit, which then receives
                // a fresh Specification before the pipe specifications are mapped onto it.
                var distribAC = hvac.ListDistribution.LastOrDefault();
                distribAC.Specification = new GG18599Supplement3DataModel.Specification();
                MapPipeSpecificationsToDistribution(circuitDIN18599, distribAC);
                // Reads the Network lengths after the pipe mapping call and divides their sum by
                // the circuit's net floor area: connection 120, distribution 60 and risers 20 over
                // 400 m² give 0.5.
                distribAC.TechnicalCharacteristic.LengthPerArea = (distribAC.TechnicalCharacteristic.Network.Connection + distribAC.TechnicalCharacteristic.Network.Distribution + distribAC.TechnicalCharacteristic.Network.Risers) / circuitDIN18599.Geometry.fA_NGF;

                foreach (DIN18599DataModel.P58HeatingDHWSystems.P58EmissionComponent emissionDIN18599 in circuitDIN18599.Emissions)
                {
                    // EnergyFrom links to the distribution of the circuit being processed, since
                    // it is the last one in the list; SupplyTo is null when no zone of the target
                    // building matches the emission's strIDLink.
                    hvac.ListControlAndEmission.Add(new GG18599Supplement3DataModel.ControlAndEmission()
                    {
                        Name = emissionDIN18599.strName,
                        Prefix = GG18599Supplement3DataModel.enumCodePrefix.S3AC,
                        Index = index2++,
                        ObjectID = emissionDIN18599.strObjectID,
                        SystemInfo = new GG18599Supplement3DataModel.SystemInfo()
                        {
                            Description = emissionDIN18599.strName,
                        },
                        Integration = new GG18599Supplement3DataModel.Integration()
                        {
                            EnergyFrom = hvac.ListDistribution.LastOrDefault().Link(),
                            SupplyTo = (m_Supplement3Project.Building.GetZoneByID(emissionDIN18599.strIDLink) == null) ? null : m_Supplement3Project.Building.GetZoneByID(emissionDIN18599.strIDLink).Link(),
                            Contribution = emissionDIN18599.fContribution
                        },
                        EnergyResults = new GG18599Supplement3DataModel.HVACEnergyResults()
                        {
                            HeatLoss = emissionDIN18599.ResultsEnergy.fQ_x.fValue * m_Factor,
                            AuxiliaryEnergy = emissionDIN18599.ResultsEnergy.fQ_x_aux.fValue * m_Factor,
                        }
                    });
                }
            }
        }
    }
}
