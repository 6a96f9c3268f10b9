/*
 * Maps a calculated DIN 18599 building model onto the supplement-3 project structure.
 * TransferdataFromDIN18599Building sets the shared fields _supplement3Project and _dinBuilding,
 * returns null when no calculation results exist, then runs the Transfer* steps in a fixed order
 * and finally validates. Any exception in that path is rethrown as OutputTemplateException. The
 * private helpers serve those steps. GetGenerationUnit builds one generator record with its energy
 * balance, and the TransferEnergyResults overloads add results into a running total.
 * CalculateCopyAndExpenditureNumber turns that total into ratios, and the remaining lookups turn
 * enum values into labels or find the heating unit linked to a hot-water unit.
 */
using static DIN18599DataModel.DIN18599Enumerations.P58Enums;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P7Cooling;
using GG18599Supplement3DataModel;

namespace GG18599Supplement3DataMapping
{
    /// <summary>
    /// Schnittstelle, um 18599 HLK2 Daten in Ergänzungsnachweis-Datenstruktur zu übertragen
    /// </summary>
    public partial class Supplement3DataMapping : IGG18599Supplement3DataMapping
    {
        /// <summary>
        /// Builds the record for heat generator unitHVAC serving hot-water unit unitDHW: index
        /// becomes this generator's own code, and GeneratorIndex becomes the code (prefix AV) of
        /// the unit it belongs to. When unitDHWLinked is given, its fQ_x and fQ_x_prod replace
        /// those of unitHVAC, while output, auxiliary energy and power still come from unitHVAC.
        /// </summary>
        private Generation GetGenerationUnit(int index, int GeneratorIndex, P8DHWGenerationUnit unitDHW, P58HeatGeneratorComponent unitHVAC, P8DHWGeneratorLinkedToHeating unitDHWLinked = null)
        {
            float feOut = unitHVAC.fQ_outg_w_g.fValue;

            float feIn = unitHVAC.ResultsEnergy.fQ_x.fValue;
            if (unitDHWLinked != null) feIn = unitDHWLinked.ResultsEnergy.fQ_x.fValue;

            float feProd = unitHVAC.ResultsEnergy.fQ_x_prod.fValue;
            if (unitDHWLinked != null) feProd = unitDHWLinked.ResultsEnergy.fQ_x_prod.fValue;

            // Traced with feOut 100, feIn 20 and feProd 10: TotalFinalEnergy is 120, FinalEnergyIn
            // is 110, COP is 100/110 ≈ 0.909 and ExpenditureNumber is 110/100 = 1.1. When feOut +
            // feIn - feProd is not positive, both ratios are 0 rather than a division by zero.
            // EnergyCarrier is null when the source ID is unknown, CollectorArea is set only for
            // solar components, and Specification is null without a Generator.
            Generation Generation_Data = new Generation() // Name of this generator
            {
                Name = unitHVAC.strName,
                // Code: Index of this generator
                Index = index,
                Prefix = enumCodePrefix.G, //Prefix of Code
                //Designation: Object ID of this generator
                ObjectID = unitHVAC.strObjectID,
                // Description of this generator
                SystemInfo = new SystemInfo()
                {
                    Description = unitHVAC.strName
                },
                // This generator is a supplier of DHW generation unit
                Integration = new Integration()
                {
                    //supplier
                    IsPartOf = new Designation()
                    {
                        //Code: Index of DHW generation unit
                        Index = GeneratorIndex,
                        Prefix = enumCodePrefix.AV,
                        //Name of DHW generation unit
                        Name = unitDHW.strName
                    },
                    Contribution = unitHVAC.fGeneratorFractionDHW.fValue
                },
                // Balance of generated energy of this generator
                BalancingOfGeneratedEnergy = new BalancingOfGeneratedEnergy()
                {
                    GeneratorLoss = feIn,
                    EnergyOutput = feOut,
                    TotalFinalEnergy = feOut + feIn,
                    ProducedEnergy = feProd,
                    FinalEnergyIn = feOut + feIn - feProd
                },
                // Energy results of this generator
                EnergyResults = new HVACEnergyResults()
                {
                    HeatLoss = feIn,
                    AuxiliaryEnergy = unitHVAC.ResultsEnergy.fQ_x_aux.fValue,
                    COP = (feOut + feIn - feProd) > 0 ? (feOut / (feOut + feIn - feProd)) : 0.0f,
                    ExpenditureNumber = (feOut + feIn - feProd) > 0 ? 1 / (feOut / (feOut + feIn - feProd)) : 0.0f
                },
                // Technical characteristic of this generator
                TechnicalCharacteristic = new TechnicalCharacteristic()
                {
                    CombinedGenerationRLT = GetUnitHasRLT(unitDHW),
                    CombinedGenerationCooling = GetUnitHasR(unitDHW),
                    CombinedGenerationHeating = GetUnitHasH(unitDHW),
                    //Energy carrier
                    EnergyCarrier = _dinBuilding.GetEnergySource(unitHVAC.strEnergySource) != null ? _dinBuilding.GetEnergySource(unitHVAC.strEnergySource).strName : null,
                    //Power in kW
                    Power = unitHVAC.fQdot_N,
                    // Collector area in m²
                    CollectorArea = unitHVAC is P58HeatGeneratorSolarComponent ? (unitHVAC as P58HeatGeneratorSolarComponent).fA_c : 0
                },
                // specfication of this generator
                Specification = unitHVAC.Generator != null ? new Specification() { ConstructionDate = unitHVAC.Generator.sGeneratorAge.ToString() } : null,
                // area served by this generator in m² er ZONE
                SuppliedAreaGeometry = TransferGeometry(new CharacteristicGeometry(), unitDHW.Geometry)
            };
            return Generation_Data;
        }

