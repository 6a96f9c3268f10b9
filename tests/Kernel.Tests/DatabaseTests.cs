/*
 * Tests the kernels' parameter databases by loading each embedded resource into a fresh set of
 * interfaces through Load, then checking what the method parameters look up in it. The checks
 * cover the edition name and electricity factor, filled tables, climate data, shading factors,
 * default air-conditioning configurations, standard user profiles and temperature correction
 * factors. Theories run over the five resources that Resource maps, and the last test runs a whole
 * calculation of the sample building. Each test loads its own copy, so error counts do not carry
 * over between tests.
 */
using System;
using System.IO;
using System.Linq;
using BeldeRen;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599IO;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599MethodParameters;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P10BoundaryConditions;
using DIN18599DataModel.P58HeatingDHWSystems;
using Example;
using Xunit;

namespace Kernel.Tests
{
    /// <summary>
    /// The kernels' parameter databases: each embedded resource is read the way its kernel's
    /// constructor reads it, and the method parameters of 004 look their values up in it.
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// Event handling is created first because IO and MethodParameters both receive the
        /// interfaces object. The bytes are deserialized through IO and cast with as, so a resource
        /// that does not hold DataTablesAndStructures passes null to SetDataBaseobject.
        /// </summary>
        private static AdditionalInterfaces Load(byte[] pResource)
        {
            var interfaces = new AdditionalInterfaces();
            interfaces.theEvents = new EventHandling();
            interfaces.theIIO = new IO(interfaces);
            interfaces.theMethodParameters = new MethodParameters(interfaces);
            // The stream is disposed once the object is read; the tables stay on the method
            // parameters.
            using (Stream stream = new MemoryStream(pResource))
            {
                interfaces.theMethodParameters.SetDataBaseobject(interfaces.theIIO.ReadObjectFromStream(stream, true) as DataTablesAndStructures);
            }
            return interfaces;
        }

        /// <summary>
        /// Each row gives the key for Resource, the strDatabaseID the resource must report and the
        /// primary-energy factor of its electricity source, e.g. 2.4 for the 2011 database.
        /// </summary>
        public static TheoryData<string, string, float> Editions => new TheoryData<string, string, float>
        {
            { "DataBase2007", "DIN V 18599:2007", 2.7f },
            { "DataBase2011", "DIN V 18599:2011 (EnEV 2013/2016)", 2.4f },
            { "2018", "DIN V 18599:2018", 1.8f },
            { "_2003", "GEG 2020 (DIN V 18599:2018)", 1.8f },
            { "GEG23ParameterDateBase", "GEG 2023 (DIN V 18599:2018)", 1.8f },
        };

        /// <summary>
        /// Any key not matched by the first four cases, including GEG23ParameterDateBase itself,
        /// returns the GEG 2023 resource.
        /// </summary>
        private static byte[] Resource(string pName)
        {
            switch (pName)
            {
                case "DataBase2007": return BeldeRen.Properties.Resources.DataBase2007;
                case "DataBase2011": return QuavoNix.Properties.Resources.DataBase2011;
                case "2018": return SyraTia.Properties.Resources.method_parameters_DIN_18599_4_2018__2018;
                case "_2003": return SyraTia.Properties.Resources._2003;
                default: return SyraTia.Properties.Resources.GEG23ParameterDateBase;
            }
        }

        [Theory]
        [MemberData(nameof(Editions))]
        public void EachResourceNamesItsEditionAndHoldsItsElectricityFactor(string pResource, string pEdition, float pf_p_Electricity)
        {
            AdditionalInterfaces interfaces = Load(Resource(pResource));

            Assert.Equal(pEdition, interfaces.theMethodParameters.CurrentlySelectedDataTablesAndStructures.strDatabaseID);
            Assert.Equal(pf_p_Electricity, interfaces.theP1MethodParameters.GetEnergySource("id_Electrical").ff_p);
        }

        [Theory]
        [InlineData("DataBase2007")]
        [InlineData("DataBase2011")]
        [InlineData("2018")]
        [InlineData("_2003")]
        [InlineData("GEG23ParameterDateBase")]
        public void EachResourceFillsEveryTable(string pResource)
        {
            DataTablesAndStructures data = Load(Resource(pResource)).theMethodParameters.CurrentlySelectedDataTablesAndStructures;

            // Reflection walks every public field of the type; a null in any one fails with the
            // resource and field name in the message.
            foreach (System.Reflection.FieldInfo field in typeof(DataTablesAndStructures).GetFields())
            {
                Assert.True(field.GetValue(data) != null, pResource + ": " + field.Name);
            }
        }
    
