/*
 * Totals all heat sources of a month from four child parts. AddUp refreshes each child before
 * reading its fValue, so one call at this level brings the whole source tree up to date.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ResultsSources : P0ResultsBaseClass
    {
        public P2ResultsInternalSources Q_I_source { get; set; } = new P2ResultsInternalSources();
        public override void AddUp()
        {
            // All heat sources of the month: internal, solar, transmission and ventilation.
            Q_I_source.AddUp();
            // Q_T and Q_V here are the source-side types P2ResultsSourcesQ_T and
            // P2ResultsSourcesQ_V, not the Q_T and Q_V classes used on the sink side.
            Q_S.AddUp();
            Q_T.AddUp();
            Q_V.AddUp();
            // Example: with children totalling 20, 5, 3 and 2, the stored total is 30.
            jz = Q_I_source.fValue + Q_S.fValue + Q_T.fValue + Q_V.fValue;
        }

        public Q_S Q_S { get; set; } = new Q_S();
        public P2ResultsSourcesQ_T Q_T { get; set; } = new P2ResultsSourcesQ_T();
        public P2ResultsSourcesQ_V Q_V { get; set; } = new P2ResultsSourcesQ_V();
    }
}
