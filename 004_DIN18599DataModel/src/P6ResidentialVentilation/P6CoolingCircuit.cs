/*
 * Reuses the cooling circuit unchanged under its own type, adding no members.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P7Cooling;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6CoolingCircuit : P7Circuit
    {
    }
}
