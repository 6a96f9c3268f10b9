/*
 * Adds nothing to P7ResultsEnergyC; it is the base of P7ResultsEnergyV.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyM : P7ResultsEnergyC
    {
    }
}
