/*
 * Product data of a sorption heat pump: separate point lists for heating and hot water, both of
 * P58HeatGeneratorSorptionHeatPumpDataPerBin items, plus a type code and power figures.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorSorptionHeatPump : P58HeatGenerator
    {
        public IBPArrayList<P58HeatGeneratorSorptionHeatPumpDataPerBin> DataPerBinDHW { get; set; } = new IBPArrayList<P58HeatGeneratorSorptionHeatPumpDataPerBin>();
        /// <summary>
        /// Unlike in P58HeatGeneratorHeatPump, the heating list is a plain property with no data
        /// classes behind it.
        /// </summary>
        public IBPArrayList<P58HeatGeneratorSorptionHeatPumpDataPerBin> DataPerBinHeating { get; set; } = new IBPArrayList<P58HeatGeneratorSorptionHeatPumpDataPerBin>();
        public bool bAbsoluteValueForPh_gen_aux_av { get; set; }
        public bool bDataPerBin_Standard { get; set; }
        public short enumHeatPumpType { get; set; }
        public float fP_int_lower { get; set; }
        public float fP_n_WP { get; set; }
    }
}
