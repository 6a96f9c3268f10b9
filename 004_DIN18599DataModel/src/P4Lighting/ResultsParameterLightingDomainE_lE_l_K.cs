/*
 * A partial factor fe that is only ever set from outside. Left at 0, it zeroes the domain's
 * product.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsParameterLightingDomainE_lE_l_K
    {
        public float fe { get; set; }
    }
}
