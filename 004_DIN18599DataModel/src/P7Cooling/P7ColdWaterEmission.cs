/*
 * A cold-water emission whose constructor sets the inherited circuit type to cold-water supply and
 * return. It adds one emission type code.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ColdWaterEmission : P7Emission
    {
        public P7ColdWaterEmission()
        {
            enCircuitType = DIN18599DataModel.DIN18599Enumerations.P0Enums.CircuitType.CoolingColdWaterSupplyAndReturn;
        }

        public short enumEmissionType { get; set; }
    }
}
