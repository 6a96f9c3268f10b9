using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Q_I_sink_c
    {
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float fQ_I_c { get; set; }
        public float fQ_I_vc { get; set; }
    }
}
