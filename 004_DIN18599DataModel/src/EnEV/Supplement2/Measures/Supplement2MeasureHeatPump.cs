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
            // Geothermal and ambient heat has to cover 50 % of the heat and cold demand, 15 % in a
            // renovated public building (an existing one).
            fPA = pIsExistingPublicBuilding ? 0.15f : 0.5f;
        }

        public float fQ_outg_WP { get; set; }
        public string strGeneratorName { get; set; }
    }
}
