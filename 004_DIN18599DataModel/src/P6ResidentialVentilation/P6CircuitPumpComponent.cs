/*
 * Adds fan inputs to the inherited pump component: a short fan-type code, sNumFans, fP_Vent and
 * two flags, which nothing here keeps consistent with each other.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6CircuitPumpComponent : P58CircuitPumpComponent
    {
        public bool bCalculateAuxiliaryEnergyFans { get; set; }
        public bool bP_Vent_Standard { get; set; }
        public short enumFanType { get; set; }
        public float fP_Vent { get; set; }
        public short sNumFans { get; set; }
    }
}
