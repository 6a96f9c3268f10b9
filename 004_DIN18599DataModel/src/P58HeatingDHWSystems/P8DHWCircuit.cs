/*
 * A DHW circuit that installs P8OperatingData as its operating data on construction and creates
 * draw-off emitters tied to itself.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8DHWCircuit : P58Circuit
    {
        public P8DHWCircuit()
        {
            OperatingData = new P8OperatingData();
        }

        public P8DHWEmissionComponent NewEmissionDHW(string pValue1, string pValue2)
        {
            // The parent ID is copied from the circuit's ID at creation, and the contribution
            // starts at 1.
            P8DHWEmissionComponent theNew = new P8DHWEmissionComponent { strObjectID = pValue1, strName = pValue2, strParentID = strObjectID, fContribution = 1f };
            Emissions.Add(theNew);
            return theNew;
        }

    }
}
