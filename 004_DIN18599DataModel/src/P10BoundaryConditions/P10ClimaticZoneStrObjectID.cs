using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P10BoundaryConditions
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P10ClimaticZoneStrObjectID
    {
        public bool StartsWith(string pValue1)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

    }
}
