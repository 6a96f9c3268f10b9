using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2MeasureCoGenBiogas : Supplement2Measure
    {
        public Supplement2MeasureCoGenBiogas()
        {
        }

        public Supplement2MeasureCoGenBiogas(bool pIsExistingPublicBuilding)
            : base(pIsExistingPublicBuilding)
        {
            // Biogas in combined heat and power has to cover 30 % of the heat and cold demand, 25 %
            // in a renovated public building (an existing one).
            fPA = pIsExistingPublicBuilding ? 0.25f : 0.3f;
        }

        public float fQ_c_outg_Bio_gas { get; set; }
        public float fQ_outg_CHP { get; set; }
        public float fQ_outg_Gas_KWK { get; set; }
        public float fRatioAbsorptionCooling { get; set; }
        public float fZeta_AV { get; set; }
        public float fa_Bio { get; set; }
        public string strGeneratorName { get; set; }
    }
}
