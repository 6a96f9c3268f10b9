using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599Utilities;

namespace DIN18599DataModel.P2HeatingCooling
{
    /// <summary>
    /// Gathers all heating and cooling results of one zone under one object. These are transmission
    /// coefficients for each case, monthly mechanical ventilation coefficients for usage and
    /// non-usage days, annual net energy for cooling and heating, peak heating and cooling power,
    /// and the unconditioned-zone results for both cases. Every reference member is created on
    /// construction, so the tree can be navigated without null checks until a member is replaced.
    /// ComVisible with AutoDual exposes the public members through a generated COM interface.
    /// Adding, removing or reordering properties therefore changes that interface for COM callers.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ResultsZone
    {
        public P2HeatTransferCoefficientTransmission H_T_c { get; set; } = new P2HeatTransferCoefficientTransmission();
        public P2ResultsMaximumCoolingPower Qdot_c_max { get; set; } = new P2ResultsMaximumCoolingPower();
        public P2HeatTransferCoefficientTransmission H_T_h { get; set; } = new P2HeatTransferCoefficientTransmission();
        public P2HeatTransferCoefficientVentilationMechanical[] H_V_mech_nutz { get; set; } = Utilities.NewArray<P2HeatTransferCoefficientVentilationMechanical>(P0MonthlyValue.NoOfMonths);
        public P2HeatTransferCoefficientVentilationMechanical[] H_V_mech_we { get; set; } = Utilities.NewArray<P2HeatTransferCoefficientVentilationMechanical>(P0MonthlyValue.NoOfMonths);
        public P2NetEnergyAnnual Q_c_b_a { get; set; } = new P2NetEnergyAnnual();
        public P2NetEnergyAnnual Q_h_b_a { get; set; } = new P2NetEnergyAnnual();
        public P2NetEnergyMaximumHeatingPower Qdot_h_max { get; set; } = new P2NetEnergyMaximumHeatingPower();
        public P2ResultsUnconditionedZoneCaseCooling Theta_u_c { get; set; } = new P2ResultsUnconditionedZoneCaseCooling();
        public P2ResultsUnconditionedZoneCaseHeating Theta_u_h { get; set; } = new P2ResultsUnconditionedZoneCaseHeating();
        public float fC_wirk { get; set; }
    }
}
