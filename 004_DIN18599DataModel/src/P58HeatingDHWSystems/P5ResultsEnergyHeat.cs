using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5ResultsEnergyHeat
    {
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5Results[] Monthly { get; set; } = Utilities.NewArray<P5Results>(P0MonthlyValue.NoOfMonths);
        public void AddUpMonth()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58ResultsEnergyAnnual Annual { get; set; } = new P58ResultsEnergyAnnual();
    }
}
