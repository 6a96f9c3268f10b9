/*
 * The yearly cold totals that P7ResultsEnergyCold.AddUpMonth fills. The three cold energies are
 * declared as P7ResultsEnergyC but hold P7ResultsEnergyV objects. The auxiliary totals and fQ_vh
 * sit beside them.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyColdAnnual
    {
        // The cold energies are of the full kind (P7ResultsEnergyV), as the supplement-3 mapping reads them.
        public P7ResultsEnergyC fQ_c { get; set; } = new P7ResultsEnergyV();
        public P7ResultsEnergyC fQ_c_ac { get; set; } = new P7ResultsEnergyV();
        public P7ResultsAuxiliaryC fQ_c_ac_aux { get; set; } = new P7ResultsAuxiliaryC();
        public P7ResultsAuxiliaryC fQ_c_aux { get; set; } = new P7ResultsAuxiliaryC();
        public P7ResultsEnergyC fQ_c_rc { get; set; } = new P7ResultsEnergyV();
        public P7ResultsAuxiliaryC fQ_c_rc_aux { get; set; } = new P7ResultsAuxiliaryC();
        /// <summary>
        /// The only energy declared as P7ResultsEnergyV, so its fValue, set by AddUpMonth, can be
        /// read without a cast.
        /// </summary>
        public P7ResultsEnergyV fQ_vh { get; set; } = new P7ResultsEnergyV();
    }
}
