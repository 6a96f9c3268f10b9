/*
 * Has only True, set to 1; the default value 0 has no name.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum BooleanValue10
    {
        True = 1,
    }
}
