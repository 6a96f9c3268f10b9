using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599MethodParameters.EnEV09
{
    public static class EnEV09Enums
    {
        public enum CeTypesOfExteriorConstructionAreas
        {
            // The element types 1 to 15 are the rows of the reference table; these areas have no
            // row, except the window, whose row the KfW calculation reads.
            ExteriorWall = 16,
            Floor = 17,
            RoofTop = 18,
            Soffit = 19,
            Window = 4,
        }

        public enum FsTypesOfExteriorConstructionAreas
        {
            Door,
            Skylight,
            portal,
            rollingDoor,
        }

    }
}
