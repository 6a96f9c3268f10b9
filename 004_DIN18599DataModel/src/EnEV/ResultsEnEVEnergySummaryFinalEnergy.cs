using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEVEnergySummaryFinalEnergy : P0BaseClass
    {
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0MonthlyValue Cooling { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue DHW { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Heating { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Lighting { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Ventilation { get; set; } = new P0MonthlyValue();
        public float fCO2 { get; set; }
        public float fConversionFactor { get; set; }
        public P0MonthlyValue fQ_prod_x { get; set; } = new P0MonthlyValue();
        public float fValue { get; set; }
        public float ff_HS_HI { get; set; }
        public string strEnergySourceID { get; set; }
        public string strEnergySourceName { get; set; }
    }
}
