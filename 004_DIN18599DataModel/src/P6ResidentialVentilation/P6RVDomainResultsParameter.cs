/*
 * Results for one ventilation domain; P6RVDomain holds it without an initializer, so it is null
 * there until set, while its LinkedRVUnit starts as a new object.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6RVDomainResultsParameter
    {
        public LinkedRVUnit LinkedRVUnit { get; set; } = new LinkedRVUnit();
        public bool bOperatedOnlyInHeatingPeriod { get; set; }
        public float fn_mech_ABL { get; set; }
        public float fn_mech_ZUL { get; set; }
    }
}
