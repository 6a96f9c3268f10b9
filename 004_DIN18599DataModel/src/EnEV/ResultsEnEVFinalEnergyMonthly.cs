using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEVFinalEnergyMonthly : P0ResultsBaseClass
    {
        public override void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float[] Aux_Cooling { get; set; }
        public float[] Aux_DHW { get; set; }
        public float[] Aux_Heating { get; set; }
        public P0MonthlyValue Aux_Ventilation { get; set; } = new P0MonthlyValue();
        public float[] Cooling { get; set; }
        public float[] DHW { get; set; }
        public float[] Heating { get; set; }
        public float fCO2 { get; set; }
        public float fConversionFactor { get; set; }
        public P0MonthlyValue fQ_prod_x { get; set; } = new P0MonthlyValue();
        public float ff_HS_HI { get; set; }
        public string strEnergySourceID { get; set; }
        public string strEnergySourceName { get; set; }
    }
}
