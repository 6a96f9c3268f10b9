/*
 * Extends the cold generator component with ground probe inputs: pump, ground and probe types as
 * short codes, a probe count and two floats. QC_reg_GS is a monthly value that each new object
 * gets.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ColdGeneratorComponentGroundProbes : P7ColdGeneratorComponent
    {
        public P0MonthlyValue QC_reg_GS { get; set; } = new P0MonthlyValue();
        public short enumGroundProbesPumpType { get; set; }
        public short enumGroundType { get; set; }
        public short enumProbeType { get; set; }
        public float flt_ES { get; set; }
        public float fq_ES { get; set; }
        /// <summary>
        /// Held as a short, so counts above 32767 do not fit.
        /// </summary>
        public short sNumProbes { get; set; }
    }
}
