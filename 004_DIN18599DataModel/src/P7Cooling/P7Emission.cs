/*
 * Base of the cooling emissions, holding only the circuit type that subclass constructors such as
 * P7ColdWaterEmission set.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7Emission : P0BaseClass
    {
        public DIN18599DataModel.DIN18599Enumerations.P0Enums.CircuitType enCircuitType { get; set; }
    }
}
