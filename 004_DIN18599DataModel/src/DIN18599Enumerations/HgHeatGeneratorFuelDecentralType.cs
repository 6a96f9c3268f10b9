/*
 * Holds short codes for decentral stoves: NewStove is 0 and OldStove is 1. They are plain
 * constants, not an enum type.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class HgHeatGeneratorFuelDecentralType
    {
        public const short NewStove = 0;
        public const short OldStove = 1;
    }
}
