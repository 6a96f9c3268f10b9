using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2MeasureElectricity : Supplement2Measure
    {
        public Supplement2MeasureElectricity()
        {
        }

        public Supplement2MeasureElectricity(bool pIsExistingPublicBuilding)
            : base(pIsExistingPublicBuilding)
        {
        }

        public P0MonthlyValue PVAngerechnet { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue PVAnrechenbar { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue PVVerfuegbar { get; set; }
        public float fP_Total { get; set; }
        public float fQ_outg_PV { get; set; }
    }
}
