/*
 * Holds a monthly value A, created empty, and a single float fH_T_ref as a serializable,
 * COM-visible result record.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEV07
    {
        public P0MonthlyValue A { get; set; } = new P0MonthlyValue();
        public float fH_T_ref { get; set; }
    }
}
