/*
 * Holds the inputs of an absorption chiller as a cold generator component: a refrigerant code and
 * two floats, one of them a design value.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ColdGeneratorComponentAbsorptionChiller : P7ColdGeneratorComponent
    {
        public short enumRefrigerantMedium { get; set; }
        public float fp_el_C_therm { get; set; }
        public float fp_el_C_therm_design { get; set; }
    }
}
