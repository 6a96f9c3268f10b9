using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Q_V
    {
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float fQ_V_inf { get; set; }
        public float fQ_V_mech { get; set; }
        public float fQ_V_win { get; set; }
        public float fQ_V_z { get; set; }
        public float fValue { get; set; }
    }
}
