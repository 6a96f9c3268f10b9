/*
 * Numbers three functions of part 4 in a nested enum, from 0 to 2 in declared order.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599EventHandling
{
    public static class P4
    {
        public enum P4Functions
        {
            CalcluateInstalledPower,
            CalculateFsResults,
            CalculateQlExternal,
        }

    }
}
