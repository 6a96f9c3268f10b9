using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Utilities;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ExpenditureNumbersE_s
    {
        public void SetAndCalc(float pValue1, float pValue2)
        {
            // Energy the step takes in over the energy it delivers.
            fe = Utilities.ExpenditureFactor(pValue1, pValue2);
        }

        public float fe { get; set; }
    }
}
