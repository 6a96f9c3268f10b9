using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    // A distribution of cold water, whose pumps the calculation of its circuit takes.
    public class P7DistributionWithPump : P7Distribution
    {
        public IBPArrayList<P7CircuitPumpComponent> Pumps { get; set; } = new IBPArrayList<P7CircuitPumpComponent>();
    }
}
