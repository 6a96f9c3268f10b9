using System;
using System.Runtime.InteropServices;
using BeldeRen;
using DIN18599DataModel.P10BoundaryConditions;

namespace DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions
{
    /// <summary>
    /// Method parameters of boundary conditions (part 10).
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class P10MethodParameters
    {
        protected AdditionalInterfaces theAdditionalInterfaces;

        public P10MethodParameters(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }
        public P10ClimaticZone GetStandardClimaticZone(string pValue1)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float GetSupplyAirChange()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

    }
}
