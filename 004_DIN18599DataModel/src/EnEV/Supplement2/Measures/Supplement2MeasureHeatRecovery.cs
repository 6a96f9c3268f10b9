using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2MeasureHeatRecovery : Supplement2Measure
    {
        public Supplement2MeasureHeatRecovery()
        {
        }

        public Supplement2MeasureHeatRecovery(bool pIsExistingPublicBuilding)
            : base(pIsExistingPublicBuilding)
        {
            // Waste heat and heat recovery, as a substitute measure, have to cover 50 % of the heat
            // and cold demand.
            fPA = 0.5f;
        }

        public float fQ_outg_mitWRG { get; set; }
    }
}
