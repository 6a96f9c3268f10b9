/*
 * Holds three P1PrimaryEnergyValues sets, Q_p, Q_p_in and Q_p_out, each starting empty; nothing
 * here fills or adds them up.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1PrimaryEnergyBuilding
    {
        public P1PrimaryEnergyValues Q_p { get; set; } = new P1PrimaryEnergyValues();
        public P1PrimaryEnergyValues Q_p_in { get; set; } = new P1PrimaryEnergyValues();
        public P1PrimaryEnergyValues Q_p_out { get; set; } = new P1PrimaryEnergyValues();
    }
}
