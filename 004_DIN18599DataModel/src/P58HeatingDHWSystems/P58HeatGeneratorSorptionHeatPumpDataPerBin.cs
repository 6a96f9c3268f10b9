/*
 * One data point of a sorption heat pump: two test temperatures with the auxiliary power figures
 * and efficiency at that point, as a plain class not derived from P0BaseClass.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorSorptionHeatPumpDataPerBin
    {
        public float fPaux_P0 { get; set; }
        public float fPx_gen_aux_av { get; set; }
        public float feta_x_op_a { get; set; }
        public float ftheta_RA_Test { get; set; }
        public float ftheta_VA_Test { get; set; }
    }
}
