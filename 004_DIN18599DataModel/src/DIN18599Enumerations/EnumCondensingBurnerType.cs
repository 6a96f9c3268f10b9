using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum EnumCondensingBurnerType
    {
        // the non-modulating burner of a condensing boiler (enumCondensingBurnerType 1)
        CondensingBurner = 1,
    }
}
