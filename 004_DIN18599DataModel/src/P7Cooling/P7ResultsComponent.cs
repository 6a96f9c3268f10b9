using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsComponent
    {
        public float[] fQ_I_x { get; set; }
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float[] fQ_x { get; set; }
        public float[] fQ_x_aux { get; set; }
    }
}
