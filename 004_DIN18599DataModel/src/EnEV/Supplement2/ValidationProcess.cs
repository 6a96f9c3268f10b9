/*
 * Enumeration of validation processes; its only member is Supplement2Ph, with value 0.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Supplement2
{
    public enum ValidationProcess
    {
        Supplement2Ph,
    }
}
