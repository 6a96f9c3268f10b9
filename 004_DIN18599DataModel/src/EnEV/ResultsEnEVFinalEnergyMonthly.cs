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

        public P0MonthlyValue Aux_Cooling { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Aux_DHW { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Aux_Heating { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Aux_Ventilation { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Cooling { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue DHW { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Heating { get; set; } = new P0MonthlyValue();
        public float fCO2 { get; set; }
        public float fConversionFactor { get; set; }
        public P0MonthlyValue fQ_prod_x { get; set; } = new P0MonthlyValue();
        public float ff_HS_HI { get; set; }
        public string strEnergySourceID { get; set; }
        public string strEnergySourceName { get; set; }
    }
}
