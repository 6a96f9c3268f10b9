using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    public enum EN12831AmbientTemperatures
    {
        HeatedArea,
        OutsideTemperature,
    }
}
