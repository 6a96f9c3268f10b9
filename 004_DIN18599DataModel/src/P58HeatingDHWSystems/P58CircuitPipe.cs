using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58CircuitPipe : P0BaseClass
    {
        public static class DHWPipeType
        {
            public const short Branch = 0;
            public const short Distribution_lines_and_group_lines = 1;
            public const short Riser = 2;
        }

        /// <summary>
        /// Insulation of a pipe, with the codes the pipe tables read: 0 to 2 insulated (better
        /// than, as, worse than the standard), 3 uninsulated, 4 to 6 laid in an outer wall (by the
        /// building's length), 7 and 8 with mineral insulation.
        /// </summary>
        public static class PipeInsulation
        {
            public const short Excellent = 0;
            public const short Standard = 1;
            public const short Reduced = 2;
            public const short Uninsulated = 3;
            public const short ExternalWall10m15m = 4;
            public const short ExternalWall15m20m = 5;
            public const short ExternalWall20m = 6;
            public const short MineralInsulationIndependent = 7;
            public const short MineralInsulationPoorIndependent = 8;
        }

        public static class PipeType
        {
            public const short Branch = 0;
            public const short Distribution_lines_and_group_lines = 1;
            public const short Riser = 2;
        }

        public static class RunningType
        {
            public const short External = 0;
            public const short Internal = 1;
        }

        public short enumPipeInsulation { get; set; }
        public float fU { get; set; }
    }
}
