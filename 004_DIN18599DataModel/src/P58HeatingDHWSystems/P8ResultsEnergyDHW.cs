using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8ResultsEnergyDHW
    {
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P8ResultsEnergyDHWMonthly[] Monthly { get; set; } = Utilities.NewArray<P8ResultsEnergyDHWMonthly>(P0MonthlyValue.NoOfMonths);
        public void AddUpMonth()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58ResultsEnergyAnnual Annual { get; set; } = new P58ResultsEnergyAnnual();
    }
}
