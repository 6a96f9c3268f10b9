/*
 * Static holder of a single short code constant, vPresetInPart4, equal to 0.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    public static class P0Orientation
    {
        public const short vPresetInPart4 = 0;
    }
}
