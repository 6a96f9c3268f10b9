using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1NetEnergy
    {
        public P0MonthlyValue Cooling { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Heating { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_c_ac_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_h_ac_b { get; set; } = new P0MonthlyValue();
        public IBPArrayList Q_l_b { get; set; } = new IBPArrayList();
        public P0MonthlyValue Q_st_ac_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_w_b { get; set; } = new P0MonthlyValue();
        public float fValue { get; set; }
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0GeneralModel.P0MonthlyValue DHW { get; set; }
        public P0MonthlyValue Lighting { get; set; } = new P0MonthlyValue();
        public P0GeneralModel.P0MonthlyValue Q_c_b { get; set; }
        public P0GeneralModel.P0MonthlyValue Q_h_b { get; set; }
        public IBPArrayList Q_h_r_b { get; set; } = new IBPArrayList();
        public IBPArrayList Q_rv_b { get; set; } = new IBPArrayList();
    }
}