        /// <summary>
        /// Adds a heating/hot-water result into the running totals, so repeated calls sum several
        /// units into one target. f receives f_in plus f_prod, and f_self receives f_prod as well:
        /// with f_in 50 and f_prod 5, f grows by 55, f_in by 50, and f_prod and f_self by 5 each.
        /// </summary>
        private void TransferEnergyResults(P58ResultsEnergy sourceData, HVACEnergyForConditionedAreas targetData)
        {
            var currentTargetData = targetData.b;
            targetData.b += sourceData.b;
            currentTargetData = targetData.ce;
            targetData.ce += sourceData.ce;
            currentTargetData = targetData.d;
            targetData.d += sourceData.d;
            currentTargetData = targetData.s;
            targetData.s += sourceData.s;
            currentTargetData = targetData.g;
            targetData.g += sourceData.g;
            currentTargetData = targetData.outg;
            targetData.outg += sourceData.outg;
            currentTargetData = targetData.f;
            targetData.f += sourceData.f_in + sourceData.f_prod;
            currentTargetData = targetData.f_in;
            targetData.f_in += sourceData.f_in;
            currentTargetData = targetData.f_prod;
            targetData.f_prod += sourceData.f_prod;
            currentTargetData = targetData.f_self;
            targetData.f_self += sourceData.f_prod;
            currentTargetData = targetData.f_out;
            targetData.f_out += 0;
        }
        /// <summary>
        /// Overload resolution picks this version for a static type P7ResultsEnergyC. The explicit
        /// casts need the object to also be a P7ResultsEnergyV and P7ResultsEnergyM, or they throw
        /// InvalidCastException. reg is counted into f, f_prod and f_self, and g is left unchanged.
        /// </summary>
        private void TransferEnergyResults(P7ResultsEnergyC sourceData, HVACEnergyForConditionedAreas targetData)
        {
            var currentTargetData = targetData.b;
            targetData.b += ((P7ResultsEnergyV)sourceData).b;
            currentTargetData = targetData.ce;
            targetData.ce += ((P7ResultsEnergyV)sourceData).ce;
            currentTargetData = targetData.d;
            targetData.d += ((P7ResultsEnergyV)sourceData).d;
            currentTargetData = targetData.s;
            targetData.s += sourceData.s;
            currentTargetData = targetData.outg;
            targetData.outg += ((P7ResultsEnergyM)sourceData).outg;
            currentTargetData = targetData.f;
            targetData.f += ((P7ResultsEnergyM)sourceData).f + sourceData.reg;
            currentTargetData = targetData.f_in;
            targetData.f_in += ((P7ResultsEnergyM)sourceData).f;
            currentTargetData = targetData.f_prod;
            targetData.f_prod += sourceData.reg;
            currentTargetData = targetData.f_self;
            targetData.f_self += sourceData.reg;
            currentTargetData = targetData.f_out;
            targetData.f_out += 0;
        }
        /// <summary>
        /// For P7ResultsEnergyM, f goes into both f and f_in. s, g, f_prod and f_self receive
        /// nothing.
        /// </summary>
        private void TransferEnergyResults(P7ResultsEnergyM sourceData, HVACEnergyForConditionedAreas targetData)
        {
            var currentTargetData = targetData.b;
            targetData.b += ((P7ResultsEnergyV)sourceData).b;
            currentTargetData = targetData.ce;
            targetData.ce += ((P7ResultsEnergyV)sourceData).ce;
            currentTargetData = targetData.d;
            targetData.d += ((P7ResultsEnergyV)sourceData).d;
            currentTargetData = targetData.s;
            targetData.s += 0;
            currentTargetData = targetData.outg;
            targetData.outg += sourceData.outg;
            currentTargetData = targetData.f;
            targetData.f += sourceData.f;
            currentTargetData = targetData.f_in;
            targetData.f_in += sourceData.f;
            currentTargetData = targetData.f_prod;
            targetData.f_prod += 0;
            currentTargetData = targetData.f_self;
            targetData.f_self += 0;
            currentTargetData = targetData.f_out;
            targetData.f_out += 0;
        }
        /// <summary>
        /// Only b, ce, d and outg are touched, with outg taking fValue; all other totals keep their
        /// values.
        /// </summary>
        private void TransferEnergyResults(P7ResultsEnergyV sourceData, HVACEnergyForConditionedAreas targetData)
        {
            var currentTargetData = targetData.b;
            targetData.b += sourceData.b;
            currentTargetData = targetData.ce;
            targetData.ce += sourceData.ce;
            currentTargetData = targetData.d;
            targetData.d += sourceData.d;
            currentTargetData = targetData.outg;
            targetData.outg += sourceData.fValue;
        }

