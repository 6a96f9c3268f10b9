/*
 * The single member takes the number of P2Enums.UnconditionedType.UnconditionedInside, so a cast
 * in either direction maps the two onto each other.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum TypeOfUnconditionedZone
    {
        P0_DataModel_Data_0276 = (int)P2Enums.UnconditionedType.UnconditionedInside,
    }
}
