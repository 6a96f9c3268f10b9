/*
 * Extends the cold generator component with many inputs, stored as short codes and floats. It also
 * holds a monthly value Q_rc_g and a twelve-slot float array, both created with the object.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ColdGeneratorComponentRV : P7ColdGeneratorComponent
    {
        /// <summary>
        /// Each new object starts with its own instance, so readers need no null check unless a
        /// caller sets one.
        /// </summary>
        public P0MonthlyValue Q_rc_g { get; set; } = new P0MonthlyValue();
        public bool bAmbientIsCooled { get; set; }
        public short enumChillerRV { get; set; }
        public short enumCoolingEmissionLimitType { get; set; }
        public short enumExtendedBuildingInformation { get; set; }
        public short enumRecooling { get; set; }
        public short enumSystemControlRV { get; set; }
        public short enumSystemTypeRV { get; set; }
        public float fHeatWaterInletTemperature { get; set; }
        public float fP_el_c { get; set; }
        public float fP_el_c_P0 { get; set; }
        public float fP_el_c_therm { get; set; }
        public float fP_pu_sum { get; set; }
        /// <summary>
        /// Sized by the literal 12, not by P0MonthlyValue.NoOfMonths as the result arrays are, so
        /// loops over it must stay within twelve slots.
        /// </summary>
        public float[] f_g_cu { get; set; } = new float[12];
        public float ff_c_limit { get; set; }
        public float ff_c_limit_ced { get; set; }
        public float ff_c_limit_g { get; set; }
        public float fp_el_fan { get; set; }
    }
}
