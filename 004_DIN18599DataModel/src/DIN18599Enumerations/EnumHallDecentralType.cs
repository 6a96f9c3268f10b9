using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    // the codes of the decentral hall heaters (P5HeatGeneratorHallHeatingDecentral.enumHallDecentralType)
    // as the 2018 generation compares them: 1 a warm-air heater
    public enum EnumHallDecentralType
    {
        WarmAir = 1,
    }
}
