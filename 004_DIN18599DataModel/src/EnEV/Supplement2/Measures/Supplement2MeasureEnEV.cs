using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2MeasureEnEV : Supplement2Measure
    {
        public MeanUValueLowTemperature MeanUValueLowTemperature { get; set; }
        public MeanUValueNormalTemperature MeanUValueNormalTemperature { get; set; }
        public MeanUValueNormalTemperatureRoomHeightOver4mAndDecentralHallHeating MeanUValueNormalTemperatureRoomHeightOver4mAndDecentralHallHeating { get; set; }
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
