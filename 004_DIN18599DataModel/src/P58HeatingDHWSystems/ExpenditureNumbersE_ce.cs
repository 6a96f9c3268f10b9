using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Utilities;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ExpenditureNumbersE_ce
    {
        public void SetAndCalc(float pValue1, float pFQ_c_ce_g)
        {
            // Energy the step takes in over the energy it delivers.
            fe = Utilities.ExpenditureFactor(pValue1, pFQ_c_ce_g);
        }

        public float fe { get; set; }
    }
}
