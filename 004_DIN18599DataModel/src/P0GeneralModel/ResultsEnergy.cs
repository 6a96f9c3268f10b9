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

        public IBPArrayList Q_f_prod { get; set; } = new IBPArrayList();
        public int[] Q_f_prod_CHP { get; set; }
        public P0GeneralModel.P0MonthlyValue Q_f_prod_PV { get; set; }
        public float[] Q_f_prod_WEA { get; set; }
        public IBPArrayList Q_selfuse_nonres { get; set; } = new IBPArrayList();
        public IBPArrayList Q_selfuse_res { get; set; } = new IBPArrayList();
        public void Reset()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0MonthlyValue TotalElectricityBuilding { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue TotalElectricityNonResidentialZones { get; set; } = new P0MonthlyValue();
        public IBPArrayList TotalElectricityNonResidentialZonesHeatingCooling { get; set; } = new IBPArrayList();
        public P0MonthlyValue TotalElectricityResidentialZones { get; set; } = new P0MonthlyValue();
        public IBPArrayList TotalElectricityResidentialZonesHeatingCooling { get; set; } = new IBPArrayList();
    }
}
