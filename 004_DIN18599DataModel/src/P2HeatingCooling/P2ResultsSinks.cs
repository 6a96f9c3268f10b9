using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ResultsSinks
    {
        public P2ResultsInternalSinks Q_I_sink { get; set; }
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0ResultsBaseClass Q_S { get; set; } = new P0ResultsBaseClass();
        public Q_T Q_T { get; set; }
        public Q_V Q_V { get; set; }
        public float fValue { get; set; }
        public float fdelta_Q_C_sink { get; set; }
    }
}
