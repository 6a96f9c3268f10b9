/*
 * One generator within a cold generation unit: the P7ColdGenerator it uses, efficiency inputs with
 * flags ending in _ExternalData, and energy results held partly as P0MonthlyValue and partly as
 * twelve-entry float arrays. enGenerationType is set by the creating helper, for example
 * CompressionChiller from NewColdGeneratorCompressionChiller.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ColdGeneratorComponent : P0BaseClass
    {
        /// <summary>
        /// No initializer: null until assigned, and strGeneratorID is a separate string that
        /// nothing here keeps in step with it.
        /// </summary>
        public P7ColdGenerator Generator { get; set; }
        public P0MonthlyValue Q_aux_C_f_therm { get; set; } = new P0MonthlyValue();
        public bool bEER_ExternalData { get; set; }
        public bool bFreeCoolingServerRoomHighLoad { get; set; }
        public bool bPLV_AV_ExternalData { get; set; }
        public bool bzeta_ExternalData { get; set; }
        public short enumFreeCooling { get; set; }
        public short enumFreeReCooling { get; set; }
        public short enumMultiProcessingSystemType { get; set; }
        public short enumSystem { get; set; }
        public float fEER { get; set; }
        public float fEER_Bestand { get; set; }
        public float fPLV_AV { get; set; }
        public float[] fQ_C_f_R_elektr { get; set; } = new float[12];
        /// <summary>
        /// A scalar kept beside the array above; nothing here keeps it equal to any total of that
        /// array.
        /// </summary>
        public float fQ_C_f_R_elektr_a { get; set; }
        public P0MonthlyValue fQ_C_f_elektr { get; set; } = new P0MonthlyValue();
        public float[] fQ_C_f_therm { get; set; } = new float[12];
        public P0MonthlyValue fQ_C_outg { get; set; } = new P0MonthlyValue();
        public float[] fQ_C_outg_therm { get; set; } = new float[12];
        public float fQdot_C_therm { get; set; }
        public float fQdot_R_outg { get; set; }
        public float fSEER { get; set; }
        public float ff_C_Bestand { get; set; }
        public float ff_Par { get; set; }
        // design values below 0 are not given: the calculation takes its own
        public float ff_Par_design { get; set; } = -1f;
        public float ff_R_FC { get; set; }
        /// <summary>
        /// Each _design value is paired with a plain value that starts at 0, not -1, so 0 there is
        /// an ordinary value.
        /// </summary>
        public float ff_R_FC_design { get; set; } = -1f;
        public float ff_R_av { get; set; }
        public float ff_R_av_design { get; set; } = -1f;
        public float ff_SP { get; set; }
        public float ff_Seq { get; set; }
        public float ff_Seq_design { get; set; } = -1f;
        public float ff_m_ac_f { get; set; }
        public float fq_R_elektr { get; set; }
        public float[] ft_R_op { get; set; } = new float[12];
        public float fzeta { get; set; }
        public float fzeta_AV { get; set; }
        public string strEnergySource { get; set; }
        public string strGeneratorID { get; set; }
        /// <summary>
        /// Holds the enum's zero value until set; NewColdGeneratorCompressionChiller sets it to
        /// CompressionChiller.
        /// </summary>
        public DIN18599Enumerations.P7Enums.CgColdGenerationType enGenerationType { get; set; }
    }
}
