/*
 * Holds one nested enum that marks a construction element either as a glass facade or as any other
 * element.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Enumerations
{
    public static class EnEV09_1_Enum
    {
        public enum EnEV09ConstructionElementType
        {
            /// <summary>
            /// First member, so it has the underlying value 0 and is the enum's default.
            /// </summary>
            Other_Not_Applicable,
            Glass_Facade,
        }
    }
}
