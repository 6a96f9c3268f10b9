/*
 * Holds the auxiliary energy parts of a cold process and their total fValue, which
 * P7ResultsEnergyCold sets to the sum of the four parts.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsAuxiliaryC
    {
        public float ce_aux { get; set; }
        public float d_aux { get; set; }
        public float g_aux { get; set; }
        public float s_aux { get; set; }
        public float fValue { get; set; }
    }
}
