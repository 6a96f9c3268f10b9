using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6HeatAirEmissionComponent : P5HeatEmissionComponent
    {
        /// <summary>
        /// The supply air of a residential ventilation circuit as emitter.
        /// </summary>
        public P6HeatAirEmissionComponent()
        {
            enCircuitType = DIN18599DataModel.DIN18599Enumerations.P0Enums.CircuitType.HeatAirRV;
        }

        public string strLinkedRVDomain { get; set; }
    }
}
