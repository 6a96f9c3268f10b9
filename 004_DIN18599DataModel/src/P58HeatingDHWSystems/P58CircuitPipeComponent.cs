/*
 * One placed pipe section of a distribution. It points to a pipe type through both Pipe and
 * strPipeID, and carries length, fU, water temperatures and decentral counts. Flags mark which
 * inputs take standard values, and its energy results go into its own ResultsEnergy.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58CircuitPipeComponent : P0BaseClass
    {
        /// <summary>
        /// Declared as P0AmbientTemperature but starts as a P0AmbientZone instance. Code that
        /// checks the runtime type sees that kind until another is assigned.
        /// </summary>
        public P0AmbientTemperature AmbientTemperature { get; set; } = new P0AmbientZone();
        public P0Geometry Geometry { get; set; } = new P0Geometry();
        /// <summary>
        /// Null until assigned. strPipeID is a separate value, and nothing here keeps the two in
        /// step.
        /// </summary>
        public P58CircuitPipe Pipe { get; set; }
        public P58ResultsEnergy ResultsEnergy { get; set; } = new P58ResultsEnergy();
        public bool bAdoptGeometry { get; set; }
        public bool bL_Standard { get; set; }
        public bool bL_StandardCalculate4107 { get; set; }
        public bool bSharedInstallation { get; set; }
        public bool bU_Standard { get; set; }
        public bool bn_decentral_Standard { get; set; }
        public short enumDHWDecentralType { get; set; }
        public short enumPipeType { get; set; }
        public short enumPositionType { get; set; }
        public float fL { get; set; }
        public float fU { get; set; }
        public float ftheta_w_m { get; set; }
        public float ftheta_w_m_circOff { get; set; }
        public float ftheta_w_m_circOn { get; set; }
        public short sn_decentral { get; set; }
        public string strPipeID { get; set; }
    }
}
