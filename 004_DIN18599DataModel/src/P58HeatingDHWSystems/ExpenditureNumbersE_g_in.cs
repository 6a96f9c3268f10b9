using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ExpenditureNumbersE_g_in
    {
        public void SetAndCalc(float pFQ_c_w_in, float pFQ_c_w_g)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

    }
}
