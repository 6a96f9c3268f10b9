/*
 * Record for the renewable electricity measure of Supplement 2. Each constructor sets the required
 * share fPA to 0.15. The properties hold monthly PV values and totals for the check to fill in.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2MeasureElectricity : Supplement2Measure
    {
        public Supplement2MeasureElectricity()
        {
            // Electricity from renewable energies has to cover 15 % of the heat and cold demand.
            fPA = 0.15f;
        }

        /// <summary>
        /// The flag goes only to the base constructor, so the share stays 0.15 for every kind of
        /// building.
        /// </summary>
        public Supplement2MeasureElectricity(bool pIsExistingPublicBuilding)
            : base(pIsExistingPublicBuilding)
        {
            fPA = 0.15f;
        }

        /// <summary>
        /// The object creates this value and the next one, but PVVerfuegbar has no initializer and
        /// starts null.
        /// </summary>
        public P0MonthlyValue PVAngerechnet { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue PVAnrechenbar { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue PVVerfuegbar { get; set; }
        public float fP_Total { get; set; }
        public float fQ_outg_PV { get; set; }
    }
}
