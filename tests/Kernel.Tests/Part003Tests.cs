using System;
using System.IO;
using System.Linq;
using BeldeRen;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599IO;
using DIN18599DataModel.DIN18599MethodParameters;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.P7Cooling;
using DIN18599DataModel.SimplifiedDistribution;
using DIN13370ForSOLRETEC18599Kernel;
using DIN18599P2Calculator;
using Example;
using QuavoNix.P3Calculator2011;
using QuavoNix.P4Calculator2011;
using QuavoNix.P1Calculator2011;
using QuavoNix.P58Calculator2011;
using QuavoNix.P7Calculator2011;
using Xunit;
using static DIN18599DataModel.DIN18599Enumerations.P58Enums;

namespace Kernel.Tests
{
    /// <summary>
    /// The rules of the DIN V 18599:2011 calculators (part 003) that KernelEnEV13 calculates with,
    /// on the parameter database of the 2011 edition.
    /// </summary>
    public class Part003Tests
    {
        private static AdditionalInterfaces Interfaces2011()
        {
            var interfaces = new AdditionalInterfaces();
            interfaces.theEvents = new EventHandling();
            interfaces.theIIO = new IO(interfaces);
            interfaces.theMethodParameters = new MethodParameters(interfaces);
            using (Stream stream = new MemoryStream(QuavoNix.Properties.Resources.DataBase2011))
            {
                interfaces.theMethodParameters.SetDataBaseobject(interfaces.theIIO.ReadObjectFromStream(stream, true) as DataTablesAndStructures);
            }
            return interfaces;
        }

        private static string[] EventCodes(EventHandling pEvents)
        {
            var codes = new string[pEvents.sNumErrors + pEvents.sNumWarnings];
            for (short i = 0; i < codes.Length; i++)
            {
                codes[i] = pEvents.GetEvent(i).strResourceID;
            }
            return codes;
        }

        /// <summary>
        /// The example's sample building (gas condensing boiler, radiators, hot water from the
        /// boiler) calculated by the 2011 calculators, wired as KernelEnEV13 wires them.
        /// </summary>
        [Fact]
        public void The2011CalculatorsCalculateTheSampleBuilding()
        {
            AdditionalInterfaces interfaces = Interfaces2011();
            interfaces.theDistributionOfCEsFromBuildingToZone = new DistributeCEsFromBuildingToZone();
            var calculators = new CalculatorsInterfaces();
            calculators.CalculatorP1 = new P1Calc2011(interfaces, calculators);
            calculators.CalculatorP2 = new P2Calc2011(interfaces, calculators);
            calculators.CalculatorP3 = new P3Calc2011(interfaces);
            calculators.CalculatorP4 = new P4Calc2011(interfaces);
            calculators.CalculatorP58 = new P58Calc2011(interfaces);
            calculators.CalculatorP7 = new P7Calc2011(interfaces);
            calculators.CalculatorP9 = calculators.CalculatorP58.m_CalculatorP9;
            new DIN13370ForKernel().AdviseMethodParameters(interfaces, calculators);
            DIN18599Building building = new BuildingBuilder(BuildingFile.Read(Path.Combine(AppContext.BaseDirectory, "sample.building")), new DIN18599Building(interfaces)).Build();
            interfaces.theDistributionOfCEsFromBuildingToZone.Distribute(building);

            short result = new P1NavigatorCalulationControl(interfaces, calculators).RunTheFullCalculation(building, false, "DINV18599", false);

            Assert.True(result >= 0);
            Assert.Equal(0, interfaces.theEvents.sNumErrors);
            Assert.True(building.NetEnergy.Q_h_b.fValue > 5000f);
            float gas = building.FinalEnergy.FinalEnergyByEnergySource["id_NaturalGas"].Q_f.fValue;
            Assert.True(gas > building.NetEnergy.Q_h_b.fValue + building.NetEnergy.Q_w_b.fValue);
            // the radiators have the emission efficiency of the 2011 edition: eta_L the mean of
            // the over-temperature (55/45 °C: 30 K) and position values, eta_B 1
            int radiators = 0;
            foreach (P5HeatWaterCircuit circuit in building.CircuitHeatWater.Values)
            {
                foreach (P58EmissionComponent emission in circuit.Emissions)
                {
                    var radiator = (P5HeatEmissionWaterRadiator)emission.Emission;
                    Assert.Equal(1f / (4f - (radiator.feta_L + radiator.feta_C + 1f)), radiator.feta_h_ce, 5);
                    Assert.Equal((0.95f + interfaces.theP58MethodParameters.Get_eta_L2_Radiator(radiator.enumPositionCircuit)) / 2f, radiator.feta_L, 5);
                    Assert.True(emission.ResultsEnergy.fQ_x[0] > 0f);
                    radiators++;
                }
            }
            Assert.True(radiators > 0);
        }

