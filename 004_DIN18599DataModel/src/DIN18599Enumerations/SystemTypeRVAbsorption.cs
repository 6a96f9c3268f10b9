/*
 * Two absorption working pairs: H2O_LiBr is 0 and NH3_H2O is 1.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum SystemTypeRVAbsorption
    {
        H2O_LiBr,
        NH3_H2O,
    }
}
