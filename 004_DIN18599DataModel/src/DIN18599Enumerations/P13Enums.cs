/*
 * Groups the decentral fuel heater types; its nested enum numbers five kinds from 0 to 4 in
 * declaration order, with Coal_Stove first.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P13Enums
    {
        public enum HgFuelDecentralType
        {
            Coal_Stove,
            Gas_Room_Heater,
            Gas_dark_heater,
            Oil_Lamp_Heater_Vaporization,
            Tiled_Stove,
        }

    }
}
