using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.EnEV.Supplement2
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2Result
    {
        public void Clear()
        {
            // Back to an empty result: no measures, every sum and share 0, not fulfilled.
            Measures.Clear();
            bSupplement2Fulfilled = false;
            fEG_Bio_fest = fEG_Bio_gasKWK = fEG_Bio_oel = fEG_Electricity = fEG_EnEV = fEG_FK = fEG_KWK = fEG_NFW = 0;
            fEG_Solar = fEG_WP = fEG_WRG = fEG_regK = fEG_total = 0;
            fQ_c_ac_outg = fQ_c_outg = fQ_h_ac_outg = fQ_h_outg = fQ_m_outg = fQ_outg = fQ_outg_Renewable = 0;
            fQ_rc_outg = fQ_rv_outg = fQ_w_outg = fRatio_Renewable = 0;
        }

        public IBPArrayList<DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2Measure> Measures { get; set; } = new IBPArrayList<DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2Measure>();
        public bool bSupplement2Fulfilled { get; set; }
        public float fEG_Bio_fest { get; set; }
        public float fEG_Bio_gasKWK { get; set; }
        public float fEG_Bio_oel { get; set; }
        public float fEG_Electricity { get; set; }
        public float fEG_EnEV { get; set; }
        public float fEG_FK { get; set; }
        public float fEG_KWK { get; set; }
        public float fEG_NFW { get; set; }
        public float fEG_Solar { get; set; }
        public float fEG_WP { get; set; }
        public float fEG_WRG { get; set; }
        public float fEG_regK { get; set; }
        public float fEG_total { get; set; }
        public float fQ_c_ac_outg { get; set; }
        public float fQ_c_outg { get; set; }
        public float fQ_h_ac_outg { get; set; }
        public float fQ_h_outg { get; set; }
        public float fQ_m_outg { get; set; }
        public float fQ_outg { get; set; }
        public float fQ_outg_Renewable { get; set; }
        public float fQ_rc_outg { get; set; }
        public float fQ_rv_outg { get; set; }
        public float fQ_w_outg { get; set; }
        public float fRatio_Renewable { get; set; }
    }
}
