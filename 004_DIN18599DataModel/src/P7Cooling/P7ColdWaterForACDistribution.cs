/*
 * A cold-water distribution with pumps for air-conditioning units, adding a pipe placement code
 * and one float.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ColdWaterForACDistribution : P7DistributionWithPump
    {
        public short enumPipePlacement { get; set; }
        public float feta_c_ac_d { get; set; }
    }
}
