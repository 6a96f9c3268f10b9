/*
 * Holds a single monthly Q_f_prod_PV value; P1FinalEnergyValues.AddUp does not add it up.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Q_f_prod_used
    {
        public P0MonthlyValue Q_f_prod_PV { get; set; } = new P0MonthlyValue();
    }
}
