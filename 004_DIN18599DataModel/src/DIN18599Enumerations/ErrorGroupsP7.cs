/*
 * Holds one error group code, PumpsAndCooling, set explicitly to 32.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum ErrorGroupsP7
    {
        PumpsAndCooling = 32,
    }
}
