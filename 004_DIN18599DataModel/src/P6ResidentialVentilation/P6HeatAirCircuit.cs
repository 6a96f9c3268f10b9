using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6HeatAirCircuit : P58Circuit
    {
        public P6HeatAirEmissionComponent NewEmissionHeatAir(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

    }
}
