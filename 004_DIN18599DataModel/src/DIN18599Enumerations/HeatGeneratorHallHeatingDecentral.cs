/*
 * Lists two decentral hall generator members, valued 0 and 1 in declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum HeatGeneratorHallHeatingDecentral
    {
        hghldpH_NKleiner60,
        hghldtGasIRH,
    }
}
