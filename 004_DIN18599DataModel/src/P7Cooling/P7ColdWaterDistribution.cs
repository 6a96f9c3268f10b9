/*
 * A cold-water distribution that can create its own pumps: NewPump builds a pump component, adds
 * it to the inherited Pumps list and returns it.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ColdWaterDistribution : P7DistributionWithPump
    {
        public P7CircuitPumpComponent NewPump(string pValue1, string pValue2)
        {
            // The pump copies this distribution's circuit type when it is created, so a later
            // change to enCircuitType does not reach pumps already made.
            P7CircuitPumpComponent theNew = new P7CircuitPumpComponent { strObjectID = pValue1, strName = pValue2, enCircuitType = enCircuitType };
            Pumps.Add(theNew);
            return theNew;
        }

        public bool bDistributionInMashine { get; set; }
        public float feta_c_d { get; set; }
    }
}
