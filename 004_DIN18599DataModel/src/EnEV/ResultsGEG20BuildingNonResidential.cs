/*
 * Gathers non-residential GEG results for the actual and the reference building side by side.
 * These are CO2, net, final and primary energy summaries, per-source tables for CO2 and final
 * energy, PV results, mean U-value sets for low and normal temperature with and without halls, and
 * the renewable-energy result. Every nested object starts non-null. The CO2 summaries and tables
 * reuse the energy summary types, so the same AddUp and clamping logic applies to CO2 values.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.EnEV.Supplement2;
using DIN18599DataModel.EnEV.Supplement2.Measures;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsGEG20BuildingNonResidential
    {
        /// <summary>
        /// Reuses the energy summary type, so AddUp adds production and subtracts the PV deduction
        /// for CO2 in the same way as for energy.
        /// </summary>
        public ResultsEnEVEnergySummary CO2_Exist { get; set; } = new ResultsEnEVEnergySummary();
        public ResultsEnEVEnergySummary CO2_Reference { get; set; } = new ResultsEnEVEnergySummary();
        public ResultsEnEVEnergySummary FinalEnergy_Exist { get; set; } = new ResultsEnEVEnergySummary();
        public ResultsEnEVEnergySummary FinalEnergy_Reference { get; set; } = new ResultsEnEVEnergySummary();
        public ResultsEnEVEnergySummary NetEnergy_Exist { get; set; } = new ResultsEnEVEnergySummary();
        public ResultsEnEVEnergySummary NetEnergy_Reference { get; set; } = new ResultsEnEVEnergySummary();
        /// <summary>
        /// PV results have their own object here; the residential class keeps a separate one.
        /// </summary>
        public ResultsGEG20PVResults PVResults { get; set; } = new ResultsGEG20PVResults();
        public ResultsEnEVEnergySummary PrimaryEnergy_Exist { get; set; } = new ResultsEnEVEnergySummary();
        public ResultsEnEVEnergySummary PrimaryEnergy_Reference { get; set; } = new ResultsEnEVEnergySummary();
        public ResultsEnEVPrimaryEnergy Q_p_exist { get; set; } = new ResultsEnEVPrimaryEnergy();
        public ResultsEnEVPrimaryEnergy Q_p_max { get; set; } = new ResultsEnEVPrimaryEnergy();
        public float fA_NGF { get; set; }
        public float fCO2_exist { get; set; }
        public float fCO2_max { get; set; }
        public float fQ_p_ReferenceBuilding { get; set; }
        public float fQ_p_exist { get; set; }
        public float fQ_p_max { get; set; }
        public float fQ_p_max_ExistingBuildings { get; set; }
        public float fQ_p_max_NewBuildings { get; set; }
        public float fV_e { get; set; }
        /// <summary>
        /// Per-source CO2 reuses the final-energy type; its field names say energy, but the table
        /// name decides what they hold.
        /// </summary>
        public IBPHashtable<ResultsEnEVEnergySummaryFinalEnergy> htCO2ByEnergySource_Exist { get; set; } = new IBPHashtable<ResultsEnEVEnergySummaryFinalEnergy>();
        public IBPHashtable<ResultsEnEVEnergySummaryFinalEnergy> htCO2ByEnergySource_Reference { get; set; } = new IBPHashtable<ResultsEnEVEnergySummaryFinalEnergy>();
        public IBPHashtable<ResultsEnEVEnergySummaryFinalEnergy> htFinalEnergyByEnergySource_Exist { get; set; } = new IBPHashtable<ResultsEnEVEnergySummaryFinalEnergy>();
        public IBPHashtable<ResultsEnEVEnergySummaryFinalEnergy> htFinalEnergyByEnergySource_Reference { get; set; } = new IBPHashtable<ResultsEnEVEnergySummaryFinalEnergy>();
        public ResultsEnEV09MeanUandA MeanUValueLowTemperature { get; set; } = new ResultsEnEV09MeanUandA();
        /// <summary>
        /// The without-halls sets are separate objects from the full sets, and nothing here keeps
        /// the two in step.
        /// </summary>
        public ResultsEnEV09MeanUandA MeanUValueLowTemperature_WithoutHalls_OnlyForParagraph45GEG { get; set; } = new ResultsEnEV09MeanUandA();
        public ResultsEnEV09MeanUandA MeanUValueNormalTemperature { get; set; } = new ResultsEnEV09MeanUandA();
        public ResultsEnEV09MeanUandA MeanUValueNormalTemperature_WithoutHalls_OnlyForParagraph45GEG { get; set; } = new ResultsEnEV09MeanUandA();
        /// <summary>
        /// Typed as the base Supplement2Result, whereas the residential class uses the derived
        /// ResultsGEG20UseOfRenewableEnergies.
        /// </summary>
        public Supplement2Result UseOfRenewableEnergies { get; set; } = new Supplement2Result();
        /// <summary>
        /// Only stored; nothing here computes it from the pass flags inside the mean U-value sets.
        /// </summary>
        public bool bIsMaxMeanUValueNotExceeded { get; set; }
        public float fA { get; set; }
        public float fH_T_Ref_KfW { get; set; }
        public float fH_T_exist { get; set; }
    }
}
