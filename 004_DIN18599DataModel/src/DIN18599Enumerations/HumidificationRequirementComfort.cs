/*
 * Holds the comfort humidification requirement as short codes: KeinAbbau is 0 and
 * OptimaleLuftfeuchte is 1.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class HumidificationRequirementComfort
    {
        public const short KeinAbbau = 0;
        public const short OptimaleLuftfeuchte = 1;
    }
}
