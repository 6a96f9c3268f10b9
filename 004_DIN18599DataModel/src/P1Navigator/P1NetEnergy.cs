using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1NetEnergy : P0ResultsBaseClass
    {
        public P0MonthlyValue Cooling { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Heating { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_c_ac_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_h_ac_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_l_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_st_ac_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_w_b { get; set; } = new P0MonthlyValue();
        public override void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0MonthlyValue DHW { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Lighting { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_c_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_h_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_h_r_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_rv_b { get; set; } = new P0MonthlyValue();
    }
}
