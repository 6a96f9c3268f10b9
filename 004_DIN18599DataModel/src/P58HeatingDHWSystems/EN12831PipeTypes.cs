using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    /// <summary>
    /// Where a pipe runs, numbered as HeatingDHWPipes (A, S, V) that the report sums it under.
    /// </summary>
    public enum EN12831PipeTypes
    {
        OutsideZone = 0,
        InZone = 1,
        OwnSpace = 2,
    }
}
