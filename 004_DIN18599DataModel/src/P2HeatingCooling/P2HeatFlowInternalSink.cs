using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2HeatFlowInternalSink : P0ResultsBaseClass
    {
        public override void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0MonthlyValue Q_I_sink_c { get; set; } = new P0MonthlyValue();
        public override void Reset()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

    }
}
