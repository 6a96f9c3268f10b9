/*
 * AddUp adds four float parts of an internal source. P2ResultsInternalSources refreshes it before
 * reading it, while Phi_I_Source does not.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Q_I_source_h : P0ResultsBaseClass
    {
        public override void AddUp()
        {
            // Example: parts of 1, 2, 3 and 4 give 10.
            jz = fQ_I_ch + fQ_I_h + fQ_I_vh + fQ_I_w;
        }

        public float fQ_I_ch { get; set; }
        public float fQ_I_h { get; set; }
        public float fQ_I_vh { get; set; }
        public float fQ_I_w { get; set; }
    }
}
