using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1EnergyPerService
    {
        public P0MonthlyValue Automation { get; set; } = new P0MonthlyValue();
        public Cooling Cooling { get; set; } = new Cooling();
        public P0MonthlyValue DHW { get; set; } = new P0MonthlyValue();
        public Heating Heating { get; set; } = new Heating();
        public P0MonthlyValue Lighting { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Ventilation { get; set; } = new P0MonthlyValue();
        public float fValue { get; set; }

        /// <summary>
        /// The monthly parts of the services, sums first (heating, cooling), then their parts.
        /// </summary>
        internal P0MonthlyValue[] Parts()
        {
            return new P0MonthlyValue[] { Heating, Heating.h, Heating.h_ac, Heating.rv, Cooling, Cooling.c, Cooling.c_ac, Cooling.c_rc, Cooling.h_r, Cooling.st, DHW, Lighting, Ventilation };
        }

        /// <summary>
        /// Heating and cooling as the sums of their parts, the yearly values, and the total of
        /// all services in fValue.
        /// </summary>
        public void AddUp()
        {
            for (int i = 0; i < P0MonthlyValue.NoOfMonths; i++)
            {
                Heating[i] = Heating.h[i] + Heating.h_ac[i] + Heating.rv[i];
                Cooling[i] = Cooling.c[i] + Cooling.c_ac[i] + Cooling.c_rc[i] + Cooling.h_r[i] + Cooling.st[i];
            }
            foreach (P0MonthlyValue lPart in Parts())
            {
                lPart.AddUp();
            }
            fValue = Heating.fValue + Cooling.fValue + DHW.fValue + Lighting.fValue + Ventilation.fValue;
        }

        /// <summary>
        /// Adds the values of another set of services, each times the factor.
        /// </summary>
        public void Add(P1EnergyPerService pAdd, float pFactor)
        {
            P0MonthlyValue[] lSum = Parts();
            P0MonthlyValue[] lAdd = pAdd.Parts();
            for (int c = 0; c < lSum.Length; c++)
            {
                for (int i = 0; i < P0MonthlyValue.NoOfMonths; i++)
                {
                    lSum[c][i] += lAdd[c][i] * pFactor;
                }
            }
        }
    }
}
