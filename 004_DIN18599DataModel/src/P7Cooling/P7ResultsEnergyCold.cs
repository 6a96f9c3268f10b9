using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyCold
    {
        public P7ResultsEnergyColdMonthly[] Monthly { get; set; } = Utilities.NewArray<P7ResultsEnergyColdMonthly>(P0MonthlyValue.NoOfMonths);
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void AddUpMonth()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P7ResultsEnergyColdAnnual P58ResultsEnergyAnnual { get; set; } = new P7ResultsEnergyColdAnnual();
        public void Reset()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float[] fQ_x_aux { get; set; }
        public P7ResultsEnergyColdAnnual Annual { get; set; } = new P7ResultsEnergyColdAnnual();
    }
}
