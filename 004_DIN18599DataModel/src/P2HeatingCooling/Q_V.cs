/*
 * Totals sink-side ventilation heat: AddUp adds four float parts the same way P2ResultsSourcesQ_V
 * does.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Q_V : P0ResultsBaseClass
    {
        public override void AddUp()
        {
            // Example: 3 + 2 + 1 + 4 stores 10.
            jz = fQ_V_inf + fQ_V_mech + fQ_V_win + fQ_V_z;
        }

        public float fQ_V_inf { get; set; }
        public float fQ_V_mech { get; set; }
        public float fQ_V_win { get; set; }
        public float fQ_V_z { get; set; }
    }
}
