/*
 * Collects the operating data of a cooling use: a configuration, one P7OperatingDataMonth per
 * month, relation lists to zones and circuits, and many floats. AddUpMonth overwrites the two
 * yearly demand sums, fQ_c_b and fQ_c_ac_b, with the totals of the monthly values. It must
 * therefore run after the months are filled, and again after any month changes. The other yearly
 * floats are not derived here.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Utilities;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7OperatingData
    {
        public P7OperatingConfiguration Configuration { get; set; } = new P7OperatingConfiguration();
        /// <summary>
        /// Sized by P0MonthlyValue.NoOfMonths. AddUpMonth reads every entry, so none may be null
        /// when it runs.
        /// </summary>
        public P7OperatingDataMonth[] Monthly { get; set; } = Utilities.NewArray<P7OperatingDataMonth>(P0MonthlyValue.NoOfMonths);
        /// <summary>
        /// Each zone relation list starts empty; ZoneRelationCoolingRV further down completes the
        /// set of four.
        /// </summary>
        public IBPArrayList<P0ZoneRelation> ZoneRelationAir { get; set; } = new IBPArrayList<P0ZoneRelation>();
        public IBPArrayList<P0ZoneRelation> ZoneRelationColdWater { get; set; } = new IBPArrayList<P0ZoneRelation>();
        public IBPArrayList<P0ZoneRelation> ZoneRelationColdWaterForAC { get; set; } = new IBPArrayList<P0ZoneRelation>();
        public float fA_NGF { get; set; }
        public float fA_NGF_c_ac { get; set; }
        public float fA_NGF_vh { get; set; }
        public float fPLV_AV { get; set; }
        public float fQ_c_ac_b { get; set; }
        public float fQ_c_b { get; set; }
        public float fQdot_C_therm { get; set; }
        public float fQdot_R_outg { get; set; }
        public float fQdot_c_x_max { get; set; }
        public float fV { get; set; }
        public float fd_x_op_a { get; set; }
        public float ff_FC { get; set; }
        public float ff_Nutz { get; set; }
        public float ff_R_AV { get; set; }
        public float ff_R_FC { get; set; }
        public float ff_c_limit { get; set; }
        public float ff_c_part { get; set; }
        public float fn_mech { get; set; }
        public float ft_nutz_d { get; set; }
        public float ft_x_op_d { get; set; }
        public float ftheta_RL { get; set; }
        public float ftheta_VL { get; set; }
        public float ftheta_r_nutz { get; set; }
        public float ftheta_r_nutz_RL { get; set; }
        public void AddUpMonth()
        {
            // Yearly sums of the monthly cooling demands.
            fQ_c_b = 0;
            fQ_c_ac_b = 0;
            // Both sums are reset to 0 just above, so repeated calls give the same total instead
            // of doubling it. For example, monthly fQ_c_b values of 10 and 20, with the rest 0,
            // give 30 on every call.
            foreach (P7OperatingDataMonth lMonth in Monthly)
            {
                // Plain float addition over all months. fQ_h_ac_b, fQ_x_outg and fVdot_mech also
                // have monthly counterparts but are not summed here.
                fQ_c_b += lMonth.fQ_c_b;
                fQ_c_ac_b += lMonth.fQ_c_ac_b;
            }
        }

        /// <summary>
        /// Four circuit relation lists for air, cold water, cold water for AC and RV, matching the
        /// zone relation lists; each starts empty.
        /// </summary>
        public IBPArrayList<P0CircuitRelation> CircuitRelationAir { get; set; } = new IBPArrayList<P0CircuitRelation>();
        public IBPArrayList<P0CircuitRelation> CircuitRelationColdWater { get; set; } = new IBPArrayList<P0CircuitRelation>();
        public IBPArrayList<P0CircuitRelation> CircuitRelationColdWaterForAC { get; set; } = new IBPArrayList<P0CircuitRelation>();
        public IBPArrayList<P0CircuitRelation> CircuitRelationCoolingRV { get; set; } = new IBPArrayList<P0CircuitRelation>();
        public IBPArrayList<P0ZoneRelation> ZoneRelationCoolingRV { get; set; } = new IBPArrayList<P0ZoneRelation>();
        public short enumHumidificationRequirement { get; set; }
        public short enumTypeHeatRecovery { get; set; }
        public float fA_NGF_vc { get; set; }
        public float fA_NGF_vm { get; set; }
        public float fQ_h_ac_b { get; set; }
        public float fQ_x_outg { get; set; }
        public float fVdot_mech { get; set; }
    }
}
