/*
 * Keeps one energy source's final energy as monthly series per use plus production, together with
 * the source's ID, name, CO2 value and conversion factors. AddUp first lets each series total its
 * own months and then sums those totals into fValue. fValue therefore stays stale after monthly
 * values change, until AddUp runs again. The indexer instead reads a single month straight from
 * the series and leaves production out. The copy constructor calls CloneThis on each series and
 * copies the scalar values.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEVEnergySummaryFinalEnergy : P0BaseClass
    {
        public ResultsEnEVEnergySummaryFinalEnergy()
        {
        }

        /// <summary>
        /// Copy of the values of one energy source, with monthly values of its own.
        /// </summary>
        public ResultsEnEVEnergySummaryFinalEnergy(ResultsEnEVEnergySummaryFinalEnergy pExist)
            : base(pExist)
        {
            Cooling = pExist.Cooling.CloneThis();
            DHW = pExist.DHW.CloneThis();
            Heating = pExist.Heating.CloneThis();
            Lighting = pExist.Lighting.CloneThis();
            Ventilation = pExist.Ventilation.CloneThis();
            fQ_prod_x = pExist.fQ_prod_x.CloneThis();
            fCO2 = pExist.fCO2;
            fConversionFactor = pExist.fConversionFactor;
            fValue = pExist.fValue;
            ff_HS_HI = pExist.ff_HS_HI;
            strEnergySourceID = pExist.strEnergySourceID;
            strEnergySourceName = pExist.strEnergySourceName;
        }

        /// <summary>
        /// Not an override: this class derives from P0BaseClass and declares its own fValue, so
        /// callers must invoke this method directly.
        /// </summary>
        public void AddUp()
        {
            // The array only gathers the six series for the loop. Each series totals its months
            // here because the sum below reads their fValue.
            foreach (P0MonthlyValue lValue in new P0MonthlyValue[] { Cooling, DHW, Heating, Lighting, Ventilation, fQ_prod_x })
            {
                lValue.AddUp();
            }
            // Production is added, not subtracted. For example, uses summing to 500 with
            // production -50 give 450.
            fValue = Heating.fValue + Cooling.fValue + DHW.fValue + Lighting.fValue + Ventilation.fValue + fQ_prod_x.fValue;
        }

        public P0MonthlyValue Cooling { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue DHW { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Heating { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Lighting { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Ventilation { get; set; } = new P0MonthlyValue();
        public float fCO2 { get; set; }
        public float fConversionFactor { get; set; }
        public P0MonthlyValue fQ_prod_x { get; set; } = new P0MonthlyValue();
        public float fValue { get; set; }
        public float ff_HS_HI { get; set; }
        public string strEnergySourceID { get; set; }
        public string strEnergySourceName { get; set; }

        /// <summary>
        /// The demand of one month: the sum of the uses, without the production.
        /// </summary>
        public float this[int pMonth]
        {
            // Example: a month with heating 80, hot water 15 and the rest 5 returns 100, whatever
            // that month's production is.
            get { return Heating[pMonth] + Cooling[pMonth] + DHW[pMonth] + Lighting[pMonth] + Ventilation[pMonth]; }
        }
    }
}
