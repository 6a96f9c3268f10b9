using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyAC
    {
        public P7ResultsEnergyACMonthly[] Monthly { get; set; }
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void AddUpMonth()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P7ResultsEnergyACAnnual Annual { get; set; }
        public void Reset()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

    }
}
