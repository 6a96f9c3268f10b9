/*
 * Declares an empty COM-visible interface for the generation method parameters.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599MethodParameters.P9Generation
{
    [ComVisible(true)]
    public interface IP9MethodParameters
    {
    }
}
