using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ResultsSinks : P0ResultsBaseClass
    {
        public P2ResultsInternalSinks Q_I_sink { get; set; } = new P2ResultsInternalSinks();
        public override void AddUp()
        {
            // All heat sinks of the month: internal, solar (radiation to the sky), transmission,
            // ventilation, and the sink of the temperature-dependent storage.
            Q_I_sink.AddUp();
            Q_S.AddUp();
            Q_T.AddUp();
            Q_V.AddUp();
            jz = Q_I_sink.fValue + Q_S.fValue + Q_T.fValue + Q_V.fValue + fdelta_Q_C_sink;
        }

        public Q_S Q_S { get; set; } = new Q_S();
        public Q_T Q_T { get; set; } = new Q_T();
        public Q_V Q_V { get; set; } = new Q_V();
        public float fdelta_Q_C_sink { get; set; }
    }
}
