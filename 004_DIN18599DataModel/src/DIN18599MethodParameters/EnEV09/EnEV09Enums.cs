using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599MethodParameters.EnEV09
{
    public static class EnEV09Enums
    {
        public enum CeTypesOfExteriorConstructionAreas
        {
            ExteriorWall,
            Floor,
            RoofTop,
            Soffit,
            Window,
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
