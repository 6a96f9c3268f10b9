/*
 * Declares an empty COM-visible interface for the cooling method parameters.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599MethodParameters.P7Cooling
{
    [ComVisible(true)]
    public interface IP7MethodParameters
    {
    }
}
