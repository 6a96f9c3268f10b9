using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    public static class P5CircuitPipe
    {
        public enum CircuitPipetype
        {
            Branch,
            Distribution_lines_and_group_lines,
            Riser,
        }

    }
}
