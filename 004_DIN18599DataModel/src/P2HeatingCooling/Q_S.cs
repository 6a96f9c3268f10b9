using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    /// <summary>
    /// Solar heat of a balance: through transparent elements (tr), opaque elements (op) and
    /// transparent insulation (op_TI); the total is their sum.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Q_S : P0ResultsBaseClass
    {
        public override void AddUp()
        {
            jz = fQ_s_tr + fQ_s_op + fQ_s_op_TI;
        }

        public float fQ_s_op { get; set; }
        public float fQ_s_op_TI { get; set; }
        public float fQ_s_tr { get; set; }
    }
}
