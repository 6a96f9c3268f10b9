/*
 * Holds the parameters of one construction element for the heating and cooling balance: three
 * flags and float values such as areas, U-values and factors. Every member is an auto-property, so
 * a new instance starts with false and 0 until set.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ResultsParameterConstructionElement
    {
        public bool bConsiderThisCEForFurtherIterations { get; set; }
        public bool bHasSolarGains { get; set; }
        public bool bPassThroughForReferenceBuilding { get; set; }
        public float fA_net { get; set; }
        public float fA_tot { get; set; }
        public float fAlpha { get; set; }
        public float fDeltaU_wb { get; set; }
        public float fF_F { get; set; }
        public float fF_w { get; set; }
        public float fFx { get; set; }
        public float fR_e { get; set; }
        public float fR_se { get; set; }
        public float fU { get; set; }
        public float fU_Max { get; set; }
        public float fU_Ref { get; set; }
        public float fepsilon { get; set; }
        public float fg_TI { get; set; }
    }
}
