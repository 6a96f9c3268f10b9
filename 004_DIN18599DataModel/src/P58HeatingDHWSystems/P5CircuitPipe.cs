using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    public static class P5CircuitPipe
    {
        /// <summary>
        /// Pipe kinds as plain short codes 0 to 2, not as an enum.
        /// </summary>
        public static class CircuitPipetype
        {
            public const short Branch = 0;
            public const short Distribution_lines_and_group_lines = 1;
            public const short Riser = 2;
        }

    }
}
