using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7DistributionWithPump
    {
        public IBPArrayList<P7CircuitPumpComponent> Pumps { get; set; } = new IBPArrayList<P7CircuitPumpComponent>();
        public P7ResultsEnergyCold ResultsEnergyCold { get; set; } = new P7ResultsEnergyCold();
    }
}
