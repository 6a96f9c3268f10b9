using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Utilities;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ExpenditureNumbersE_g
    {
        public void SetAndCalc(float pFQ_c_w_ges, float pFQ_c_w_g)
        {
            // Energy the step takes in over the energy it delivers.
            fe = Utilities.ExpenditureFactor(pFQ_c_w_ges, pFQ_c_w_g);
        }

        public float fe { get; set; }
    }
}
