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

        /// <summary>
        /// Event codes of the CHP checks: the codes of P58's errors and warnings.
        /// </summary>
        public static class KernelErrors
        {
            public const short CHPError = 31;
            public const short CHPWarning = 30;
        }

    }
}
