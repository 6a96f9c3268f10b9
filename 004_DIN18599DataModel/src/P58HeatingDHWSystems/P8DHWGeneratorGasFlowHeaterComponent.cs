/*
 * A gas flow heater generator component. Its constructor presets the generation type to Gas, and
 * it carries its own monthly value series, created empty at construction so it can be filled
 * without a null check.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8DHWGeneratorGasFlowHeaterComponent : P58HeatGeneratorComponent
    {
        public P8DHWGeneratorGasFlowHeaterComponent()
        {
            enumGenerationType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.Gas;
        }

        public P0MonthlyValue Q_w_zuend { get; set; } = new P0MonthlyValue();
    }
}
