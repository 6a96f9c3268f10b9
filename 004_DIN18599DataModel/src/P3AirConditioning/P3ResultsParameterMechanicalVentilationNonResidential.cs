/*
 * Carries a non-residential zone's mechanical ventilation settings as flags and a heat recovery
 * rate, plus LinkedUnit. Unlike the nested objects elsewhere, LinkedUnit is not created on
 * construction, so it stays null until a caller assigns a unit.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P7Cooling;

namespace DIN18599DataModel.P3AirConditioning
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P3ResultsParameterMechanicalVentilationNonResidential
    {
        public P7ACSystemUnit LinkedUnit { get; set; }
        public bool bHasExhaustAir { get; set; }
        public bool bHasSupplyAir { get; set; }
        public bool bHumidificationWithoutTolerance { get; set; }
        public bool bIsKVS { get; set; }
        public bool bIsKVSWithIncreasedVolumeFlowToMeetCoolingDemand { get; set; }
        public bool bIsVVS_TimeOrUsageControlled { get; set; }
        public bool bIsVVS_VVS_ForEntireCooling { get; set; }
        public bool bWithCooling { get; set; }
        public bool bWithHeating { get; set; }
        public bool bWithHumidification { get; set; }
        public bool bWithHeatRecovery { get; set; }
        public float fHeatRecoveryRate { get; set; }
    }
}
