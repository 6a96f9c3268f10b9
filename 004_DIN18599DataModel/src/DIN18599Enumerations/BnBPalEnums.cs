/*
 * Groups the error codes; BNBBP_TechnicalError has the implicit value 0.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class BnBPalEnums
    {
        public enum ErrorCodes
        {
            BNBBP_TechnicalError,
        }

    }
}
