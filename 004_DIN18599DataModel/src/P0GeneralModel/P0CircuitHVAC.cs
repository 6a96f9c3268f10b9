using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0CircuitHVAC : P0BaseClass
    {
        public P8DHWDistribution[] Distributions { get; set; }
        public P5HeatEmissionComponent[] Emissions { get; set; }
        public ExpenditureNumbers ExpenditureNumbers { get; set; }
    }
}
