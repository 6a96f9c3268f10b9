using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1PrimaryEnergyValues
    {
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0MonthlyValue CoolingWithoutAux { get; set; } = new P0MonthlyValue();
        public P0GeneralModel.P0MonthlyValue DHWWithoutAux { get; set; }
        public P0GeneralModel.P0MonthlyValue HeatingWithoutAux { get; set; }
        public void ImportAndAddP0MonthlyValueWithFactor(P1EnergyIn pQ_f_in, float pFConversionFactor)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0MonthlyValue Q_x { get; set; } = new P0MonthlyValue();
        public W W { get; set; }
        public W_f_in W_f_in { get; set; }
        public float fValue { get; set; }
    }
}
