/*
 * The yearly air-conditioning total, holding one P7ResultsEnergyM that
 * P7ResultsEnergyAC.AddUpMonth fills.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyACAnnual
    {
        public P7ResultsEnergyM fQ_m_ac { get; set; } = new P7ResultsEnergyM();
    }
}
