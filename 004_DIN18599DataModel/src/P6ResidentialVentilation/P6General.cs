/*
 * Holds HeatPumpRV, whose implicit values are ExhaustAir = 0 and OutdoorAir = 1.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    public static class P6General
    {
        public enum HeatPumpRV
        {
            ExhaustAir,
            OutdoorAir,
        }

    }
}
