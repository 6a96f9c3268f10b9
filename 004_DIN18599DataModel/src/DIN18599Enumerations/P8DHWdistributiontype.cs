/*
 * Hot water distribution as short codes: 0 is central and 1 is decentral.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P8DHWdistributiontype
    {
        public const short Central = 0;
        public const short Decentral = 1;
    }
}
