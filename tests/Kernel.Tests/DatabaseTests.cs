using System.IO;
using BeldeRen;
using DIN18599DataModel.DIN18599IO;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599MethodParameters;
using DIN18599DataModel.P10BoundaryConditions;
using Xunit;

namespace Kernel.Tests
{
    /// <summary>
    /// The kernels' parameter databases: each embedded resource is read the way its kernel's
    /// constructor reads it, and the method parameters of 004 look their values up in it.
    /// </summary>
    public class DatabaseTests
    {
        private static AdditionalInterfaces Load(byte[] pResource)
        {
            var interfaces = new AdditionalInterfaces();
            interfaces.theEvents = new EventHandling();
            interfaces.theIIO = new IO(interfaces);
            interfaces.theMethodParameters = new MethodParameters(interfaces);
            using (Stream stream = new MemoryStream(pResource))
            {
                interfaces.theMethodParameters.SetDataBaseobject(interfaces.theIIO.ReadObjectFromStream(stream, true) as DataTablesAndStructures);
            }
            return interfaces;
        }

        public static TheoryData<string, string, float> Editions => new TheoryData<string, string, float>
        {
            { "DataBase2007", "DIN V 18599:2007", 2.7f },
            { "DataBase2011", "DIN V 18599:2011 (EnEV 2013/2016)", 2.4f },
            { "2018", "DIN V 18599:2018", 1.8f },
            { "_2003", "GEG 2020 (DIN V 18599:2018)", 1.8f },
            { "GEG23ParameterDateBase", "GEG 2023 (DIN V 18599:2018)", 1.8f },
        };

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

            Assert.Null(interfaces.theP10MethodParameters.GetStandardClimaticZone("c_Other"));
            Assert.Equal(12, climate.OutsideTemperatures.fValues.Length);
            // A collector facing south at 80° takes the vertical south row; a horizontal surface has no orientation.
            Assert.Equal(climate.GetRadiation((short)1, 4), climate.GetRadiation(0f, 80f));
            Assert.Equal(climate.GetRadiation((short)0, 0), climate.GetRadiation((short)8, 0));
            Assert.True(climate.GetRadiation((short)1, 4)[0] > climate.GetRadiation((short)8, 4)[0]);
        }

        [Fact]
        public void ShadingFactorsAreInterpolatedBetweenTheTabulatedAngles()
        {
            AdditionalInterfaces interfaces = Load(BeldeRen.Properties.Resources.DataBase2007);
            float fSummer = 0f, fWinter = 0f;

            interfaces.theP2MethodParameters.Get_fF_h(15f, (short)4, (short)1, ref fSummer, ref fWinter);
            Assert.Equal(0.91f, fSummer, 3);

            interfaces.theP2MethodParameters.Get_fF_h(15f, (short)0, (short)1, ref fSummer, ref fWinter);
            Assert.Equal(1f, fSummer);
            Assert.Equal(1f, fWinter);
        }

        [Fact]
        public void DefaultAirConditioningConfigurationIsFoundByItsSystemID()
        {
            AdditionalInterfaces interfaces = Load(QuavoNix.Properties.Resources.DataBase2011);

            var configuration = interfaces.theP3MethodParameters.GetDefaultConfigurationByID("b", "u", "Unit", "v_0_1_2_3", false);
            Assert.Equal("v_0_1_2_3", configuration.strID);
            Assert.Equal(2, configuration.enumTypeHeatRecovery);
            Assert.Equal(3, configuration.enumHeatRecoveryRate);
            Assert.Equal(12, configuration.MonthlyCharacteristics.Length);

            // An upper bound outside the table is no error (the caller falls back to the lower bound).
            Assert.Null(interfaces.theP3MethodParameters.GetDefaultConfigurationByID("b", "u", "Unit", "v_0_1_2_9", true));
            Assert.Equal(0, interfaces.theEvents.sNumErrors);
            Assert.Null(interfaces.theP3MethodParameters.GetDefaultConfigurationByID("b", "u", "Unit", "v_0_1_2_9", false));
            Assert.Equal(1, interfaces.theEvents.sNumErrors);
        }
    }
}
