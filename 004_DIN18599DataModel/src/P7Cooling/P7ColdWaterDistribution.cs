using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ColdWaterDistribution : P7Distribution
    {
        public P7CircuitPumpComponent NewPump(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public bool bDistributionInMashine { get; set; }
        public float feta_c_d { get; set; }
    }
}
