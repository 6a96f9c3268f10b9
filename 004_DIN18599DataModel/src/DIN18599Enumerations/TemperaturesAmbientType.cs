using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Where a generator, storage or pipe is installed (P0AmbientTemperature.enumAmbientType), with
    /// the codes of P0AmbientTypeEnumerationType: tatFreeE inside the heated envelope, tatZone in the
    /// zones linked to its ambient (their mean temperature), tatINZ outside the envelope in an
    /// unheated space, eNone outdoors.
    /// </summary>
    public enum TemperaturesAmbientType
    {
        eNone = DIN18599DataModel.P0GeneralModel.P0AmbientTypeEnumerationType.ENVIRONMENTAL,
        tatFreeE = DIN18599DataModel.P0GeneralModel.P0AmbientTypeEnumerationType.UNCHANGED_INTERNAL,
        tatINZ = DIN18599DataModel.P0GeneralModel.P0AmbientTypeEnumerationType.UNCONDITIONED,
        tatZone = DIN18599DataModel.P0GeneralModel.P0AmbientTypeEnumerationType.ZONE_AVERAGE,
    }
}
