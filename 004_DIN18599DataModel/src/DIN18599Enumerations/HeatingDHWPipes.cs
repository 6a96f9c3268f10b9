using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// The pipe sections of a distribution with the codes of P58CircuitPipe.PipeType: A branch,
    /// S riser, V distribution line.
    /// </summary>
    public enum HeatingDHWPipes
    {
        hdaPipeA = DIN18599DataModel.P58HeatingDHWSystems.P58CircuitPipe.PipeType.Branch,
        hdaPipeS = DIN18599DataModel.P58HeatingDHWSystems.P58CircuitPipe.PipeType.Riser,
        hdaPipeV = DIN18599DataModel.P58HeatingDHWSystems.P58CircuitPipe.PipeType.Distribution_lines_and_group_lines,
    }
}
