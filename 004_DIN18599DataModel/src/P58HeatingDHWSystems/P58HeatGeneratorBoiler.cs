/*
 * Product data of a boiler, adding efficiencies, auxiliary power figures, and burner and boiler
 * type codes to the common generator data.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorBoiler : P58HeatGenerator
    {
        /// <summary>
        /// The boiler types by efficiency class, with the codes of P58Enums.HeatGeneratorBoilerType.
        /// </summary>
        public static class BoilerType
        {
            /// <summary>
            /// These constants copy the enumeration codes, so comparing enumBoilerType against
            /// BoilerType gives the same result as comparing against
            /// P58Enums.HeatGeneratorBoilerType.
            /// </summary>
            public const short Low_Temperature_Boilers = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGeneratorBoilerType.LowTemperatureBoiler;
            public const short Condensing_Boiler = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGeneratorBoilerType.Condensing;
        }

        public bool bElectricBoilerControl { get; set; }
        public bool bq_A_alternative { get; set; }
        public short enumBiomassBurnerType { get; set; }
        /// <summary>
        /// Held as a plain short, not an enum type, so codes outside the BoilerType constants are
        /// stored unchanged.
        /// </summary>
        public short enumBoilerType { get; set; }
        public short enumBoilerTypeAdditional { get; set; }
        public short enumCondensingBurnerType { get; set; }
        public float fP_aux_100 { get; set; }
        public float fP_aux_SB { get; set; }
        public float fP_aux_pl { get; set; }
        public float fbeta_k_pl { get; set; }
        public float feta_k_100 { get; set; }
        public float feta_k_pl { get; set; }
        public float fq_A { get; set; }
        public float fq_B70 { get; set; }
    }
}
