/*
 * Holds produced energy as a monthly value, with one monthly part for each of cooling, DHW,
 * heating, lighting and steam, the PV, WEA and CHP parts and a bare twelve-float chp array.
 * P1EnergySummary.AddUp sets its months to the sum of the five service parts only.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1EnergyProduced : P0MonthlyValue
    {
        public P0MonthlyValue Cooling { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue DHW { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Heating { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Lighting { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Steam { get; set; } = new P0MonthlyValue();
        public float[] chp { get; set; } = new float[12];
        public P0MonthlyValue Q_f_prod_PV { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_f_prod_WEA { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_f_prod_CHP { get; set; } = new P0MonthlyValue();
    }
}
