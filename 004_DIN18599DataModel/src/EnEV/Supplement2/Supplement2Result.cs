/*
 * Result record of the Supplement 2 check. It holds the list of measures, the fulfilled flag, the
 * energy per source, the demand totals and the renewable ratio. Clear resets it in place, so the
 * same object and the same Measures list instance serve each new determination.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.EnEV.Supplement2
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2Result
    {
        /// <summary>
        /// Empties the result before it is determined again: no measures, nothing fulfilled,
        /// all energies and shares 0.
        /// </summary>
        public void Clear()
        {
            // Empties the existing list instead of assigning a new one, so anyone holding a
            // reference to Measures sees it empty too.
            Measures.Clear();
            bSupplement2Fulfilled = false;
            fEG_Bio_fest = 0;
            fEG_Bio_gasKWK = 0;
            fEG_Bio_oel = 0;
            fEG_Electricity = 0;
            fEG_EnEV = 0;
            fEG_FK = 0;
            fEG_KWK = 0;
            fEG_NFW = 0;
            fEG_Solar = 0;
            fEG_WP = 0;
            fEG_WRG = 0;
            fEG_regK = 0;
            // fEG_total is only reset here; nothing in this class adds up the per-source values
            // into it.
            fEG_total = 0;
            fQ_c_ac_outg = 0;
            fQ_c_outg = 0;
            fQ_h_ac_outg = 0;
            fQ_h_outg = 0;
            fQ_m_outg = 0;
            fQ_outg = 0;
            fQ_outg_Renewable = 0;
            fQ_rc_outg = 0;
            fQ_rv_outg = 0;
            fQ_w_outg = 0;
            fRatio_Renewable = 0;
        }

        /// <summary>
        /// Created together with the result. Clear calls Clear on it without a null check, so if
        /// null is assigned here, the next Clear throws a NullReferenceException.
        /// </summary>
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
