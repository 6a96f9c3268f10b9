using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatEmissionElectric
    {
        public short enumControlType { get; set; }
        public short enumElectricType { get; set; }
        public short enumPositionCircuit { get; set; }
        public float feta_h_ce { get; set; }
        public float ff_hydr { get; set; }
    }
}
