using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ColdWaterForACCircuit : P7Circuit
    {
        /// <summary>
        /// Declared new, not override, so a call made through a P7Circuit reference does not reach
        /// this typed version.
        /// </summary>
        public new P7ColdWaterForACDistribution NewDistribution(string pValue1, string pValue2)
        {
            // The distribution of cold water to the air-conditioning units.
            P7ColdWaterForACDistribution theNew = new P7ColdWaterForACDistribution { strObjectID = pValue1, strName = pValue2, enCircuitType = enCircuitType };
            Distributions.Add(theNew);
            return theNew;
        }
    }
}