        /// <summary>
        /// Converts the accumulated energies in targetData into factors in place, so it must run
        /// once, after all TransferEnergyResults calls. Each stage factor is the cumulative energy
        /// after that stage divided by the energy before it. With b 100, ce 10, d 5 and s 5, ce
        /// becomes 110/100 = 1.1, d becomes 115/110 ≈ 1.045 and s becomes 120/115 ≈ 1.043.
        /// </summary>
        private void CalculateCopyAndExpenditureNumber(HVACEnergyForConditionedAreas sourceData, HVACEnergyForConditionedAreas targetData)
        {
            var ce = targetData.ce;
            var d = targetData.d;
            targetData.ce = DivideIfDivisorPositive((float)(targetData.b + ce), (float)(targetData.b));
            // The energies of ce and d were kept before being overwritten with their factors, so
            // these sums use energy totals only.
            targetData.d = DivideIfDivisorPositive((float)(targetData.b + ce + d), (float)(targetData.b + ce));
            // targetData.s is still an energy here because it is read before this assignment
            // overwrites it.
            targetData.s = DivideIfDivisorPositive((float)(targetData.b + ce + d + targetData.s), (float)(targetData.b + ce + d));
            // f and outg are never overwritten, so g, f_in and f_prod are each divided by the
            // generated energy outg. With f 130 and outg 100, g becomes 1.3.
            targetData.g = DivideIfDivisorPositive((float)(targetData.f), (float)(targetData.outg));

            targetData.f_in = DivideIfDivisorPositive((float)(targetData.f_in), (float)(targetData.outg));
            targetData.f_prod = DivideIfDivisorPositive((float)(targetData.f_prod), (float)(targetData.outg));
        }

