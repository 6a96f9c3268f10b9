using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum EmissionType
    {
        AirHeating,
        Electric,
        ElectricHeating,
        Hall,
        HeatingApplied,
        HeatingHall,
        None,
        TABS,
        Tabs,
        WaterFloor,
        WaterPanel,
        WaterPipeInBase,
        WaterPipeInCeiling,
        WaterPipeInWall,
        WaterRadiator,
    }
}
