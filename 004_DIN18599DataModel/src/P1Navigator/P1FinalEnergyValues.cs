/*
 * Groups one energy source's final energy for a building: the by-service totals in Q_f, the
 * Q_f_in, Q_f_out and Q_f_prod values, and source metadata filled by P1FinalEnergyBuilding. AddUp
 * adds up those four in turn; alpha_f_in and Q_f_prod_used are not reached by it.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1FinalEnergyValues
    {
        public void AddUp()
        {
            Q_f.AddUp();
            Q_f_in.AddUp();
            Q_f_out.AddUp();
            Q_f_prod.AddUp();
        }

        public P1EnergyTotalValues Q_f { get; set; } = new P1EnergyTotalValues();
        public P1EnergyIn Q_f_in { get; set; } = new P1EnergyIn();
        public P1EnergyOut Q_f_out { get; set; } = new P1EnergyOut();
        public P1EnergyProduced Q_f_prod { get; set; } = new P1EnergyProduced();
        public P0MonthlyValue alpha_f_in { get; set; } = new P0MonthlyValue();
        public P1Enums.CategoryEnergySource enCategoryOfEnergySource { get; set; }
        public P1Enums.TypeOfEnergySource enTypeOfEnergySource { get; set; }
        public float fCO2 { get; set; }
        public float fConversionFactor { get; set; }
        public float ff_HS_HI { get; set; }
        public string strEnergySourceID { get; set; }
        public string strEnergySourceName { get; set; }
        public Q_f_prod_used Q_f_prod_used { get; set; } = new Q_f_prod_used();
    }
}
