using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Q_I_source_h
    {
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float fQ_I_ch { get; set; }
        public float fQ_I_h { get; set; }
        public float fQ_I_vh { get; set; }
        public float fQ_I_w { get; set; }
    }
}
