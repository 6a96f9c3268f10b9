using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum HeatEmissionType
    {
        // the air heating of EmissionType
        hetAir = EmissionType.AirHeating,
    }
}
