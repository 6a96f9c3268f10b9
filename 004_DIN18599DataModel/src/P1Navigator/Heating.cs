/*
 * A monthly value with three monthly parts; P1EnergyPerService.AddUp overwrites its own months
 * with h + h_ac + rv.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Heating : P0MonthlyValue
    {
        public P0MonthlyValue h { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue h_ac { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue rv { get; set; } = new P0MonthlyValue();
    }
}
