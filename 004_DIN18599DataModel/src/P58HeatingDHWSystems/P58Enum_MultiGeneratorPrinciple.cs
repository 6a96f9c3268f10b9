/*
 * A single principle, valued 0, covering up to four generators.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    public enum P58Enum_MultiGeneratorPrinciple
    {
        Up_to_four_Generators_heat_and_DHW,
    }
}
