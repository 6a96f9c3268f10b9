/*
 * Groups fifteen monthly electricity result values. AddUp builds Q_f_prod month by month from the
 * PV, WEA and CHP values, then forms the yearly sums of those four, while Reset calls Reset on
 * eleven of them. All values are written from outside, so AddUp gives current sums only after the
 * source months are filled, and Reset clears the object before it is reused. Q_batloss,
 * Q_f_use_PV, Q_feedin and Q_gridneed are neither summed nor reset by these methods.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnergy
    {
        public void AddUp()
        {
            // Electricity produced on site per month: PV, wind and CHP; the yearly sums in fValue.
            Q_f_prod_PV.AddUp();
            Q_f_prod_WEA.AddUp();
            Q_f_prod_CHP.AddUp();
            for (int i = 0; i < P0MonthlyValue.NoOfMonths; i++)
            {
                // Each month is a plain sum of the three sources, e.g. 120 + 0 + 45 = 165; units
                // are whatever the source values hold.
                Q_f_prod[i] = Q_f_prod_PV[i] + Q_f_prod_WEA[i] + Q_f_prod_CHP[i];
            }
            // Runs after the loop so the yearly sum covers the freshly written months; called
            // before it, it would total the previous contents of Q_f_prod.
            Q_f_prod.AddUp();
        }

        public P0MonthlyValue Q_f_prod { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_f_prod_CHP { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_f_prod_PV { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_f_prod_WEA { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_selfuse_nonres { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_selfuse_res { get; set; } = new P0MonthlyValue();
        public void Reset()
        {
            // The array is rebuilt from the current property objects on each call, so an object
            // assigned through a setter is the one that gets reset.
            foreach (P0MonthlyValue value in new[] { Q_f_prod, Q_f_prod_CHP, Q_f_prod_PV, Q_f_prod_WEA, Q_selfuse_nonres, Q_selfuse_res,
                TotalElectricityBuilding, TotalElectricityNonResidentialZones, TotalElectricityNonResidentialZonesHeatingCooling,
                TotalElectricityResidentialZones, TotalElectricityResidentialZonesHeatingCooling })
            {
                value.Reset();
            }
        }

        public P0MonthlyValue TotalElectricityBuilding { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue TotalElectricityNonResidentialZones { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue TotalElectricityNonResidentialZonesHeatingCooling { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue TotalElectricityResidentialZones { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue TotalElectricityResidentialZonesHeatingCooling { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_batloss { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_f_use_PV { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_feedin { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_gridneed { get; set; } = new P0MonthlyValue();
    }
}
