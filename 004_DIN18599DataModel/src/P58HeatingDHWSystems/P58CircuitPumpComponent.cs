/*
 * One placed pump of a distribution. It points to a pump type through both Pump and strPumpID, and
 * carries the pump's pressure losses, flow ratios, power values and factors. Its b-prefixed flags
 * mark which inputs take standard values or which operating features apply, and results go into
 * its own ResultsEnergy.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58CircuitPumpComponent : P0BaseClass
    {
        public P0Geometry Geometry { get; set; } = new P0Geometry();
        /// <summary>
        /// Null until assigned. strPumpID is separate, and nothing here keeps the two in step.
        /// </summary>
        public P58CircuitPump Pump { get; set; }
        public P58ResultsEnergy ResultsEnergy { get; set; } = new P58ResultsEnergy();
        public bool bAdoptGeometry { get; set; }
        public bool bHydraulicBalance { get; set; }
        public bool bIntermittendOperation { get; set; }
        public bool bL_max_Standard { get; set; }
        public bool bOverflowValve { get; set; }
        public bool bWaterContentLess150mL { get; set; }
        public bool bdeltap_App_Standard { get; set; }
        public bool bdeltap_WE_Standard { get; set; }
        public bool bf_P_A_Standard { get; set; }
        public short enumPumpControl { get; set; }
        public float fC1 { get; set; }
        public float fC2 { get; set; }
        public float fL_max { get; set; }
        public float fMassFlowRateRatio { get; set; }
        public float fP_Pump { get; set; }
        public float fP_hydr { get; set; }
        public float fRatioVdot_Z { get; set; }
        public float fVdot_A { get; set; }
        /// <summary>
        /// Created as a fixed array of 12 entries. The setter can replace it with an array of any
        /// length, so readers should not assume 12 after an assignment.
        /// </summary>
        public float[] fW_Z_d_hydr { get; set; } = new float[12];
        public float fdeltap { get; set; }
        public float fdeltap_App { get; set; }
        public float fdeltap_FBH { get; set; }
        public float fdeltap_RVTH { get; set; }
        public float fdeltap_WE { get; set; }
        /// <summary>
        /// Follows the same rule as fW_Z_d_hydr: it starts with 12 entries, but the setter can
        /// replace it with an array of another length.
        /// </summary>
        public float[] fe_Z_d_aux { get; set; } = new float[12];
        public float ff_Abgl { get; set; }
        public float ff_P_A { get; set; }
        public float ff_Sch { get; set; }
        public float ff_e { get; set; }
        public float fl_d { get; set; }
        public string strPumpID { get; set; }
    }
}
