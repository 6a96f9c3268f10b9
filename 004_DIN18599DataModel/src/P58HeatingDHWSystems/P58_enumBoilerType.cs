/*
 * A one-member enum whose value equals HeatGeneratorBoilerType.Biomass, so casts between the two
 * agree.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    public enum P58_enumBoilerType
    {
        Biomassekessel = DIN18599Enumerations.P58Enums.HeatGeneratorBoilerType.Biomass,
    }
}
