/*
 * Declares an empty COM-visible interface with no members to implement.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599MethodParameters.P1Navigator
{
    [ComVisible(true)]
    public interface IP1MethodParameters
    {
    }
}
