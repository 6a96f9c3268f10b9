using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyM : P7ResultsEnergyC
    {
        public float outg { get; set; }
        public float b { get; set; }
        public float ce { get; set; }
        public int d { get; set; }
        public float f { get; set; }
    }
}
