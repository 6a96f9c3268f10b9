/*
 * A decentral hall heating generator placed in a unit, tagged HallDecentral by its constructor,
 * carrying one monthly series, Eta_h_gen, that is created empty with the object.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorHallHeatingComponent : P58HeatGeneratorComponent
    {
        public P58HeatGeneratorHallHeatingComponent()
        {
            enumGenerationType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.HallDecentral;
        }

        public P0MonthlyValue Eta_h_gen { get; set; } = new P0MonthlyValue();
    }
}
