/*
 * Holds steam moistener inputs: a steam generation code, one float, and an energy source given as
 * a string.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7SteamMoistener
    {
        public short enumSteamGeneration { get; set; }
        public float ff_m_ac_f { get; set; }
        public string strEnergySource { get; set; }
    }
}
