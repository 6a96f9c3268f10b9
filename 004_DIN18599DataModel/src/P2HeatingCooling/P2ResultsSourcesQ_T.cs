using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ResultsSourcesQ_T : P0ResultsBaseClass
    {
        public override void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float fQ_T_WB { get; set; }
        public float fQ_T_e { get; set; }
        public float fQ_T_s { get; set; }
        public float fQ_T_u { get; set; }
        public float fQ_T_z { get; set; }
    }
}
