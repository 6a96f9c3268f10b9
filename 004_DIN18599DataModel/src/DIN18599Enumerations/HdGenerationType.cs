using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// The 2018 operating-data calculator's names of the generator kinds (P58HeatGeneratorComponent.enumGenerationType),
    /// with the values of P58Enums.HeatGenerator.
    /// </summary>
    public enum HdGenerationType
    {
        Boiler = P58Enums.HeatGenerator.BoilerInteral,
        ChpUnit = P58Enums.HeatGenerator.MicroCHP,
        DHWHeatPump = P58Enums.HeatGenerator.HeatPump,
        DetailledBoiler = P58Enums.HeatGenerator.Gas,
        HeatPump = P58Enums.HeatGenerator.HeatPump,
        HeatPumpRV = P58Enums.HeatGenerator.P6HeatPump,
        Solar = P58Enums.HeatGenerator.Solar,
    }
}
