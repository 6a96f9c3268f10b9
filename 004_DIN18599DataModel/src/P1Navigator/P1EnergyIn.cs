using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1EnergyIn : P0MonthlyValue
    {
        public void AddEnergy(object pQ_f_in)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public override void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0MonthlyValue Cooling { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue DHW { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Heating { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Lighting { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_c_ac_f_in { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_c_f_in { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_h_ac_f_in { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_h_f_in { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_rc_f_in { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_rv_f_in { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_w_f_in { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Steam { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Ventilation { get; set; } = new P0MonthlyValue();
        public P1EnergyPerService W_f_in { get; set; } = new P1EnergyPerService();
        public void MultiplyWithMonthlyFactor(float[] pFValues)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void TransferEnergiesFrom_Q_f(P1EnergyTotalValues pQ_f)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0MonthlyValue DHWWithoutAux { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue HeatingWithoutAux { get; set; } = new P0MonthlyValue();
    }
}
