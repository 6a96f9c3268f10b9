/*
 * AddUp adds two float parts of an internal sink. P2ResultsInternalSinks and Phi_I_sink read this
 * result through fValue.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Q_I_sink_c : P0ResultsBaseClass
    {
        public override void AddUp()
        {
            // Example: 1.5 + 2.5 stores 4.
            jz = fQ_I_c + fQ_I_vc;
        }

        public float fQ_I_c { get; set; }
        public float fQ_I_vc { get; set; }
    }
}
