/*
 * Electric heating emission: two short codes on top of the auxiliary emission data. The class
 * declares no constructor, so its emission type is whatever the base classes set.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatEmissionElectric : P5HeatEmissionAuxiliary
    {
        public short enumElectricType { get; set; }
        public short enumPositionCircuit { get; set; }
    }
}
