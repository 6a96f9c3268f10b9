using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatWaterCircuit : P5Circuit
    {
        public P5HeatDistribution NewDistribution(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5HeatEmissionComponent NewEmissionHeatWater(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public bool bAdoptGeometry { get; set; }
        public bool bLowerTemperatureLevel { get; set; }
        public float ftheta_RA { get; set; }
    }
}
