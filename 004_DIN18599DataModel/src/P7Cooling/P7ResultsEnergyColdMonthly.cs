/*
 * One month of cold results. fQ_c, fQ_c_ac and fQ_c_rc are declared as P7ResultsEnergyC but
 * created as P7ResultsEnergyV, so code that reads their fValue must cast. fValue is the month's
 * total that P7ResultsEnergyCold.AddUp forms from the three cold processes.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyColdMonthly
    {
        public float fQ_I_cc { get; set; }
        public float fQ_I_ch { get; set; }
        public P7ResultsEnergyC fQ_c { get; set; } = new P7ResultsEnergyV();
        public P7ResultsEnergyC fQ_c_ac { get; set; } = new P7ResultsEnergyV();
        public P7ResultsAuxiliaryC fQ_c_ac_aux { get; set; } = new P7ResultsAuxiliaryC();
        public P7ResultsAuxiliaryC fQ_c_aux { get; set; } = new P7ResultsAuxiliaryC();
        public P7ResultsEnergyC fQ_c_rc { get; set; } = new P7ResultsEnergyV();
        public P7ResultsAuxiliaryC fQ_c_rc_aux { get; set; } = new P7ResultsAuxiliaryC();
        /// <summary>
        /// AddUp sets fQ_m_ac_aux.fValue, but P7ResultsEnergyCold's yearly sums take neither
        /// fQ_m_ac nor its auxiliary.
        /// </summary>
        public P7ResultsEnergyM fQ_m_ac { get; set; } = new P7ResultsEnergyM();
        public P7ResultsAuxiliaryM fQ_m_ac_aux { get; set; } = new P7ResultsAuxiliaryM();
        public P7ResultsEnergyV fQ_vc { get; set; } = new P7ResultsEnergyV();
        public P7ResultsEnergyV fQ_vh { get; set; } = new P7ResultsEnergyV();
        public float fValue { get; set; }
    }
}
