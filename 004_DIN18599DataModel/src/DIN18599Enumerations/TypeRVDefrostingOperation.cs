/*
 * One short constant, Periodical, with value 0.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class TypeRVDefrostingOperation
    {
        public const short Periodical = 0;
    }
}
