/*
 * Declares an empty COM-visible interface for the lighting method parameters.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599MethodParameters.P4Lighting
{
    [ComVisible(true)]
    public interface IP4MethodParameters
    {
    }
}
