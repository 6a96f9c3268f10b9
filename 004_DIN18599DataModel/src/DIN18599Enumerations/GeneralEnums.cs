using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class GeneralEnums
    {
        public enum CHPType
        {
            PauschalerGehalt,
            Stirlingmotor,
            Stirlingmotor_EG,
        }

        public enum KernelErrors
        {
            CHPError,
            CHPWarning,
        }

    }
}
