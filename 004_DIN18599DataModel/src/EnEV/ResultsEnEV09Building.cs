/*
 * Collects building-level results: a non-residential and a residential part, primary energy of the
 * actual building against its maximum, flags for the uses considered, areas and volumes. The class
 * holds data only. Property initialisers create every nested result object, so a new instance has
 * no null sub-results until a setter replaces one. The scalar totals sit beside the nested
 * objects, and nothing here keeps the two in step.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEV09Building
    {
        public ResultsEnev09BuildingNonResidential NonResidential { get; set; } = new ResultsEnev09BuildingNonResidential();
        public ResultsEnEVPrimaryEnergy Q_p_exist { get; set; } = new ResultsEnEVPrimaryEnergy();
        public ResultsEnEVPrimaryEnergy Q_p_max { get; set; } = new ResultsEnEVPrimaryEnergy();
        public ResultsEnev09BuildingResidential Residential { get; set; } = new ResultsEnev09BuildingResidential();
        /// <summary>
        /// These flags are only stored; nothing in this class reads them.
        /// </summary>
        public bool bConsiderAuxVentilation { get; set; }
        public bool bConsiderCooling { get; set; }
        public bool bConsiderDHW { get; set; }
        public bool bConsiderHeating { get; set; }
        public bool bConsiderLigthing { get; set; }
        public bool bConsiderSteam { get; set; }
        public bool bSimplifiedCalculationForNRBuildingsIsApplied { get; set; }
        public float fA_N { get; set; }
        public float fA_NGF { get; set; }
        public float fFactorX { get; set; }
        public float fQ_p_exist { get; set; }
        public float fQ_p_max { get; set; }
        public float fQ_p_max_neu { get; set; }
        public float fV_e_NonRes { get; set; }
        public float fV_e_Residential { get; set; }
    }
}
