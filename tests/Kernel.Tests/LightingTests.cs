using System;
using System.IO;
using System.Linq;
using BeldeRen;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P4Lighting;
using Example;
using GalriMex;
using Xunit;

namespace Kernel.Tests
{
    /// <summary>
    /// The lighting calculation (DIN V 18599-4) on the example's sample building as an office
    /// (in use 11 h a day on 250 days, 500 lx) with the example's lighting line.
    /// </summary>
    public class LightingTests
    {
        // usage hours a year of the office: 11 h a day on 250 days
        private const float Hours = 2750f;

        private static DIN18599Building LitOffice(DIN18599Building pEmpty, string pLighting)
        {
            var lLines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "sample.building"))
                .Select(l => l.Replace("use=residential", "use=office hours=11 days=250 E_m=500")).Append(pLighting);
            return new BuildingBuilder(BuildingFile.Parse(lLines), pEmpty).Build();
        }

        private static DIN18599Building Calculate2007(string pLighting)
        {
            var lKernel = new KernelNavigator();
            DIN18599Building lBuilding = LitOffice(lKernel.NewBuilding(), pLighting);
            lKernel.DistributeConstructionElementsFromBuildingToZones(lBuilding);
            lKernel.CalculateHeatTransferToGroundDIN13370(lBuilding);
            Assert.True(lKernel.StartCalculationAccordingDINV18599(lBuilding) >= 0);
            // a domain without monthly factors of its own is calculated, not taken as one whose
            // daylit area and factors were given (which would be an error without them)
            Assert.Equal(0, lKernel.GetEventHandling().sNumErrors);
            return lBuilding;
        }

        private static float LightingFinalEnergy(P0Zone pZone)
        {
            return pZone.FinalEnergy.FinalEnergyByEnergySource.Values.Sum(e => e.Lighting.fValue);
        }

        [Fact]
        public void LightingEnergyFollowsTheInstalledPower()
        {
            DIN18599Building l10 = Calculate2007("lighting power=10");
            DIN18599Building l20 = Calculate2007("lighting power=20");

            foreach (P0Zone z in l10.Zones.Values)
            {
                // power x area x usage hours, no daylit area, manual switching
                float lExpected = 10f * z.Geometry.fA_NGF * Hours / 1000f;
                Assert.Equal(lExpected, LightingFinalEnergy(z), 1f);
                Assert.Equal(lExpected, z.NetEnergy.Q_l_b.fValue, 1f);
                Assert.Equal(2f * lExpected, LightingFinalEnergy(l20.GetZone(z.strObjectID)), 1f);
            }
            Assert.Equal(l10.NetEnergy.Q_l_b.fValue * 2f, l20.NetEnergy.Q_l_b.fValue, 1f);
        }

        [Fact]
        public void TheGEGReferenceBuildingOfALitOfficeGetsItsReferenceLighting()
        {
            var lKernel = new KernelGEG20();
            DIN18599Building lBuilding = LitOffice(lKernel.NewBuilding(), "lighting power=10");
            lKernel.DistributeConstructionElementsFromBuildingToZones(lBuilding);

            DIN18599Building lReference = lKernel.CalculateForGEG20(lBuilding);

            Assert.NotNull(lReference);
            foreach (P0Zone z in lBuilding.Zones.Values)
            {
                // the building keeps its own lighting, net and final energy alike
                float lOwn = 10f * z.Geometry.fA_NGF * Hours / 1000f;
                Assert.Equal(lOwn, LightingFinalEnergy(z), 1f);
                Assert.Equal(lOwn, z.NetEnergy.Q_l_b.fValue, 1f);

                // the reference zone's domain has the reference lighting of the tabular method,
                // whose specific power it calculates from the profile's 500 lx
                P0Zone lRefZone = lReference.GetZone(z.strObjectID);
                P4LightingDomain lDomain = lRefZone.LightingDomains.Values.Single();
                Assert.Equal("id_AL_Ref", lDomain.ArtificialLighting.strObjectID);
                Assert.InRange(lDomain.fp, 5f, 50f);
                Assert.NotEqual(10f, lDomain.fp);
                Assert.Equal(lDomain.fp * z.Geometry.fA_NGF * Hours / 1000f, LightingFinalEnergy(lRefZone), 1f);
            }
        }
    }
}
