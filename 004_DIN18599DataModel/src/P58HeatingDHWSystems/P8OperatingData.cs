/*
 * Operating data of a DHW unit on top of P58OperatingData. Its fQ_w_b and fQ_w_outg fields satisfy
 * the P8OperatingDataMonth interface. The zone and circuit relation lists start empty.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8OperatingData : P58OperatingData, P8OperatingDataMonth
    {
        public float Q_h_outg_d { get; set; }
        public float Q_w_outg_d { get; set; }
        /// <summary>
        /// An untyped list, while CircuitRelationDHW below is typed to P0CircuitRelation.
        /// </summary>
        public IBPArrayList ZoneRelationDHW { get; set; } = new IBPArrayList();
        public bool bCHP { get; set; }
        public bool bHeatPumpRV { get; set; }
        public short enCirculation { get; set; }
        public float fQ_w_b { get; set; }
        public float fQ_w_b_d { get; set; }
        public float fQ_w_outg { get; set; }
        public float fd_op_a { get; set; }
        public float fn_Sp { get; set; }
        public float ftheta_w_m { get; set; }
        public float fz { get; set; }
        public IBPArrayList<P0CircuitRelation> CircuitRelationDHW { get; set; } = new IBPArrayList<P0CircuitRelation>();
        public bool bHeatPump { get; set; }
        /// <summary>
        /// A string ID of a heating unit; no object reference is held beside it here.
        /// </summary>
        public string strLinkingHeatUnitID { get; set; }
    }
}
