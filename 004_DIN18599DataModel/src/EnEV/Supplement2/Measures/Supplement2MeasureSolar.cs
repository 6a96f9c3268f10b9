/*
 * Record for the solar heat measure of Supplement 2. The parameterless constructor sets the
 * required share fPA to 0.15. The float properties hold areas, solar heat amounts and ratios that
 * the check fills in, and the generator's name is kept as text.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2MeasureSolar : Supplement2Measure
    {
        public Supplement2MeasureSolar()
        {
            // Solar heat has to cover 15 % of the heat and cold demand, for every building.
            fPA = 0.15f;
        }

        public Supplement2MeasureSolar(bool pIsExistingPublicBuilding)
            : base(pIsExistingPublicBuilding)
        {
        }

        public float fA_c_required { get; set; }
        public float fA_c_total { get; set; }
        public float fQ_Solar { get; set; }
        public float fQ_c_outg_sol { get; set; }
        public float fQ_h_sol { get; set; }
        public float fQ_w_sol { get; set; }
        public float fRatioAbsorptionCooling { get; set; }
        public float fZeta_AV { get; set; }
        public string strGeneratorName { get; set; }
    }
}
