/*
 * Groups the duct-type and pipe-type codes as short constants, each group numbered from 0.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    public static class P6CircuitPipe
    {
        /// <summary>
        /// Kept as short constants, not enums, so they compare directly with short fields without a
        /// cast.
        /// </summary>
        public static class DuctType
        {
            public const short Air = 0;
            public const short Exhaust = 1;
        }

        public static class PipeType
        {
            public const short Distribution_lines_and_group_lines = 0;
            public const short Riser = 1;
            public const short Valve = 2;
        }

    }
}
