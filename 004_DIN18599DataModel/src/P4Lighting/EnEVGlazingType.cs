using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    public enum EnEVGlazingType
    {
        k13,
        k17,
        rIV_rV,
        rVI,
        rVII,
    }
}
