using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    public static class P6CircuitPipe
    {
        public enum DuctType
        {
            Air,
            Exhaust,
        }

        public enum PipeType
        {
            Distribution_lines_and_group_lines,
            Riser,
            Valve,
        }

    }
}
