using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6RVDomain : P0BaseClass
    {
        public P6RVDomain()
        {
        }

        /// <summary>
        /// A domain with its ID, by which emitters name it (strLinkedRVDomain), and its name.
        /// </summary>
        public P6RVDomain(string pID, string pName) : base(pID, pName)
        {
        }

        public P6RVDomainResultsParameter ResultsParameterRVDomain { get; set; }
        public P6Enums.RVSystem enRVSystem { get; set; }
        public float fn_mech_ABL_design { get; set; }
        public float fn_mech_ZUL_design { get; set; }
    }
}
