/*
 * Pairs a monthly DHW value with a Heating breakdown; P1PrimaryEnergyValues fills DHW, Heating and
 * its h, h_ac and rv parts with factor-weighted values.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class W
    {
        public P0MonthlyValue DHW { get; set; } = new P0MonthlyValue();
        public Heating Heating { get; set; } = new Heating();
    }
}
