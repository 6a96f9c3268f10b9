/*
 * Five glazing kinds, numbered 0 to 4 by order; reordering the members changes their numbers.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    public enum P4EnEVGlazingType
    {
        EnEVGlazingTypeEinscheiben,
        EnEVGlazingTypeLE4,
        EnEVGlazingTypeLustron,
        EnEVGlazingTypeUbGt1_4,
        EnEVGlazingTypeZweifach,
    }
}
