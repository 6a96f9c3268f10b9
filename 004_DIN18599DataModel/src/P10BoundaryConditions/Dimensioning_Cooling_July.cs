/*
 * Holds the single float ftheta_e that P10ClimaticZone keeps as its July cooling dimensioning
 * entry.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P10BoundaryConditions
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Dimensioning_Cooling_July
    {
        public float ftheta_e { get; set; }
    }
}
