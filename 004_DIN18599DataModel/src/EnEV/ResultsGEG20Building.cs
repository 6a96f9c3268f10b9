/*
 * Holds building-level GEG results: non-residential and residential parts, primary energy of the
 * actual building against its maximum, CO2 values, the reference building's primary energy,
 * separate limits for new and existing buildings, areas and volumes. It holds data only, and every
 * nested object starts non-null.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsGEG20Building
    {
        public ResultsGEG20BuildingNonResidential NonResidential { get; set; } = new ResultsGEG20BuildingNonResidential();
        public ResultsEnEVPrimaryEnergy Q_p_exist { get; set; } = new ResultsEnEVPrimaryEnergy();
        public ResultsEnEVPrimaryEnergy Q_p_max { get; set; } = new ResultsEnEVPrimaryEnergy();
        public ResultsGEG20BuildingResidential Residential { get; set; } = new ResultsGEG20BuildingResidential();
        public bool bSimplifiedCalculationForNRBuildingsIsApplied { get; set; }
        public float fA_N { get; set; }
        public float fA_NGF { get; set; }
        public float fCO2_exist { get; set; }
        public float fCO2_max { get; set; }
        public float fQ_p_ReferenceBuilding { get; set; }
        public float fQ_p_exist { get; set; }
        public float fQ_p_max { get; set; }
        public float fQ_p_max_ExistingBuildings { get; set; }
        public float fQ_p_max_NewBuildings { get; set; }
        public float fV_e_NonRes { get; set; }
        public float fV_e_Residential { get; set; }
        /// <summary>
        /// A flag that is only stored; nothing in this class reads it.
        /// </summary>
        public bool bIsForBEG21 { get; set; }
    }
}