        [Fact]
        public void ReferenceClimateIsLookedUpByIDAndItsRadiationByOrientationAndIncline()
        {
            AdditionalInterfaces interfaces = Load(SyraTia.Properties.Resources.method_parameters_DIN_18599_4_2018__2018);

            P10ClimaticZone climate = interfaces.theP10MethodParameters.GetStandardClimaticZone("c_RefClimate_Dtl");

            // An ID not in the table returns null rather than throwing.
            Assert.Null(interfaces.theP10MethodParameters.GetStandardClimaticZone("c_Other"));
            Assert.Equal(12, climate.OutsideTemperatures.fValues.Length);
            // A collector facing south at 80° takes the vertical south row; a horizontal surface has no orientation.
            Assert.Equal(climate.GetRadiation((short)1, 4), climate.GetRadiation(0f, 80f));
            Assert.Equal(climate.GetRadiation((short)0, 0), climate.GetRadiation((short)8, 0));
            // Element 0 of the orientation-1 row must exceed that of the orientation-8 row at the
            // same incline code.
            Assert.True(climate.GetRadiation((short)1, 4)[0] > climate.GetRadiation((short)8, 4)[0]);
        }

        [Fact]
        public void ShadingFactorsAreInterpolatedBetweenTheTabulatedAngles()
        {
            AdditionalInterfaces interfaces = Load(BeldeRen.Properties.Resources.DataBase2007);
            float fSummer = 0f, fWinter = 0f;

            // Angle 15 with codes 4 and 1 writes both factors through the ref arguments. The
            // summer factor must match 0.91 to three decimals, a value lying between tabulated
            // angles.
            interfaces.theP2MethodParameters.Get_fF_h(15f, (short)4, (short)1, ref fSummer, ref fWinter);
            Assert.Equal(0.91f, fSummer, 3);

            // The second call overwrites both ref values; code 0 instead of 4 gives 1 for summer
            // and winter alike.
            interfaces.theP2MethodParameters.Get_fF_h(15f, (short)0, (short)1, ref fSummer, ref fWinter);
            Assert.Equal(1f, fSummer);
            Assert.Equal(1f, fWinter);
        }

        [Fact]
        public void DefaultAirConditioningConfigurationIsFoundByItsSystemID()
        {
            AdditionalInterfaces interfaces = Load(QuavoNix.Properties.Resources.DataBase2011);

            // The returned configuration carries the requested ID, heat-recovery codes 2 and 3 and
            // twelve monthly characteristics.
            var configuration = interfaces.theP3MethodParameters.GetDefaultConfigurationByID("b", "u", "Unit", "v_0_1_2_3", false);
            Assert.Equal("v_0_1_2_3", configuration.strID);
            Assert.Equal(2, configuration.enumTypeHeatRecovery);
            Assert.Equal(3, configuration.enumHeatRecoveryRate);
            Assert.Equal(12, configuration.MonthlyCharacteristics.Length);

            // An upper bound outside the table is no error (the caller falls back to the lower bound).
            Assert.Null(interfaces.theP3MethodParameters.GetDefaultConfigurationByID("b", "u", "Unit", "v_0_1_2_9", true));
            // With the last argument true, a missing ID returns null without raising an error, so
            // the freshly loaded count is still zero.
            Assert.Equal(0, interfaces.theEvents.sNumErrors);
            Assert.Null(interfaces.theP3MethodParameters.GetDefaultConfigurationByID("b", "u", "Unit", "v_0_1_2_9", false));
            // The same missing ID with the flag false also returns null but counts one error.
            Assert.Equal(1, interfaces.theEvents.sNumErrors);
        }

