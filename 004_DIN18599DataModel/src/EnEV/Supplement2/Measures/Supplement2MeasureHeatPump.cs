using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2MeasureHeatPump : Supplement2Measure
    {
        public Supplement2MeasureHeatPump()
        {
        }

        public Supplement2MeasureHeatPump(bool pIsExistingPublicBuilding)
            : base(pIsExistingPublicBuilding)
        {
        }

        public float fQ_outg_WP { get; set; }
        public string strGeneratorName { get; set; }
    }
}
