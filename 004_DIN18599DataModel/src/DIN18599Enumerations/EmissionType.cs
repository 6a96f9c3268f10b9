using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Heat emitters (P58Emission.enumEmissionType). The DIN V 18599-5 editions name some types
    /// differently; the names of one type share its value.
    /// </summary>
    public enum EmissionType
    {
        WaterRadiator = 0,
        WaterFloor = 1,
        WaterPanel = WaterFloor,
        Electric = 2,
        ElectricHeating = Electric,
        HeatingApplied = 3,
        AirHeating = HeatingApplied,
        HeatingHall = 4,
        Hall = HeatingHall,
        TABS = 5,
        Tabs = TABS,
        None = 6,
        WaterPipeInCeiling = 7,
        WaterPipeInWall = 8,
        WaterPipeInBase = 9,
    }
}
