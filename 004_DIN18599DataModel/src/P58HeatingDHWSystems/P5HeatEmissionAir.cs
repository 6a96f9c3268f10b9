using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatEmissionAir : P5HeatEmissionAuxiliary
    {
        public short enumControlVariable { get; set; }
        public short enumHeaterType { get; set; }
        public short enumPerformance { get; set; }
    }
}
