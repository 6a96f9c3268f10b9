using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Where a pipe runs, with the codes of P58CircuitPipe.RunningType: inside the heated area, or
    /// in the unheated area.
    /// </summary>
    public enum HeatingDHWPosition
    {
        hdpHomogeneousArea = DIN18599DataModel.P58HeatingDHWSystems.P58CircuitPipe.RunningType.Internal,
        hdpInhomogeneousAreaRC = DIN18599DataModel.P58HeatingDHWSystems.P58CircuitPipe.RunningType.External,
    }
}
