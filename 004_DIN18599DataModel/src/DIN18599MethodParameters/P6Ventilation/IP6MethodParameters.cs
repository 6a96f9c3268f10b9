/*
 * Declares an empty COM-visible interface for the ventilation method parameters.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599MethodParameters.P6Ventilation
{
    [ComVisible(true)]
    public interface IP6MethodParameters
    {
    }
}
