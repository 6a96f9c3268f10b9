/*
 * A pump type: a dimensioning code and power values, with two flags marking standard values.
 * Components refer to it through P58CircuitPumpComponent.Pump.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58CircuitPump : P0BaseClass
    {
        public static class DimensioningPump
        {
            public const short eq_ind = 0;
            public const short oversized = 1;
        }

        public bool bP_Pump_Standard { get; set; }
        public bool bdeltatheta_z_Standard { get; set; }
        /// <summary>
        /// Holds DimensioningPump codes 0 or 1, but the short type accepts any other value too.
        /// </summary>
        public short enumDimensioningPump { get; set; }
        public float fP_Pump { get; set; }
        public float fb { get; set; }
    }
}
