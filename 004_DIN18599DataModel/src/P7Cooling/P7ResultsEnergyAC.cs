using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyAC
    {
        public P7ResultsEnergyACMonthly[] Monthly { get; set; } = Utilities.NewArray<P7ResultsEnergyACMonthly>(P0MonthlyValue.NoOfMonths);
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void AddUpMonth()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P7ResultsEnergyACAnnual P58ResultsEnergyAnnual { get; set; } = new P7ResultsEnergyACAnnual();
        public void Reset()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P7ResultsEnergyACAnnual Annual { get; set; } = new P7ResultsEnergyACAnnual();
    }
}
