using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8DHWEmissionComponent : P58EmissionComponent
    {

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
