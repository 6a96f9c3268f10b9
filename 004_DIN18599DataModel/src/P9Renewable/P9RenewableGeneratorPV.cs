/*
 * Holds PV generator inputs and results: monthly values, short codes, floats and an age. Three
 * design floats start at -1, while fA_design starts at 0. Q_f_prod_PV_design, unlike the other
 * monthly values, starts null.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P9Renewable
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P9RenewableGeneratorPV : P9RenewableGenerator
    {
        public P0MonthlyValue E_sol { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_f_prod_PV { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// Has no initializer, so it stays null until set and needs a null check before it is read.
        /// </summary>
        public P0MonthlyValue Q_f_prod_PV_design { get; set; }
        public short enumOrientation { get; set; }
        public short enumPVType { get; set; }
        public short enumTechnology { get; set; }
        public short enumVentilation { get; set; }
        public float fA { get; set; }
        public float fA_design { get; set; }
        public float fDegradationAfter25Years { get; set; }
        /// <summary>
        /// Starts at -1, as fP_pk_design and ff_perf_design do, while the matching non-design
        /// values start at 0.
        /// </summary>
        public float fDegradationAfter25Years_design { get; set; } = -1f;
        public float fIncline { get; set; }
        public float fK_pk { get; set; }
        public float fP_pk { get; set; }
        public float fP_pk_design { get; set; } = -1f;
        public float ff_perf { get; set; }
        public float ff_perf_design { get; set; } = -1f;
        public short sGeneratorAge { get; set; }
    }
}
