using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58CircuitPipe : P0BaseClass
    {
        public enum DHWPipeType
        {
            Branch,
            Distribution_lines_and_group_lines,
            Riser,
        }

        public enum PipeInsulation
        {
            Excellent,
            ExternalWall10m15m,
            ExternalWall15m20m,
            ExternalWall20m,
            MineralInsulationIndependent,
            MineralInsulationPoorIndependent,
            Reduced,
            Standard,
            Uninsulated,
        }

        public enum PipeType
        {
            Branch,
            Distribution_lines_and_group_lines,
            Riser,
        }

        public enum RunningType
        {
            External,
            Internal,
        }

        public short enumPipeInsulation { get; set; }
        public float fU { get; set; }
    }
}
