/*
 * Bundles one instance of each part calculator as public fields, so a single object can be handed
 * around and every calculator reached through it.
 */
using DIN18599P1Calculator;
using DIN18599P2Calculator;
using DIN18599P3Calculator;
using DIN18599P4Calculator;
using DIN18599P58Calculator;
using DIN18599P7Calculator;
using DIN18599P9Calculator;

namespace BeldeRen
{
    public class CalculatorsInterfaces
    {
        public P1Calculator CalculatorP1;
        public P2Calculator CalculatorP2;
        public P3Calculator CalculatorP3;
        public P4Calculator CalculatorP4;
        public P58Calculator CalculatorP58;
        public P7Calculator CalculatorP7;
        public P9Calculator CalculatorP9;
    }
}
