/*
 * Extends P3ACDomain with mechanical-ventilation data for a non-residential zone: part-load volume
 * flows, a results object, a hygiene flag, a VolumeFlow setting, the supply-air share and three
 * design values.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P3AirConditioning;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class MechanicalVentilationForNonResZone : DIN18599DataModel.P3AirConditioning.P3ACDomain
    {
        public IBPArrayList<P3PartLoadVolumeFlow> PartLoadCases { get; set; } = new IBPArrayList<P3PartLoadVolumeFlow>();
        /// <summary>
        /// This property starts null, whereas PartLoadCases starts as an empty list. A caller must
        /// assign it before its members are read.
        /// </summary>
        public P3ResultsParameterMechanicalVentilationNonResidential ResultsParameterMechanicalVentilation { get; set; }
        public bool bHygenicRequiredAirVolumeFlowFullyProvidedByMechanicalVentilation { get; set; }
        public VolumeFlow enVolumeFlowReq { get; set; }
        public float fShareOfSupplyAirByMechanicalVentilationSystem { get; set; }
        public float fVdot_ac_ABL_Design { get; set; }
        public float fVdot_ac_ZUL_Design { get; set; }
        public float fn_mech_ZUL_design { get; set; }
    }
}
