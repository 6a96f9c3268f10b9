using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class MeanUValueLowTemperature
    {
        public ResultsEnEV09MeanUandASingleCategory CurtainWalls { get; set; } = new ResultsEnEV09MeanUandASingleCategory();
        public ResultsEnEV09MeanUandASingleCategory OpaqueCEsToOutside { get; set; } = new ResultsEnEV09MeanUandASingleCategory();
        public ResultsEnEV09MeanUandASingleCategory Rooflights { get; set; } = new ResultsEnEV09MeanUandASingleCategory();
        public ResultsEnEV09MeanUandASingleCategory TransparentFenestrationSystems { get; set; } = new ResultsEnEV09MeanUandASingleCategory();
    }
}