        [Theory]
        // heating alone: the maximum heating load times 1.5 before 2012 and 1.1 from 2012 on
        [InlineData(2011, false, (short)0, 15f)]
        [InlineData(2012, false, (short)0, 11f)]
        // heating and hot water: sequential (indirect) adds the outputs, parallel (direct) takes
        // the larger one; hot water of a combination boiler is 24 kW
        [InlineData(2012, true, (short)generatorMultiProcessPrinciple.Indirect, 37.4f)]
        [InlineData(2012, true, (short)generatorMultiProcessPrinciple.Direct, 26.4f)]
        public void NominalOutputOfStandardGenerators(short pAge, bool pCombined, short pPrinciple, float pExpected)
        {
            var generation = new P58Calc2011Generation(Interfaces2011());

            float output = generation.Standard_Qdot_N(true, 0f, HeatingDHW.HEATING, 10f, pAge, 0f, pCombined, pPrinciple, true);

            Assert.Equal(pExpected, output, 3);
            Assert.Equal(7f, generation.Standard_Qdot_N(false, 7f, HeatingDHW.HEATING, 10f, pAge, 0f, pCombined, pPrinciple, true));
        }

        /// <summary>
        /// Standard performance data exist for no absorption heat pump: the error is reported and
        /// no temperature class is returned.
        /// </summary>
        [Fact]
        public void NoStandardClassesForAnAbsorptionHeatPump()
        {
            var interfaces = Interfaces2011();
            var generation = new P58Calc2011Generation(interfaces);

            var classes = generation.Standard_DataPerBinHeating(HpHeatPumpDrive.enAbsorption, HpHeatPumpType.WAT_LIQ_LIQ_WATER, 0, 2010, "hp", "Wärmepumpe");

            Assert.Empty(classes);
            Assert.Equal(new[] { "P58_Calculator_Error_0014" }, EventCodes(interfaces.theEvents));
        }

        [Theory]
        // 55/45 °C: over-temperature 30 K, eta_L = (0.95 + 0.95) / 2, eta_C 0.95, eta_B 1, so
        // eta_h,ce = 1 / 1.1; continuous operation loses 10 % of the demand, intermittent
        // operation (f_int 0.97) 6.7 %
        [InlineData(false, 100f)]
        [InlineData(true, 67f)]
        public void RadiatorEmissionLosses(bool pIntermittent, float pExpectedLoss)
        {
            var emission = new P58Calc2011Emission(Interfaces2011());
            var radiator = new P5HeatEmissionWaterRadiator
            {
                enumEmissionType = (short)EmissionType.WaterRadiator,
                enumPositionCircuit = 0,
                enumControlType = 3,
                bIntermittent = pIntermittent,
            };
            var component = new P5HeatEmissionComponent { strParentID = "", Emission = radiator };
            component.OperatingData.Configuration = new P5OperatingConfiguration { ftheta_VA = 55f, ftheta_RA = 45f };
            component.OperatingData.Monthly[0].fQ_h_b = 1000f;

            emission.CalculateEmission(component, new DIN18599Building());

            Assert.Equal(1f / 1.1f, radiator.feta_h_ce, 4);
            Assert.Equal(1.3f, component.OperatingData.fn);
            Assert.Equal(pExpectedLoss, component.ResultsEnergy.fQ_x[0], 1);
            Assert.Equal(0f, component.ResultsEnergy.fQ_x[1]);
        }

