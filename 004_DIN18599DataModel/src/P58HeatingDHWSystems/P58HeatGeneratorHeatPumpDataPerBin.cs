/*
 * One heat pump performance point keyed by source and sink temperature, with COP values, power and
 * relative output; DataPerBinDHW holds a list of these.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorHeatPumpDataPerBin : P0BaseClass
    {
        public float fCOP_i { get; set; }
        public float fCOP_w_t_i { get; set; }
        public float fP_es_i { get; set; }
        public float fPhi_g_rel_i { get; set; }
        public float ftheta_sink_i { get; set; }
        public float ftheta_source_i { get; set; }
    }
}
