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
        public IBPArrayList<P0ZoneRelation> ZoneRelationHeatForDHW { get; set; } = new IBPArrayList<P0ZoneRelation>();
        public IBPArrayList<P0ZoneRelation> ZoneRelationHeatWater { get; set; } = new IBPArrayList<P0ZoneRelation>();
        public IBPArrayList<P0ZoneRelation> ZoneRelationHeatWaterAC { get; set; } = new IBPArrayList<P0ZoneRelation>();
        public IBPArrayList<P0ZoneRelation> ZoneRelationHeatWaterChiller { get; set; } = new IBPArrayList<P0ZoneRelation>();
        public IBPArrayList<P0ZoneRelation> ZoneRelationHeatWaterRV { get; set; } = new IBPArrayList<P0ZoneRelation>();
        public bool bBivalentStoveInUnit { get; set; }
        public bool bHeatPump { get; set; }
        public float fA_NGF_ac { get; set; }
        public float fA_NGF_r { get; set; }
        public float fA_NGF_rv { get; set; }
        public float fQdot_x_max { get; set; }
        public float fStove_alpha_h_gen_direkt { get; set; }
        public float f_rv_part { get; set; }
        public float ftheta_HK_A { get; set; }
        public string strLinkingHeatUnitID { get; set; }
    }
}
