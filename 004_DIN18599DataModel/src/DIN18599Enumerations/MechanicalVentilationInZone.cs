using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum MechanicalVentilationInZone
    {
        Comprehensive,
        OnlyExhaust,
        OnlySupply,
        Partly,
        VSP_VSP,
        WithSupplyAndExhaust,
    }
}
