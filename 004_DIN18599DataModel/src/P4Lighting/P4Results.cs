/*
 * Lighting results: two monthly values, Q_l_b and Q_l_f, created empty, and an e_l holder whose
 * GetExpenditureFactor derives fe from fInput and fOutput.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P4Lighting
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P4Results
    {
        public P0MonthlyValue Q_l_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_l_f { get; set; } = new P0MonthlyValue();
        public P4ResultsE_l e_l { get; set; } = new P4ResultsE_l();
    }
}
