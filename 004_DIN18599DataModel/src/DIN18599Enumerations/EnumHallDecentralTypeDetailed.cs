using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum EnumHallDecentralTypeDetailed
    {
        LightRadiationIndirectExhaust,
        WarmAirDisplacementFloorWallHeightGreater5,
        WarmAirWallHeighbiggerThan4_5m,
    }
}
