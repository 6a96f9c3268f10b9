/*
 * Product data of a district heating station: insulation level and station type codes plus three
 * station figures, on top of the shared nominal output and age.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorDistrict : P58HeatGenerator
    {
        public short enumInsulationLevel { get; set; }
        public short enumStationType { get; set; }
        public float fB_DS { get; set; }
        public float fD_DS { get; set; }
        public float ftheta_prim_DS { get; set; }
    }
}
