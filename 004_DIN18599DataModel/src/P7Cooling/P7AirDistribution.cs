/*
 * Adds three scalar inputs, fA_K_A, ff_vc_d and ff_vh_d, to the inherited cooling distribution.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7AirDistribution : P7Distribution
    {
        public float fA_K_A { get; set; }
        public float ff_vc_d { get; set; }
        public float ff_vh_d { get; set; }
    }
}
