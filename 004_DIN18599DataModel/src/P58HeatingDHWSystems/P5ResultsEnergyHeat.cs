using System;
using System.Runtime.InteropServices;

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

        public Monthly[] Monthly { get; set; }
        public void AddUpMonth()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public Annual Annual { get; set; }
    }
}
