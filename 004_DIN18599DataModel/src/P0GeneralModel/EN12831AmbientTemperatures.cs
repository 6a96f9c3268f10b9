using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    public enum EN12831AmbientTemperatures
    {
        // with the codes of P0AmbientTemperature.enumAmbientType: inside the heated envelope, outdoors
        HeatedArea = P0AmbientTypeEnumerationType.UNCHANGED_INTERNAL,
        OutsideTemperature = P0AmbientTypeEnumerationType.ENVIRONMENTAL,
    }
}
