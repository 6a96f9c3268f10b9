using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// The 2011 standard auxiliary power's names of the boiler codes (P58HeatGeneratorBoiler.enumBoilerType,
    /// P58Enums.HeatGeneratorBoilerType), each the code that the base's literal stands for at the same
    /// place of the same rule (DIN V 4701-10, Tab. C.4-8).
    /// </summary>
    public enum EnumHeatGeneratorComponentType
    {
        BioEngineDriewnHeatPump = 6,
        BiomassBoiler = 5,
        CompressorAirConditioner = 2,
        GasEngineDriewnHeatPump = 4,
        HeatGenPiping = 1,
        HotAirHeater = 1,
        LiquidCondensingBoiler = 0,
        PumpAirConditioner = 3,
    }
}
