using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8DHWCircuit : P58Circuit
    {
        public P8DHWEmissionComponent NewEmissionDHW(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

    }
}
