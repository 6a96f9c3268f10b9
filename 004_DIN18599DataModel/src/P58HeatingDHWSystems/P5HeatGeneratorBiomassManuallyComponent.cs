/*
 * Manually loaded biomass generator component: sets its generation type at construction and holds
 * floats with _Standard flags, plus four monthly arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatGeneratorBiomassManuallyComponent : P58HeatGeneratorComponent
    {
        public P5HeatGeneratorBiomassManuallyComponent()
        {
            enumGenerationType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.BiomassManually;
        }

        /// <summary>
        /// The flags pair with floats by stem, such as bQdot_N_max_Standard with fQdot_N_max.
        /// fA_Auf and fV_S_HK have no flag, and bGeometry_Standard has no float of the same stem.
        /// </summary>
        public bool bGeometry_Standard { get; set; }
        public bool bQ_N_GZ_Standard { get; set; }
        public bool bQ_aux_GZ_Standard { get; set; }
        public bool bQdot_N_max_Standard { get; set; }
        public bool bQdot_N_min_Standard { get; set; }
        public bool bV_HK_Standard { get; set; }
        public bool bf_el_Betrieb_Standard { get; set; }
        public float fA_Auf { get; set; }
        public float fQ_N_GZ { get; set; }
        public float fQ_aux_GZ { get; set; }
        public float fQdot_N_max { get; set; }
        public float fQdot_N_min { get; set; }
        public float fV_HK { get; set; }
        public float fV_S_HK { get; set; }
        /// <summary>
        /// The four twelve-entry arrays are allocated zero-filled with the object.
        /// </summary>
        public float[] ff_Q_GZ { get; set; } = new float[12];
        public float[] ff_Qdot { get; set; } = new float[12];
        public float[] ff_ce { get; set; } = new float[12];
        public float ff_el_Betrieb { get; set; }
        public float[] fx_Z { get; set; } = new float[12];
    }
}