        /// <summary>
        /// Returns 0 for any divisor at or below 0.001, including zero and negative values, so (5,
        /// 0.0005) gives 0 while (5, 2) gives 2.5.
        /// </summary>
        private static float DivideIfDivisorPositive(float dividend, float divisor)
        {
            if (divisor > 0.001f)
            {
                return dividend / divisor;
            }
            return 0f;
        }

        /// <summary>
        /// Only Exterior and Terrain count as outside; every other ambient type counts as inside.
        /// </summary>
        private GG18599Supplement3DataModel.enumLocationOfComponent GetLocationOfComponent(DIN18599DataModel.DIN18599Enumerations.P58Enums.HAmbientType type)
        {
            if (type == HAmbientType.Exterior || type == HAmbientType.Terrain)
            {
                return enumLocationOfComponent.outside;
            }
            else
            {
                return enumLocationOfComponent.inside;
            }
        }

        /// <summary>
        /// The short is cast straight to HAmbientType, so a value with no named member falls to
        /// inside.
        /// </summary>
        private GG18599Supplement3DataModel.enumLocationOfComponent GetLocationOfComponent(short index)
        {
            return GetLocationOfComponent((DIN18599DataModel.DIN18599Enumerations.P58Enums.HAmbientType)index);
        }

        /// <summary>
        /// Fills and returns the same projectData instance. Length, width and floor count become
        /// text with two decimals in the current culture, or "k.A." when not positive; e.g. fL 12.5
        /// becomes "12.50". Floor height and net area are copied unchanged.
        /// </summary>
        private CharacteristicGeometry TransferGeometry(CharacteristicGeometry projectData, DIN18599DataModel.P0GeneralModel.P0Geometry sourceData)
        {
            projectData.CharacteristicLength = sourceData.fL > 0 ? sourceData.fL.ToString("f2") : "k.A.";
            projectData.CharacteristicWidth = sourceData.fB > 0 ? sourceData.fB.ToString("f2") : "k.A.";
            projectData.FloorHeight = sourceData.fh_G;
            projectData.NetFloorArea = sourceData.fA_NGF;
            projectData.NumberOfFloors = sourceData.sn_G > 0 ? sourceData.sn_G.ToString("f2") : "k.A.";
            return projectData;
        }

