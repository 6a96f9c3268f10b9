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
            // Yearly sums of the component's monthly losses, auxiliary energy, recoverable losses and
            // produced energy.
            fQ_x.AddUp();
            fQ_x_aux.AddUp();
            fQ_I_x.AddUp();
            fQ_x_prod.AddUp();
        }

        /// <summary>
        /// Created on first use: the annual results hold P58ResultsEnergy parts themselves, so
        /// creating it with the object would never end.
        /// </summary>
        public P58ResultsEnergyAnnual Annual
        {
            get { return m_Annual ?? (m_Annual = new P58ResultsEnergyAnnual()); }
            set { m_Annual = value; }
        }
        private P58ResultsEnergyAnnual m_Annual;
        public void Reset()
        {
            b = ce = d = f_Bonus_CHP = f_in = f_prod = g = outg = s = 0;
            fQ_x.Reset();
            fQ_x_aux.Reset();
            fQ_I_x.Reset();
            fQ_x_prod.Reset();
            Annual = null;
        }

        public P0MonthlyValue fQ_I_x { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_x { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_x_aux { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_x_prod { get; set; } = new P0MonthlyValue();
    }
}
