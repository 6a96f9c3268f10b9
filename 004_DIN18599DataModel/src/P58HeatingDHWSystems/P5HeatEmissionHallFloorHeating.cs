/*
 * Floor heating in a hall: the hall emission data plus a cover type code and an insulation level
 * code.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatEmissionHallFloorHeating : P5HeatEmissionHall
    {
        public short enumFloorHeatingCoverType { get; set; }
        public short enumFloorHeatingInsulationLevel { get; set; }
    }
}
