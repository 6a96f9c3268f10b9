using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1EnergyTotalValues : P0MonthlyValue
    {
        public override void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P1MonthlyEnergyValues Cooling { get; set; } = new P1MonthlyEnergyValues();
        public P1MonthlyEnergyValues DHW { get; set; } = new P1MonthlyEnergyValues();
        public P1MonthlyEnergyValues Heating { get; set; } = new P1MonthlyEnergyValues();
        public P1MonthlyEnergyValues Lighting { get; set; } = new P1MonthlyEnergyValues();
        public P0MonthlyValue Q_c { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_c_ac { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_h { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_h_ac { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_prod_x { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_rc { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_rv { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_w { get; set; } = new P0MonthlyValue();
        public P1MonthlyEnergyValues Ventilation { get; set; } = new P1MonthlyEnergyValues();
        public P1EnergyPerService W { get; set; } = new P1EnergyPerService();
        public float fApr { get; set; }
        public float fAug { get; set; }
        public float fDec { get; set; }
        public float fFeb { get; set; }
        public float fJan { get; set; }
        public float fJul { get; set; }
        public float fJun { get; set; }
        public float fMar { get; set; }
        public float fMay { get; set; }
        public float fNov { get; set; }
        public float fOct { get; set; }
        public float fSep { get; set; }
        public void AddUpFinalEnergyResultsFromZone(P1EnergySummary pFinalZoneByESrc)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0MonthlyValue Q_h_r { get; set; } = new P0MonthlyValue();
        public float[] Q_x { get; set; } = new float[12];
    }
}
