/*
 * Short aliases for four heat-generator codes from P58Enums.HeatGenerator. Because they are const,
 * they copy the source values at compile time, so a change there needs a recompile of this code.
 * HEAT_NVENTILATION maps to P6HeatPump.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    public static class P58GenerationTypeEnum
    {
        public const short HEAT_NVENTILATION = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.P6HeatPump;
        public const short HEAT_PUMP = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.HeatPump;
        public const short MICRO_CHP = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.MicroCHP;
        public const short SOLAR = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.Solar;
    }
}
