using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    public static class P8DHWEnums
    {
        public enum P8DHWCirculation
        {
            dhc1CirculationWithHotWaterLine,
            dhc3NoCirculation,
        }

        public enum P8DHWDistributionSystem
        {
            hdsDHWSystem,
        }

    }
}
