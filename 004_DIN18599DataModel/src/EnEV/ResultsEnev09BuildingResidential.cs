/*
 * Holds residential building results: primary energy of the actual building against its maximum,
 * total final energy, final energy split per energy source into monthly series, areas, heat
 * transfer values and a Supplement2 result. Every nested object starts non-null, and callers set
 * all values.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.EnEV.Supplement2;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnev09BuildingResidential
    {
        public ResultsEnEVPrimaryEnergy Q_p_exist { get; set; } = new ResultsEnEVPrimaryEnergy();
        public ResultsEnEVPrimaryEnergy Q_p_max { get; set; } = new ResultsEnEVPrimaryEnergy();
        /// <summary>
        /// A single total; it does not sum the per-source table itself.
        /// </summary>
        public ResultsEnEVFinalEnergy Qf_tot { get; set; } = new ResultsEnEVFinalEnergy();
        public float fA_N { get; set; }
        public float fQ_p_exist { get; set; }
        public float fQ_p_max { get; set; }
        public float fQ_p_max_neu { get; set; }
        public float fV_e { get; set; }
        /// <summary>
        /// Typed table of monthly per-source results, each with its own AddUp.
        /// </summary>
        public IBPHashtable<ResultsEnEVFinalEnergyMonthly> htQfByEnergySource { get; set; } = new IBPHashtable<ResultsEnEVFinalEnergyMonthly>();
        public Supplement2Result Supplement2 { get; set; } = new Supplement2Result();
        public float fA { get; set; }
        public float fH_T_Ref_KfW { get; set; }
        public float fH_T_exist { get; set; }
        public float fH_T_max { get; set; }
    }
}
