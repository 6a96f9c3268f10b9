using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P4ResultsE_l
    {
        public void GetExpenditureFactor()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float fInput { get; set; }
        public float fOutput { get; set; }
    }
}
