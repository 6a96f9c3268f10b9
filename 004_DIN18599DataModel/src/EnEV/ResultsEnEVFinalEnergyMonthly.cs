/*
 * Holds one energy source's final energy as monthly series for heating, cooling and hot water,
 * their auxiliary energies, auxiliary ventilation and production. It also keeps the source's ID,
 * name, CO2 value and conversion factors. AddUp overrides the base method: each series first
 * totals its months, then the eight totals are summed into the inherited fValue. The indexer reads
 * one month straight from the series and leaves out production, so it can differ from that month's
 * share of fValue. The copy constructor passes the existing object to the base constructor and
 * calls CloneThis on each series.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEVFinalEnergyMonthly : P0ResultsBaseClass
    {
        public ResultsEnEVFinalEnergyMonthly()
        {
        }

        /// <summary>
        /// Copy of the values of one energy source, with monthly values of its own.
        /// </summary>
        public ResultsEnEVFinalEnergyMonthly(ResultsEnEVFinalEnergyMonthly pExist)
            : base(pExist)
        {
            Aux_Cooling = pExist.Aux_Cooling.CloneThis();
            Aux_DHW = pExist.Aux_DHW.CloneThis();
            Aux_Heating = pExist.Aux_Heating.CloneThis();
            Aux_Ventilation = pExist.Aux_Ventilation.CloneThis();
            Cooling = pExist.Cooling.CloneThis();
            DHW = pExist.DHW.CloneThis();
            Heating = pExist.Heating.CloneThis();
            fQ_prod_x = pExist.fQ_prod_x.CloneThis();
            fCO2 = pExist.fCO2;
            fConversionFactor = pExist.fConversionFactor;
            ff_HS_HI = pExist.ff_HS_HI;
            strEnergySourceID = pExist.strEnergySourceID;
            strEnergySourceName = pExist.strEnergySourceName;
        }

        /// <summary>
        /// Must run after the monthly values are final, since it is what brings fValue up to date.
        /// </summary>
        public override void AddUp()
        {
            // Totals are refreshed first because the sum below reads each series' fValue.
            foreach (P0MonthlyValue lValue in new P0MonthlyValue[] { Aux_Cooling, Aux_DHW, Aux_Heating, Aux_Ventilation, Cooling, DHW, Heating, fQ_prod_x })
            {
                lValue.AddUp();
            }
            // Example: heating 800, DHW 200, auxiliaries of 40 in all and production -100 give
            // 800+200+40-100 = 940.
            fValue = Heating.fValue + Cooling.fValue + DHW.fValue + Aux_Heating.fValue + Aux_Cooling.fValue + Aux_DHW.fValue + Aux_Ventilation.fValue + fQ_prod_x.fValue;
        }

        public P0MonthlyValue Aux_Cooling { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Aux_DHW { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Aux_Heating { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Aux_Ventilation { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Cooling { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue DHW { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Heating { get; set; } = new P0MonthlyValue();
        public float fCO2 { get; set; }
        public float fConversionFactor { get; set; }
        public P0MonthlyValue fQ_prod_x { get; set; } = new P0MonthlyValue();
        public float ff_HS_HI { get; set; }
        public string strEnergySourceID { get; set; }
        public string strEnergySourceName { get; set; }

        /// <summary>
        /// The demand of one month: the uses and their auxiliary energy, without the production.
        /// </summary>
        public float this[int pMonth]
        {
            // For a month with heating 80, hot water 15 and auxiliaries 5, the result is 100,
            // however much was produced that month.
            get { return Heating[pMonth] + Cooling[pMonth] + DHW[pMonth] + Aux_Heating[pMonth] + Aux_Cooling[pMonth] + Aux_DHW[pMonth] + Aux_Ventilation[pMonth]; }
        }
    }
}
