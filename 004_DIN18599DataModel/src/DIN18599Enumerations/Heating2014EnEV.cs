/*
 * Declares the sole member, hghldFlueGasTemperatureDecrease, which is 0 and the default.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum Heating2014EnEV
    {
        hghldFlueGasTemperatureDecrease,
    }
}
