using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    // the detailed codes of a decentral hall heater as the 2018 generation compares them: below 4
    // those of the generation efficiency table; a warm-air heater's 4 (walls above 4.5 m) and 5
    // (displacement ventilation), a light radiator's 4 (indirect exhaust)
    public enum EnumHallDecentralTypeDetailed
    {
        LightRadiationIndirectExhaust = 4,
        WarmAirDisplacementFloorWallHeightGreater5 = 5,
        WarmAirWallHeighbiggerThan4_5m = 4,
    }
}
