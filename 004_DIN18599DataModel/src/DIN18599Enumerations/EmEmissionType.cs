using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class EmEmissionType
    {
        // The 2018 consistency check's names of the emitter types (EmissionType).
        public const short FloorHeating = (short)EmissionType.WaterFloor;
        public const short Hall = (short)EmissionType.HeatingHall;
    }
}
