using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    public enum P0AmbientTypeEnumerationType
    {
        CELLAR,
        COLD,
        ENVIRONMENTAL,
        UNCHANGED_INTERNAL,
        UNCONDITIONED,
        ZONE_AVERAGE,
    }
}
