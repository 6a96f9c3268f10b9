using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsGEG20UseOfRenewableEnergies
    {
        public IBPArrayList Measures { get; set; } = new IBPArrayList();
        public bool bSupplement2Fulfilled { get; set; }
        public float fQ_outg { get; set; }
    }
}
