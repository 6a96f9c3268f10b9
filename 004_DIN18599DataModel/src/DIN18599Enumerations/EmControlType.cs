/*
 * Holds a single short control code, OnOff, set to 0.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class EmControlType
    {
        public const short OnOff = 0;
    }
}
