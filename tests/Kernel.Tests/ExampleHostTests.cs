using System;
using System.IO;
using System.Linq;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P9Renewable;
using Example;
using GalriMex;
using Xunit;

namespace Kernel.Tests
{
    /// <summary>
    /// The inputs the example sets as the host for the kernels to read, on its sample building
    /// calculated as the example program does.
    /// </summary>
    public class ExampleHostTests
    {
        private static DIN18599Building CalculatedSample(IExampleKernel pKernel, Func<string, string> pEdit, params string[] pAdded)
        {
            var lLines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "sample.building")).Select(pEdit).Concat(pAdded);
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

        /// <summary>
        /// An office with 6 m rooms and hot water from the heating: the GEG 2020 reference heats it by
        /// decentral hall heating and gives its hot water a boiler, which the DHW check reads as a
        /// boiler, not as a heated storage.
        /// </summary>
        [Fact]
        public void TheGEG2020ReferenceOfAHallOfficeGetsItsHotWaterBoiler()
        {
            var lKernel = new GEGKernel("GEG 2020", new KernelGEG20(), (k, b) => k.CalculateForGEG20(b), false);
            CalculatedSample(lKernel, l => l.StartsWith("dhw ") ? "dhw generator=heating"
                : l.Replace("use=residential", "use=office hours=11 days=250").Replace("volume=187.5 height=2.5", "volume=450 height=6"));
        }

        /// <summary>
        /// A pv line (5 kWp, south, 30°) on the sample with a brine heat pump lowers its GEG 2023
        /// primary energy: the GEG's PV allocation finds the yield the renewable step sums.
        /// </summary>
        [Fact]
        public void APVLineLowersTheGEG2023PrimaryEnergyOfTheSampleWithAHeatPump()
        {
            Func<IExampleKernel> lGEG23 = () => new GEGKernel("GEG 2023", new KernelGEG23(), (k, b) => ((KernelGEG23)k).CalculateForGEG23(b), false);
            Func<string, string> lHeatPump = l => l.StartsWith("heating ") ? "heating generator=heat-pump source=brine" : l;
            float lWithout = CalculatedSample(lGEG23(), lHeatPump).ResultsGEG20.fQ_p_exist;
            DIN18599Building lPVBuilding = CalculatedSample(lGEG23(), lHeatPump, "pv id=PV power=5 orientation=S incline=30");
            float lWith = lPVBuilding.ResultsGEG20.fQ_p_exist;
            Assert.True(lWith < lWithout);
            // the area is the peak power over a PV module's K_pk (0.05 to 0.2 kW/m²)
            P9RenewableGeneratorPV lPV = lPVBuilding.UnitRenewable.Generators.OfType<P9RenewableGeneratorPV>().Single();
            Assert.InRange(lPV.fA, 5f / 0.2f, 5f / 0.05f);
        }

        /// <summary>
        /// The sample with a second heating line, so two heating circuits with a distribution: the
        /// text report's unregulated distribution losses of the heating sum the pipes of both (all
        /// lie inside the heated envelope).
        /// </summary>
        [Fact]
        public void TheTextReportSumsTheHeatingDistributionLossesOfTwoCircuits()
        {
            DIN18599Building lBuilding = CalculatedSample(new NavigatorKernel(), l => l, "heating id=H2 generator=condensing-boiler carrier=id_NaturalGas");
            float lPipes = lBuilding.CircuitHeatWater.Values.Sum(c => ((DIN18599DataModel.P58HeatingDHWSystems.P58Distribution)c.Distributions[0]).Pipes.Sum(p => p.ResultsEnergy.fQ_I_x[0]));
            string lReport = new TorlaFen.CreateOutputGG().CreateOutputForGuetegemeinschaft(lBuilding, "Software", "Hersteller", "Bearbeiter");
            string lJanuary = lReport.Split('\n').Single(l => l.StartsWith("Ql,h,d,Jan = ")).Substring(13);
            Assert.Equal(lPipes, float.Parse(lJanuary, System.Globalization.CultureInfo.InvariantCulture), 0.01f);
        }

        /// <summary>
        /// The sample as an office whose zones are cooled, not heated: the cooling block of the text
        /// report gives the solar gains of the cooling balance, not of the (empty) heating balance.
        /// </summary>
        [Fact]
        public void TheTextReportGivesTheSolarGainsOfTheCoolingBalance()
        {
            DIN18599Building lBuilding = CalculatedSample(new NavigatorKernel(),
                l => l.StartsWith("zone ") ? l + " heated=no" : l.Replace("use=residential", "use=office days=250 hours=11"), "cooling id=C EER=3");
            P0Zone lZone = lBuilding.Zones[0];
            float lJuly = lZone.P2Results.Q_c_b_a.Q_b_mth[6].Q_b_nutz.Q_source.Q_S.fQ_s_tr * lZone.ResultsParameterZone.d_nutz[6];
            string lReport = new TorlaFen.CreateOutputGG().CreateOutputForGuetegemeinschaft(lBuilding, "Software", "Hersteller", "Bearbeiter");
            string lCooling = lReport.Split('\n').Last(l => l.StartsWith("QS,RE,Jul = ")).Substring(12);
            Assert.True(lJuly > 0);
            Assert.Equal(lJuly, float.Parse(lCooling, System.Globalization.CultureInfo.InvariantCulture), 0.01f);
        }
    }
}