        [Fact]
        public void HeatingChecksOfTheEdition()
        {
            var interfaces = Interfaces2011();
            var checker = new P58ConsistencyChecker(interfaces);
            var building = new DIN18599Building();
            var multiRoom = new P58EmissionComponent
            {
                strObjectID = "e1",
                Emission = new P5HeatEmissionWaterRadiator { enumEmissionType = (short)EmissionType.WaterRadiator, enumControlType = (short)P5EmissionControlType.MULTI_ROOM_CONTROL },
            };
            var roomControl = new P58EmissionComponent
            {
                strObjectID = "e2",
                Emission = new P5HeatEmissionWaterRadiator { enumEmissionType = (short)EmissionType.WaterRadiator, enumControlType = (short)P5EmissionControlType.ROOM_TEMPERATURE_CONTROL },
            };
            var floorRoomControl = new P58EmissionComponent
            {
                strObjectID = "e3",
                Emission = new P5HeatEmissionWaterPanel { enumEmissionType = (short)EmissionType.WaterFloor, enumControlType = (short)P5EmissionControlType.ROOM_TEMPERATURE_CONTROL },
            };

            checker.CheckConsistencyEmission(multiRoom, building);
            Assert.Equal(new[] { "P58_Calculator_Warning_0008" }, EventCodes(interfaces.theEvents));
            Assert.Equal(0, interfaces.theEvents.sNumErrors);

            // room temperature control is not part of the edition for radiators; for floor
            // heating only its own room temperature control is rejected
            checker.CheckConsistencyEmission(roomControl, building);
            checker.CheckConsistencyEmission(floorRoomControl, building);
            Assert.Equal(1, interfaces.theEvents.sNumErrors);
            Assert.Equal("e2", interfaces.theEvents.GetEvent(1).strObjectID);

            // hydraulic balance: done, partly and not are known to the edition, later types not
            checker.CheckConsistencyDistribution(new P5HeatDistribution { enumHydraulicBalance = 2 }, building);
            Assert.Equal(1, interfaces.theEvents.sNumErrors);
            checker.CheckConsistencyDistribution(new P5HeatDistribution { enumHydraulicBalance = 3 }, building);
            Assert.Equal(2, interfaces.theEvents.sNumErrors);
            Assert.Equal("P58_Calculator_Error_0040", interfaces.theEvents.GetEvent(2).strResourceID);
        }

        [Fact]
        public void ColdGeneratorChecksOfTheEdition()
        {
            var interfaces = Interfaces2011();
            var checker = new ColdGeneratorConsistencyChecker(interfaces);
            var building = new DIN18599Building();
            var unit = building.NewUnitCooling("u1", "Kälte");
            building.NewColdGenerator("g", "Kompressionskältemaschine");
            building.NewColdGenerator("g_R1234ze", "Kompressionskältemaschine R1234ze").enumRefrigerantMedium = (short)enumCompressionChillerRefrigerantMedium.R1234ze;
            unit.Generators.Add(new P7ColdGeneratorComponent { strObjectID = "plain", strGeneratorID = "g" });
            unit.Generators.Add(new P7ColdGeneratorComponentCompressionChiller { strObjectID = "free", strGeneratorID = "g", enumFreeCooling = (short)BooleanValue10.True });
            unit.Generators.Add(new P7ColdGeneratorComponentCompressionChiller { strObjectID = "refrigerant", strName = "KKM", strGeneratorID = "g_R1234ze" });
            unit.Generators.Add(new P7ColdGeneratorComponentCompressionChiller { strObjectID = "supported", strGeneratorID = "g" });

            checker.CheckConsistency(building);

            // the plain generator type, free cooling and a refrigerant without 2011 values
            Assert.Equal(new[] { "P7_Calculator_Error_0003", "P7_Calculator_Error_0004", "P7_Calculator_Error_0004" }, EventCodes(interfaces.theEvents));
            Assert.EndsWith("RefrigerantMedium", interfaces.theEvents.GetEvent(2).strDetail);
        }
        [Fact]
        public void SimplifiedPumpEnergyOfCoolingCircuits()
        {
            var circuits = new CoolingCircuitCalculator(Interfaces2011());
            var op = new P7OperatingData { fQdot_c_x_max = 20f, fQdot_R_outg = 10f, ff_Nutz = 1450f, fQ_c_b = 1000f };
            op.Monthly[6].fQ_c_b = 300f;
            var recooling = new P7CircuitPumpComponent { enCircuitType = P0Enums.CircuitType.HeatRejection, enumCalculationModePump = 1 };
            var passiveCeiling = new P7CircuitPumpComponent { enCircuitType = P0Enums.CircuitType.CoolingDistribution, enumCalculationModePump = 1 };
            op.Configuration.enumCoolingSystem = (short)CoolingSystem.Passive_Chilled_Ceiling;

            // the heat rejection pump is sized on the heat to reject and runs in the months of
            // cooling demand: 10 kW x fZ 1 x 1450 h / 1450 x 300 / 1000
            circuits.CalculatePump(recooling, op, new DIN18599Building(), false, "EnEV13");
            // a passive chilled ceiling needs no distribution pump energy
            circuits.CalculatePump(passiveCeiling, op, new DIN18599Building(), false, "EnEV13");

            Assert.Equal(10f, recooling.fQdot_Z);
            Assert.Equal(3f, recooling.fQ_Z_d_aux[6], 4);
            Assert.Equal(0f, recooling.fQ_Z_d_aux[0]);
            Assert.Equal(20f, passiveCeiling.fQdot_Z);
            Assert.Equal(0f, passiveCeiling.fQ_Z_d_aux[6]);
        }

