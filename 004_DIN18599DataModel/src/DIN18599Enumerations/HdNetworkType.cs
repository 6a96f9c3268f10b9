/*
 * Holds one network-type code as a short constant: SinglePipeSystem, with the value 0.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class HdNetworkType
    {
        public const short SinglePipeSystem = 0;
    }
}
