/*
 * Decentral fuel-fired room heaters as short codes 0 to 6. The two fillable stoves differ only by
 * new or old building, at 5 and 6.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class TypeHGDecentralFuel
    {
        public const short GasStoveConvectic = 0;
        public const short GasStoveConvecticRadiator = 1;
        public const short HeatingRoomStove = 2;
        public const short HeatingRoomStoveWall = 3;
        public const short OpenFire = 4;
        public const short StoveFillableNewBuilding = 5;
        public const short StoveFillableOldBuilding = 6;
    }
}
