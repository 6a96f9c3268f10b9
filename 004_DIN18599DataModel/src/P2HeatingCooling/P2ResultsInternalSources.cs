/*
 * Totals a balance's internal heat sources from the Q_I_source_h part and four float parts.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ResultsInternalSources : P0ResultsBaseClass
    {
        public override void AddUp()
        {
            // Refreshes Q_I_source_h before its fValue is read on the next line, so edits to its
            // four floats reach this total.
            Q_I_source_h.AddUp();
            // Example: with Q_I_source_h at 10 and the four floats at 1, 2, 3 and 4, the total
            // stored is 20.
            jz = Q_I_source_h.fValue + fQ_I_source_L + fQ_I_source_fac + fQ_I_source_goods + fQ_I_source_p;
        }

        public Q_I_source_h Q_I_source_h { get; set; } = new Q_I_source_h();
        public float fQ_I_source_L { get; set; }
        public float fQ_I_source_fac { get; set; }
        public float fQ_I_source_goods { get; set; }
        public float fQ_I_source_p { get; set; }
    }
}
