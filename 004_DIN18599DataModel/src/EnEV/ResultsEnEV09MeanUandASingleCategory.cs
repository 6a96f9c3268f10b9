using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEV09MeanUandASingleCategory
    {
        public float MaxMeanUValue { get; set; }
        public object MeanUValue { get; set; }
        public float fSumA { get; set; }
        public IBPArrayList ElementsConsideredInThisGroup { get; set; } = new IBPArrayList();
        public bool bIsMaxMeanUValueNotExceeded { get; set; }
        public float fSumUmultA { get; set; }
    }
}
