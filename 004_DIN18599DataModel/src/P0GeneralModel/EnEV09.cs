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
            // The glazed walls and roofs among the element types, which keep their own U-value in
            // the reference building (the EnEV results read them as 6 to 8).
            None = 0,
            ExteriorWallLightA = 6,
            ExteriorWallLightB = 7,
            RoofLightA = 8,
            RoofLightB = 9,
        }

        public enum FenestrationsSystemsType
        {
            None,
            WindowLightA,
            WindowLightB,
        }
    }
}
