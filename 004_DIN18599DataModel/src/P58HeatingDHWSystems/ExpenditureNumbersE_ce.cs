using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ExpenditureNumbersE_ce
    {
        public void SetAndCalc(float pValue1, float pFQ_c_ce_g)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

    }
}
