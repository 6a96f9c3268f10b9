/*
 * Declares an empty COM-visible interface; it requires no members of implementers.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599MethodParameters.P58HeatingDHWSystems
{
    [ComVisible(true)]
    public interface IP58MethodParameters
    {
    }
}
