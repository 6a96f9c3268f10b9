/*
 * Lists two decentral pipe layouts: hdadTree66_80 is 0 and hdadTree8_10 is 1, in declaration
 * order.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum HeatingDHWPipesDecentral
    {
        hdadTree66_80,
        hdadTree8_10,
    }
}
