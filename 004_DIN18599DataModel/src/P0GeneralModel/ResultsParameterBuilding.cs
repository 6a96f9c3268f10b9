/*
 * Collects building-level result parameters in one serializable, COM-visible record:
 * heat-transferring area, automation class, climate zone, several energy-source references, mean
 * U-value results, zone counts, the calculation status and three expenditure-factor objects. It
 * holds no logic of its own. Properties with initializers start as fresh objects, while
 * ClimaticZone, the five energy-source properties and MainUseUserProfile start null until
 * something assigns them. e_f and e_p compute their factor only when their GetExpenditureFactor is
 * called, and e_f_c averages whatever is fed to it through AddAnotherNumber.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.EnEV;
using DIN18599DataModel.P10BoundaryConditions;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.EnEV.Supplement2.Measures;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsParameterBuilding
    {
        public P0HeatTransferringArea A { get; set; } = new P0HeatTransferringArea();
        public AutomationClassForBuilding AutomationClassForBuilding { get; set; } = new AutomationClassForBuilding();
        /// <summary>
        /// Starts null, unlike the initialized properties around it, so readers need a null check
        /// until it is assigned.
        /// </summary>
        public P10ClimaticZone ClimaticZone { get; set; }
        public P1EnergySource EnergySourceIDForElectricalEnergy { get; set; }
        public P1EnergySource EnergySourceIDForFeedInCHP { get; set; }
        public P1EnergySource EnergySourceIDForFeedInPVOrWind { get; set; }
        public P1EnergySource EnergySourceIDForHeating { get; set; }
        public P1EnergySource EnergySourceIDForProducedThermalHeatingEnergy { get; set; }
        public bool IsPureResidentialBuilding { get; set; }
        public DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions.P10UserProfile MainUseUserProfile { get; set; }
        /// <summary>
        /// The low- and normal-temperature results are two separate instances; filling one leaves
        /// the other at its defaults.
        /// </summary>
        public ResultsEnEV09MeanUandA MeanUValueLowTemperature { get; set; } = new ResultsEnEV09MeanUandA();
        public ResultsEnEV09MeanUandA MeanUValueNormalTemperature { get; set; } = new ResultsEnEV09MeanUandA();
        public int NumberOfZonesCooled { get; set; }
        public int NumberOfZonesVentilated { get; set; }
        public P1CalculationStatus StatusOfCalculation { get; set; } = new P1CalculationStatus();
        /// <summary>
        /// fe inside these objects is stale until their own methods run after the inputs are set.
        /// </summary>
        public ResultsParameterBuildingE_f e_f { get; set; } = new ResultsParameterBuildingE_f();
        public ResultsParameterBuildingE_f_c e_f_c { get; set; } = new ResultsParameterBuildingE_f_c();
        public ResultsParameterBuildingE_p e_p { get; set; } = new ResultsParameterBuildingE_p();
        public P1Enums.TypeOfPrimaryEnergyFactor enTypeOfPrimaryEnergyFactor { get; set; }
        public string enumCalculationDoneAccordingTo { get; set; }
        public float fH_T_rel_18599 { get; set; }
        public float fH_T_rel_IncludingFX { get; set; }
    }
}
