/*
 * Decentral hall-heating generator: three short codes, a nested enum and seven floats.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatGeneratorHallHeatingDecentral : P58HeatGenerator
    {
        public short enumHallDecentralType { get; set; }
        public short enumHallDecentralTypeDetailed { get; set; }
        public short enumNominalHeatOutput { get; set; }
        /// <summary>
        /// none is declared last, so its value is 3, not 0; a zeroed short code maps to Airheater,
        /// not to none.
        /// </summary>
        public enum enumTypeHallDecentral
        {
            Airheater,
            DirectHallHeating,
            InductionHallHeating,
            none,
        }

        public float fRoomHeight { get; set; }
        public float fV_Abluft_spez { get; set; }
        public float fc_p_Abluft { get; set; }
        // below 0: not given, the generation efficiency comes from the tables
        public float feta_h_gen_design { get; set; } = -1f;
        public float ff { get; set; }
        public float ff_LR { get; set; }
        public float ftheta_Abluft { get; set; }
    }
}
