/*
 * One performance point of a heat pump; P6HeatGeneratorHeatPump keeps lists of these, and
 * enDataType is a plain short with no values defined here.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6HeatGeneratorHeatPumpDataPerBin : P0BaseClass
    {
        public short enDataType { get; set; }
        public float fCOP_t_x_i { get; set; }
        public float fepsilon_el_h_WP_i { get; set; }
        public float fp_el_x_WP_i { get; set; }
        public float ftheta_sink_i { get; set; }
        public float ftheta_source_i { get; set; }
    }
}
