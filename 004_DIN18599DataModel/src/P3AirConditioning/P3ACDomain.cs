using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P3AirConditioning
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P3ACDomain
    {
        public bool bCoolingDemandIsCompleteMetByIncreaseOfAirVolumeFlow { get; set; }
        public bool bHasHumidification { get; set; }
        public object enAirConditioning { get; set; }
        public object enMechanicalVentilationInZone { get; set; }
    }
}
