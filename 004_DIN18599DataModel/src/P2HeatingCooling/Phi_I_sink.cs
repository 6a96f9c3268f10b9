/*
 * Totals an internal-sink heat flow for an unheated zone from the Q_I_sink_c part and two float
 * parts.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Phi_I_sink : P0ResultsBaseClass
    {
        public override void AddUp()
        {
            // Q_I_sink_c.fValue is read without calling its AddUp, so that part has to be summed
            // before this one.
            jz = Q_I_sink_c.fValue + fQ_I_sink_fac + fQ_I_sink_goods;
        }

        public Q_I_sink_c Q_I_sink_c { get; set; } = new Q_I_sink_c();
        public float fQ_I_sink_fac { get; set; }
        public float fQ_I_sink_goods { get; set; }
    }
}
