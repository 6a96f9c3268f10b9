using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum EnumHeatGeneratorComponentType
    {
        BioEngineDriewnHeatPump,
        BiomassBoiler,
        CompressorAirConditioner,
        GasEngineDriewnHeatPump,
        HeatGenPiping,
        HotAirHeater,
        LiquidCondensingBoiler,
        PumpAirConditioner,
    }
}
