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
        }

        public float fQ_outg_regK { get; set; }
    }
}
