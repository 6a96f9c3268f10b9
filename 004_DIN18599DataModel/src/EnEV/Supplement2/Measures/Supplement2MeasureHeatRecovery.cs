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
        }

        public float fQ_outg_mitWRG { get; set; }
    }
}
