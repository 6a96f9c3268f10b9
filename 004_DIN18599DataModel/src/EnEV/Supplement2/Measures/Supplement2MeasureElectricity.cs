using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2MeasureElectricity
    {
        public IBPArrayList PVAngerechnet { get; set; } = new IBPArrayList();
        public IBPArrayList PVAnrechenbar { get; set; }
        public IBPArrayList PVVerfuegbar { get; set; }
        public float fDG { get; set; }
        public float fPA { get; set; }
        public float fP_Total { get; set; }
        public float fQ_outg_PV { get; set; }
        public float fQ_outg_renewable_BEG { get; set; }
    }
}
