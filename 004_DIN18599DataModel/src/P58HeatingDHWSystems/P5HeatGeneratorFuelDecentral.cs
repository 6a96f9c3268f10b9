/*
 * Decentral fuel-fired generator: a short type code, a nested enum of five kinds numbered 0 to 4
 * in declaration order, and six floats.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatGeneratorFuelDecentral : P58HeatGenerator
    {
        public short enumFuelDecentralType { get; set; }
        public enum enumTypeFuelDecentral
        {
            Chimney_gasboiler,
            Chimney_oilboiler,
            Oven,
            Wallflame_oilboiler,
            Wood_oven,
        }

        public float falpha_h_gen_direct { get; set; }
        /// <summary>
        /// The design value is stored apart from falpha_h_gen_direct, and nothing here keeps the
        /// two in step.
        /// </summary>
        public float falpha_h_gen_direct_design { get; set; }
        public float falpha_h_gen_indirect { get; set; }
        public float ff_gen_indirect { get; set; }
        public float ff_h_gen_direct { get; set; }
        public float fq_h_ce_direct { get; set; }
    }
}
