/*
 * Carries per-zone results: the zone's primary energy, flags for the uses considered, flags that
 * mark the zone as an extension or skip it, areas, heat transfer coefficients and a user ID for
 * the simplified method.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEV09Zone
    {
        public ResultsEnEVPrimaryEnergy Q_p_zone { get; set; } = new ResultsEnEVPrimaryEnergy();
        public bool bConsiderAuxVentilation { get; set; }
        public bool bConsiderCooling { get; set; }
        public bool bConsiderHeating { get; set; }
        public bool bConsiderSteam { get; set; }
        /// <summary>
        /// Unlike Q_p_zone, this has no initialiser, so it stays null until a caller assigns it.
        /// </summary>
        public ResultsEnEV09MeanUandA MeanUValues { get; set; }
        public bool bConsiderDHW { get; set; }
        public bool bConsiderLigthing { get; set; }
        public bool bIsExtensionZoneAccordingEnEVArticle9Chapter5 { get; set; }
        public bool bSkipChangeToReference_VentilationSystemWithHeatRecovery { get; set; }
        public bool bSkipThisZoneForCalculationAccordingEnEVArticle9Chapter5 { get; set; }
        public float fA { get; set; }
        public float fA_N { get; set; }
        public float fH_T { get; set; }
        public float fH_T_Ref_KfW { get; set; }
        public float fH_T_strich { get; set; }
        public string strUserIDForSimplifiedCalculation { get; set; }
    }
}
