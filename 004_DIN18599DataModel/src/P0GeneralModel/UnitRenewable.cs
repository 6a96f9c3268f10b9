using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class UnitRenewable
    {
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public Battery Battery { get; set; }
        public IBPArrayList Generators { get; set; } = new IBPArrayList();
        public IBPArrayList GetPVGenerators()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public ResultsEnergy ResultsEnergy { get; set; }
        public bool bHasBattery { get; set; }
    }
}
