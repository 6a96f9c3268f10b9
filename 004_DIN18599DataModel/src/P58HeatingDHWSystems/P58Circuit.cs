using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58Circuit : P0CircuitHVAC
    {
        public void DeleteEmission(string pSDHWDelete)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0Geometry Geometry { get; set; } = new P0Geometry();
        public P8DHWDistribution NewDistribution(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58OperatingData OperatingData { get; set; }
        public P58ResultsEnergy ResultsEnergy { get; set; } = new P58ResultsEnergy();
        public IBPArrayList alReferenceList { get; set; } = new IBPArrayList();
    }
}
