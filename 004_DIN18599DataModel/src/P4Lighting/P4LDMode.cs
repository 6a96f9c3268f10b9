using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    public enum P4LDMode
    {
        ExternallySetMonthlyFactors,
        RF,
        Simple2D,
    }
}
