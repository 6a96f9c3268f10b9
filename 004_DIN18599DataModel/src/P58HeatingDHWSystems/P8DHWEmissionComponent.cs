using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8DHWEmissionComponent : P58EmissionComponent
    {
        /// <summary>
        /// A hot-water draw-off point of a DHW circuit with its own operating data.
        /// </summary>
        public P8DHWEmissionComponent()
        {
            base.OperatingData = new P8OperatingData();
            enCircuitType = DIN18599DataModel.DIN18599Enumerations.P0Enums.CircuitType.DHW;
        }


        /// <summary>
        /// The operating data of the emission (hot water).
        /// </summary>
        public new P8OperatingData OperatingData
        {
            get { return (P8OperatingData)base.OperatingData; }
            set { base.OperatingData = value; }
        }
    }
}
