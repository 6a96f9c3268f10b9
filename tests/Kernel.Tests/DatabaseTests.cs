using System.IO;
using BeldeRen;
using DIN18599DataModel.DIN18599IO;
using DIN18599DataModel.DIN18599MethodParameters;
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
        [MemberData(nameof(Editions))]
        public void EachResourceFillsEveryTable(string pResource, string pEdition, float pf_p_Electricity)
        {
            DataTablesAndStructures data = Load(Resource(pResource)).theMethodParameters.CurrentlySelectedDataTablesAndStructures;

            foreach (System.Reflection.FieldInfo field in typeof(DataTablesAndStructures).GetFields())
            {
                Assert.True(field.GetValue(data) != null, pEdition + ": " + field.Name);
            }
        }
    }
}
