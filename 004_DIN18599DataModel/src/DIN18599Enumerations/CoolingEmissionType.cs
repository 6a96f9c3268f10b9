/*
 * Names four cooling emission types, valued 0 to 3 in declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum CoolingEmissionType
    {
        AirCooled_active,
        AirCooled_passive,
        Refrigerant_DirectEvaporation,
        WaterCooled,
    }
}
