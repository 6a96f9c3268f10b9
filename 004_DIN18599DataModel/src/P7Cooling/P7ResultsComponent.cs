/*
 * Holds three monthly results of a component. AddUp calls AddUp on each of the three, so any
 * monthly field added later must be added to AddUp as well.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsComponent
    {
        public P0MonthlyValue fQ_I_x { get; set; } = new P0MonthlyValue();
        public void AddUp()
        {
            fQ_I_x.AddUp();
            fQ_x.AddUp();
            fQ_x_aux.AddUp();
        }

        public P0MonthlyValue fQ_x { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_x_aux { get; set; } = new P0MonthlyValue();
    }
}
