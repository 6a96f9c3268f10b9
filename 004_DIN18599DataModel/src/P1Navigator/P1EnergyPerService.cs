using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1EnergyPerService
    {
        public int[] Automation { get; set; }
        public Cooling Cooling { get; set; } = new Cooling();
        public P0MonthlyValue DHW { get; set; } = new P0MonthlyValue();
        public Heating Heating { get; set; } = new Heating();
        public P0MonthlyValue Lighting { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Ventilation { get; set; } = new P0MonthlyValue();
        public float fValue { get; set; }
    }
}
