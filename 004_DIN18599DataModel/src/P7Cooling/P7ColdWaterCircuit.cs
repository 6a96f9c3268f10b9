using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ColdWaterCircuit : P7Circuit
    {
        /// <summary>
        /// A cold-water circuit of static cooling; its distributions take its circuit type.
        /// </summary>
        public P7ColdWaterCircuit()
        {
            enCircuitType = DIN18599DataModel.DIN18599Enumerations.P0Enums.CircuitType.CoolingColdWaterSupplyAndReturn;
        }
    }
}
