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
            throw new NotImplementedException(); // GEN-TODO
        }

        public float fe { get; set; }
    }
}
