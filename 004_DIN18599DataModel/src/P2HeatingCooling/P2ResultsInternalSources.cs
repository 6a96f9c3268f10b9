using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ResultsInternalSources : P0ResultsBaseClass
    {
        public override void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public Q_I_source_h Q_I_source_h { get; set; } = new Q_I_source_h();
        public float fQ_I_source_L { get; set; }
        public float fQ_I_source_fac { get; set; }
        public float fQ_I_source_goods { get; set; }
        public float fQ_I_source_p { get; set; }
    }
}
