/*
 * Adds auxiliary inputs to the emission data: fP_C, fP_P and fP_V, each with a _Standard flag, two
 * monthly arrays, one float and four counts. The air, electric, panel and radiator classes derive
 * from it.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatEmissionAuxiliary : P5EmissionData
    {
        public bool bP_C_Standard { get; set; }
        public bool bP_P_Standard { get; set; }
        public bool bP_V_Standard { get; set; }
        public short enumActuatorType { get; set; }
        public short enumFanSystemType { get; set; }
        public float fP_C { get; set; }
        public float fP_P { get; set; }
        public float fP_V { get; set; }
        /// <summary>
        /// fQ_C and fQ_VP hold twelve entries each and are allocated zero-filled with the object.
        /// </summary>
        public float[] fQ_C { get; set; } = new float[12];
        public float[] fQ_VP { get; set; } = new float[12];
        public float fQdot_LH { get; set; }
        public short sNumControls { get; set; }
        public short sNumFans { get; set; }
        public short sNumPumps { get; set; }
        public short sNumUnits { get; set; }
    }
}
