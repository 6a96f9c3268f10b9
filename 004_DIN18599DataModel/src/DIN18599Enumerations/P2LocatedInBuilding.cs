using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P2LocatedInBuilding
    {
        public const short BuildingAttic = 0;
        public const short BuildingCellar = 1;
        // The 2018 ventilation calculator's name for the zone that gets no air change.
        public const short HeatedAreaBelowGround = BuildingAttic;
    }
}
