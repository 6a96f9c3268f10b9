/*
 * Lighting codes: daylight-dependent rooms and light direction as short constants, and lamp and
 * shading kinds as enums numbered implicitly by declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P4Enums
    {
        public static class DaylightDependentRooms
        {
            /// <summary>
            /// Equals 0, which is also the default of an unset short field.
            /// </summary>
            public const short No = 0;
        }

        /// <summary>
        /// Values follow declaration order from 0 (Fluorescent_lamp_compact 0, LED_with_driver 12,
        /// enumLampType_T8_eco 30). Inserting or reordering a member shifts every later number,
        /// including values stored as integers.
        /// </summary>
        public enum LampType
        {
            Fluorescent_lamp_compact,
            Fluorescent_lamp_compact_KVG_VVG,
            Fluorescent_lamp_compact_two_ECG,
            Fluorescent_lamp_compact_two_KVG,
            Fluorescent_lamp_tubular_KVG_VVG,
            Fluorescent_lamp_tubular_two_ECG,
            Fluorescent_lamp_tubular_two_KVG,
            Halogen_lamp,
            IC,
            Incandescent_lamp,
            LED_tubular,
            LED_way,
            LED_with_driver,
            LED_without_driver,
            enumLampType_CompactFluorescentLamps,
            enumLampType_FT16mm,
            enumLampType_FT26mm,
            enumLampType_FT26mm_eco,
            enumLampType_FT26mm_prem,
            enumLampType_HID_HCI_HSI,
            enumLampType_HT12,
            enumLampType_HalogenIncandescentLamps,
            enumLampType_IncandescentLamps,
            enumLampType_LED_CLASS,
            enumLampType_LED_CLASS_150Lm_per_W,
            enumLampType_LED_CRI,
            enumLampType_LED_CRI_150Lm_per_W,
            enumLampType_MixedDischargeLampsMasterFinoAndMasterPointFastone,
            enumLampType_T5,
            enumLampType_T8,
            enumLampType_T8_eco,
        }

        public static class LightingType
        {
            public const short Direct = 0;
            public const short DirectIndirect = 1;
            public const short Indirect = 2;
        }

        public enum ShadingType
        {
            AutoInternal,
            /// <summary>
            /// GlareInternal (1) and GlareInternal_ (2) are separate members and never compare
            /// equal.
            /// </summary>
            GlareInternal,
            GlareInternal_,
            Glare_Protection,
            Glare_Protection_Light_Control,
            No_Sun_and_Glare_Protection,
            NoneGlareNoneSun,
            Sun_and_Glare_Protection_Automatic,
        }

    }
}
