/*
 * Record for the Supplement 2 measure of exceeding the energy-saving requirements. The flagged
 * constructors set both fPA and fPA_HT to 0.15. The properties hold actual, reference and maximum
 * transmission and primary energy values, plus three mean U-value results, for the check to fill
 * in.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2MeasureEnEV : Supplement2Measure
    {
        /// <summary>
        /// Sets neither share here: fPA_HT stays 0, and fPA is whatever the base constructor
        /// leaves.
        /// </summary>
        public Supplement2MeasureEnEV()
        {
        }

        public Supplement2MeasureEnEV(bool pIsExistingPublicBuilding)
            : base(pIsExistingPublicBuilding)
        {
            // Energy saving as a substitute measure: the primary energy and the transmission limit
            // have to be undercut by 15 %.
            fPA = 0.15f;
            fPA_HT = 0.15f;
        }

        /// <summary>
        /// Passes both public-building flags to the base constructor and sets the same 15 % shares
        /// as the one-flag constructor.
        /// </summary>
        public Supplement2MeasureEnEV(bool pIsExistingPublicBuilding, bool pIsNewPublicBuilding)
            : base(pIsExistingPublicBuilding, pIsNewPublicBuilding)
        {
            fPA = 0.15f;
            fPA_HT = 0.15f;
        }

        public ResultsEnEV09MeanUandA MeanUValueLowTemperature { get; set; }
        public ResultsEnEV09MeanUandA MeanUValueNormalTemperature { get; set; }
        public ResultsEnEV09MeanUandA MeanUValueNormalTemperatureRoomHeightOver4mAndDecentralHallHeating { get; set; }
        public float fDG_HT { get; set; }
        public float fDG_QP { get; set; }
        public float fEG_HT { get; set; }
        public float fEG_QP { get; set; }
        public float fHT_Ist { get; set; }
        public float fHT_Max { get; set; }
        public float fHT_Ref { get; set; }
        public float fPA_HT { get; set; }
        public float fQP_Ist { get; set; }
        public float fQP_Ref { get; set; }
    }
}
