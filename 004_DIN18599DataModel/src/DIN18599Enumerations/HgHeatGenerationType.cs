using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum HgHeatGenerationType
    {
        P5HeatGeneratorFuelDecentral,
    }
}
