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
            // Expenditure factor: the energy after the step over the energy before it (1 without energy).
            fe = pFQ_c_ce_g > 0 ? pValue1 / pFQ_c_ce_g : (pValue1 > 0 ? 0 : 1);
        }

        public float fe { get; set; }
    }
}
