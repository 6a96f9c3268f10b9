/*
 * Totals sink-side transmission heat: AddUp adds five float parts the same way P2ResultsSourcesQ_T
 * does. P2ResultsSinks calls it before reading fValue.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Q_T : P0ResultsBaseClass
    {
        public override void AddUp()
        {
            // Example: 5 + 0 + 2 + 1 + 2 stores 10.
            jz = fQ_T_WB + fQ_T_e + fQ_T_s + fQ_T_u + fQ_T_z;
        }

        public float fQ_T_WB { get; set; }
        public float fQ_T_e { get; set; }
        public float fQ_T_s { get; set; }
        public float fQ_T_u { get; set; }
        public float fQ_T_z { get; set; }
    }
}
