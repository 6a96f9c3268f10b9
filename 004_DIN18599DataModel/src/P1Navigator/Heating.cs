using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Heating
    {
        public float fValue { get; set; }
        public float[] fValues { get; set; }
        public P0MonthlyValue h { get; set; } = new P0MonthlyValue();
        public IBPArrayList h_ac { get; set; } = new IBPArrayList();
        public P0GeneralModel.P0MonthlyValue rv { get; set; }
    }
}
