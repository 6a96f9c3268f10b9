/*
 * Extends the cold generator component with compression chiller inputs: three flags and six
 * floats, three of them design values that start at -1 rather than 0.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ColdGeneratorComponentCompressionChiller : P7ColdGeneratorComponent
    {
        public bool bAirCooledCompressionChillerInExhaustAir { get; set; }
        public bool bAirCooledCompressionChillerIsSplitUnit { get; set; }
        public bool bIsDistrictCooling { get; set; }
        public float fEER_B { get; set; }
        public float fP_rd_mot { get; set; }
        // design values below 0 are not given: the calculation takes its own
        public float fP_rd_mot_design { get; set; } = -1f;
        /// <summary>
        /// Starts at -1, below 0, as fP_rd_mot_design above does.
        /// </summary>
        public float fSEER_design { get; set; } = -1f;
        public float ff_FC { get; set; }
        /// <summary>
        /// Also starts at -1, while ff_FC starts at 0.
        /// </summary>
        public float ff_FC_design { get; set; } = -1f;
    }
}
