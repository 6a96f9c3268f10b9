using System;
using System.Runtime.InteropServices;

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

        public P8ResultsEnergyDHWMonthly[] Monthly { get; set; }
        public void AddUpMonth()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P8ResultsEnergyDHWAnnual Annual { get; set; }
    }
}
