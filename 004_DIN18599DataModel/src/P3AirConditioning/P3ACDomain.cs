/*
 * Describes a domain's air-conditioning setup with two flags, an AirConditioning enum value and a
 * short for mechanical ventilation in the zone. It has no logic.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P3AirConditioning
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P3ACDomain
    {
        public bool bCoolingDemandIsCompleteMetByIncreaseOfAirVolumeFlow { get; set; }
        public bool bHasHumidification { get; set; }
        public DIN18599DataModel.DIN18599Enumerations.P2Enums.AirConditioning enAirConditioning { get; set; }
        public short enMechanicalVentilationInZone { get; set; }
    }
}
