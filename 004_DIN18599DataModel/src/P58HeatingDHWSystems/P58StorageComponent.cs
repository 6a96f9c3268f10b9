/*
 * Describes one storage component: ambient temperature, geometry and energy results as
 * sub-objects, an optional link to a P58Storage, and flat inputs and monthly arrays. Every
 * sub-object except Storage is created with the component.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58StorageComponent : P0BaseClass
    {
        /// <summary>
        /// Typed as P0AmbientTemperature but started as a P0AmbientZone, which the assignment shows
        /// is a kind of P0AmbientTemperature; a caller may swap in another kind.
        /// </summary>
        public P0AmbientTemperature AmbientTemperature { get; set; } = new P0AmbientZone();
        public P0Geometry Geometry { get; set; } = new P0Geometry();
        public P58ResultsEnergy ResultsEnergy { get; set; } = new P58ResultsEnergy();
        /// <summary>
        /// This property has no initializer, so it stays null until set; read it only after a null
        /// check.
        /// </summary>
        public P58Storage Storage { get; set; }
        public bool bAdoptGeometry { get; set; }
        public bool bCombinedStorageUsedForSolarOnly { get; set; }
        /// <summary>
        /// Each _Standard flag pairs with the float of the same stem below, such as bV_s_Standard
        /// with fV_s. The flag and the value are stored independently, and fV_s_max has no flag.
        /// </summary>
        public bool bP_Pumpe_Standard { get; set; }
        public bool bStorageGeneratorSameRoom { get; set; }
        public bool bUA_sb_s_Standard { get; set; }
        public bool bV_s_Standard { get; set; }
        public bool bV_s_aux_Standard { get; set; }
        public bool bV_s_sol_Standard { get; set; }
        public bool bq_B_s_Standard { get; set; }
        public short enUnitType { get; set; }
        public short enumPositioningType { get; set; }
        public float fP_Pumpe { get; set; }
        public float fUA_sb_s { get; set; }
        public float fV_s { get; set; }
        public float fV_s_aux { get; set; }
        public float fV_s_max { get; set; }
        public float fV_s_sol { get; set; }
        public float feta_s { get; set; }
        public float ff_N { get; set; }
        public float ff_Verbindung { get; set; }
        public float fq_B_s { get; set; }
        public float[] ft_P { get; set; } = new float[12];
        public float[] ftheta_h_s { get; set; } = new float[12];
        public float ftheta_k { get; set; }
        public float ftheta_w_m { get; set; }
        public short sn_s { get; set; }
        public string strStorageID { get; set; }
    }
}
