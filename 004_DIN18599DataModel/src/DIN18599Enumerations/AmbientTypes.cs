using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum AmbientTypes
    {
        Exterior,
        GroundLayer,
        Month,
        UnconditionedSpace,
        Year,
        Zone,
    }
}
