/*
 * Holds seven parts of one energy result. AddEnergy adds all seven into a yearly object, while the
 * monthly totals use only b, ce, d and s.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyC
    {
        public float b { get; set; }
        public float ce { get; set; }
        public float d { get; set; }
        public float f { get; set; }
        public float outg { get; set; }
        public float reg { get; set; }
        public float s { get; set; }
    }
}
