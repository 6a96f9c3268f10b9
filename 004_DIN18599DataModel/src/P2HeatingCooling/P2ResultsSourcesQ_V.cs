using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ResultsSourcesQ_V : P0ResultsBaseClass
    {
        public override void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float fQ_V_inf { get; set; }
        public float fQ_V_mech { get; set; }
        public float fQ_V_win { get; set; }
        public float fQ_V_z { get; set; }
    }
}
