using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ResultsSources : P0ResultsBaseClass
    {
        public P2ResultsInternalSources Q_I_source { get; set; } = new P2ResultsInternalSources();
        public override void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public Q_S Q_S { get; set; } = new Q_S();
        public P2ResultsSourcesQ_T Q_T { get; set; } = new P2ResultsSourcesQ_T();
        public P2ResultsSourcesQ_V Q_V { get; set; } = new P2ResultsSourcesQ_V();
    }
}
