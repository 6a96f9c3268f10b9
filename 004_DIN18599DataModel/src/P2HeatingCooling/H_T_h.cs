using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class H_T_h : P0ResultsBaseClass
    {
        public override void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float fH_T_D { get; set; }
        public float fH_T_WB { get; set; }
        public float fH_T_iu { get; set; }
        public float fH_T_iz { get; set; }
        public float fH_T_s { get; set; }
    }
}
