/*
 * Extends P58HeatGenerator with a collector type code, float coefficients and boolean flags, all
 * held as plain auto-properties with no logic or validation.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    /// <summary>
    /// AutoDual generates a COM interface from the public members, so adding, removing or
    /// reordering properties changes that interface for COM clients.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorSolar : P58HeatGenerator
    {
        public bool bIAM_50_Standard { get; set; }
        public bool bQ_w_g_aux_Standard { get; set; }
        public bool bc_Standard { get; set; }
        public bool beta_0_Standard { get; set; }
        public bool bk_1_Standard { get; set; }
        public bool bk_2_Standard { get; set; }
        /// <summary>
        /// Stored as a raw short; nothing here checks its range.
        /// </summary>
        public short enumCollectorType { get; set; }
        public float fIAM_50 { get; set; }
        public float fc { get; set; }
        public float feta_0 { get; set; }
        public float fk_1 { get; set; }
        public float fk_2 { get; set; }
    }
}
