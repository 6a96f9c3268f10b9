using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58ResultsHeatPumpPerBinDHW
    {
        public float[] P_gen_combi { get; set; } = new float[12];
        public float[] P_gen_sng { get; set; } = new float[12];
        public IBPArrayList Phi_gen_combi_corr { get; set; } = new IBPArrayList();
        public IBPArrayList Phi_gen_sng_corr { get; set; } = new IBPArrayList();
        public float[] fCOP_C_eff_g_i { get; set; } = new float[12];
        public float[] fCOP_combi_i { get; set; } = new float[12];
        public float[] fCOP_sin_i { get; set; } = new float[12];
        public float[] ff_T_g_i { get; set; } = new float[12];
        public float[] ftheta_source_i { get; set; } = new float[12];
    }
}
