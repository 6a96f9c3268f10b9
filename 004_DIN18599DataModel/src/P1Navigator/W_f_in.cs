using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class W_f_in
    {
        public P0MonthlyValue Cooling { get; set; } = new P0MonthlyValue();
    }
}
