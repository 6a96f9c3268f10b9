/*
 * Results for one bin of a ventilation heat pump, used for the bin, binDHW and binAirHeating
 * arrays of P6HeatGeneratorHeatPumpComponent. Every instance allocates eighteen twelve-entry
 * arrays up front, so a bin array of n elements holds 18 × n arrays once each element is created.
 * Creating the bin array itself allocates none of them and leaves its slots null.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6ResultsHeatPumpPerBin : DIN18599DataModel.P58HeatingDHWSystems.P58ResultsHeatPumpPerBin
    {
        public float[] Q_x_outg_i { get; set; } = new float[12];
        public float[] fCOP_x_max { get; set; } = new float[12];
        public float[] fCOP_x_min { get; set; } = new float[12];
        public float[] fFC { get; set; } = new float[12];
        public float[] fPhi_rv_x_outg { get; set; } = new float[12];
        public float[] fPhi_rv_x_outg_max { get; set; } = new float[12];
        public float[] fPhi_rv_x_outg_min { get; set; } = new float[12];
        public float[] fPint { get; set; } = new float[12];
        public float[] fQ_rv_x_outg_i { get; set; } = new float[12];
        public float[] fQ_rv_x_outg_min_i { get; set; } = new float[12];
        public float[] fThetaSink { get; set; } = new float[12];
        public float[] fThetaSource { get; set; } = new float[12];
        public float[] f_w_h_i { get; set; } = new float[12];
        public float[] f_w_w_i { get; set; } = new float[12];
        public float[] fp_el_max { get; set; } = new float[12];
        public float[] fp_el_min { get; set; } = new float[12];
        public float[] fp_el_x_theta_hp { get; set; } = new float[12];
        public float[] fz_x { get; set; } = new float[12];
    }
}
