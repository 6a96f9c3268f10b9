using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.EnEV.Supplement2.Measures;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsGEG20UseOfRenewableEnergies
    {
        public IBPArrayList<Supplement2Measure> Measures { get; set; } = new IBPArrayList<Supplement2Measure>();
        public bool bSupplement2Fulfilled { get; set; }
        public float fQ_outg { get; set; }
    }
}
