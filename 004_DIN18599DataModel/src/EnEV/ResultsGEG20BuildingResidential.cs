/*
 * Holds residential GEG results for the actual and the reference building. These are CO2 and final
 * energy totals, tables splitting CO2 and final energy per energy source into monthly series,
 * primary energy against its maximum, PV and renewable-energy results, areas and heat transfer
 * values. Every nested object starts non-null.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsGEG20BuildingResidential
    {
        /// <summary>
        /// CO2 reuses the final-energy type, so its AddUp sums uses, auxiliaries and production of
        /// CO2 just as for energy.
        /// </summary>
        public ResultsEnEVFinalEnergy CO2_tot { get; set; } = new ResultsEnEVFinalEnergy();
        public ResultsEnEVFinalEnergy CO2_tot_Reference { get; set; } = new ResultsEnEVFinalEnergy();
        public ResultsGEG20PVResults PVResults { get; set; } = new ResultsGEG20PVResults();
        public ResultsEnEVPrimaryEnergy Q_p_exist { get; set; } = new ResultsEnEVPrimaryEnergy();
        public ResultsEnEVPrimaryEnergy Q_p_max { get; set; } = new ResultsEnEVPrimaryEnergy();
        public ResultsEnEVFinalEnergy Qf_tot { get; set; } = new ResultsEnEVFinalEnergy();
        public ResultsEnEVFinalEnergy Qf_tot_Reference { get; set; } = new ResultsEnEVFinalEnergy();
        public ResultsGEG20UseOfRenewableEnergies UseOfRenewableEnergies { get; set; } = new ResultsGEG20UseOfRenewableEnergies();
        public float fA { get; set; }
        public float fA_N { get; set; }
        public float fCO2_max { get; set; }
        public float fH_T_Ref_KfW { get; set; }
        public float fH_T_exist { get; set; }
        public float fQ_p_ReferenceBuilding { get; set; }
        public float fQ_p_exist { get; set; }
        public float fQ_p_max { get; set; }
        public float fQ_p_max_ExistingBuildings { get; set; }
        public float fQ_p_max_NewBuildings { get; set; }
        public float fV_e { get; set; }
        /// <summary>
        /// Typed tables for the actual building; each entry can total itself through AddUp.
        /// </summary>
        public IBPHashtable<ResultsEnEVFinalEnergyMonthly> htCO2ByEnergySource { get; set; } = new IBPHashtable<ResultsEnEVFinalEnergyMonthly>();
        /// <summary>
        /// The reference tables are the untyped IBPHashtable, unlike those for the actual building,
        /// so their entry type is not fixed by the declaration.
        /// </summary>
        public IBPHashtable htCO2ByEnergySource_Reference { get; set; } = new IBPHashtable();
        public IBPHashtable<ResultsEnEVFinalEnergyMonthly> htQfByEnergySource { get; set; } = new IBPHashtable<ResultsEnEVFinalEnergyMonthly>();
        public IBPHashtable htQfByEnergySource_Reference { get; set; } = new IBPHashtable();
        public float fCO2_exist { get; set; }
        public float fH_T_max { get; set; }
    }
}
