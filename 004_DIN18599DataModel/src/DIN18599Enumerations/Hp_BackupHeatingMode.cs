using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum Hp_BackupHeatingMode
    {
        ALTERNATING,
        IN_PARALLEL,
        REPLACE_BELOW_BIV,
    }
}