        /// <summary>
        /// Adds the pipe lengths of the circuit's distributions to the network of the distribution:
        /// connection pipes (A), distribution pipes (V) and risers (S). Circuits without pipes keep
        /// lengths of 0.
        /// </summary>
        private void MapPipeSpecificationsToDistribution(DIN18599DataModel.P0GeneralModel.P0CircuitHVAC circuit, Distribution distribution)
        {
            // Missing containers are created before summing, and existing ones are kept, so calls
            // for several circuits add into the same network lengths.
            if (distribution.TechnicalCharacteristic == null) distribution.TechnicalCharacteristic = new TechnicalCharacteristic();
            if (distribution.TechnicalCharacteristic.Network == null) distribution.TechnicalCharacteristic.Network = new Network();
            Network network = distribution.TechnicalCharacteristic.Network;
            foreach (object circuitDistribution in circuit.Distributions)
            {
                // Entries that are not P58Distribution contribute no pipes.
                if (!(circuitDistribution is P58Distribution)) continue;
                foreach (P58CircuitPipeComponent pipe in (circuitDistribution as P58Distribution).Pipes)
                {
                    // Pipe types other than A, V and S are ignored and add no length.
                    switch ((DIN18599DataModel.DIN18599Enumerations.HeatingDHWPipes)pipe.enumPipeType)
                    {
                        case DIN18599DataModel.DIN18599Enumerations.HeatingDHWPipes.hdaPipeA:
                            network.Connection += pipe.fL;
                            break;
                        case DIN18599DataModel.DIN18599Enumerations.HeatingDHWPipes.hdaPipeV:
                            network.Distribution += pipe.fL;
                            break;
                        case DIN18599DataModel.DIN18599Enumerations.HeatingDHWPipes.hdaPipeS:
                            network.Risers += pipe.fL;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Four pipe types share the "Ungedämmt" label. Any value not listed, including values with
        /// no named member, maps to "Nicht vorhanden".
        /// </summary>
        private string GetInsulationString(DIN18599DataModel.DIN18599Enumerations.P58Enums.HdPipeInsulation type)
        {
            switch (type)
            {
                case HdPipeInsulation.New:
                    return "Nach 1995";

                case HdPipeInsulation.P1S1995:
                    return "1980-1995";

                case HdPipeInsulation.Before1980:
                    return "Bis 1980";

                case HdPipeInsulation.P2S1995:
                case HdPipeInsulation.P2D1995:
                case HdPipeInsulation.P3S1980:
                case HdPipeInsulation.P3D1980:
                    return "Ungedämmt";

                default:
                    return "Nicht vorhanden";
            }
        }

        /// <summary>
        /// Recooling types other than evaporation and dry cooler give the empty string.
        /// </summary>
        private string GetRefrigerationString(short index)
        {
            switch ((DIN18599DataModel.DIN18599Enumerations.P7Enums.ChillerRecooling)index)
            {
                case DIN18599DataModel.DIN18599Enumerations.P7Enums.ChillerRecooling.Evaporation:
                    return "Verdunstungsrückkühler";

                case DIN18599DataModel.DIN18599Enumerations.P7Enums.ChillerRecooling.Drycooler:
                    return "Trockenrückkühler";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Searches first across all heating units for a generator whose strLinkedDHWUnitID equals
        /// the hot-water unit's object ID, returning the first match in dictionary enumeration
        /// order. Only if none matches does it take LinkedUnit from the hot-water unit's first
        /// P8DHWGeneratorLinkedToHeating generator. It returns null when neither search finds one.
        /// </summary>
        private DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit GetHeatGenerationUnit(DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit unitDHW)
        {
            foreach (DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit item in _dinBuilding.UnitHeating.Values)
            {
                foreach (P58HeatGeneratorComponent component in item.Generators)
                {
                    if (component.strLinkedDHWUnitID == unitDHW.strObjectID)
                    {
                        return item;
                    }
                }
            }

            foreach (P58HeatGeneratorComponent component in unitDHW.Generators)
            {
                if (component is P8DHWGeneratorLinkedToHeating)
                {
                    return (component as P8DHWGeneratorLinkedToHeating).LinkedUnit;
                }
            }
            return null;
        }

        /// <summary>
        /// True only when a linked heating unit is found and its annual fQ_h_ac.b exceeds 0.0001.
        /// </summary>
        private bool GetUnitHasRLT(DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit unitDHW)
        {
            return GetUnitHasRLT(GetHeatGenerationUnit(unitDHW));
        }

        private bool GetUnitHasRLT(DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit unitHVAC)
        {
            return unitHVAC != null && unitHVAC.ResultsEnergy.Annual.fQ_h_ac.b > 0.0001f;
        }

        /// <summary>
        /// Same lookup as the ventilation flag, but it tests the annual fQ_h_r.b against 0.0001.
        /// </summary>
        private bool GetUnitHasR(DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit unitDHW)
        {
            return GetUnitHasR(GetHeatGenerationUnit(unitDHW));
        }

        private bool GetUnitHasR(DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit unitHVAC)
        {
            return unitHVAC != null && unitHVAC.ResultsEnergy.Annual.fQ_h_r.b > 0.0001f;
        }

        /// <summary>
        /// For a hot-water unit, finding any linked heating unit is enough, with no energy
        /// threshold. The overload for P5HeatGenerationUnit instead requires annual fQ_h.b above 0
        /// and does not test for null.
        /// </summary>
        private bool GetUnitHasH(DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit unitDHW)
        {
            return GetHeatGenerationUnit(unitDHW) != null;
        }

        private bool GetUnitHasH(DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit unitHVAC)
        {
            return unitHVAC.ResultsEnergy.Annual.fQ_h.b > 0;
        }

        /// <summary>
        /// Stops at the first generator that either names a linked hot-water unit or is a boiler
        /// with a positive hot-water fraction. A unit with no generators gives false.
        /// </summary>
        private bool GetUnitHasDHW(DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit unitHVAC)
        {
            foreach (P58HeatGeneratorComponent component in unitHVAC.Generators)
            {
                if (component.strLinkedDHWUnitID != "")
                {
                    return true;
                }
                else if (component is P58HeatGeneratorBoilerComponent)
                {
                    if ((component as P58HeatGeneratorBoilerComponent).fGeneratorFractionDHW.fValue > 0)
                        return true;
                }
            }
            return false;
        }

        private string GetCoolingDeviceString(DIN18599DataModel.P7Cooling.P7ColdGeneratorComponent unitColdGenerator)
        {
            return "";
        }

        /// <summary>
        /// Gives the empty string for an unknown source ID, whereas EnergyCarrier in
        /// GetGenerationUnit uses null in that case.
        /// </summary>
        private string GetEnergySourceName(string sEnergySourceID)
        {
            DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource energySource = _dinBuilding.GetEnergySource(sEnergySourceID);
            if (energySource == null) return "";
            return energySource.strName;
        }

        /// <summary>
        /// Project header, building areas, characteristics, energy results and the envelope
        /// elements of the simplified geometry.
        /// </summary>
        private void TransferProjectData(Building building)
        {
            MapBuilding(building);
        }

        /// <summary>
        /// The zones and the building's area sums, zone counts and flags that follow from them.
        /// </summary>
        private void TransferCalcuatedAreaData()
        {
            AggregateResultsForZones();
        }

        /// <summary>
        /// Envelope and structure, with the totals of the envelope elements collected before, and
        /// the lighting.
        /// </summary>
        private void TransferBuildingData(Building building)
        {
            myMapping_EnvelopeAndStructure(building);
            MapLighting();
        }

        /// <summary>
        /// The heating, hot-water, ventilation, cooling and renewable systems (section 17.4.2.1),
        /// each mapped when the building has it.
        /// </summary>
        private void TransferDataFrom_17_4_2_1_HVAC()
        {
            DoChecks();
        }

        /// <summary>
        /// The heating and cooling networks that supply the building.
        /// </summary>
        private void TransferEnergyData()
        {
            MapSystemIntegration();
        }

        /// <summary>
        /// Schnittstelle, um 18599 HLK2 Daten in Ergänzungsnachweis-Datenstruktur zu übertragen
        /// </summary>
        /// <param name="pBuilding">18599 Gebäudemodell</param>
        /// <returns>Ergänzungsnachweis-Datenmodell</returns>
        public Supplement3Project TransferdataFromDIN18599Building(DIN18599Building pBuilding)
        {
            try
            {
                // A fresh project replaces the previous one on every call, even when the checks
                // below return null. Building and Utilization are created up front so that the
                // following steps can fill them.
                _supplement3Project = new Supplement3Project()
                {
                    Building = new Building()
                    {
                        Utilization = new Utilization()
                    }
                };
                // _dinBuilding must be set before the checks below and before every helper, since they all
                // read the building through it.
                _dinBuilding = pBuilding;

                // A missing result block or fewer than one calculation iteration means there is
                // nothing to transfer, so the caller gets null rather than an exception.
                if (_dinBuilding.ResultsParameterBuilding == null) return null;
                if (_dinBuilding.ResultsParameterBuilding.StatusOfCalculation.sNumberOfIterations < 1) return null;

                // These steps run in this order against the shared fields _supplement3Project and _dinBuilding, and
                // validation runs only after every section has been filled.
                TransferProjectData(_supplement3Project.Building);
                TransferCalcuatedAreaData();
                TransferBuildingData(_supplement3Project.Building);
                TransferDataFrom_17_4_2_1_HVAC();
                TransferEnergyData();
                // Runs on the completed project, after all five transfer steps have written their
                // sections.
                _supplement3Project.CalculateValuesAndValidateValues(true);
                return _supplement3Project;
            }
            catch
            {
                // Every failure from the checks, the transfer steps or the validation ends here
                // with the same message.
                throw new TorlaFen.OutputTemplateException("Error while Transferring data");
            }
        }
    }
}
