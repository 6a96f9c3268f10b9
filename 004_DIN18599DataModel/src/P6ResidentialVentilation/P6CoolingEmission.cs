/*
 * Extends the cooling emission with two short type codes and three floats; the codes are plain
 * shorts, so nothing here checks that a stored value is a defined option.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6CoolingEmission : DIN18599DataModel.P7Cooling.P7Emission
    {
        public short enumCoolingEmissionSystem { get; set; }
        public short enumCoolingEmissionType { get; set; }
        public float feta_rc_ce { get; set; }
        public float feta_rc_ce_sens { get; set; }
        public float ff_c_ce_w { get; set; }
    }
}
