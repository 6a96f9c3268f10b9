using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Where a zone lies in the building (P0ZoneVentilation.enumLocatedInBuilding): a normal
    /// storey, the default, an attic or a cellar; attics and cellars have their own air change.
    /// </summary>
    public static class P2LocatedInBuilding
    {
        public const short BuildingAttic = 1;
        public const short BuildingCellar = 2;
        // The 2018 ventilation calculator's name for a zone below ground, which gets no air change.
        public const short HeatedAreaBelowGround = BuildingCellar;
    }
}
