using System;
using System.IO;
using System.Linq;
using BeldeRen;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.P7Cooling;
using Example;
using GalriMex;
using GG18599Supplement3DataMapping;
using Xunit;

namespace Kernel.Tests
{
    /// <summary>
    /// The cooling calculation (DIN V 18599-7) on the example's sample building as an office
    /// with the example's cooling line.
    /// </summary>
    public class CoolingTests
    {
        private static DIN18599Building CooledOffice(DIN18599Building pEmpty, string pCooling)
        {
            var lLines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "sample.building"))
                .Select(l => l.Replace("use=residential", "use=office")).Append(pCooling);
            return new BuildingBuilder(BuildingFile.Parse(lLines), pEmpty).Build();
        }

        private static float Electricity(DIN18599Building pBuilding)
        {
            return pBuilding.FinalEnergy.FinalEnergyByEnergySource.Values.Where(e => e.strEnergySourceID == "id_Electrical").Sum(e => e.Q_f.fValue);
        }

        private static DIN18599Building Calculate2007(string pCooling)
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBuilding = CooledOffice(lKernel.NewBuilding(), pCooling);
            lKernel.DistributeConstructionElementsFromBuildingToZones(lBuilding);
            lKernel.CalculateHeatTransferToGroundDIN13370(lBuilding);
            Assert.True(lKernel.StartCalculationAccordingDINV18599(lBuilding) >= 0);
            return lBuilding;
        }

        [Fact]
        public void CoolingElectricityFollowsTheChillersEER()
        {
            DIN18599Building lNone = Calculate2007("");
            DIN18599Building lEER3 = Calculate2007("cooling EER=3");
            DIN18599Building lEER4 = Calculate2007("cooling EER=4");

            P7ColdGenerationUnit lUnit = lEER3.UnitCooling.Values.Single();
            P7ColdGeneratorComponent lChiller = lUnit.Generators.Single();
            float lCold = lUnit.ResultsEnergy.Annual.fQ_c.outg;
            Assert.True(lEER3.NetEnergy.Q_c_b.fValue > 0);
            Assert.True(lCold >= lEER3.NetEnergy.Q_c_b.fValue);
            // the chiller's electricity is the generated cold over EER times PLV, the auxiliary
            // energy (pump, recooling, emission fans) comes on top
            Assert.Equal(lCold / (3f * lChiller.fPLV_AV), lChiller.fQ_C_f_elektr.fValues.Sum(), 1f);
            Assert.True(Electricity(lEER3) - Electricity(lNone) > lCold / (3f * lChiller.fPLV_AV));
            // a better EER lowers the electricity by the chiller's difference and a little more
            // (the recooling follows the chiller's electric power)
            float lChillerDifference = lCold / lChiller.fPLV_AV * (1f / 3f - 1f / 4f);
            Assert.InRange(Electricity(lEER3) - Electricity(lEER4), lChillerDifference, 1.1f * lChillerDifference);
        }

        /// <summary>
        /// Two equal pumps in the chiller's primary circuit: the unit counts the auxiliary energy
        /// of each once.
        /// </summary>
        [Fact]
        public void TheChillersPrimaryCircuitPumpsCountOnce()
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBuilding = CooledOffice(lKernel.NewBuilding(), "cooling EER=3");
            P7ColdGenerationUnit lUnit = lBuilding.UnitCooling.Values.Single();
            P7CircuitPumpComponent lDistributionPump = lBuilding.GetCircuitColdWater("Cooling_Circuit").Distributions.Cast<P7ColdWaterDistribution>().Single().Pumps.Cast<P7CircuitPumpComponent>().Single();
            for (int i = 1; i <= 2; i++)
            {
                P7CircuitPumpComponent lPump = lUnit.NewPrimaryCircuitPump("Cooling_PrimaryPump" + i, "Primärkreispumpe");
                lPump.strPumpID = lDistributionPump.strPumpID;
                lPump.bPumpControled = true;
                lPump.bL_max_Standard = true;
                lPump.fL = 10f;
            }
            lKernel.DistributeConstructionElementsFromBuildingToZones(lBuilding);
            lKernel.CalculateHeatTransferToGroundDIN13370(lBuilding);
            Assert.True(lKernel.StartCalculationAccordingDINV18599(lBuilding) >= 0);

            float lPumps = lUnit.PrimaryCircuitPumps.Sum(p => p.fQ_Z_d_aux.Sum());
            Assert.True(lPumps > 0);
            Assert.Equal(lPumps, lUnit.fQ_d_aux_PRI_a, 0.01f);
        }

        [Fact]
        public void TheSupplement3ProjectOfACooledOfficeCarriesItsCoolingSystem()
        {
            DIN18599Building lBuilding = Calculate2007("cooling EER=3");

            var lProject = new Supplement3DataMapping().TransferdataFromDIN18599Building(lBuilding);

            Assert.Equal(lBuilding.UnitCooling.Values.Single().ResultsEnergy.Annual.fQ_c.b, lProject.Building.CoolingSystem.EnergyBalance.EnergyAbsolute.b, 0.1f);
            Assert.True(lProject.Building.CoolingSystem.EnergyBalance.EnergyAbsolute.b > 0);
        }

        [Fact]
        public void TheGEGReferenceBuildingOfACooledOfficeGetsItsReferenceChiller()
        {
            var lKernel = new KernelGEG20();
            DIN18599Building lBuilding = CooledOffice(lKernel.NewBuilding(), "cooling EER=3");
            lKernel.DistributeConstructionElementsFromBuildingToZones(lBuilding);

            DIN18599Building lReference = lKernel.CalculateForGEG20(lBuilding);

            Assert.NotNull(lReference);
            P7ColdGenerationUnit lUnit = lReference.GetUnitCooling("GEG_ColdUnit_6_12");
            Assert.NotNull(lUnit);
            Assert.Equal(2, lReference.GetCircuitColdWater("GEG_ColdWaterCircuit").Emissions.Count);
            // the reference chiller generates the reference building's cold demand and its losses
            Assert.True(lReference.NetEnergy.Q_c_b.fValue > 0);
            Assert.True(lUnit.ResultsEnergy.Annual.fQ_c.outg > lReference.NetEnergy.Q_c_b.fValue);
            // it is an electric compression chiller with the EER of its table (air-cooled, 6 °C)
            // and uses electricity for it
            float lChillerElectricity = lUnit.Generators.Single().fQ_C_f_elektr.fValues.Sum();
            Assert.True(lChillerElectricity > 0 && float.IsFinite(lChillerElectricity));
            Assert.True(float.IsFinite(Electricity(lReference)));
        }

        [Fact]
        public void TheChillersDesignPowerIn2018FollowsTheWindowsSolarGainsAsIn2007()
        {
            var lKernel = new KernelNavigator2018();
            DIN18599Building lBuilding = CooledOffice(lKernel.NewBuilding(), "cooling EER=3");
            lKernel.DistributeConstructionElementsFromBuildingToZones(lBuilding);
            lKernel.CalculateHeatTransferToGroundDIN13370(lBuilding);
            Assert.True(lKernel.CalculateForDIN18599Ver2018(lBuilding) >= 0);

            // the windows of the cooled zones take F_V from the host's profile: the maximum
            // cooling power with their solar gains, close to the 2007 calculation's
            float l2007 = Calculate2007("cooling EER=3").UnitCooling.Values.Single().OperatingData.fQdot_c_x_max;
            float l2018 = lBuilding.UnitCooling.Values.Single().OperatingData.fQdot_c_x_max;
            Assert.InRange(l2018, 0.9f * l2007, 1.1f * l2007);
        }
    }
}
