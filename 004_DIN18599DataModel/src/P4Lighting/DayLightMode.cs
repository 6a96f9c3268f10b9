using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    public enum DayLightMode
    {
        Mean_DF,
    }
}
