/*
 * Extends the cold generator component with ground water inputs: a pump type code, one float, and
 * a monthly value QC_reg_GW that each new object gets its own instance of.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ColdGeneratorComponentGroundWater : P7ColdGeneratorComponent
    {
        public P0MonthlyValue QC_reg_GW { get; set; } = new P0MonthlyValue();
        public short enumGroundWaterPumpType { get; set; }
        public float ftheta_W_Rueck { get; set; }
    }
}
