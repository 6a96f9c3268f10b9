/*
 * Operating data of a heating unit, layered on P58OperatingData. Its auto-properties fQ_x_outg and
 * fdeltatheta_HK satisfy the P5OperatingDataMonth interface, so COM clients can reach those two
 * through that interface as well. Zone and circuit relations are kept as separate lists, one per
 * kind of circuit. Each list is created empty at construction, so it can be enumerated right away
 * unless a caller replaces it with null.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P6ResidentialVentilation;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5OperatingData : P58OperatingData, P5OperatingDataMonth
    {
        public IBPArrayList ZoneRelationHeatAirRV { get; set; } = new IBPArrayList();
        public IBPArrayList<P0ZoneRelation> ZoneRelationHeatForDHW { get; set; } = new IBPArrayList<P0ZoneRelation>();
        public IBPArrayList ZoneRelationHeatWater { get; set; } = new IBPArrayList();
        public IBPArrayList<P0ZoneRelation> ZoneRelationHeatWaterAC { get; set; } = new IBPArrayList<P0ZoneRelation>();
        public IBPArrayList<P0ZoneRelation> ZoneRelationHeatWaterChiller { get; set; } = new IBPArrayList<P0ZoneRelation>();
        public IBPArrayList<P0ZoneRelation> ZoneRelationHeatWaterRV { get; set; } = new IBPArrayList<P0ZoneRelation>();
        public bool bSoilAirHeatExchanger { get; set; }
        /// <summary>
        /// Both operation modes are stored as plain shorts, so no set of allowed values is enforced
        /// here.
        /// </summary>
        public short enumOperationModeNonOperatingTimes { get; set; }
        public short enumOperationModeOperatingTimes { get; set; }
        public float fA_NGF_ac { get; set; }
        public float fA_NGF_r { get; set; }
        public float fA_NGF_rv { get; set; }
        public float fQ_h_b { get; set; }
        public float fQ_rv_b { get; set; }
        public float fQ_x_outg { get; set; }
        public float fQdot_x_max { get; set; }
        public float fV { get; set; }
        /// <summary>
        /// The only member here with a non-zero default; it starts at 1, while every other number
        /// starts at 0.
        /// </summary>
        public float f_rv_part { get; set; } = 1f;
        public float fd_nutz_a { get; set; }
        public float fd_x_op_a { get; set; }
        public float fdeltatheta_A { get; set; }
        public float fdeltatheta_HK { get; set; }
        public float ff_hydr { get; set; }
        public float fh_R { get; set; }
        public float fn { get; set; }
        public float ft_h_rL { get; set; }
        public float ft_x_op_d { get; set; }
        public float ftheta_HK_A { get; set; }
        public float ftheta_NA_Grenz { get; set; }
        public float ftheta_WA_Grenz { get; set; }
        /// <summary>
        /// One circuit-relation list per circuit kind, matching the P5HeatWaterFor… circuit
        /// subclasses and the heat-air RV case. Each list starts empty.
        /// </summary>
        public IBPArrayList<P0CircuitRelation> CircuitRelationHeatAirRV { get; set; } = new IBPArrayList<P0CircuitRelation>();
        public float ftheta_i { get; set; }
        public IBPArrayList<P0CircuitRelation> CircuitRelationHeatWater { get; set; } = new IBPArrayList<P0CircuitRelation>();
        public IBPArrayList<P0CircuitRelation> CircuitRelationHeatWaterForAC { get; set; } = new IBPArrayList<P0CircuitRelation>();
        public IBPArrayList<P0CircuitRelation> CircuitRelationHeatWaterForChiller { get; set; } = new IBPArrayList<P0CircuitRelation>();
        public IBPArrayList<P0CircuitRelation> CircuitRelationHeatWaterForRV { get; set; } = new IBPArrayList<P0CircuitRelation>();
        public bool bBivalentStoveInUnit { get; set; }
        public float fStove_alpha_h_gen_direkt { get; set; }
    }
}
