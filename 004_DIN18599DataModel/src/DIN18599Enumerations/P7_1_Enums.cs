/*
 * Holds TypeT as the literal 1, not cast from P7Enums.Chiller, so the two numbers stay equal only
 * if kept so by hand.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P7_1_Enums
    {
        public static class HgHeatAbsorptionChillerType
        {
            // the thermal (absorption) chiller, P7ColdGenerator.enumChiller 1 (P7Enums.Chiller)
            public const short TypeT = 1;
        }
    }
}
