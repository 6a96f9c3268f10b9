/*
 * Collects a zone's maximum-cooling-power results: the ventilation heat transfer coefficient, two
 * P2NetEnergyMaximumCoolingPowerCase objects named for July and September, and float results. The
 * nested objects are created on construction. No method here derives fQdot_c_max from the two
 * cases.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ResultsMaximumCoolingPower
    {
        public P2HeatTransferCoefficientVentilation H_V { get; set; } = new P2HeatTransferCoefficientVentilation();
        public P2NetEnergyMaximumCoolingPowerCase Qdot_c_max_july { get; set; } = new P2NetEnergyMaximumCoolingPowerCase();
        public P2NetEnergyMaximumCoolingPowerCase Qdot_c_max_sept { get; set; } = new P2NetEnergyMaximumCoolingPowerCase();
        public float fQdot_c_max { get; set; }
        public float fQdot_c_max_res { get; set; }
        public float ftau { get; set; }
        public float ftheta_i_c_max_d { get; set; }
    }
}