        [Theory]
        [InlineData("DataBase2007")]
        [InlineData("DataBase2011")]
        [InlineData("2018")]
        [InlineData("_2003")]
        [InlineData("GEG23ParameterDateBase")]
        public void StandardUserProfilesAreLookedUpByIDAsWriteProtectedCopies(string pResource)
        {
            P10MethodParameters parameters = Load(Resource(pResource)).theP10MethodParameters;

            P10UserProfile residential = parameters.GetStandardUserProfile("w01_ResidentialBuilding_EFH");
            Assert.True(residential.bIsStandardProfile);
            Assert.False(residential.bIsNonResidential);
            Assert.Equal(45f, residential.fq_I_p);
            Assert.Equal(12f, residential.fq_w_b);
            // A standard profile takes no changes, and each lookup is a copy of its own.
            residential.fq_I_p = 10f;
            Assert.Equal(45f, residential.fq_I_p);
            Assert.NotSame(residential, parameters.GetStandardUserProfile("w01_ResidentialBuilding_EFH"));

            P10UserProfile office = parameters.GetStandardUserProfile(new P10StandardUserProfileIDs().u01_Single_Office);
            Assert.True(office.bIsNonResidential);
            Assert.Equal(500f, office.fE_m);
            Assert.Null(parameters.GetStandardUserProfile("u99_Unknown"));

            // Every standard ID the code names is held (the old ID of the hall for fine work is
            // replaced before the lookup), so the references of a building can be brought to them.
            foreach (string id in typeof(UserProfileName).GetFields().Select(f => (string)f.GetValue(null)).Append("w02_ResidentialBuilding_MFH"))
            {
                if (id != "u22_2_CommercialAndIndustrialHall_FineWork")
                {
                    // The ?. with == true turns a missing profile into a failed assertion naming
                    // the resource and ID, not a null reference exception.
                    Assert.True(parameters.GetStandardUserProfile(id)?.bIsStandardProfile == true, pResource + ": " + id);
                }
            }
        }

        /// <summary>
        /// Each row gives the element type, dimension B, U-value and expected Fx. For a floor on
        /// ground, B 4 with U 0.35 gives 0.6, and B 12 with U 2 gives 0.25.
        /// </summary>
        [Theory]
        [InlineData(P2Enums.ConstructionElementType.OuterWall, 4f, 0.28f, 1f)]
        [InlineData(P2Enums.ConstructionElementType.TopFloorCeiling, 4f, 0.2f, 0.8f)]
        [InlineData(P2Enums.ConstructionElementType.FloorOnGround, 4f, 0.35f, 0.6f)]
        [InlineData(P2Enums.ConstructionElementType.FloorOnGround, 12f, 2f, 0.25f)]
        [InlineData(P2Enums.ConstructionElementType.BasementCeilingToUnheatedBasement, 7f, 0.35f, 0.65f)]
        public void TemperatureCorrectionFactorsByElementTypeDimensionAndResistance(P2Enums.ConstructionElementType pType, float pB, float pU, float pFx)
        {
            AdditionalInterfaces interfaces = Load(QuavoNix.Properties.Resources.DataBase2011);

            // The first two arguments are null, the zone ID is Z1, and the float result is
            // compared exactly.
            Assert.Equal(pFx, interfaces.theP2MethodParameters.GetFx(null, null, (short)pType, pB, pU, "Z1"));
        }

        [Fact]
        public void SampleWithTheStandardResidentialProfileLosesAFewPerCentInTheCondensingBoiler()
        {
            var kernel = new KernelNavigator();
            var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "sample.building"))
                .Select(l => l.Replace("profile=Residential_EFH", "profile=w01_ResidentialBuilding_EFH"));
            DIN18599Building building = new BuildingBuilder(BuildingFile.Parse(lines), kernel.NewBuilding()).Build();
            // Construction elements go to the zones and ground heat transfer is computed before
            // the calculation starts, in the order the other tests use.
            kernel.DistributeConstructionElementsFromBuildingToZones(building);
            kernel.CalculateHeatTransferToGroundDIN13370(building);

            Assert.True(kernel.StartCalculationAccordingDINV18599(building) >= 0);

            foreach (P0Zone zone in building.Zones.Values)
            {
                Assert.True(zone.BoundaryCondition.UserProfile.bIsStandardProfile);
            }
            // Heat the boiler gives to the distribution against its losses (on the gross calorific
            // value): a condensing boiler of the sample's temperatures loses some 5 to 12 per cent.
            P58ResultsEnergy heating = building.UnitHeating.Values.Cast<P5HeatGenerationUnit>().Single().ResultsEnergy.Annual.fQ_h;
            // outgoing adds the demand and the emission, distribution and storage losses. With
            // outgoing at 10,000 kWh and a generation loss of 800 kWh, the ratio 0.08 lies inside
            // 0.05 to 0.12.
            float outgoing = heating.b + heating.ce + heating.d + heating.s;
            Assert.InRange(heating.g / outgoing, 0.05f, 0.12f);
        }
    }
}
