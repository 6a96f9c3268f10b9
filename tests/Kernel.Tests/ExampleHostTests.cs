using System;
using System.IO;
using System.Linq;
using DIN18599DataModel.P0GeneralModel;
using Example;
using Xunit;

namespace Kernel.Tests
{
    /// <summary>
    /// The inputs the example sets as the host for the kernels to read, on its sample building
    /// calculated as the example program does.
    /// </summary>
    public class ExampleHostTests
    {
        private static DIN18599Building CalculatedSample(IExampleKernel pKernel, Func<string, string> pEdit)
        {
            var lLines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "sample.building")).Select(pEdit);
            DIN18599Building lBuilding = new BuildingBuilder(BuildingFile.Parse(lLines), pKernel.NewBuilding()).Build();
            pKernel.DistributeElementsToZones(lBuilding);
            pKernel.CalculateHeatTransferToGround(lBuilding);
            Assert.True(pKernel.Calculate(lBuilding) >= 0);
            return lBuilding;
        }

        private static float Electricity(DIN18599Building pBuilding)
        {
            return pBuilding.FinalEnergy.FinalEnergyByEnergySource["id_Electrical"].Q_f.fValue;
        }

        [Fact]
        public void TheSampleGainsSolarHeatThroughItsWindows()
        {
            DIN18599Building lBuilding = CalculatedSample(new NavigatorKernel(), l => l);
            float lGains = lBuilding.Zones.Values.Cast<P0Zone>().Sum(z => Enumerable.Range(0, 12)
                .Sum(i => z.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_S.fQ_s_tr * z.ResultsParameterZone.d_nutz[i]));
            Assert.True(lGains > 0);
        }

        [Fact]
        public void BrineAndWaterHeatPumpsDifferUnderThe2018Kernel()
        {
            Func<string, Func<string, string>> lSource = s => l => l.StartsWith("heating ") ? "heating generator=heat-pump source=" + s : l;
            float lBrine = Electricity(CalculatedSample(new Navigator2018Kernel(), lSource("brine")));
            float lWater = Electricity(CalculatedSample(new Navigator2018Kernel(), lSource("water")));
            Assert.NotEqual(lBrine, lWater);
        }

        [Fact]
        public void AnOfficeGetsTheHotWaterOfItsProfile()
        {
            DIN18599Building lBuilding = CalculatedSample(new NavigatorKernel(),
                l => l.StartsWith("dhw ") ? "dhw generator=electric" : l.Replace("use=residential", "use=office days=250"));
            // q_w 12 kWh/(m² a) on 150 m²
            Assert.Equal(12f * 150f, lBuilding.NetEnergy.Q_w_b.fValue, 1f);
        }
    }
}
