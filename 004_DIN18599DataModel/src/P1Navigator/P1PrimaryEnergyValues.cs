using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1PrimaryEnergyValues : P1EnergyIn
    {
        public override void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0MonthlyValue CoolingWithoutAux { get; set; } = new P0MonthlyValue();
        public void ImportAndAddP0MonthlyValueWithFactor(P1EnergyIn pQ_f_in, float pFConversionFactor)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void ImportAndAddP0MonthlyValueWithFactor(P0MonthlyValue pQ_f_in, float pFConversionFactor)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0MonthlyValue Q_x { get; set; } = new P0MonthlyValue();
        public W W { get; set; } = new W();
    }
}
