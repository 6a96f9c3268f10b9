/*
 * Heating circuit whose emitters are supply-air components created already parented to it.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6HeatAirCircuit : P58Circuit
    {
        public P6HeatAirCircuit()
        {
            // Runs after the base constructor, replacing whatever operating data the base set.
            OperatingData = new P5OperatingData();
        }

        public P6HeatAirEmissionComponent NewEmissionHeatAir(string pValue1, string pValue2)
        {
            // The parent ID is copied now; renaming the circuit later leaves this emitter's
            // strParentID unchanged.
            P6HeatAirEmissionComponent theNew = new P6HeatAirEmissionComponent { strObjectID = pValue1, strName = pValue2, strParentID = strObjectID, fContribution = 1f };
            Emissions.Add(theNew);
            return theNew;
        }

    }
}
