using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatEmissionWaterPanel
    {
        public bool bCertifiedProduct { get; set; }
        public object enumConstructionSystem { get; set; }
        public object enumControlType { get; set; }
        public object enumInsulationLevel { get; set; }
        public object enumMediumType { get; set; }
        public int enumSingleRoomControl { get; set; }
        public float feta_B { get; set; }
        public float feta_C { get; set; }
        public float feta_L { get; set; }
        public float feta_h_ce { get; set; }
    }
}
