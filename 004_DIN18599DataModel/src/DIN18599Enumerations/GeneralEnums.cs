using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class GeneralEnums
    {
        public static class CHPType
        {
            public const short PauschalerGehalt = 0;
            public const short Stirlingmotor = 1;
            public const short Stirlingmotor_EG = 2;
        }

        public enum KernelErrors
        {
            CHPError,
            CHPWarning,
        }

    }
}
