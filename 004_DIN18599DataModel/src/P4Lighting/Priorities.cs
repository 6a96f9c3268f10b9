using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    public enum Priorities
    {
        EnEVWarning,
        InputDataError,
    }
}
