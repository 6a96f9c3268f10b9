/*
 * Manually loaded biomass generator: four floats, each paired by stem with a _Standard flag (for
 * example beta_GZ_Standard with feta_GZ), plus a control code.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatGeneratorBiomassManuallyLoaded : P58HeatGenerator
    {
        public bool beta_Betrieb_Standard { get; set; }
        public bool beta_GZ_Standard { get; set; }
        public bool btheta_h_s_max_Standard { get; set; }
        public bool bz_HK_m_Standard { get; set; }
        public short enumBiomassControl { get; set; }
        public float feta_Betrieb { get; set; }
        public float feta_GZ { get; set; }
        public float ftheta_h_s_max { get; set; }
        public float fz_HK_m { get; set; }
    }
}
