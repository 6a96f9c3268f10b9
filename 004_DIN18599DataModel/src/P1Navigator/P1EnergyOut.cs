using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    /// <summary>
    /// Energy of an energy source given off by the building (fed into the grid), per month; the
    /// total is the sum of its parts.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1EnergyOut : P0MonthlyValue
    {
        public override void AddUp()
        {
            for (int i = 0; i < NoOfMonths; i++)
            {
                this[i] = Q_f_out_PV[i];
            }
            Q_f_out_PV.AddUp();
            base.AddUp();
        }

        /// <summary>
        /// Electricity of photovoltaics and wind turbines fed into the grid.
        /// </summary>
        public P0MonthlyValue Q_f_out_PV { get; set; } = new P0MonthlyValue();
    }
}
