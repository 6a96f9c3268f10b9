using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ExpenditureNumbersE_g
    {
        public void SetAndCalc(float pFQ_c_w_ges, float pFQ_c_w_g)
        {
            // Expenditure factor: the energy after the step over the energy before it (1 without energy).
            fe = pFQ_c_w_g > 0 ? pFQ_c_w_ges / pFQ_c_w_g : (pFQ_c_w_ges > 0 ? 0 : 1);
        }

        public float fe { get; set; }
    }
}
