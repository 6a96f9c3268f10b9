/*
 * A monthly value that also carries five monthly parts; P1EnergyPerService.AddUp overwrites its
 * own months with the sum of c, c_ac, c_rc, h_r and st.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Cooling : P0MonthlyValue
    {
        public P0MonthlyValue c { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue c_ac { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue c_rc { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue h_r { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue st { get; set; } = new P0MonthlyValue();
    }
}
