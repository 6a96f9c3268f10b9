using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// How the auxiliary energy of a cooling circuit pump is calculated: Normal in detail, the
    /// other modes (1, 2) by the simplified method, whose factor table they index from 1.
    /// </summary>
    public enum enumP7CircuitPumpComponentCalculationModePump
    {
        Normal = 0,
    }
}
