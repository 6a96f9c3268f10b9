using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599Enumerations;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58Distribution : P0BaseClass
    {
        public P58CircuitPipeComponent NewPipe(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58CircuitPumpComponent NewPump(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public IBPArrayList<P58CircuitPipeComponent> Pipes { get; set; } = new IBPArrayList<P58CircuitPipeComponent>();
        public IBPArrayList<P58CircuitPumpComponent> Pumps { get; set; } = new IBPArrayList<P58CircuitPumpComponent>();
        public P58ResultsEnergy ResultsEnergy { get; set; } = new P58ResultsEnergy();
        public P58Enums.HeatingDHW enTypeOfDistribution { get; set; }
    }
}