        /// <summary>
        /// A circuit with air-conditioning demand alone: the simplified pump energy follows the
        /// month's share of that demand.
        /// </summary>
        [Fact]
        public void SimplifiedPumpEnergyOfAnAirConditioningCircuit()
        {
            var op = new P7OperatingData { fQdot_R_outg = 10f, ff_Nutz = 1450f, fQ_c_ac_b = 1000f };
            op.Monthly[6].fQ_c_ac_b = 300f;
            var recooling = new P7CircuitPumpComponent { enCircuitType = P0Enums.CircuitType.HeatRejection, enumCalculationModePump = 1 };

            new CoolingCircuitCalculator(Interfaces2011()).CalculatePump(recooling, op, new DIN18599Building(), false, "EnEV13");

            Assert.Equal(3f, recooling.fQ_Z_d_aux[6], 4);
            Assert.Equal(0f, recooling.fQ_Z_d_aux[0]);
        }

        [Fact]
        public void AutomationClassOfTheBuildingIsTheLowestOfItsConditionedZones()
        {
            var interfaces = Interfaces2011();
            var calculator = new P1Calc2011(interfaces, new CalculatorsInterfaces());
            var building = new DIN18599Building();
            var heated = new[] { (short)3, (short)2 };
            for (int i = 0; i < 3; i++)
            {
                var zone = new P0Zone { strObjectID = "z" + i };
                zone.ResultsParameterZone = new P0ZoneResultsParameter { IsHeated = i < 2, IsCooled = i == 2 };
                zone.AutomationClassForZone.enumAutomationClassHeating = i < 2 ? heated[i] : (short)1;
                zone.AutomationClassForZone.enumAutomationClassCooling = (short)(i + 1);
                building.Zones.Add(zone.strObjectID, zone);
            }

            calculator.DetermineAutomationClass(building);

            // heating: the lower of 3 and 2 (the cooled zone's class 1 does not count); cooling:
            // only the cooled zone
            Assert.Equal(2, building.ResultsParameterBuilding.AutomationClassForBuilding.enumAutomationClassHeating);
            Assert.Equal(3, building.ResultsParameterBuilding.AutomationClassForBuilding.enumAutomationClassCooling);
            Assert.Equal(2, building.Zones["z1"].ResultsParameterZone.AutomationClassForZone.enumAutomationClassHeating);

            // without conditioned zones the building keeps class 4
            building.Zones.Clear();
            calculator.DetermineAutomationClass(building);
            Assert.Equal(4, building.ResultsParameterBuilding.AutomationClassForBuilding.enumAutomationClassHeating);
        }

