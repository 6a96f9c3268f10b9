/*
 * Groups mean U-value results for four kinds of envelope element: opaque elements to outside,
 * transparent fenestration, curtain walls and rooflights. It also holds the list of zones
 * considered and a heating setpoint temperature. Each category object and the zone list start
 * non-null.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEV09MeanUandA
    {
        public ResultsEnEV09MeanUandASingleCategory CurtainWalls { get; set; } = new ResultsEnEV09MeanUandASingleCategory();
        public ResultsEnEV09MeanUandASingleCategory OpaqueCEsToOutside { get; set; } = new ResultsEnEV09MeanUandASingleCategory();
        public ResultsEnEV09MeanUandASingleCategory Rooflights { get; set; } = new ResultsEnEV09MeanUandASingleCategory();
        public ResultsEnEV09MeanUandASingleCategory TransparentFenestrationSystems { get; set; } = new ResultsEnEV09MeanUandASingleCategory();
        /// <summary>
        /// Untyped list, unlike the typed element list of each category, so its declaration does
        /// not fix what the entries are.
        /// </summary>
        public IBPArrayList alConsideredZones { get; set; } = new IBPArrayList();
        public float ftheta_i_h_setpoint { get; set; }
    }
}
