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

        public static class PipeInsulation
        {
            public const short Excellent = 0;
            public const short ExternalWall10m15m = 1;
            public const short ExternalWall15m20m = 2;
            public const short ExternalWall20m = 3;
            public const short MineralInsulationIndependent = 4;
            public const short MineralInsulationPoorIndependent = 5;
            public const short Reduced = 6;
            public const short Standard = 7;
            public const short Uninsulated = 8;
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
