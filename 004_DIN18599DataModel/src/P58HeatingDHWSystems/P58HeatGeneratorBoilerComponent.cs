/*
 * A boiler placed in a generation unit, with flags that choose standard or given values, scalar
 * test data, and twelve-element monthly result arrays. Its constructor tags the component as a
 * boiler through enumGenerationType, so code holding a base-class reference can tell it apart by
 * the generation code without a type test.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorBoilerComponent : P58HeatGeneratorComponent
    {
        /// <summary>
        /// The constructor runs after the base initializers, so the code set here replaces the base
        /// default of zero.
        /// </summary>
        public P58HeatGeneratorBoilerComponent()
        {
            enumGenerationType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.BoilerInteral;
        }

        public bool bAtmosphericGasBoiler { get; set; }
        public bool bBiomassBoilerAutomatic { get; set; }
        public bool bBiomassBoilerAutomaticNoBufferStorage { get; set; }
        public bool bCombinedBoiler { get; set; }
        public bool bCondensingBoilerGas { get; set; }
        public bool bCondensingBoilerLiquid { get; set; }
        public bool bP_aux_P0_Standard { get; set; }
        public bool bP_aux_Pn_Standard { get; set; }
        public bool bP_aux_pint_Standard { get; set; }
        public bool bbeta_k_pl_Standard { get; set; }
        public bool beta_k_Pint_Standard { get; set; }
        public bool beta_k_Pn_Standard { get; set; }
        public bool bq_B70_Standard { get; set; }
        public short enumPumpmanagement { get; set; }
        public float fFaktor_G { get; set; }
        public float fFaktor_H { get; set; }
        public float fP_aux_Pint { get; set; }
        public float fP_aux_Pn { get; set; }
        /// <summary>
        /// Each monthly array has one slot per month, index 0 to 11, but a setter may swap in an
        /// array of another length. None of these arrays are summed by the base AddUp.
        /// </summary>
        public float[] fP_aux_pl_Bio_korr { get; set; } = new float[12];
        public float[] fP_h_g_aux { get; set; } = new float[12];
        public float[] fQ_B_w { get; set; } = new float[12];
        public float[] fQ_h_g_v { get; set; } = new float[12];
        public float[] fQdot_B_h { get; set; } = new float[12];
        public float[] fQdot_V_g_100 { get; set; } = new float[12];
        public float[] fQdot_V_g_pl { get; set; } = new float[12];
        public float fbeta_k_pl { get; set; }
        public float[] feta_k_100_Betrieb { get; set; } = new float[12];
        public float feta_k_Pint { get; set; }
        public float feta_k_Pn { get; set; }
        public float feta_k_Pn_w { get; set; }
        public float[] feta_k_pl_Betrieb { get; set; } = new float[12];
        public float[] ff_beta_Bio { get; set; } = new float[12];
        public float ff_g_PM { get; set; }
        public float fq_B70 { get; set; }
        public float[] fq_B_theta_h { get; set; } = new float[12];
        public float[] fq_B_theta_w { get; set; } = new float[12];
        public float[] fq_s_theta_h { get; set; } = new float[12];
        public float[] fq_s_theta_w { get; set; } = new float[12];
        public float[] ft_w_100 { get; set; } = new float[12];
        public float ftheta_g_m { get; set; }
        public float ftheta_g_test_100 { get; set; }
        public float ftheta_g_test_pl { get; set; }
        /// <summary>
        /// These are links by ID to a hot-water generator and a hot-water unit; the strings are
        /// stored as given and are not resolved to objects here.
        /// </summary>
        public string strLinkedGeneratorDHWID { get; set; }
        public string strLinkedUnitDHWID { get; set; }
    }
}
