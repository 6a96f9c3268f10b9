using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2HeatFlowInternalSource
    {
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0MonthlyValue Q_I_source_h { get; set; } = new P0MonthlyValue();
        public void Reset()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float fValue { get; set; }
    }
}
