using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ExpenditureNumbersE_d
    {
        public void SetAndCalc(float pValue1, float pValue2)
        {
            // Expenditure factor: the energy after the step over the energy before it (1 without energy).
            fe = pValue2 > 0 ? pValue1 / pValue2 : (pValue1 > 0 ? 0 : 1);
        }

        public float fe { get; set; }
    }
}
