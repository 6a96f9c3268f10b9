/*
 * Adds four scalar inputs to the inherited cooling distribution; feta_rc_d and feta_rc_d_design
 * are separate values, so setting one leaves the other unchanged.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P7Cooling;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6CoolingDistribution : P7Distribution
    {
        public float fP_fan { get; set; }
        public float fP_pu { get; set; }
        public float feta_rc_d { get; set; }
        public float feta_rc_d_design { get; set; }
    }
}
