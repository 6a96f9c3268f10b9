using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    /// <summary>
    /// The EnEV 2009 types of construction elements and fenestration systems.
    /// </summary>
    public static class EnEV09
    {
        public enum ConstructionElementsType
        {
            None,
            ExteriorWallLightA,
            ExteriorWallLightB,
            RoofLightA,
            RoofLightB,
        }

        public enum FenestrationsSystemsType
        {
            None,
            WindowLightA,
            WindowLightB,
        }
    }
}
