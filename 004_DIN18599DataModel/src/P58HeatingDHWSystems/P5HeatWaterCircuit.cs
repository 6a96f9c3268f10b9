/*
 * Builds and holds the parts of a heating-water circuit. Each factory method creates a component
 * from a caller-given ID and name, presets the fields that tie it to this circuit, appends it to
 * the circuit's list and returns it so the caller can finish it.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatWaterCircuit : P5Circuit
    {
        /// <summary>
        /// The type is fixed to HEATING. No check is made for an ID already in Distributions, so
        /// two calls with one ID add two entries.
        /// </summary>
        public P5HeatDistribution NewDistribution(string pValue1, string pValue2)
        {
            P5HeatDistribution theNew = new P5HeatDistribution { strObjectID = pValue1, strName = pValue2 };
            theNew.enTypeOfDistribution = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW.HEATING;
            Distributions.Add(theNew);
            return theNew;
        }

        /// <summary>
        /// strParentID is copied from the circuit's strObjectID when the emitter is made, so
        /// renaming the circuit afterwards leaves existing emitters on the old ID.
        /// </summary>
        public P5HeatEmissionComponent NewEmissionHeatWater(string pValue1, string pValue2)
        {
            // An emitter of the circuit; its zone is linked with LinkZone, its type by strEmissionID.
            P5HeatEmissionComponent theNew = new P5HeatEmissionComponent { strObjectID = pValue1, strName = pValue2, strParentID = strObjectID, fContribution = 1f };
            Emissions.Add(theNew);
            return theNew;
        }

        public bool bAdoptGeometry { get; set; }
        public bool bLowerTemperatureLevel { get; set; }
        public float ftheta_RA { get; set; }
    }
}
