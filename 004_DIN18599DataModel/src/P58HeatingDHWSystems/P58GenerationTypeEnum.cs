using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    public enum P58GenerationTypeEnum
    {
        HEAT_NVENTILATION,
        HEAT_PUMP,
        MICRO_CHP,
        SOLAR,
    }
}
