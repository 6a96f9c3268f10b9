/*
 * Explicitly numbered, so member order is irrelevant; 0 has no name.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum P58EmitterControlBaseType
    {
        OutdoorTempCompensated_6 = 6,
        RoomTempControlLocalController_2 = 2,
    }
}
