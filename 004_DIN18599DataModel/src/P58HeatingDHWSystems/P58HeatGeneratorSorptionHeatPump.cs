using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorSorptionHeatPump : P58HeatGenerator
    {
        public P58HeatGeneratorSorptionHeatPumpDataPerBin[] DataPerBinDHW { get; set; }
        public P58HeatGeneratorSorptionHeatPumpDataPerBin[] DataPerBinHeating { get; set; }
        public bool bAbsoluteValueForPh_gen_aux_av { get; set; }
        public bool bDataPerBin_Standard { get; set; }
        public short enumHeatPumpType { get; set; }
        public float fP_int_lower { get; set; }
        public float fP_n_WP { get; set; }
    }
}
