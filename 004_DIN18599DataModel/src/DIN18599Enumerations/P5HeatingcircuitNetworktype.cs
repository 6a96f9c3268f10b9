/*
 * Gives the heating circuit's network layout as short codes: 0 is central and 1 is decentral
 * interconnected.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P5HeatingcircuitNetworktype
    {
        public const short Central_unarmored_distribution = 0;
        public const short Decentral_interconnected = 1;
    }
}
