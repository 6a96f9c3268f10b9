using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58ResultsEnergy
    {
        public float b { get; set; }
        public float ce { get; set; }
        public float d { get; set; }
        public float f_Bonus_CHP { get; set; }
        public float f_in { get; set; }
        public float f_prod { get; set; }
        public float g { get; set; }
        public float outg { get; set; }
        public float s { get; set; }
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58ResultsEnergyAnnual Annual { get; set; } = new P58ResultsEnergyAnnual();
        public void Reset()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0MonthlyValue fQ_I_x { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_x { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_x_aux { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_x_prod { get; set; } = new P0MonthlyValue();
    }
}
