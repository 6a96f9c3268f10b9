using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2MeasureRegCooling : Supplement2Measure
    {
        public Supplement2MeasureRegCooling()
        {
        }

        public Supplement2MeasureRegCooling(bool pIsExistingPublicBuilding)
            : base(pIsExistingPublicBuilding)
        {
            // Cold from the ground or ground water has to cover 50 % of the heat and cold demand,
            // 15 % in a renovated public building (an existing one).
            fPA = pIsExistingPublicBuilding ? 0.15f : 0.5f;
        }

        public float fQ_outg_regK { get; set; }
    }
}
