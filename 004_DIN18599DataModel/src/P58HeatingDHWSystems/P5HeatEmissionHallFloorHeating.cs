using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatEmissionHallFloorHeating : P5EmissionData
    {
        public short enumFloorHeatingCoverType { get; set; }
        public short enumFloorHeatingInsulationLevel { get; set; }
        public float fTheta_L { get; set; }
        public float feta_B { get; set; }
        public float feta_C { get; set; }
    }
}
