/*
 * Placement of a pump in a cooling circuit: the pump data it uses, hydraulic and control flags,
 * scalars, and twelve-entry arrays that the calculation fills.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7CircuitPumpComponent : P0BaseClass
    {
        public P0Geometry Geometry { get; set; } = new P0Geometry();
        /// <summary>
        /// No initializer, so null until set; strPumpID is a separate string, and nothing here
        /// keeps it matching Pump.strObjectID.
        /// </summary>
        public P7CircuitPump Pump { get; set; }
        public bool bElectronicAdaption { get; set; }
        public bool bExistingBuilding { get; set; }
        public bool bHydraulicBalance { get; set; }
        public bool bHydraulicDecoupling { get; set; }
        public bool bL_max_Standard { get; set; }
        public bool bOverflowValve { get; set; }
        public bool bPumpControled { get; set; }
        /// <summary>
        /// Set independently of the owning circuit's enCircuitType; NewPrimaryCircuitPump in
        /// P7ColdGenerationUnit does not assign it, so it stays at the enum's zero value there.
        /// </summary>
        public P0Enums.CircuitType enCircuitType { get; set; }
        public short enumCalculationModePump { get; set; }
        public int enumOperationModePumps { get; set; }
        public float fC_P1 { get; set; }
        public float fC_P2 { get; set; }
        public float fL { get; set; }
        public float fL_max { get; set; }
        public float fP_Pump { get; set; }
        public float fP_d_hydr { get; set; }
        /// <summary>
        /// The twelve-entry arrays start as zeros and are not touched by
        /// P7ColdGenerationUnit.Reset, which clears only its own auxiliary arrays.
        /// </summary>
        public float[] fQ_Z_d_aux { get; set; } = new float[12];
        public float fQdot_Z { get; set; }
        public float fRatioVdot_Z { get; set; }
        public float fVdot_Z { get; set; }
        public float[] fW_d_hydr { get; set; } = new float[12];
        public float fb { get; set; }
        public float[] fbeta_d { get; set; } = new float[12];
        public float fdeltap_Z { get; set; }
        public float fdeltatheta_Z_cl { get; set; }
        public float[] fe_d { get; set; } = new float[12];
        public float ff_Abgl { get; set; }
        public float ff_Adap { get; set; }
        public float ff_Nutz { get; set; }
        public float ff_e { get; set; }
        public float ff_z { get; set; }
        public float[] ft_d { get; set; } = new float[12];
        public string strPumpID { get; set; }
    }
}
