/*
 * Sets hdiStandard to the number of P58CircuitPipe.PipeInsulation.Standard, so the two always
 * carry the same value.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum HeatingDHWPipeInsulation
    {
        hdiStandard = DIN18599DataModel.P58HeatingDHWSystems.P58CircuitPipe.PipeInsulation.Standard,
    }
}
