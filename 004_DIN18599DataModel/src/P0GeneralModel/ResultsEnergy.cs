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
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0MonthlyValue Q_f_prod { get; set; } = new P0MonthlyValue();
        public int[] Q_f_prod_CHP { get; set; }
        public P0MonthlyValue Q_f_prod_PV { get; set; } = new P0MonthlyValue();
        public float[] Q_f_prod_WEA { get; set; }
        public P0MonthlyValue Q_selfuse_nonres { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_selfuse_res { get; set; } = new P0MonthlyValue();
        public void Reset()
        {
            throw new NotImplementedException(); // GEN-TODO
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
