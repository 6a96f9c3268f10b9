/*
 * A gas flow heater type that adds only a unit count, stored as a short, to P58HeatGenerator.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8DHWGeneratorGasFlowHeater : P58HeatGenerator
    {
        public short sNumberOfUnits { get; set; }
    }
}
