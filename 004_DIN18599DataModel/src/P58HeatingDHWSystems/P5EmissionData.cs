/*
 * Extends P58Emission with an intermittence flag, a control type code and six floats. The air,
 * hall, panel, radiator, electric and TABS emission classes all derive from it, so a member added
 * here reaches each of them.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5EmissionData : P58Emission
    {
        public bool bIntermittent { get; set; }
        public short enumControlType { get; set; }
        public float fDeltaTheta_ctr_design { get; set; }
        public float fRoomHeight { get; set; }
        public float feta_h_ce { get; set; }
        public float ff_Radiant { get; set; }
        public float ff_hydr { get; set; }
        public float ff_int { get; set; }
    }
}
