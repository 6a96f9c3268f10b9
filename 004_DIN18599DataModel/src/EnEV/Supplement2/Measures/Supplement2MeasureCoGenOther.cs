using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2MeasureCoGenOther : Supplement2Measure
    {
        public bool IsForDHW { get; set; }
        public bool IsForHeating { get; set; }
        public float fQ_outg_GasKWK { get; set; }
        public float fQ_outg_OilKWK { get; set; }
        public float fQ_outg_SolidKWK { get; set; }
        public float fRatioAbsorptionCooling { get; set; }
        public float fZeta_AV { get; set; }
        public float fa_Bio { get; set; }
        public string strGeneratorName { get; set; }
    }
}