        /// <summary>
        /// Two boilers of one hot-water unit: the zone's hot-water final energy holds each
        /// boiler's energy and losses once.
        /// </summary>
        [Fact]
        public void EachBoilerOfAHotWaterUnitIsBookedOnce()
        {
            var building = new DIN18599Building();
            var zone = new P0Zone { strObjectID = "z", FinalEnergy = new P1FinalEnergy(building) };
            P8DHWGenerationUnit unit = building.NewUnitDHW("DHW", "Trinkwarmwasser");
            unit.OperatingData = new P8OperatingData();
            foreach (string id in new[] { "b1", "b2" })
            {
                P58HeatGeneratorBoilerComponent boiler = unit.NewGeneratorBoiler(id, "Kessel");
                boiler.ResultsEnergy.fQ_x[0] = 100f;
                boiler.fQ_outg_g[0] = 1000f;
            }
            var ratio = new float[12];
            ratio[0] = 1f;

            new P1Calc2011(Interfaces2011(), new CalculatorsInterfaces()).FinalEnergyZoneByEnergySourceDHW(zone, ratio, unit, building);

            Assert.Equal(2200f, zone.FinalEnergy.GetFinalEnergyByEnergySource((P1EnergySource)null).DHW[0]);
        }

        /// <summary>
        /// The example's sample heated (and its hot water made) by an outside-air heat pump with
        /// the standard performance data, through the kernel the example names.
        /// </summary>
        private static DIN18599Building HeatPumpSample(IExampleKernel pKernel)
        {
            var lLines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "sample.building"))
                .Select(l => l.StartsWith("heating ") ? "heating generator=heat-pump source=air carrier=id_Electrical" : l);
            DIN18599Building lBuilding = new BuildingBuilder(BuildingFile.Parse(lLines), pKernel.NewBuilding()).Build();
            pKernel.DistributeElementsToZones(lBuilding);
            pKernel.CalculateHeatTransferToGround(lBuilding);
            Assert.True(pKernel.Calculate(lBuilding) >= 0);
            return lBuilding;
        }

        /// <summary>
        /// The heat pump's electricity follows its heat output and seasonal performance factor,
        /// and the heat it takes from the environment is the rest.
        /// </summary>
        private static void AssertHeatPumpFollowsItsCOP(DIN18599Building pBuilding, EventHandling pEvents)
        {
            Assert.DoesNotContain(pEvents.sNumErrors > 0 ? EventCodes(pEvents) : new string[0], c => c.Contains("Error"));
            var lHeatPump = (P58HeatGeneratorHeatPumpComponent)((P5HeatGenerationUnit)pBuilding.UnitHeating["Heating"]).Generators[0];
            float lElectricity = pBuilding.FinalEnergy.FinalEnergyByEnergySource["id_Electrical"].Q_f.fValue;
            float lHeat = lHeatPump.fQ_outg_h_g.fValues.Sum();
            float lHeatPumpElectricity = lHeatPump.fQ_h_f.Sum();
            Assert.True(lHeat > pBuilding.NetEnergy.Q_h_b.fValue);
            Assert.InRange(lHeatPump.fSPF_h.fValue, 2.5f, 4.5f);
            Assert.InRange(lHeatPumpElectricity, 0.9f * lHeat / lHeatPump.fSPF_h.fValue, 1.01f * lHeat / lHeatPump.fSPF_h.fValue);
            Assert.True(lElectricity > lHeat / 4.5f);
            Assert.True(lHeatPump.fQ_h_in.fValues.Sum() > lHeat - lHeatPumpElectricity - 1f);
        }

        /// <summary>
        /// EnEV 2016 (2011 calculators) of the heat-pump sample: the combined heat pump with
        /// standard data in alternating operation (no error 11), no blocking hours given, its
        /// bins on the three sinks of the standard data and limited by its maximum flow
        /// temperature.
        /// </summary>
        [Fact]
        public void The2011CalculatorsCalculateAHeatPump()
        {
            var lKernel = new EnEVKernel(true, false, false);
            DIN18599Building lBuilding = HeatPumpSample(lKernel);
            AssertHeatPumpFollowsItsCOP(lBuilding, lKernel.Events);
        }

        /// <summary>
        /// The outside-air heat pump of the sample: its temperature classes share out the whole
        /// heat of every heating month (the last class counts the hours at the heating limit in
        /// full, as the month's total does).
        /// </summary>
        [Fact]
        public void TheTemperatureClassesOfAnAirHeatPumpShareOutAllItsHeat()
        {
            DIN18599Building lBuilding = HeatPumpSample(new EnEVKernel(true, false, false));
            var lHeatPump = (P58HeatGeneratorHeatPumpComponent)((P5HeatGenerationUnit)lBuilding.UnitHeating["Heating"]).Generators[0];

            for (int i = 0; i < 12; i++)
            {
                if (lHeatPump.fHDH_t[i] > 0f)
                {
                    Assert.Equal(1f, lHeatPump.bin.Take(lHeatPump.sn_bin).Sum(b => b.fw_h_i[i]), 4);
                }
            }
        }

        /// <summary>
        /// DIN V 18599:2018 of the heat-pump sample: the heat pump is calculated with the heating
        /// unit's whole demand (the generation step left it only the rest, about 422 kWh of
        /// electricity), and a second calculation of the same building gives the same results.
        /// </summary>
        [Fact]
        public void The2018CalculatorsCalculateAHeatPumpAndRecalculateIt()
        {
            var lKernel = new Navigator2018Kernel();
            DIN18599Building lBuilding = HeatPumpSample(lKernel);
            AssertHeatPumpFollowsItsCOP(lBuilding, lKernel.Events);

            float lElectricity = lBuilding.FinalEnergy.FinalEnergyByEnergySource["id_Electrical"].Q_f.fValue;
            float lEnvironment = lBuilding.FinalEnergy.FinalEnergyByEnergySource["id_Prod_Environmental_Heat"].Q_f.fValue;
            Assert.True(lKernel.Calculate(lBuilding) >= 0);
            Assert.Equal(lElectricity, lBuilding.FinalEnergy.FinalEnergyByEnergySource["id_Electrical"].Q_f.fValue, 0.5f);
            Assert.Equal(lEnvironment, lBuilding.FinalEnergy.FinalEnergyByEnergySource["id_Prod_Environmental_Heat"].Q_f.fValue, 0.5f);
        }

        /// <summary>
        /// An exhaust-air heat pump that makes hot water only books its generation loss in its
        /// results, as a combined one does in the heating call.
        /// </summary>
        [Fact]
        public void AnExhaustAirHeatPumpForHotWaterOnlyBooksItsGenerationLoss()
        {
            var lType = new P6HeatGeneratorHeatPump { enumHeatPumpRV = (short)P6Enums.HeatPumpRV.Air, DataPerBinHeating = new IBPArrayList<P6HeatGeneratorHeatPumpDataPerBin>() };
            lType.DataPerBinDHW.Add(new P6HeatGeneratorHeatPumpDataPerBin { fp_el_x_WP_i = 0.4f, fCOP_t_x_i = 3f });
            var lHeatPump = new P6HeatGeneratorHeatPumpComponent { Generator = lType };
            lHeatPump.ff_ce_WP_mth.SetConstantValues(0.1f);
            var lOP = new P8OperatingData { enRVSystem = P6Enums.RVSystem.Continous, ftheta_i_h_soll = 20f, ft_rv_mech_day = 24f };
            lOP.Monthly[0].ft_rv_mech_mth = 31f;
            lOP.Monthly[0].fVdot_mech_ABL_mth = 150f;
            lOP.Monthly[0].fQ_w_outg = 100f;

            new P58Calc2011Generation(Interfaces2011()).Calculate_HeatPump_RV(lHeatPump, null, lOP, HeatingDHW.DHW, new DIN18599Building(), null);

            Assert.Equal(10f, lHeatPump.fQ_rv_w_g_WP[0], 3);
            Assert.Equal(10f, lHeatPump.ResultsEnergy.fQ_x[0], 3);
        }
    }
}
