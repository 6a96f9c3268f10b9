/*
 * Settings of a DHW distribution stage on top of P58Distribution. It holds a reference to its
 * building, the circulation and system codes, and timing and temperature values. It has no logic
 * of its own.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8DHWDistribution : P58Distribution
    {
        public DIN18599Building Building { get; set; }
        public bool bz_Standard { get; set; }
        /// <summary>
        /// A typed distribution type kept apart from enumDistributionType; nothing in this class
        /// keeps the two in agreement.
        /// </summary>
        public DIN18599DataModel.DIN18599Enumerations.P58Enums.HdDistributionType enDistributionType { get; set; }
        public short enumCirculation { get; set; }
        public short enumDHWSystemType { get; set; }
        public short enumDistributionType { get; set; }
        public float fQdot_w_d { get; set; }
        public float fdeltatheta_z { get; set; }
        public float ft_Nutz_T { get; set; }
        public float ft_Nutz_T_circOff { get; set; }
        public float ft_Nutz_T_circOn { get; set; }
        public float fz { get; set; }
    }
}
